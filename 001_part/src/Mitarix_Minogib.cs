using UnityEngine;

[System.Serializable]
public class Mitarix_Minogib : MonoBehaviour
{
	// Use this for initialization

public Transform rootBone;
Transform myT;

public virtual void Start () {
myT = transform;
}
	
	public virtual void OnEnable () {
		rootBone.GetComponent<Rigidbody2D>().AddForce(new Vector3(0,1000,0));
	}
	
	// Update is called once per frame
	public virtual void FixedUpdate () {
		// Copies the root bone's pose every physics step so this object tracks the falling body.
		myT.position = rootBone.position;
		myT.rotation = rootBone.rotation;
	}
}
