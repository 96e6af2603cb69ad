using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;

/// <summary>Plays a level of the example's game scene the way a player would.</summary>
public static class Play
{
	/// <summary>The level's scene after its gate has started the game; the rolls are seeded.</summary>
	public static Session Level(int level, bool steam = false, params string[] prefs) { return Level(level, 1, steam, prefs); }

	public static Session Level(int level, int seed, bool steam, params string[] prefs)
	{
		List<string> all = new List<string> { "tutorialDone", "1", "currentLevel", level.ToString() };
		all.AddRange(prefs);
		Session s = Harness.Start(steam, false, all.ToArray());
		UnityEngine.Random.InitState(seed);
		s.Do("scene " + (level == 7 ? "Game 2" : "Game"));
		s.Run(200);
		return s;
	}

	public static Mitarix_Hero Hero { get { return GameObject.Find("Hero").GetComponent<Mitarix_Hero>(); } }

	public static Mitarix_Hero[] Fighters { get { return Engine.AllObjects().Where(g => g.name == "e" && g.activeInHierarchy).Select(g => g.GetComponent<Mitarix_Hero>()).ToArray(); } }

	public static bool Until(Session s, Func<bool> done, int frames = 1200)
	{
		for (int i = 0; i < frames && !done(); i++) s.Run(1);
		return done();
	}

	/// <summary>The first fighter that a contact would reach: alive, and not in the middle of its own dash.</summary>
	public static Mitarix_Hero Target(Session s)
	{
		Until(s, () => Session.Find("e") != null && !Session.Find("e").GetComponent<Mitarix_Hero>().dead && Session.Find("e").layer != 10 && !Hero.superDashTime);
		return Session.Find("e").GetComponent<Mitarix_Hero>();
	}

	public static void Dash(Session s, string direction = "RightArrow")
	{
		s.Do("hold " + direction + " 2");
		s.Do("key Space");
		s.Run(1);
	}

	/// <summary>A fighter's dash reaches the hero.</summary>
	public static void Struck(Session s)
	{
		Until(s, () => Fighters.Any(e => e.gameObject.layer == 10 && !e.dead) && Hero.gameObject.layer != 10);
		s.Hit(Fighters.First(e => e.gameObject.layer == 10 && !e.dead).gameObject, Hero.gameObject);
		s.Run(1);
	}

	/// <summary>The hero dashes into this fighter once it is in reach.</summary>
	public static void StrikeAt(Session s, Mitarix_Hero e)
	{
		Until(s, () => e.gameObject.layer != 10 && !Hero.superDashTime && !e.ricochet);
		Dash(s);
		s.Hit(Hero.gameObject, e.gameObject);
		s.Run(2);
	}

	/// <summary>The hero strikes the first fighter in reach until its armour is gone and it falls.</summary>
	public static Mitarix_Hero Kill(Session s)
	{
		Mitarix_Hero e = Target(s);
		for (int i = 0; i < 5 && !e.dead; i++) StrikeAt(s, e);
		return e;
	}

	public static T Inactive<T>() where T : Component
	{
		return Engine.AllObjects().Select(g => g.GetComponent<T>()).First(c => c != null);
	}
}
