/*
 * Keeps one of three on-screen control groups active for a saved input type and reports joystick
 * axes for that type. Start hides all groups, loads the type from PlayerPrefs ("InputType",
 * default Swipe), selects its group through switchInputType and then shows it through
 * reenableControls. Other screens call disableAllControls and reenableControls to hide and restore
 * the controls without losing the selection.
 */
using UnityEngine;


[System.Serializable]
public class EpicFlailInputManager : MonoBehaviour
{
	[System.NonSerialized]
	public static EpicFlailInputManager instance;
	[System.NonSerialized]
	static private InputType defaultInputType = InputType.Swipe;

	private InputType inputType;
	public GameObject floatGroup;
	public GameObject fixedGroup;
	public GameObject swipeGroup;
	private GameObject activeGroup;
	
	private Vector3 lastWorldTouchX;
	
	
	public void Start()
	{
		instance = this;
		fixedGroup.SetActive( false );
		floatGroup.SetActive( false );
		swipeGroup.SetActive( false );
		
		inputType = retrieveSavedSetting();
		switchInputType(inputType);
		
		reenableControls();
		
		
	}
	
	public  void  disableAllControls (){
		fixedGroup.SetActive( false );
		floatGroup.SetActive( false );
		swipeGroup.SetActive( false );
	}
	
	public void reenableControls () {
		if(activeGroup != null)
		{
			activeGroup.SetActive( true );		
		}
	}
	
	
	
	
	private InputType retrieveSavedSetting()
	{
		int inputTypeRetrieved = PlayerPrefs.GetInt("InputType", (int)defaultInputType);
		return (InputType)inputTypeRetrieved;
	}
	
	public void setLastTouchPosition( Vector3 val )
	{		
		lastWorldTouchX = val;
	}
	
	public Vector3 getLastTouchPosition()
	{
		return lastWorldTouchX;
	}
	
	public void switchInputType( InputType newType )
	{
		// switchInputType only hides the old group and picks the new one without showing it, so
		// Start needs reenableControls afterwards.
		if(activeGroup != null)
			activeGroup.SetActive( false );	
		
		inputType = newType;
		
		switch(inputType)
		{
		case InputType.Float:
			activeGroup = floatGroup;
			break;
		case InputType.Fixed:
			activeGroup = fixedGroup;
			break;
		case InputType.Swipe:
			activeGroup = swipeGroup;
			break;
		// A stored int outside the enum maps to the float group here, while both axis getters
		// return 0 for it.
		default:
			activeGroup = floatGroup;
			break;
		}
		
		PlayerPrefs.SetInt("InputType", (int)newType);
		
	}
	
	public float getJoystickAxisX()
	{
		switch(inputType)
		{
		case InputType.Float:
			return ETCInput.GetAxis( "FloatJoyHorizontal" );
		case InputType.Fixed:
			return ETCInput.GetAxis( "FixedJoyHorizontal" );
		case InputType.Swipe:
			return 0; // returns 0 becasue taken care of by the swipe control script
		}
		return 0;
	}
	public float getJoystickAxisY()
	{
		switch(inputType)
		{
		case InputType.Float:
			return ETCInput.GetAxis( "FloatJoyVertical" );
		case InputType.Fixed:
			return ETCInput.GetAxis( "FixedJoyVertical" );
		case InputType.Swipe:
			return 0;
		}
		return 0;
	}
	
	public InputType getActiveInputType()
	{
		return inputType;
	}
	
	
}
