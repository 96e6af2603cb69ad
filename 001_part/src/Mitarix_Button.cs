/*
 * Menu entry that colors its text grey when locked, white when idle and yellow when selected, with
 * an optional blink. MyStart re-reads the lock state from PlayerPrefs on every enable and again at
 * Start. While locked, Select and Deselect return early and leave the grey color in place.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Rewired;
using UI=UnityEngine.UI;

[Serializable]
public class Mitarix_Button : MonoBehaviour
{
	public Transform myT;
	public GameObject myGO;
	public string unlockString;
	public bool locked;
	public Mitarix_Text myText;
	private bool selected;
	private bool yellowed;
	public Mitarix_Text refText;
	public bool slider;
	
	public Mitarix_Button () {}

	public virtual void Awake() {
    myText = (Mitarix_Text)(GetComponent("Mitarix_Text"));
    myT = transform;
    myGO = myT.gameObject;
}

	public virtual void OnEnable() {
    myText = (Mitarix_Text)(GetComponent("Mitarix_Text"));
    myT = transform;
    myGO = myT.gameObject;
    MyStart();
}

	public virtual void Start() {
    myText = (Mitarix_Text)(GetComponent("Mitarix_Text"));
    myT = transform;
    MyStart();
}

	public virtual void MyStart() {
    myText = (Mitarix_Text)(GetComponent("Mitarix_Text"));
    // The button is locked only when an unlock key is set and its stored int isn't 1. A key that
    // was never saved reads as 0, so the button stays locked.
    if (unlockString != "" && PlayerPrefs.GetInt(unlockString) != 1){
        locked = true;
        myText.SetColor(new Color(0.3254902f, 0.3254902f, 0.3254902f, 1));
    }
    else{
        locked = false;
        myText.SetColor(Color.white);
    }
}

	public virtual void OnDisable() {
    Deselect();
}

	public virtual void Select() {
    if (locked) return;
    myText.SetColor(new Color(1, 0.8078432f, 0, 1));
    yellowed = true;
    selected = true;
}

	public virtual void Deselect() {
    if (locked) return;
    selected = false;
    yellowed = false;
    myText.SetColor(Color.white);
}

	/// <summary>
	/// Flips between yellow and white once more than 0.6 s have passed, checked once per frame,
	/// until Deselect clears selected.
	/// </summary>
	public virtual System.Collections.IEnumerator AnimateSelect() {
    float t = default(float);
    t = Time.time;
    while (selected){
        if (!(Time.time - t <= 0.6f)){
            if (yellowed){
                yellowed = false;
                myText.SetColor(Color.white);
            }
            else{
                yellowed = true;
                myText.SetColor(new Color(1, 0.8078432f, 0, 1));
            }
            t = Time.time;
        }
        yield return null;
    }
}

	public virtual void Main() {}
}
