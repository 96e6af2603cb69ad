/*
 * Tilts the pillar each frame toward its horizontal offset from the first chain.
 */
using UnityEngine;

public class Mitarix_Pillar : MonoBehaviour {

	Transform myT;

	public Transform firstChain;

	Quaternion initRot;
	public void Start()
	{
		myT = transform;
		initRot = myT.rotation;
	}

	public void Update()
	{

		// Blending from the fixed start rotation at 0.1 holds the tilt at a tenth of the way to
		// the target, instead of easing further each frame.
		myT.rotation = Quaternion.Slerp(initRot, Quaternion.FromToRotation(Vector3.up, new Vector3(firstChain.position.x - myT.position.x,20,0)), 0.1f);
			
	}



}
