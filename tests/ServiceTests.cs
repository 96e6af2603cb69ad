/*
 * Calls the score and id services directly through their singleton instances after a plain start.
 * The last argument of reportScore marks a timed boss level, where the lower value is kept;
 * otherwise the higher score wins.
 */
using System.Collections.Generic;
using Example;
using Prime31;
using Steamworks;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void OfflineScoresKeepTheHigherScoreAndTheLowerBossTime()
	{
		Harness.Start();
		OfflineScoreService scores = OfflineScoreService.instance;
		scores.reportScore("INITIATUS", 12, false);
		scores.reportScore("INITIATUS", 9, false);
		Assert.Equal(12, scores.getScore("INITIATUS"));
		scores.reportScore("DISLIKUS", 80, true);
		Assert.Equal(80, scores.getScore("DISLIKUS"));
		scores.reportScore("DISLIKUS", 95, true);
		scores.reportScore("DISLIKUS", 61, true);
		Assert.Equal(61, scores.getScore("DISLIKUS"));
	}

	[Fact]
	public void TizenIdsMapBothWays()
	{
		Harness.Start();
		// The mapping works both ways. An unknown item id gives an empty string, while an unknown
		// product id throws KeyNotFoundException.
		Assert.Equal("000000596045", TizenIdsMapping.instance.getItemIdFromProductId("com.valmeria.epic.unlockminotaurus"));
		Assert.Equal("com.valmeria.epic.unlockzius", TizenIdsMapping.instance.getProductIdFromItemId("000000596046"));
		Assert.Equal(string.Empty, TizenIdsMapping.instance.getProductIdFromItemId("1"));
		Assert.Throws<KeyNotFoundException>(() => TizenIdsMapping.instance.getItemIdFromProductId("x"));
	}

	[Fact]
	public void PlayGamesKeepsTheBestScoreAndReportsAchievements()
	{
		Harness.Start();
		EpicFlailPlayGameServicesManager games = EpicFlailPlayGameServicesManager.instance;
		games.reportScore("CHAINUS", 30, false);
		games.reportScore("CHAINUS", 20, false);
		games.reportScore("ZIUS", 90, true);
		games.reportScore("ZIUS", 70, true);
		Assert.Equal(30, games.getScore("CHAINUS"));
		Assert.Equal(70, games.getScore("ZIUS"));
		// A level with no reported score reads 0.
		Assert.Equal(0, games.getScore("BUTCHERIUS"));
		games.reportAchievement("Helmet");
		// The achievement name is turned into its Play Games id before it is reported.
		Assert.Contains("YOUR_ACHIEVEMENT_ID_HELMET", PlayGameServices.achievements);
	}

	[Fact]
	public void SteamKeepsTheBestScoreAndAnswersLater()
	{
		Session s = Harness.Start(true);
		EpicFlailSteamManager steam = EpicFlailSteamManager.instance;
		steam.reportScore("CHAINUS", 30, false);
		steam.reportScore("CHAINUS", 20, false);
		steam.reportScore("ZIUS", 90, true);
		steam.reportScore("ZIUS", 70, true);
		// getPlayerScoreAsync returns the stored best at once, but calls the callback only later.
		// answer is still -1 until the session runs two steps.
		Assert.Equal(30, steam.getPlayerScoreAsync("CHAINUS", (level, score) => { }));
		int answer = -1;
		Assert.Equal(70, steam.getPlayerScoreAsync("ZIUS", (level, score) => answer = score));
		Assert.Equal(-1, answer);
		s.Run(2);
		Assert.Equal(70, answer);
		steam.unlockAchievement("armor");
		Assert.True(SteamUserStats.GetAchievement("armor"));
	}
}
