/*
 * Checks how the saved InputType setting picks the control scheme. Each test starts a level or the
 * menu with that setting and feeds input as Session.Do commands. It then looks at how far the hero
 * moved, its dash flags, the visible control groups and the saved preference.
 */
using Example;
using UnityEngine;
using Xunit;

public class ControlsTests
{
	/// <summary>
	/// Starts level 0 with the given InputType, sets the named axis to 1 and runs 20 frames. It
	/// returns the hero's change in x, so 0 means the axis was ignored.
	/// </summary>
	static float Moved(string inputType, string axis)
	{
		Session s = Play.Level(0, false, "InputType", inputType);
		float x = Play.Hero.transform.position.x;
		s.Do("axis " + axis + " 1");
		s.Run(20);
		return Play.Hero.transform.position.x - x;
	}

	[Fact]
	public void TheActiveSchemesJoystickMovesTheHeroAndSwipeIgnoresIt()
	{
		// From these asserts: scheme 1 follows only the fixed joystick axis, scheme 0 the floating
		// one, and scheme 2 (swipe) ignores the fixed axis.
		Assert.True(Moved("1", "FixedJoyHorizontal") > 1);
		Assert.True(Moved("0", "FloatJoyHorizontal") > 1);
		Assert.Equal(0, Moved("1", "FloatJoyHorizontal"));
		Assert.Equal(0, Moved("2", "FixedJoyHorizontal"));
	}

	[Fact]
	public void ASwipeInTheGameDashesTheHeroAlongIt()
	{
		Session s = Play.Level(0, false, "InputType", "2");
		Assert.True(Harness.Active("SwipeControlsGroup"));
		s.Do("swipe 300 300 600 300");
		Assert.True(Play.Hero.superDashTime);
		Assert.True(Play.Hero.dashVector.x > 0);
		// The last touch is the swipe's end point, (600, 300) on screen, converted to world units
		// by the main camera.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(600, 300, 0)), EpicFlailInputManager.instance.getLastTouchPosition());
	}

	[Fact]
	public void TheActionButtonAndRewiredsDashDash()
	{
		Session s = Play.Level(0, false, "InputType", "1");
		s.Do("hold RightArrow 2");
		s.Do("click FixedActionButton");
		Assert.True(Play.Hero.superDashTime);
		Play.Until(s, () => !Play.Hero.superDashTime);
		s.Do("button Dash");
		Assert.True(Play.Hero.superDashTime);
	}

	[Fact]
	public void AfterARollTheHeroDashesAgain()
	{
		Session s = Play.Level(0);
		// Holding Down and Right together for 2 frames gives a quickDash. The test waits up to 60
		// frames for it to end before dashing again.
		s.Do("hold DownArrow RightArrow 2");
		Assert.True(Play.Hero.quickDash);
		Assert.True(Play.Until(s, () => !Play.Hero.quickDash, 60));
		Play.Dash(s);
		Assert.True(Play.Hero.superDashTime);
	}

	[Fact]
	public void TheMenusSaveTheSchemeAndTheGameSwitchesItLive()
	{
		Session s = Harness.Start();
		s.Do("click ControlsButton");
		s.Run(40);
		Assert.True(Harness.Get<UnityEngine.UI.Toggle>("FixedToggle").isOn);
		// The menu shows Fixed selected by default, and choosing Float saves InputType 0.
		s.Do("click FloatToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("InputType"));

		PlayerPrefs.SetInt("tutorialDone", 1);
		s.Do("scene Game");
		s.Run(200);
		Assert.True(Harness.Active("FloatControlsGroup"));
		// P opens the pause menu, whose toggle shows the scheme saved in the main menu. After
		// switching to swipe, a second P shows only the swipe controls.
		s.Do("key P");
		s.Do("click PauseOptionsButton");
		Assert.True(Harness.Get<UnityEngine.UI.Toggle>("IngameFloatToggle").isOn);
		s.Do("click IngameSwipeToggle");
		Assert.Equal(2, PlayerPrefs.GetInt("InputType"));
		s.Do("key P");
		Assert.True(Harness.Active("SwipeControlsGroup"));
		Assert.False(Harness.Active("FloatControlsGroup"));
	}
}
