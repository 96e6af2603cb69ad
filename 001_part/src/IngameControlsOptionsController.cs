/*
 * Sets three toggles from the input manager's active input type. When updated, it saves the chosen
 * type to PlayerPrefs under InputType and switches the manager to that type.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class IngameControlsOptionsController : MonoBehaviour {
public Toggle fixedToggle;
public Toggle floatToggle;
public Toggle swipeToggle;

public virtual void OnEnable (){
InputType inputType = EpicFlailInputManager.instance.getActiveInputType();
fixedToggle.isOn = inputType == InputType.Fixed;
floatToggle.isOn = inputType == InputType.Float;
swipeToggle.isOn = inputType == InputType.Swipe;
}

public virtual void updateControls (){
// Codes are Fixed 1, Float 0 and Swipe 2; if no toggle is on, 0 is kept.
int inputType = 0;
// The toggles are checked in order, so if several are on, the earliest wins.
if (fixedToggle.isOn) {
inputType = 1;
}
else 
if (floatToggle.isOn) {
inputType = 0;
}
else 
if (swipeToggle.isOn) {
inputType = 2;
}

PlayerPrefs.SetInt("InputType", inputType);
EpicFlailInputManager.instance.switchInputType((InputType)inputType);
}

public virtual void Main() {
}

}
