/*
 * Pooled shadow: Follow hands it a transform and shows it, LateUpdate copies that transform's x
 * each frame, and Free clears it, hides it and marks it available again.
 */
using UnityEngine;

public class Mitarix_Shadow : MonoBehaviour {

	public bool available = true;
	public Transform target;

	public virtual void Follow(Transform t)
	{
		target = t;
		available = false;
		gameObject.SetActive(true);
	}

	public virtual void Free()
	{
		target = null;
		available = true;
		gameObject.SetActive(false);
	}

	// Only x follows; the shadow keeps its own floor height.
	public virtual void LateUpdate()
	{
		if(target == null) return;
		Vector3 p = transform.position;
		p.x = target.position.x;
		transform.position = p;
	}
}
