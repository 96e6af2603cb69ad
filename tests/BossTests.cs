/*
 * Tests for the three boss levels. Each test opens a level with Play.Level and drives the fight
 * with Session steps, checking the boss's phases along the way through its layer, its visible art,
 * and what it throws. StrikeBoss does the shared dash-and-hit step, and LevelCompleteTests also
 * calls it. EndsWithTheBossTime checks the closing texts, the saved best time and that no engine
 * error was logged.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// Waits until the hero's superDashTime is off, dashes, reports a hit between the hero and the
	/// boss, then runs two frames before the caller checks the result.
	/// </summary>
	public static void StrikeBoss(Session s, GameObject boss)
	{
		Play.Until(s, () => !Play.Hero.superDashTime);
		Play.Dash(s);
		s.Hit(Play.Hero.gameObject, boss);
		s.Run(2);
	}

	static void EndsWithTheBossTime(Session s)
	{
		// The time is read while the stage-cleared title shows, before waiting up to 600 frames
		// for the complete screen. The best score there is compared with convertCounterToString of
		// those seconds cut to a whole number, so 12.9 gives 12.
		Assert.Equal("STAGE CLEARED!", Harness.Text("WaveTitle"));
		string time = Harness.Text("BossTime");
		// The time text must be two digits, a dot and two digits, for example 07.35.
		Assert.Matches(@"^\d\d\.\d\d$", time);
		float seconds = Mitarix_EnemyGod.instance.getBossTime();
		Assert.True(Play.Until(s, () => Harness.Active("LevelCompleteScreen"), 600));
		Assert.Equal(time, Play.Inactive<BossTimeCounter>().getTimeString());
		Assert.Equal(Play.Inactive<LevelCompleteScreenController>().convertCounterToString((int)seconds), Harness.Text("CompleteBestScore"));
		Assert.Equal("NEW BEST TIME!", Harness.Text("CompleteYourBest"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Boss1ThrowsItsRockGetsItBackAndBreaksWhileItIsOut()
	{
		Session s = Play.Level(2);
		Mitarix_Boss1 boss = Object.FindObjectOfType<Mitarix_Boss1>();
		Assert.Equal("BOSS STAGE", Harness.Text("WaveTitle"));
		Assert.False(boss.zombie);
		Assert.True(Play.Until(s, () => boss.zombie, 600));
		Assert.True(Play.Until(s, () => boss.rock.gameObject.activeSelf, 600));
		// From these asserts, the boss is on layer 30 while its rock is out and on layer 10 once
		// the rock has been hit.
		Assert.Equal(30, boss.gameObject.layer);
		Assert.True(boss.myRock.flailChain.enabled);
		// Waits up to 1200 frames for the thrown rock to come back within 2 units of the boss
		// before hitting it.
		Assert.True(Play.Until(s, () => (boss.rock.transform.position - boss.transform.position).magnitude < 2, 1200));
		s.Do("hit Boss1 Rock");
		Assert.False(boss.rock.gameObject.activeSelf);
		Assert.Equal(10, boss.gameObject.layer);
		StrikeBoss(s, boss.gameObject);
		Assert.True(boss.myArt.activeSelf);
		// After the first strike the art still shows, so the test waits for layer 30 to return
		// before the second strike, which hides the art.
		Assert.True(Play.Until(s, () => boss.gameObject.layer == 30, 1200));
		StrikeBoss(s, boss.gameObject);
		Assert.False(boss.myArt.activeSelf);
		EndsWithTheBossTime(s);
	}

	/// <summary>
	/// The hero stands beyond a wall from the boss, in its reach; when it charges, it runs into the wall.
	/// </summary>
	static void WallStun(Session s, Mitarix_Boss2 boss, float side)
	{
		// Moves the hero one frame per step, for at most 200 steps, toward x = 30 * side until it
		// is within 1 unit. Side -1 aims at x = -30 and side 1 at x = 30.
		for (int i = 0; i < 200 && Mathf.Abs(Play.Hero.transform.position.x - 30 * side) > 1; i++)
			s.Do("hold " + (Play.Hero.transform.position.x < 30 * side ? "RightArrow" : "LeftArrow") + " 1");
		Assert.True(Play.Until(s, () => boss.zombie, 900));
		Assert.True(Play.Until(s, () => boss.arm.enabled, 600));
		// Multiplying by side makes one range serve both walls, so side -1 needs x between -28 and
		// -27.
		Assert.InRange(boss.transform.position.x * side, 27, 28);
		// The stun shows as layer 8 with the boss's Collider2D off, within 120 frames.
		Assert.True(Play.Until(s, () => boss.gameObject.layer == 8 && !boss.GetComponent<Collider2D>().enabled, 120));
	}

	[Fact]
	public void Boss2RunsIsStunnedByTheWallLosesBothHornsAndDiesOnTheThirdHit()
	{
		Session s = Play.Level(4);
		Mitarix_Boss2 boss = Object.FindObjectOfType<Mitarix_Boss2>();
		WallStun(s, boss, -1);
		StrikeBoss(s, boss.gameObject);
		// Each stunned strike moves one horn under arenaCenter and gives it a Rigidbody2D. After
		// the second horn, maxVel is 100.
		Assert.Same(boss.arenaCenter, boss.horn1.transform.parent);
		Assert.NotNull(boss.horn1.GetComponent<Rigidbody2D>());
		WallStun(s, boss, 1);
		StrikeBoss(s, boss.gameObject);
		Assert.Same(boss.arenaCenter, boss.horn2.transform.parent);
		Assert.Equal(100, boss.maxVel);
		Assert.True(boss.myArt.activeSelf);
		WallStun(s, boss, -1);
		StrikeBoss(s, boss.gameObject);
		Assert.False(boss.myArt.activeSelf);
		// One more hit after the art is hidden counts the boss as the single kill.
		s.Hit(Play.Hero.gameObject, boss.gameObject);
		Assert.Equal(1, Mitarix_EnemyGod.instance.numberOfKills);
		EndsWithTheBossTime(s);
	}

	[Fact]
	public void Boss3ThrowsItsSpearsInTurnAndDiesOnItsSecondHit()
	{
		Session s = Play.Level(6);
		Mitarix_Boss3 boss = Object.FindObjectOfType<Mitarix_Boss3>();
		Assert.Equal("FINAL BOSS", Harness.Text("WaveTitle"));
		// The spears come out in turn: index 1 within 1800 frames, then index 2 within 1800 more.
		Assert.True(Play.Until(s, () => boss.mySpears[1].gameObject.activeSelf, 1800));
		Assert.Equal("ZeusSpear", boss.mySpears[1].name);
		Assert.Equal(13, boss.mySpears[1].gameObject.layer);
		Assert.True(Play.Until(s, () => boss.mySpears[2].gameObject.activeSelf, 1800));
		StrikeBoss(s, boss.gameObject);
		// The first strike sets hurt. The test waits for hurt to clear before striking again.
		Assert.True(boss.hurt);
		Assert.True(boss.myArt.activeSelf);
		Assert.True(Play.Until(s, () => !boss.hurt, 600));
		StrikeBoss(s, boss.gameObject);
		Assert.False(boss.myArt.activeSelf);
		EndsWithTheBossTime(s);
	}
}
