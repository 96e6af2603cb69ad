/*
 * Runs a meter that callers fill through AddValue and that Update drains over time while the enemy
 * master is available. When a gain brings it to exactly 1, it enters a used state: the hero
 * flails, blood rain plays and the rain sound fades in. The used state ends in Update once the
 * meter falls below 0.001. Start must run first, because AddValue ignores input until woke is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Mitarix_EpicBar : MonoBehaviour
{
	private Color initialColor;

	public Slider barSlider;

	private SpriteRenderer sprite;

	public float percentage;

	public bool beingUsed;

	public ParticleSystem bloodRain;

	public float timer;

	public Mitarix_Hero myHero;

	public Mitarix_EnemyGod master;

	public GameObject title;

	public bool flailTime;

	public AudioSource rainSound;

	public float rainVolume;

	public bool woke;

	public virtual void Start()
	{
		rainSound = (AudioSource)((Component)bloodRain).GetComponent(typeof(AudioSource));
		master = Mitarix_EnemyGod.instance;
		barSlider.value = 0f;
		rainSound.volume = 0f;
		woke = true;
	}

	public virtual void EpicBye()
	{
		((Component)barSlider).gameObject.SetActive(false);
		((Component)this).gameObject.active = false;
	}

	public virtual void EpicHi()
	{
		((Component)barSlider).gameObject.SetActive(true);
		((Component)this).gameObject.active = true;
	}

	public virtual void Update()
	{
		// Each frame closes 3% of the gap toward the target, so the rain sound fades rather than
		// switching.
		rainSound.volume = Mathf.Lerp(rainSound.volume, rainVolume * PlayerPrefs.GetFloat("sfxvolume"), 0.03f);
		barSlider.value = percentage;
		if (beingUsed && !(percentage >= 0.001f))
		{
			barSlider.value = 0f;
			beingUsed = false;
			myHero.EpicFlail(false);
			flailTime = false;
			bloodRain.Stop();
			rainVolume = 0f;
		}
		if (master.available)
		{
			// A full bar drains in 25 seconds, and versus mode subtracts twice, halving that to
			// 12.5.
			percentage -= Time.deltaTime / 25f;
			if (PlayerPrefs.GetInt("versus") == 1)
			{
				percentage -= Time.deltaTime / 25f;
			}
			percentage = Mathf.Max(0f, Mathf.Min(1f, percentage));
		}
	}

	public virtual float AddValue(float f)
	{
		if (!woke)
		{
			return 0f;
		}
		// While the meter is in use, losses are ignored.
		if (beingUsed && !(f >= 0f))
		{
			return percentage;
		}
		if (beingUsed)
		{
			// Any non-negative gain during use becomes a fixed 0.025 per call.
			f = 0.025f;
		}
		percentage += f;
		percentage = Mathf.Max(0f, Mathf.Min(1f, percentage));
		if (beingUsed)
		{
			return percentage;
		}
		if (percentage == 1f && !beingUsed)
		{
			timer = 0f;
			barSlider.value = 1f;
			beingUsed = true;
			myHero.EpicFlail(true);
			flailTime = true;
			rainVolume = 0.55f;
			bloodRain.Play();
		}
		return percentage;
	}

	public virtual void Main()
	{
	}
}
