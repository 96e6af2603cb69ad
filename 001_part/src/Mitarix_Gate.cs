/*
 * Registers itself as the static instance, plays its Animation in Awake and moves the clip named
 * gate to 4 seconds in Start. The remaining public methods forward to eg and to ZalroTor.instance,
 * starting any returned coroutine on this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Gate : MonoBehaviour
{
	public Mitarix_EnemyGod eg;
	[NonSerialized]
	public static Mitarix_Gate instance;
	public virtual void Awake()
	{
		Mitarix_Gate.instance = this;
		this.gameObject.GetComponent<Animation>().Play();
	}

	public virtual void Start()
	{
		// Setting time on the clip state makes it continue from 4 s instead of from its start.
		this.gameObject.GetComponent<Animation>()["gate"].time = 4;
	}

	public virtual void LoadIt()
	{
		// Controls are disabled only when eg reports mode 0.
		if (this.eg.CheckModes(0))
		{
			this.eg.DisableControls(true);
		}
	}

	public virtual void StartIt()
	{
		this.StartCoroutine_Auto(this.eg.NextWave());
	}

	public virtual void LoadIt2()
	{
		this.eg.KickIt();
	}

	public virtual void GoDef()
	{
		this.StartCoroutine_Auto(ZalroTor.instance.GoDef());
	}

	public virtual void NoDef()
	{
		this.StartCoroutine_Auto(ZalroTor.instance.NoDef());
		this.eg.EnableControls();
	}

	public virtual void GlowUp()
	{
		ZalroTor.instance.GlowUp();
	}

	public virtual void PlayFullAnimation()
	{
		this.gameObject.GetComponent<Animation>().Play();
	}

	public virtual void Main()
	{
	}
}
