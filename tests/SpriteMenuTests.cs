/*
 * Drives the classic sprite menu by keyboard and mouse. Arrows move a yellow highlight and skip
 * locked entries, and Space confirms. Starting a level loads the Game scene and saves its index,
 * mode and difficulty to PlayerPrefs. It also checks the versus arena choice, the volume sliders,
 * and a key rebinding that the game then uses.
 */
using Example;
using UnityEngine;
using Xunit;

public class SpriteMenuTests
{
	static Session Open(params string[] prefs)
	{
		Session s = Harness.Start(false, false, prefs);
		s.Do("scene Classic Menu");
		s.Run(30);
		return s;
	}

	static void Press(Session s, string key)
	{
		s.Do("key " + key);
		s.Run(40);
	}

	static Color Colour(string button) { return GameObject.Find(button).GetComponent<TextMesh>().color; }

	/// <summary>
	/// The colour of the highlighted entry.
	/// </summary>
	static readonly Color Yellow = new Color(1, 0.8078432f, 0, 1);

	[Fact]
	public void ArrowsSkipLockedButtonsAndTheDashKeyStartsTheChosenLevel()
	{
		Session s = Open();
		Press(s, "Space");
		Assert.True(Harness.Active("ModeGroup"));
		// Insane shows grey, locked, while no insane preference is set.
		Assert.Equal(new Color(0.3254902f, 0.3254902f, 0.3254902f, 1), Colour("insane"));
		Press(s, "RightArrow");
		Assert.Equal("2. CHAINUS", Harness.Text("mode"));
		Assert.Equal("chainus", Object.FindObjectOfType<Mitarix_MainMenu>().modeSprite.sprite.name);
		// Down twice ends on back and up once on normal, so the locked insane entry is never
		// highlighted.
		Press(s, "DownArrow");
		Press(s, "DownArrow");
		Assert.Equal(Yellow, Colour("back"));
		Press(s, "UpArrow");
		Assert.Equal(Yellow, Colour("normal"));
		Press(s, "Space");
		s.Run(5);
		Assert.True(Harness.Loaded("Game"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal("CHAINUS", PlayerPrefs.GetString("currentMode"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void InsaneOnceUnlockedSavesItsDifficulty()
	{
		Session s = Open("insane", "1");
		Press(s, "Space");
		// Once unlocked, insane can be reached with the down arrow, and its name is saved as
		// currentDifficulty.
		Press(s, "DownArrow");
		Press(s, "DownArrow");
		Press(s, "Space");
		s.Run(5);
		Assert.True(Harness.Loaded("Game"));
		Assert.Equal("insane", PlayerPrefs.GetString("currentDifficulty"));
	}

	[Fact]
	public void AMouseClickRunsTheNearestButton()
	{
		Session s = Open();
		// A click at (640,450) runs the button nearest to it, here the options entry.
		s.Do("mouse 640 450");
		s.Run(60);
		Assert.True(Harness.Active("OptionsMenuGroup"));
	}

	[Fact]
	public void VersusStartsTheLastArenaInGame2()
	{
		Session s = Open();
		// The entry nearest (640,390) opens versus and sets the versus preference to 1.
		s.Do("mouse 640 390");
		s.Run(60);
		Assert.True(Harness.Active("VersusGroup"));
		Assert.Equal(1, PlayerPrefs.GetInt("versus"));
		// Seven steps right reach the last arena, EVERYWHERE. It loads Game 2 with currentLevel 7,
		// the same mapping Play.Level uses for level 7.
		for (int i = 0; i < 7; i++) Press(s, "RightArrow");
		Assert.Equal("EVERYWHERE", Harness.Text("versus2"));
		Press(s, "Space");
		Press(s, "Space");
		s.Run(5);
		Assert.True(Harness.Loaded("Game 2"));
		Assert.Equal(7, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void VolumeSlidersStepByAHundredthAndSetTheBars()
	{
		Session s = Open("sfxvolume", "0.5", "musicvolume", "0.5");
		Press(s, "DownArrow");
		Press(s, "Space");
		// Holding right for 10 steps raises sfx from 0.5 to 0.6, a hundredth per step, and the
		// bar's x scale follows the volume.
		s.Do("hold RightArrow 10");
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sfxvolume"), 3);
		Assert.Equal(0.6f, GameObject.Find("SfxBar").transform.localScale.x, 3);
		Press(s, "DownArrow");
		// Sixty hundredths would take 0.5 below zero, but the music volume stops at 0.
		s.Do("hold LeftArrow 60");
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicvolume"));
		Assert.Equal(0f, GameObject.Find("MusicBar").transform.localScale.x);
	}

	[Fact]
	public void ABindingTakesTheNextFreeKeyAndTheHeroMovesWithIt()
	{
		Session s = Open();
		Press(s, "DownArrow");
		Press(s, "Space");
		Press(s, "DownArrow");
		Press(s, "DownArrow");
		Press(s, "Space");
		Assert.True(Harness.Active("ControlsMenuGroup"));
		Assert.Equal("LeftArrow", Harness.Text("LEFTKey"));
		Press(s, "DownArrow");
		Press(s, "DownArrow");
		Press(s, "Space");
		s.Run(20);
		Assert.Equal("PRESS KEY", Harness.Text("LEFTKey"));
		// A is already bound, so the menu shows TAKEN and keeps listening; J is free and is saved
		// as p1left.
		Press(s, "A");
		Assert.Equal("TAKEN", Harness.Text("LEFTKey"));
		Press(s, "J");
		Assert.Equal("J", Harness.Text("LEFTKey"));
		Assert.Equal("J", PlayerPrefs.GetString("p1left"));

		// With the tutorial marked done, the Game scene starts a normal fight, and holding J now
		// moves the hero more than a unit to the left.
		PlayerPrefs.SetInt("tutorialDone", 1);
		s.Do("scene Game");
		s.Run(400);
		float x = GameObject.Find("Hero").transform.position.x;
		s.Do("hold J 20");
		Assert.True(GameObject.Find("Hero").transform.position.x < x - 1);
	}
}
