/*
 * Tests what follows the end of a level. GameOverTests covers the hero's death: slowed time, score
 * and unlock texts, saved epic-gear flags, and scores and achievements recorded in
 * PlayGameServices. LevelCompleteTests covers a win: texts, reports to Play Games or Steam, best
 * boss times, and the chain of levels that Next loads. Helpers end a level by striking the hero or
 * beating Boss1, and then wait for the matching screen.
 */
using System.Linq;
using Example;
using Prime31;
using Steamworks;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	[Fact]
	public void TheHerosDeathSlowsTimeAndShowsTheScoreAndWhatIsLeftToUnlock()
	{
		Session s = Play.Level(0);
		Play.Kill(s);
		Play.Kill(s);
		Play.Struck(s);
		Assert.True(Play.Hero.dead);
		// After the death, a further hit leaves nPlayers at 0 and time slowed. The two kills
		// become the best score, and that score is submitted to the leaderboard.
		s.Do("hit e Hero");
		Assert.Equal(0, Mitarix_EnemyGod.instance.nPlayers);
		Assert.True(Time.timeScale < 1);
		Assert.True(Play.Until(s, () => Harness.Active("GameOverScreen"), 600));
		Assert.Equal("2", Harness.Text("GameOverBestScore"));
		Assert.Equal("SCORE 25 TO UNLOCK EPIC HELMET", Harness.Text("GameOverUnlock"));
		Assert.False(Harness.Active("GameOverNextButton"));
		Assert.Equal(2, PlayGameServices.scores["YOUR_LEADERBOARD_ID_INITIATUS"]);
		s.Do("click RetryButton");
		s.Run(2);
		Assert.True(Harness.Loaded("Game"));
		Assert.False(Harness.Active("GameOverScreen"));
		// After Retry reloads Game, the test runs 300 frames before striking again. The menu
		// button on the next game over loads Menu.
		s.Run(300);
		Play.Struck(s);
		Assert.True(Play.Until(s, () => Harness.Active("GameOverScreen"), 600));
		s.Do("click GameOverMenuButton");
		s.Run(2);
		Assert.True(Harness.Loaded("Menu"));
	}

	/// <summary>
	/// Strikes the hero until it is dead, then overwrites numberOfKills before the game over screen
	/// appears. The screen and unlocks therefore use the given count, not the kills actually made.
	/// </summary>
	static Mitarix_GameOver Over(Session s, int kills)
	{
		while (!Play.Hero.dead) Play.Struck(s);
		Mitarix_EnemyGod.instance.numberOfKills = kills;
		Play.Until(s, () => Harness.Active("GameOverScreen"), 600);
		return Object.FindObjectOfType<Mitarix_GameOver>();
	}

	[Fact]
	public void EpicGearUnlocksAt25And50And75Kills()
	{
		// 60 kills pass 25 and 50 but not 75. Helmet and shield unlock, armor stays 0, and the
		// text names the last one unlocked.
		Over(Play.Level(0), 60);
		Assert.Equal(1, PlayerPrefs.GetInt("epicHelmet"));
		Assert.Equal(1, PlayerPrefs.GetInt("epicShield"));
		Assert.Equal(0, PlayerPrefs.GetInt("epicArmor"));
		Assert.Equal("EPIC SHIELD UNLOCKED!", Harness.Text("GameOverUnlock"));
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_HELMET", "YOUR_ACHIEVEMENT_ID_SHIELD" }, PlayGameServices.achievements.OrderBy(a => a));
		// With helmet and shield already saved, 75 kills unlock the armor.
		Over(Play.Level(0, false, "epicHelmet", "1", "epicShield", "1"), 75);
		Assert.Equal(1, PlayerPrefs.GetInt("epicArmor"));
		Assert.Equal("EPIC ARMOR UNLOCKED!", Harness.Text("GameOverUnlock"));
	}

	[Fact]
	public void AStoredBestAboveTheScoreShowsYourBest()
	{
		// With CHAINUS saved and a stored best of 50, a game over with 3 kills shows the stored 50
		// as YOUR BEST and shows the Next button.
		Session s = Session.Start(false, false, "tutorialDone", "1", "CHAINUS", "1");
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_INITIATUS", 50, "");
		s.Do("scene Game");
		s.Run(200);
		Over(s, 3);
		Assert.Equal("YOUR BEST", Harness.Text("GameOverYourBest"));
		Assert.Equal("50", Harness.Text("GameOverBestScore"));
		Assert.True(Harness.Active("GameOverNextButton"));
	}

	[Fact]
	public void ADeathOnABossLevelIsNoBestTime()
	{
		Session s = Play.Level(2);
		Mitarix_Boss1 boss = Object.FindObjectOfType<Mitarix_Boss1>();
		Assert.True(Play.Until(s, () => boss.rock.gameObject.activeSelf, 900));
		s.Do("hit Rock Hero");
		Assert.True(Play.Until(s, () => Harness.Active("GameOverScreen"), 600));
		// A death before the boss is beaten submits no score at all.
		Assert.Empty(PlayGameServices.scores);
	}
}

public class LevelCompleteTests
{
	/// <summary>
	/// Starts at 9 kills, so one more kill makes 10, the best score the complete screen must show.
	/// The steam flag is passed on to Play.Level.
	/// </summary>
	static Session Complete(bool steam)
	{
		Session s = Play.Level(0, steam);
		Mitarix_EnemyGod.instance.numberOfKills = 9;
		Play.Kill(s);
		Play.Struck(s);
		Play.Until(s, () => Harness.Active("LevelCompleteScreen"), 600);
		return s;
	}

	[Fact]
	public void TheCompleteScreenReportsToPlayGamesAndGoesToTheNextLevel()
	{
		Session s = Complete(false);
		Assert.Equal("NEXT LEVEL", Harness.Text("NextLevelButtonText"));
		Assert.Equal("10", Harness.Text("CompleteBestScore"));
		Assert.Equal("SCORE 25 TO UNLOCK EPIC HELMET", Harness.Text("CompleteUnlock"));
		Assert.Equal(10, PlayGameServices.scores["YOUR_LEADERBOARD_ID_INITIATUS"]);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_INITIATUS", PlayGameServices.achievements);
		s.Do("click NextLevelButton");
		s.Run(2);
		Assert.True(Harness.Loaded("Game"));
		// Next from the first level saves currentLevel 1 and reloads Game.
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void OnSteamTheCompleteScreenReportsToSteam()
	{
		Complete(true);
		// On Steam, the same score of 10 goes to the INITIATUS leaderboard.
		Assert.Equal(10, SteamUserStats.leaderboards["INITIATUS"]);
		Assert.True(SteamUserStats.GetAchievement("INITIATUS"));
	}

	/// <summary>Waits the given frames, then beats Boss1: its rock caught, two strikes.</summary>
	static string WinBoss1(Session s, int wait)
	{
		s.Run(wait);
		Mitarix_Boss1 boss = Object.FindObjectOfType<Mitarix_Boss1>();
		// Waits up to 1800 frames for the rock to be out and within 2 units of the boss, then hits
		// it.
		Play.Until(s, () => boss.rock.gameObject.activeSelf && (boss.rock.transform.position - boss.transform.position).magnitude < 2, 1800);
		s.Do("hit Boss1 Rock");
		// Two rounds: each waits up to 1200 frames for the boss to leave layer 30, then strikes.
		// The method returns the best time shown.
		for (int i = 0; i < 2; i++)
		{
			Play.Until(s, () => boss.gameObject.layer != 30, 1200);
			BossTests.StrikeBoss(s, boss.gameObject);
		}
		Assert.True(Play.Until(s, () => Harness.Active("LevelCompleteScreen"), 600));
		return Harness.Text("CompleteBestScore");
	}

	[Fact]
	public void OnSteamASlowerBossWinAfterAFasterOneIsNoNewBest()
	{
		Session s = Play.Level(2, true);
		// The waits are 900, 0 and 400 frames, so the second win is the fastest. After the third
		// win, YOUR BEST must stay for 120 frames and the shown best must still be the second's
		// time.
		WinBoss1(s, 900);
		s.Do("click CompleteRetryButton");
		s.Run(200);
		string fastest = WinBoss1(s, 0);
		s.Do("click CompleteRetryButton");
		s.Run(200);
		WinBoss1(s, 400);
		Assert.False(Play.Until(s, () => Harness.Text("CompleteYourBest") != "YOUR BEST", 120));
		Assert.Equal(fastest, Harness.Text("CompleteBestScore"));
	}

	[Fact]
	public void NextGoesToGameThenGame2ThenTheMenu()
	{
		// Starting from level 5, each Next raises currentLevel: 6 loads Game, 7 loads Game 2, and
		// the one after that loads Menu.
		Session s = Play.Level(5);
		Play.Inactive<LevelCompleteScreenController>().onNextLevelButton();
		s.Run(2);
		Assert.Equal(6, PlayerPrefs.GetInt("currentLevel"));
		Assert.True(Harness.Loaded("Game"));
		Play.Inactive<LevelCompleteScreenController>().onNextLevelButton();
		s.Run(2);
		Assert.Equal(7, PlayerPrefs.GetInt("currentLevel"));
		Assert.True(Harness.Loaded("Game 2"));
		Play.Inactive<LevelCompleteScreenController>().onNextLevelButton();
		s.Run(2);
		Assert.True(Harness.Loaded("Menu"));
	}
}
