/*
 * Uses the same toggle-to-code mapping as the in-game options, but reads and writes only the saved
 * InputType preference and does not switch a live input manager.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MobileControlsMenuController : MonoBehaviour {
public Toggle fixedToggle;
public Toggle floatToggle;
public Toggle swipeToggle;

public virtual void OnEnable (){
// With no saved value this defaults to 1, so Fixed starts selected.
int inputType = PlayerPrefs.GetInt("InputType", 1);
fixedToggle.isOn = inputType == 1;
floatToggle.isOn = inputType == 0;
swipeToggle.isOn = inputType == 2;
}

public virtual void updateControls (){
int inputType = 0;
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
}

public virtual void Main() {
}

}
