/*
 * Scrolls the sky texture by a fixed offset per frame, so the scroll speed depends on frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Fog : MonoBehaviour
{
	public Material skyMat;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		skyMat.SetTextureOffset("_MainTex", skyMat.GetTextureOffset("_MainTex") + new Vector2(0.0014f, 0.001f));
	}

	public virtual void Main()
	{
	}
}
