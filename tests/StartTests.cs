/*
 * Tests start the game through Harness sessions, which are driven by s.Do commands and s.Run frame
 * counts before asserting. They check which managers object is active, that GameSceneManager and
 * Mitarix_Music stay single and keep the 0.4 volume, that stored bindings are kept, and that
 * scenes and levels run 300 frames with no engine errors.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Counts live objects that carry a T component, used to check that extra loads leave exactly
	/// one.
	/// </summary>
	static int Count<T>() where T : Component { return Engine.AllObjects().Count(g => g.GetComponent<T>() != null); }

	[Fact]
	public void StartUpKeepsOneManagerAndOneMusicAtTheSavedVolume()
	{
		Session s = Harness.Start(false, false, "musicvolume", "0.5");
		Assert.True(Harness.Loaded("ManagersScene") && Harness.Loaded("Menu"));
		Assert.True(Harness.Active("NonSteamManagers"));
		Assert.False(Harness.Active("SteamManagers"));
		Assert.Equal(0.4f, Mitarix_Music.instance.myAudio.volume, 3);
		Assert.Equal("Space", PlayerPrefs.GetString("p1dash"));
		Assert.Equal(1, PlayerPrefs.GetInt("INITIATUS"));

		// A second managers scene destroys its own GameSceneManager.
		SceneManager.LoadScene("ManagersScene", LoadSceneMode.Additive);
		s.Run(1);
		Assert.Equal(1, Count<GameSceneManager>());

		// The game's own music replaces the menu's, and only one stays.
		s.Do("scene Game");
		s.Run(2);
		Assert.Equal(1, Count<Mitarix_Music>());
		Assert.False(Mitarix_Music.instance.menuVersion);
		Assert.Equal(0.4f, Mitarix_Music.instance.myAudio.volume, 3);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SteamStartShowsTheSteamManagers()
	{
		Harness.Start(true);
		Assert.True(Harness.Active("SteamManagers"));
		Assert.False(Harness.Active("NonSteamManagers"));
		Assert.True(PlatformsManagersSwitcher.steamEnabled);
	}

	[Fact]
	public void SavedBindingsAreKeptOnStart()
	{
		Harness.Start(false, false, "p1dash", "X");
		Assert.Equal("X", PlayerPrefs.GetString("p1dash"));
		// p1up was not passed to Start yet must read UpArrow, so a saved p1dash does not block the
		// other default bindings.
		Assert.Equal("UpArrow", PlayerPrefs.GetString("p1up"));
	}

	[Fact]
	public void EverySceneBuildsAndRuns300FramesWithoutAnException()
	{
		// Two fixed scenes plus every name in Prototypes.Names each get a fresh session with
		// tutorialDone set to 1.
		foreach (string scene in new[] { "Classic Menu", "Game 2" }.Concat(Prototypes.Names))
		{
			Session s = Harness.Start(false, false, "tutorialDone", "1");
			s.Do("scene " + scene);
			s.Run(300);
			Assert.True(Harness.Loaded(scene));
			Assert.Empty(Engine.errors);
		}
		// Levels 0 to 7 each run 300 frames, with Engine.errors checked after every level.
		for (int level = 0; level < 8; level++)
		{
			Play.Level(level).Run(300);
			Assert.Empty(Engine.errors);
		}
	}
}
