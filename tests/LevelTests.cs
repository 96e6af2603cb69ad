/*
 * Plays levels through the Play helpers and checks the combat rules. It covers waves and kill
 * counts, camera scrolling and parallax, and armour pieces that break and drop as pickups others
 * may wear. It also covers the epic bar's flail and drain rate, and how a spear is picked up and
 * thrown. Play.Level seeds Unity's random generator, so which fighter comes first and what it
 * wears are repeatable.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void WavesComeAtTheHeroAndTheRequiredKillsClearTheStage()
	{
		Session s = Play.Level(0);
		Assert.Equal("FIGHT!", Harness.Text("WaveTitle"));
		// The start positions of the camera and the mountains let the test check that the stage
		// scrolls and that the mountains follow at half the camera's speed.
		Transform cam = Camera.main.transform, mountains = GameObject.Find("Mountains").transform;
		float camX = cam.position.x, mountainsX = mountains.position.x;
		Mitarix_Hero e = Play.Target(s);
		float gap = Mathf.Abs(e.transform.position.x - Play.Hero.transform.position.x);
		// A charging fighter must aim at the hero. The product is positive only when the arrow's x
		// and the offset to the hero share a sign.
		Assert.True(Play.Until(s, () => e.superDash, 600));
		Assert.True(e.arrowVector.x * (Play.Hero.transform.position.x - e.transform.position.x) > 0);
		for (int kill = 1; kill <= 10; kill++)
		{
			Mitarix_Hero killed = Play.Kill(s);
			Assert.Equal(kill, Mitarix_EnemyGod.instance.numberOfKills);
			// The first kill's gib sits one unit above its fighter.
			if (kill == 1) Assert.Equal(new Vector3(0, 1, 0), killed.gib1h.localPosition);
		}
		Assert.Equal("10", Harness.Text("KillCounter"));
		Assert.True(cam.position.x > camX);
		// Parallax rule: if the camera moves 10 units, the mountains must move 5, checked to 2
		// decimals.
		Assert.Equal((cam.position.x - camX) * 0.5f, mountains.position.x - mountainsX, 2);
		Assert.Equal("STAGE CLEARED!", Harness.Text("WaveTitle"));
		// A cleared stage goes on until the hero falls; then the level is complete.
		Play.Struck(s);
		Assert.True(Play.Hero.dead);
		// Completing level 0 unlocks the next level, CHAINUS, which is saved as 1 in PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("CHAINUS"));
		Assert.True(Play.Until(s, () => Harness.Active("LevelCompleteScreen"), 600));
		Assert.Empty(Engine.errors);
	}
}

public class ArmourTests
{
	[Fact]
	public void HitsBreakShieldThenHelmetThenArmourAndEachDropsAsAPickup()
	{
		// Seed 10 on level 5 gives a wave whose living fighters' levels add up to 7, with a first
		// target wearing shield, helmet and armour.
		Session s = Play.Level(5, 10, false);
		Mitarix_Hero e = Play.Target(s);
		Assert.Equal(7, Play.Fighters.Where(f => !f.dead).Sum(f => f.myLevel));
		Assert.True(e.shieldOn && e.helmetOn && e.armorOn);
		// Each dash strike removes one piece, in the order shield, helmet, armour. A fighter still
		// wearing a piece survives the hit.
		Play.StrikeAt(s, e);
		Assert.False(e.shieldOn);
		Assert.True(e.helmetOn && !e.dead);
		// Drops carry one-letter names: s for the shield, h and a for the helmet and armour.
		GameObject drop = Session.Find("s");
		Play.StrikeAt(s, e);
		Assert.False(e.helmetOn);
		Assert.True(e.armorOn);
		Play.StrikeAt(s, e);
		Assert.False(e.armorOn);
		Assert.False(e.dead);
		Assert.True(Harness.Active("h") && Harness.Active("a"));

		Mitarix_Hero other = Play.Fighters.First(f => f != e && !f.dead && !f.shieldOn);
		// Wait until the drop reaches layer 12, the layer a landed spear also ends on, before a
		// fighter touches it.
		Assert.True(Play.Until(s, () => drop.layer == 12));
		// A fighter without a shield that touches the drop puts the shield on, and the pickup is
		// deactivated.
		s.Hit(other.gameObject, drop);
		s.Run(2);
		Assert.True(other.shieldOn);
		Assert.False(drop.activeSelf);
	}

	[Fact]
	public void EpicPiecesGoBackOnlyToThePlayer()
	{
		// The epicShield preference starts the hero wearing the epic shield.
		Session s = Play.Level(0, false, "epicShield", "1");
		Assert.True(Play.Hero.shieldOn && Play.Hero.epicShield);
		Play.Struck(s);
		Assert.False(Play.Hero.shieldOn);
		Assert.False(Play.Hero.dead);
		GameObject drop = Session.Find("3");
		Assert.True(Play.Until(s, () => drop.layer == 12));
		Mitarix_Hero e = Play.Fighters.First(f => !f.dead);
		s.Hit(e.gameObject, drop);
		s.Run(2);
		// An enemy touching an epic piece leaves it in place; only the hero can wear it again.
		Assert.False(e.shieldOn);
		Assert.True(drop.activeSelf);
		s.Hit(Play.Hero.gameObject, drop);
		s.Run(2);
		Assert.True(Play.Hero.shieldOn && Play.Hero.epicShield);
		Assert.False(drop.activeSelf);
	}
}

public class EpicBarTests
{
	[Fact]
	public void AFullBarGivesTheFlailBloodRainAndSlowMotionUntilItDrains()
	{
		Session s = Play.Level(0);
		Mitarix_EpicBar bar = Object.FindObjectOfType<Mitarix_EpicBar>();
		System.Func<int> flails = () => Engine.AllObjects().Count(g => g.name == "Flail" && g.activeInHierarchy);
		Assert.Equal(0, flails());
		while (!bar.beingUsed) Play.Kill(s);
		Assert.True(Play.Hero.flailOn);
		Assert.Equal(1, flails());
		// The flail's fourth part sits 6 units along the first part's local x axis.
		Assert.Equal(6, Play.Hero.flailParts[0].InverseTransformPoint(Play.Hero.flailParts[3].position).x, 3);
		Assert.True(bar.bloodRain.isPlaying);
		Assert.Equal("EPIC FLAIL!", Harness.Text("KillCounter"));
		// Play runs at a timeScale of 1.5, as the pause test shows, so a value below 1.5 means
		// slow motion.
		Assert.True(Time.timeScale < 1.5f);
		// The flail ends by itself once the bar drains, within 2400 steps, and the blood rain and
		// flail object go with it.
		Assert.True(Play.Until(s, () => !Play.Hero.flailOn, 2400));
		Assert.False(bar.bloodRain.isPlaying);
		Assert.Equal(0, flails());
	}

	/// <summary>
	/// Measures the drain as the fraction of the bar lost per second. It adds half a bar, waits
	/// until Mitarix_EnemyGod.instance.available, runs 60 steps, and divides the drop in percentage
	/// by the game time elapsed.
	/// </summary>
	static float Drain(Session s)
	{
		Mitarix_EpicBar bar = Object.FindObjectOfType<Mitarix_EpicBar>();
		bar.AddValue(0.5f);
		Play.Until(s, () => Mitarix_EnemyGod.instance.available);
		float before = bar.percentage, start = Time.time;
		s.Run(60);
		return (before - bar.percentage) / (Time.time - start);
	}

	[Fact]
	public void TheBarDrainsIn25SecondsAndIn12AndAHalfInVersus()
	{
		// A full bar lasting 25 seconds drains 1/25 = 0.04 per second. Versus mode halves that
		// time, giving 0.08.
		Assert.Equal(1 / 25f, Drain(Play.Level(0)), 3);
		Assert.Equal(1 / 12.5f, Drain(Play.Level(0, false, "versus", "1")), 3);
	}
}

public class SpearTests
{
	[Fact]
	public void AKnockedSpearIsPickedUpThrownAndKills()
	{
		// Seed 6 on level 5 gives a fighter carrying a spear. The spear object itself stays
		// inactive until it is thrown.
		Session s = Play.Level(5, 6, false);
		Play.Target(s);
		Mitarix_Spear spear = Play.Inactive<Mitarix_Spear>();
		Assert.Contains(Play.Fighters, f => f.spearOn);
		Assert.False(spear.gameObject.activeSelf);
		// A flying spear is named Spear and sits on layer 13. Hitting the floor turns it into a
		// pickup named w on layer 12.
		Assert.True(Play.Until(s, () => spear.flying, 1200));
		Assert.Equal("Spear", spear.name);
		Assert.Equal(13, spear.gameObject.layer);
		s.Hit(spear.gameObject, GameObject.Find("Floor"));
		s.Run(2);
		Assert.Equal("w", spear.name);
		Assert.Equal(12, spear.gameObject.layer);

		// The hero takes a grounded spear by touching it, and dashing throws it, tagged Player1.
		s.Hit(Play.Hero.gameObject, spear.gameObject);
		s.Run(1);
		Assert.True(Play.Hero.spearOn);
		Assert.False(spear.gameObject.activeSelf);
		Play.Dash(s);
		Assert.True(Play.Until(s, () => spear.flying, 60));
		Assert.Equal("Player1", spear.tag);
		// The victim has no shield but still wears a helmet, yet the thrown spear kills it in one
		// hit, whereas a dash strike removes only one piece.
		Mitarix_Hero victim = Play.Fighters.First(f => !f.dead && !f.shieldOn && f.helmetOn);
		int kills = Mitarix_EnemyGod.instance.numberOfKills;
		s.Hit(spear.gameObject, victim.gameObject);
		s.Run(2);
		Assert.True(victim.dead);
		Assert.True(spear.killed);
		// After a kill the spear takes the enemy13 sprite.
		Assert.Equal("enemy13", spear.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(kills + 1, Mitarix_EnemyGod.instance.numberOfKills);
	}
}
