/*
 * Boots a game session with platform flags and saved preferences, then lets tests look up scene
 * objects by name. Tests run one at a time because they share static state such as PlayerPrefs and
 * singleton instances.
 */
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game and reads what it shows.</summary>
public static class Harness
{
	public static Session Start(bool steam = false, bool amazon = false, params string[] prefs)
	{
		Debug.quiet = true;
		Session s = Session.Start(steam, amazon, prefs);
		s.Run(2);
		return s;
	}

	public static T Get<T>(string name) where T : Component
	{
		GameObject g = Session.Find(name);
		return g == null ? null : g.GetComponent<T>();
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so an inactive panel reads as absent here.
	/// </summary>
	public static bool Active(string name) { return GameObject.Find(name) != null; }

	public static string Text(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) return null;
		UnityEngine.UI.Text t = g.GetComponent<UnityEngine.UI.Text>();
		return t != null ? t.text : g.GetComponent<TextMesh>().text;
	}

	public static bool Loaded(string scene) { return UnityEngine.SceneManagement.SceneManager.GetSceneByName(scene).isLoaded; }
}
