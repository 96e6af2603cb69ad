using System.Collections;
using UnityEngine;

/// <summary>
/// Boss 1's rock on its chain: thrown it flies free with the chain drawn, then it is pulled back
/// to the boss until the boss catches it.
/// </summary>
[System.Serializable]
public class Mitarix_Rock : MonoBehaviour
{
	public Rigidbody2D rig;
	public Mitarix_FlailChain flailChain;

	private const float pullSpeed = 60f;

	public virtual void Throw()
	{
		rig.isKinematic = false;
		flailChain.enabled = true;
		flailChain.line.enabled = true;
	}

	// The boss deactivates the rock when it catches it, and turns the chain off when it breaks;
	// either ends the pull.
	public virtual IEnumerator GetBack(Transform boss)
	{
		while (gameObject.activeInHierarchy && flailChain.enabled)
		{
			Vector2 toBoss = boss.position - rig.transform.position;
			rig.velocity = toBoss.sqrMagnitude > 1 ? toBoss.normalized * pullSpeed : Vector2.zero;
			yield return null;
		}
	}
}
