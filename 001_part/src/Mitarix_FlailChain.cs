/*
 * Each frame copies every point's world position into the line vertex with the same index, so the
 * line needs one vertex per point.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_FlailChain : MonoBehaviour
{
	public Transform[] points;

	public LineRenderer line;

	private int i;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		for (i = 0; i < points.Length; i++)
		{
			line.SetPosition(i, points[i].position);
		}
	}

	public virtual void Main()
	{
	}
}
