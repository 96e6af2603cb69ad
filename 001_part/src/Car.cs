using UnityEngine;

public class Car : MonoBehaviour
{
	public GameObject myGO;
	public Transform myTransform;
	public Rigidbody myRigidbody;
	// Use this for initialization
	public void Start ()
	{
		// These are reassigned in Start, so inspector values are replaced.
		myGO = gameObject;
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
