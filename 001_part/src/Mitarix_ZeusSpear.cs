using UnityEngine;

/// <summary>
/// Boss 3's thrown spear: it flies along the force it is given, pointing where it flies.
/// </summary>
[System.Serializable]
public class Mitarix_ZeusSpear : MonoBehaviour
{
	public Rigidbody2D rig;

	public virtual void Throw(Vector2 force)
	{
		gameObject.name = "ZeusSpear";
		gameObject.layer = 13;
		rig.AddForce(force);
	}

	public virtual void Update()
	{
		if (rig.velocity.sqrMagnitude > 0) transform.rotation = Quaternion.FromToRotation(Vector3.right, rig.velocity);
	}
}
