/*
 * Keeps a single manager that seeds default key bindings, writes 1 to the PlayerPrefs key named
 * for level index 0, and tracks the one content scene open beside the managers scene, loading the
 * menu additively when none is open; switching loads the new scene additively, then unloads the
 * old one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Rewired;

[System.Serializable]

public class GameSceneManager : MonoBehaviour {
	[System.NonSerialized]
	public static GameSceneManager instance;

	Scene managersScene;
	public Scene otherActiveScene;

	[System.NonSerialized]
	public static string FIRST_SCENE_NAME = "Menu";

	public virtual void Awake () {

		// Later copies destroy their own GameObject, so only the first instance initialises.
		if (instance == null) {

			instance = this;
			initialise ();

		} else {

			Destroy (gameObject);
		}
	}

	public virtual void initialise () {

		managersScene = SceneManager.GetSceneByName("ManagersScene");

		// A fresh install has no key bindings saved and no level open.
		string[] bindings = { "p1up", "UpArrow", "p1down", "DownArrow", "p1left", "LeftArrow", "p1right", "RightArrow", "p1dash", "Space",
			"p2up", "W", "p2down", "S", "p2left", "A", "p2right", "D", "p2dash", "F" };
		// Entries are action/key pairs, and only missing keys are written, so saved bindings
		// survive.
		for (int b = 0; b < bindings.Length; b += 2)
			if (!PlayerPrefs.HasKey (bindings[b])) PlayerPrefs.SetString (bindings[b], bindings[b + 1]);
		PlayerPrefs.SetInt (FindObjectOfType<LevelInfoArchive> ().getLevelName (0), 1);

		if (SceneManager.sceneCount > 1) 
			otherActiveScene = SceneManager.GetSceneAt (1);
		else {

			SceneManager.LoadScene (FIRST_SCENE_NAME, LoadSceneMode.Additive);
			otherActiveScene = SceneManager.GetSceneByName (FIRST_SCENE_NAME);
		}
	}

	public virtual void switchToScene (string sceneName) {

		StartCoroutine ("loadSceneAsync", sceneName);
	}

	IEnumerator loadSceneAsync (string sceneName) {

		AsyncOperation async = SceneManager.LoadSceneAsync (sceneName, LoadSceneMode.Additive);
		yield return async;

		// Unloading waits until loading finishes, so a content scene stays open throughout.
		SceneManager.UnloadScene (otherActiveScene.name);
		otherActiveScene = SceneManager.GetSceneByName (sceneName);
	}
}
