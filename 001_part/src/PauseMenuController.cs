/*
 * Runs the in-game pause menu. Enabling it shows the main group, syncs the audio toggles with the
 * saved preferences and disables player controls, which are re-enabled when the menu is disabled.
 * Resuming restores the time scale saved on ZalroTor and hides the menu. Quitting hides the menu
 * and switches to the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PauseMenuController : MonoBehaviour
{
	public GameObject defaultGroup;
	public GameObject optionsGroup;
	public GameObject optionsControlsGroup;

	public Toggle sfxToggle;
	public Toggle musicToggle;
	public virtual void OnEnable(){
		//update the checkboxes based on what they actually are
		bool sfxToggleEnabled = ((float)PlayerPrefs.GetFloat("sfxvolume")) > 0;
		bool musicToggleEnabled = ((float)PlayerPrefs.GetFloat("musicvolume")) > 0;
		defaultGroup.SetActive(true);
		optionsGroup.SetActive(false);
		sfxToggle.isOn = sfxToggleEnabled;
		musicToggle.isOn = musicToggleEnabled;

		// Paired with OnDisable, so controls stay off only while this menu object is active.
		EpicFlailInputManager.instance.disableAllControls();
	}

	public virtual void OnDisable(){
		EpicFlailInputManager.instance.reenableControls();
	}

	/// <summary>
	/// Sets game speed back to the saved game speed.
	/// </summary>
	public virtual void resumeGame(){
		Time.timeScale = ZalroTor.instance.gameTime;
		ZalroTor.instance.paused = false;
		// Deactivating runs OnDisable, which gives control back to the player.
		this.gameObject.SetActive(false);
	}

	public virtual void moveToOptions(){
		defaultGroup.SetActive(false);
		optionsGroup.SetActive(true);
		//update the checkboxes based on what they actually are
		bool sfxToggleEnabled = ((float)PlayerPrefs.GetFloat("sfxvolume")) > 0;
		bool musicToggleEnabled = ((float)PlayerPrefs.GetFloat("musicvolume")) > 0;
		sfxToggle.isOn = sfxToggleEnabled;
		musicToggle.isOn = musicToggleEnabled;
		optionsControlsGroup.SetActive(true);
	}

	public virtual void moveToDefault(){
		defaultGroup.SetActive(true);
		optionsGroup.SetActive(false);
	}

	public virtual void quitGame(){
		this.gameObject.SetActive(false);
		// The menu is deactivated first, so controls are restored before the scene change begins.
		Time.timeScale = 1.75f;
		ZalroTor.instance.camMat.SetFloat("_Blend",1f);
		GameSceneManager.instance.switchToScene("Menu");
	}

	public virtual void onSFXToggleChange(){
		// Writes 1 or 0, matching the greater-than-zero test used when the toggles are read back.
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
}
