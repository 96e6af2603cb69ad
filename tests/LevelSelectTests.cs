/*
 * Drives the level select screen. Levels cycle by arrows, swipes and the stick, best scores come
 * from Play Games or Steam leaderboards, and paid levels unlock through Google or Amazon billing.
 * OpenLevelSelect clicks Play and leaves 40 steps for the panel switch. Click leaves 3 steps so
 * labels update before a test reads them. A level's name saved as 1 in PlayerPrefs marks that
 * level unlocked.
 */
using Example;
using Prime31;
using Steamworks;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	static Session OpenLevelSelect(Session s)
	{
		s.Run(2);
		s.Do("click PlayButton");
		s.Run(40);
		return s;
	}

	static void Click(Session s, string button)
	{
		s.Do("click " + button);
		s.Run(3);
	}

	[Fact]
	public void ArrowsSwipesAndTheStickCycleTheLevelsWithWrap()
	{
		// Level 8 is locked but offers no unlock button, while level 3 does. Level 2 is open only
		// through the CHAINUS preference.
		Session s = OpenLevelSelect(Session.Start(false, false, "CHAINUS", "1"));
		Assert.Equal("1. INITIATUS", Harness.Text("LevelName"));
		Assert.Equal("LET'S FIGHT!", Harness.Text("LetsFightText"));
		// Moving left from level 1 wraps round to the last level, 8.
		Click(s, "LeftArrow");
		Assert.Equal("8. ETECETERUS", Harness.Text("LevelName"));
		Assert.Equal("LOCKED", Harness.Text("LetsFightText"));
		Assert.False(Harness.Active("UnlockButton"));
		// A right-to-left drag (x from 600 to 300) moves forward and wraps 8 back to 1. The
		// opposite drag goes back a level.
		s.Do("swipe 600 300 300 300");
		Assert.Equal("1. INITIATUS", Harness.Text("LevelName"));
		s.Do("swipe 300 300 600 300");
		Assert.Equal("8. ETECETERUS", Harness.Text("LevelName"));
		// Holding the stick right for 20 steps and then releasing it advances exactly one level,
		// from 8 to 1, so a held axis does not repeat within that time.
		s.Do("axis UIHorizontal 1");
		s.Run(20);
		s.Do("axis UIHorizontal 0");
		Assert.Equal("1. INITIATUS", Harness.Text("LevelName"));
		Click(s, "RightArrow");
		Click(s, "RightArrow");
		Assert.Equal("3. DISLIKUS", Harness.Text("LevelName"));
		Assert.True(Harness.Active("UnlockButton"));
		Click(s, "LeftArrow");
		// Left from level 3 reaches level 2, CHAINUS. Fighting on it stores its zero-based index,
		// 1, as currentLevel.
		Click(s, "LetsFightButton");
		s.Run(2);
		Assert.True(Harness.Loaded("Game"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void PlayGamesScoresLoadedAtSignInShowAndUnlockTheirLevels()
	{
		Session s = Session.Start();
		// Scores submitted before the screen opens are read at sign-in. A stored score unlocks its
		// level, so CHAINUS shows LET'S FIGHT with no preference set, while level 4 stays locked.
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_CHAINUS", 12, "");
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_DISLIKUS", 125, "");
		OpenLevelSelect(s);
		Click(s, "RightArrow");
		Assert.Equal("2. CHAINUS", Harness.Text("LevelName"));
		Assert.Equal("LET'S FIGHT!", Harness.Text("LetsFightText"));
		Assert.Equal("HIGH SCORE", Harness.Text("BestScoreTitle"));
		Assert.Equal("12", Harness.Text("BestScore"));
		Click(s, "RightArrow");
		// Level 3 records a time rather than a score. The value is shown as minutes.seconds, so
		// 125 becomes 02.05.
		Assert.Equal("BEST TIME", Harness.Text("BestScoreTitle"));
		Assert.Equal("02.05", Harness.Text("BestScore"));
		Click(s, "RightArrow");
		Assert.Equal("4. PLATFORMUS", Harness.Text("LevelName"));
		Assert.Equal("LOCKED", Harness.Text("LetsFightText"));
	}

	[Fact]
	public void SteamScoresShowWhenSteamAnswers()
	{
		Session s = Session.Start(true, false, "MINOTAURUS", "1");
		// Leaderboard values set after start still reach the screen when it opens, so 33 shows for
		// level 1.
		SteamUserStats.leaderboards["INITIATUS"] = 33;
		SteamUserStats.leaderboards["MINOTAURUS"] = 61;
		OpenLevelSelect(s);
		Assert.Equal("33", Harness.Text("BestScore"));
		Assert.False(Harness.Active("UnlockButton"));
		// Four steps right reach level 5, whose time of 61 shows as 01.01.
		for (int i = 0; i < 4; i++) Click(s, "RightArrow");
		Assert.Equal("BEST TIME", Harness.Text("BestScoreTitle"));
		Assert.Equal("01.01", Harness.Text("BestScore"));
	}

	[Fact]
	public void AnUnpaidPurchaseLeavesTheLevelLockedAndAPaidOneUnlocksIt()
	{
		Session s = OpenLevelSelect(Session.Start());
		int consumed = 0;
		// Counts consumptions so the test can check that a paid unlock consumes the purchase
		// exactly once.
		GoogleIABManager.consumePurchaseSucceededEvent += p => consumed++;
		Click(s, "RightArrow");
		// With billing unpaid the purchase does not go through, so the level stays locked and
		// nothing is consumed.
		Click(s, "UnlockButton");
		Assert.Equal("LOCKED", Harness.Text("LetsFightText"));
		GoogleIAB.SetPaidForTest(true);
		Click(s, "UnlockButton");
		Assert.Equal("LET'S FIGHT!", Harness.Text("LetsFightText"));
		Assert.Equal(1, PlayerPrefs.GetInt("CHAINUS"));
		Assert.Equal(1, consumed);
	}

	[Fact]
	public void LeftoverPurchasesAreConsumedAtStart()
	{
		Session s = Session.Start();
		GoogleIAB.SetPaidForTest(true);
		// A purchase left unconsumed is consumed within a few steps, without the level select
		// screen ever opening.
		GoogleIAB.purchaseProduct("com.valmeria.epic.unlockzius");
		string consumed = null;
		GoogleIABManager.consumePurchaseSucceededEvent += p => consumed = p.productId;
		s.Run(5);
		Assert.Equal("com.valmeria.epic.unlockzius", consumed);
	}

	[Fact]
	public void AmazonUnlocksOnlyWhenPaid()
	{
		Session s = OpenLevelSelect(Session.Start(false, true));
		// The Amazon start flag routes unlocking through the Amazon billing manager instead of
		// Google billing.
		Assert.True(EpicFlailAmazonBillingManager.amazonEnabled);
		Click(s, "RightArrow");
		Click(s, "UnlockButton");
		Assert.Equal("LOCKED", Harness.Text("LetsFightText"));
		AmazonIAP.AmazonStore.SetPaidForTest(true);
		Click(s, "UnlockButton");
		Assert.Equal("LET'S FIGHT!", Harness.Text("LetsFightText"));
	}
}
