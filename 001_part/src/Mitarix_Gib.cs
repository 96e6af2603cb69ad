/*
 * Runs a timed sequence each time the object is enabled. It borrows a shadow from
 * Mitarix_ShadowGod and starts blood emission unless the linked hero is level 8 or above. It then
 * changes layers, stops the blood, shrinks, and finally deactivates itself. The hasShadow flag
 * makes the shadow be requested and dropped once per enable, whether the routine or OnDisable ends
 * it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Mitarix_Gib : MonoBehaviour
{
	public ParticleSystem blood;
	public GameObject myGO;
	public Vector3 initialPos;
	public Mitarix_Hero myHero;
	private bool noHero;
	private bool hasShadow;
	private Mitarix_Shadow myShadow;
	public float t;
	public virtual void Awake()
	{
		this.myGO = this.gameObject;
		// noHero is fixed in Awake, so a hero assigned later is ignored and the level check is
		// skipped.
		if (this.myHero == null)
		{
			this.noHero = true;
		}
	}

	public virtual void OnEnable()
	{
		if (!this.noHero && this.myHero.myLevel >= 8)
		{
			this.blood.Stop();
		}
		else
		{
			this.blood.enableEmission = true;
		}
		// Layer and scale are reset on every enable because the routine changes both.
		this.myGO.layer = 31;
		this.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		if (!this.hasShadow)
		{
			this.myShadow = Mitarix_ShadowGod.instance.Request(this.transform);
			this.hasShadow = true;
		}
		this.StartCoroutine_Auto(this.GibRoutine());
	}

	public virtual void OnDisable()
	{
		if (this.hasShadow)
		{
			Mitarix_ShadowGod.instance.Drop(this.myShadow);
		}
		this.hasShadow = false;
	}

	public virtual IEnumerator GibRoutine()
	{
		this.t = Time.time;
		// All waits count from t in scaled time: layer 11 from 2 s, blood stops at 3.5 s, layer 31
		// again at 5 s, and shrinking until 10 s.
		while ((double)(Time.time - this.t) < 2.0)
		{
			yield return null;
		}
		this.myGO.layer = 11;
		while ((double)(Time.time - this.t) < 3.5)
		{
			yield return null;
		}
		this.blood.Stop();
		while ((double)(Time.time - this.t) < 5.0)
		{
			yield return null;
		}
		this.myGO.layer = 31;
		while ((double)(Time.time - this.t) < 10.0)
		{
			yield return null;
			// Shrinks 0.1% per frame, so the end size depends on frame rate. At 60 fps, 300 frames
			// give 0.25 × 0.999^300 ≈ 0.185.
			this.transform.localScale *= 0.999f;
		}
		Mitarix_ShadowGod.instance.Drop(this.myShadow);
		this.hasShadow = false;
		this.myGO.active = false;
	}

	public virtual void Main()
	{
	}
}
