/*
 * Tests visual and audio effects in the first level: the gibs left by a kill, the scrolling sky
 * material, the push back at the arena edge, and the gate's low-pass filter on the music.
 * ShadowAndSoundTests covers pooled shadows and the dash sound. Objects are found through Engine
 * and the shadow and sound pools and then watched over frames with Play.Until.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void GibsBleedChangeLayersShrinkAndGoWithTheirShadows()
	{
		Session s = Play.Level(0);
		Mitarix_Hero e = Play.Kill(s);
		// Picks the active gib whose myHero is the fighter just killed, then the pooled shadow
		// whose target is that gib.
		Mitarix_Gib gib = Engine.AllObjects().Select(g => g.GetComponent<Mitarix_Gib>()).First(g => g != null && g.myHero == e && g.gameObject.activeSelf);
		Mitarix_Shadow shadow = Mitarix_ShadowGod.instance.allShadows.First(h => h.target == gib.transform);
		// The layer goes 31, 11 and back to 31 over the gib's life. Then the scale shrinks below
		// the starting 0.25, and the gib deactivates with its shadow returned to the pool.
		Assert.Equal(31, gib.gameObject.layer);
		Assert.Equal(0.25f, gib.transform.localScale.x);
		Assert.True(gib.blood.isPlaying);
		Assert.True(Play.Until(s, () => gib.gameObject.layer == 11));
		Assert.True(Play.Until(s, () => !gib.blood.isPlaying));
		Assert.True(Play.Until(s, () => gib.gameObject.layer == 31));
		s.Run(2);
		Assert.True(gib.transform.localScale.x < 0.25f);
		Assert.True(Play.Until(s, () => !gib.gameObject.activeSelf));
		Assert.True(shadow.available && !shadow.gameObject.activeSelf);
	}

	[Fact]
	public void TheSkyScrollsEachFrame()
	{
		Session s = Play.Level(0);
		Material sky = Object.FindObjectOfType<Mitarix_Fog>().skyMat;
		Vector2 before = sky.GetTextureOffset("_MainTex");
		s.Run(10);
		// Ten frames add (0.014, 0.01) to the offset, which is 0.0014 in x and 0.001 in y per
		// frame.
		Assert.Equal(before + new Vector2(0.014f, 0.01f), sky.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void TheArenaEdgePushesBack()
	{
		Session s = Play.Level(0);
		float x = Play.Hero.transform.position.x;
		s.Do("hit Hero LeftLimit -30 0");
		// Touching LeftLimit must push the hero toward larger x.
		Assert.True(Play.Hero.transform.position.x > x);
	}

	[Fact]
	public void TheGateMufflesTheMusicAndOpensItAgain()
	{
		Session s = Harness.Start(false, false, "tutorialDone", "1");
		s.Do("scene Game");
		AudioLowPassFilter muffle = Object.FindObjectOfType<ZalroTor>().abafo;
		// The cutoff first drops to 1500 or less and then rises to at least 22000, each within 300
		// frames.
		Assert.True(Play.Until(s, () => muffle.cutoffFrequency <= 1500, 300));
		Assert.True(Play.Until(s, () => muffle.cutoffFrequency >= 22000, 300));
	}
}

public class ShadowAndSoundTests
{
	[Fact]
	public void AFightersShadowFollowsItAndReturnsToThePoolOnItsDeath()
	{
		Session s = Play.Level(0);
		Mitarix_Hero e = Play.Target(s);
		Mitarix_Shadow shadow = Mitarix_ShadowGod.instance.allShadows.First(h => h.target == e.transform);
		s.Run(30);
		// After 30 frames the shadow matches the fighter's x to 3 decimal places and stays at y =
		// -0.5.
		Assert.Equal(e.transform.position.x, shadow.transform.position.x, 3);
		Assert.Equal(-0.5f, shadow.transform.position.y);
		Play.Kill(s);
		Assert.True(shadow.available);
		Assert.False(shadow.gameObject.activeSelf);
	}

	[Fact]
	public void ADashPlaysItsSoundAtTheSavedEffectsVolume()
	{
		// An sfxvolume of "0.5" is saved before the level starts. The playing "dash" source must
		// then have volume 0.5 and sit at the hero's x.
		Session s = Play.Level(0, false, "sfxvolume", "0.5");
		Play.Dash(s);
		AudioSource dash = Mitarix_SoundGod.instance.allSources.First(a => a.isPlaying && a.clip.name == "dash");
		Assert.Equal(0.5f, dash.volume);
		Assert.Equal(Play.Hero.transform.position.x, dash.transform.position.x, 3);
	}
}
