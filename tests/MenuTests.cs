/*
 * Checks the main menu's panel flow. A click hides the current panel at once and shows the next
 * one only after the switch completes. Escape or UICancel returns home, and Escape at home asks
 * whether to exit. It also checks the Play Games screens, the Steam variant's panels and overlay,
 * and the options toggles writing volumes to PlayerPrefs.
 */
using Example;
using Prime31;
using Steamworks;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Click(Session s, string button)
	{
		s.Do("click " + button);
		s.Run(40);
	}

	[Fact]
	public void PanelsSwitchOnTheAnimationEventAndBackGoesHomeOrAsksToExit()
	{
		Session s = Harness.Start();
		// Right after the click neither panel is active; the switch waits on the animation event.
		s.Do("click OptionsButton");
		Assert.False(Harness.Active("AndroidMainGroup"));
		Assert.False(Harness.Active("OptionsGroup"));
		s.Run(40);
		Assert.True(Harness.Active("OptionsGroup"));
		s.Do("key Escape");
		s.Run(40);
		Assert.True(Harness.Active("AndroidMainGroup"));
		Click(s, "ControlsButton");
		Assert.True(Harness.Active("MobileControlsGroup"));
		s.Do("button UICancel");
		s.Run(40);
		Assert.True(Harness.Active("AndroidMainGroup"));
		s.Do("key Escape");
		s.Run(40);
		Assert.True(Harness.Active("ExitConfirmationGroup"));
		Click(s, "NoButton");
		Click(s, "ExitButton");
		Click(s, "YesButton");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void RankingAndAchievementsOpenPlayGames()
	{
		Session s = Harness.Start();
		Click(s, "LeaderboardButton");
		Click(s, "AchievementsButton");
		Assert.Equal(new[] { "leaderboards", "achievements" }, PlayGameServices.screensShown);
	}

	[Fact]
	public void OnSteamRankingIsAPanelAchievementsTheOverlayAndControlsTheDesktopPanel()
	{
		// The Steam flag replaces the mobile main group with MainGroup, and achievements open the
		// Steam overlay instead of a panel.
		Session s = Harness.Start(true);
		Assert.True(Harness.Active("MainGroup"));
		Assert.False(Harness.Active("AndroidMainGroup"));
		Click(s, "LeaderboardButton");
		Assert.True(Harness.Active("SteamRankingGroup"));
		Click(s, "RankingBack");
		Click(s, "AchievementsButton");
		Assert.Equal(new[] { "Achievements" }, SteamFriends.overlaysShown);
		Click(s, "ControlsButton");
		Assert.True(Harness.Active("DesktopControlsGroup"));
	}

	[Fact]
	public void OptionsTogglesShowAndSaveTheVolumesAndOpenTheLinks()
	{
		// The volumes start at 1.0 and 0.0, so one click on each toggle flips them to 0 and 1.
		Session s = Harness.Start(false, false, "sfxvolume", "1.0", "musicvolume", "0.0");
		Click(s, "OptionsButton");
		Assert.True(Harness.Get<UnityEngine.UI.Toggle>("SfxToggle").isOn);
		Assert.False(Harness.Get<UnityEngine.UI.Toggle>("MusicToggle").isOn);
		Click(s, "SfxToggle");
		Click(s, "MusicToggle");
		Assert.Equal(0f, PlayerPrefs.GetFloat("sfxvolume"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("musicvolume"));
		Click(s, "TwitterButton");
		Click(s, "FacebookButton");
		Assert.Equal(new[] { "https://twitter.com/valmeria", "https://www.facebook.com/valmeria" }, Application.openedURLs);
	}
}
