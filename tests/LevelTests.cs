using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void WavesComeAtTheHeroAndTheRequiredKillsClearTheStage()
	{
		Random.InitState(3);
		Session s = Play.Level(0);
		Assert.Equal("FIGHT!", Harness.Text("WaveTitle"));
		Transform cam = Camera.main.transform, mountains = GameObject.Find("Mountains").transform;
		float camX = cam.position.x, mountainsX = mountains.position.x;
		Mitarix_Hero e = Play.Target(s);
		float gap = Mathf.Abs(e.transform.position.x - Play.Hero.transform.position.x);
		Assert.True(Play.Until(s, () => e.superDash, 600));
		Assert.True(e.arrowVector.x * (Play.Hero.transform.position.x - e.transform.position.x) > 0);
		for (int kill = 1; kill <= 10; kill++)
		{
			Play.Kill(s);
			Assert.Equal(kill, Mitarix_EnemyGod.instance.numberOfKills);
		}
		Assert.Equal("10", Harness.Text("KillCounter"));
		Assert.True(cam.position.x > camX);
		Assert.Equal((cam.position.x - camX) * 0.5f, mountains.position.x - mountainsX, 2);
		Assert.Equal("STAGE CLEARED!", Harness.Text("WaveTitle"));
		// A cleared stage goes on until the hero falls; then the level is complete.
		Play.Struck(s);
		Assert.True(Play.Hero.dead);
		Assert.Equal(1, PlayerPrefs.GetInt("CHAINUS"));
		Assert.True(Play.Until(s, () => Harness.Active("LevelCompleteScreen"), 600));
		Assert.Empty(Engine.errors);
	}
}
