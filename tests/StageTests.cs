/*
 * Plays through the tutorial, the pause menu, the chained level and the versus setup. The
 * tutorial's three kills leave numberOfKills at 0, and the first kill after its screens counts.
 * Pausing sets timeScale to 0 and resuming restores 1.5. The chained level ties the hero to a
 * pillar with a joint and a line renderer.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void AFreshInstallPlaysTheTutorialThenTheGateStartsTheGame()
	{
		Session s = Harness.Start();
		s.Do("click PlayButton");
		s.Run(40);
		s.Do("click LetsFightButton");
		s.Run(200);
		Assert.True(Harness.Active("TutorialUI"));
		Assert.Equal(3, Play.Fighters.Count(f => !f.dead));
		for (int i = 0; i < 3; i++) Play.Kill(s);
		Assert.Equal(0, Mitarix_EnemyGod.instance.numberOfKills);
		Assert.True(Play.Until(s, () => Harness.Active("Tutorial2UI"), 300));
		Assert.False(Harness.Active("TutorialUI"));
		s.Do("key Space");
		// Space on the second tutorial screen saves tutorialDone, which later starts use to skip
		// the tutorial.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialDone"));
		Assert.True(Play.Until(s, () => Harness.Active("Tutorial3UI"), 300));
		s.Do("key Space");
		Assert.True(Play.Until(s, () => Harness.Active("KillCounterParent"), 1200));
		Assert.True(Play.Until(s, () => Harness.Text("WaveTitle") == "FIGHT!", 300));
		Play.Kill(s);
		Assert.Equal(1, Mitarix_EnemyGod.instance.numberOfKills);
		Assert.Empty(Engine.errors);
	}
}

public class PauseTests
{
	[Fact]
	public void PausingStopsTimeAndTheControlsUntilResumedAndQuitGoesToTheMenu()
	{
		// InputType 1 brings up the on-screen FixedControlsGroup, which the pause menu hides.
		Session s = Play.Level(0, false, "InputType", "1", "sfxvolume", "0.7");
		s.Do("key P");
		Assert.True(Harness.Active("PauseMenu"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("sfxvolume"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Harness.Active("FixedControlsGroup"));
		s.Do("click ResumeButton");
		Assert.Equal(1.5f, Time.timeScale);
		Assert.True(Harness.Active("FixedControlsGroup"));
		// The pad's Start button pauses as well.
		s.Do("button StartButton");
		Assert.True(ZalroTor.instance.paused);
		s.Do("click PauseOptionsButton");
		Assert.True(Harness.Get<UnityEngine.UI.Toggle>("PauseSfxToggle").isOn);
		s.Do("click PauseSfxToggle");
		Assert.Equal(0f, PlayerPrefs.GetFloat("sfxvolume"));
		s.Do("click PauseBackButton");
		// Escape on the pause screen resumes; the second Escape pauses again so Quit can be
		// clicked.
		s.Do("key Escape");
		Assert.False(ZalroTor.instance.paused);
		Assert.Equal(1.5f, Time.timeScale);
		s.Do("key Escape");
		s.Do("click QuitButton");
		s.Run(2);
		Assert.True(Harness.Loaded("Menu"));
		Assert.False(Harness.Loaded("Game"));
	}
}

public class ChainTests
{
	[Fact]
	public void TheChainedLevelLeashesTheHeroToTheLeaningPillar()
	{
		Session s = Play.Level(1);
		Assert.True(Harness.Active("Chainus"));
		Assert.True(Play.Hero.chained && Play.Hero.myJoint.enabled);
		Transform pillar = GameObject.Find("Pillar").transform;
		// Pulling right tips the pillar to a z angle between 180 and 360.
		s.Do("hold RightArrow 60");
		Assert.True(pillar.eulerAngles.z > 180 && pillar.eulerAngles.z < 360);
		LineRenderer chain = GameObject.Find("Chain").GetComponent<LineRenderer>();
		s.Run(1);
		// One step later, the chain runs from the pillar at its first point to the hero at its
		// second.
		Assert.Equal(Play.Hero.transform.position.x, chain.positions[1].x, 3);
		Assert.Equal(pillar.position, chain.positions[0]);
		s.Do("hold RightArrow 300");
		// Even after a long pull, the hero stays between 30 and 39.01 units from the pillar.
		Assert.InRange((Play.Hero.transform.position - pillar.position).magnitude, 30, 39.01f);
	}
}

public class VersusTests
{
	[Fact]
	public void VersusAimsAtTheVersusTargetsAndLeavesTheSavedEpicGearOff()
	{
		// In versus the hero aims at versusTargets and does not put on the saved epic helmet.
		Session s = Play.Level(0, false, "versus", "1", "epicHelmet", "1");
		Assert.True(Play.Hero.versus);
		Assert.Same(Play.Hero.versusTargets, Play.Hero.myTargets);
		Assert.False(Play.Hero.helmetOn);
	}
}
