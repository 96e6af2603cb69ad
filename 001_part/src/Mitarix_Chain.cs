/*
 * Component whose Start, Update and Main are all empty, so it adds no behavior.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Rewired;
using UI=UnityEngine.UI;

[Serializable]
public class Mitarix_Chain : MonoBehaviour
{
	public Mitarix_Chain () {}

	public virtual void Start() {}

	public virtual void Update() {}

	public virtual void Main() {}
}
