/*
 * Shows a player's saved control bindings on a menu's buttons, and runs the overridable MyStart
 * hook on Awake and again on every OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Mitarix_MenuGroup : MonoBehaviour
{

public Mitarix_Button[] buttons;
public int previous;


public bool controlsMenu;


	
	public virtual void Awake ()
	{
		MyStart();
	}
	
	public virtual void OnEnable ()
	{
		MyStart();
	}
	
	public virtual void MyStart ()
	{

	}



/// <summary>
/// Needs at least five buttons; for i = 2 it reads the keys p2up, p2down, p2left, p2right and
/// p2dash.
/// </summary>
public virtual void Controls(int i){
	
	buttons[0].refText.Write(PlayerPrefs.GetString("p" + i+"up"));
	buttons[1].refText.Write(PlayerPrefs.GetString("p" + i+"down"));
	buttons[2].refText.Write(PlayerPrefs.GetString("p" + i+"left"));
	buttons[3].refText.Write(PlayerPrefs.GetString("p" + i+"right"));
	buttons[4].refText.Write(PlayerPrefs.GetString("p" + i+"dash"));
		
}
	
}
