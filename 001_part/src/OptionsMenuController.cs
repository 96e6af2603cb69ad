/*
 * Drives an options menu. On enable, it sets the sound-effects and music toggles from the saved
 * volume preferences, and the toggle callbacks write those preferences back as 1 or 0. Two buttons
 * open configured web addresses.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OptionsMenuController : MonoBehaviour
{
	public string twitterURL;
	public string facebookURL;
	public Toggle sfxToggle;
	public Toggle musicToggle;
	public Button controlsButton;
	public Button restorePurchaseButton;

	
	public virtual void Start ()
	{		
		if(PlatformsManagersSwitcher.steamEnabled){
			restorePurchaseButton.gameObject.SetActive(false);
		}
		// Gives the controls button initial focus, so keyboard or gamepad navigation has a
		// starting point.
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(controlsButton.gameObject);

		restorePurchaseButton.gameObject.SetActive(false);
	}

	public virtual void OnEnable(){
		//update the checkboxes based on what they actually are
		bool sfxToggleEnabled = ((float)PlayerPrefs.GetFloat("sfxvolume")) > 0;
		bool musicToggleEnabled = ((float)PlayerPrefs.GetFloat("musicvolume")) > 0;
		sfxToggle.isOn = sfxToggleEnabled;
		musicToggle.isOn = musicToggleEnabled;
	}
	public virtual void onTwitterButtonClicked(){
		Application.OpenURL(twitterURL);
	}
	public virtual void onFacebookButtonClicked(){
		Application.OpenURL(facebookURL);
	}

	public virtual void onSFXToggleChange(){
		// Volume is stored only as full (1) or silent (0).
		if(sfxToggle.isOn){
			PlayerPrefs.SetFloat("sfxvolume",1);
		}else{
			PlayerPrefs.SetFloat("sfxvolume",0);
		}
	}

	public virtual void onMusicToggleChange(){
		if(musicToggle.isOn){
			PlayerPrefs.SetFloat("musicvolume",1);
		}else{
			PlayerPrefs.SetFloat("musicvolume",0);
		}
	}

	public virtual void onRestorePurchasesClicked(){
	}
}
