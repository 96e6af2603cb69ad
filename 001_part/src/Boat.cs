/*
 * Steers a rigidbody from the arrow keys every frame. Up pushes it along its own local up axis.
 * Right and Left ease its rotation toward a look rotation tilted to one side. A downward raycast
 * from its position runs after the input.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
	private Rigidbody myRigidbody;
	private Transform myTransform;
		
	private RaycastHit hit;
	 
	public float distanceToAvoid;


	// Use this for initialization
	public void Start ()
	{
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	public void Update ()
	{ 
		if (Input.GetKey (KeyCode.UpArrow)) {
			myRigidbody.AddForce (myTransform.TransformDirection (new Vector3 (0, 5, 0)));
		}


		if (Input.GetKey (KeyCode.RightArrow)) {
			// The 0.01 factor moves only 1% of the remaining rotation each frame, so the turn is
			// gradual and depends on frame rate.
			myTransform.rotation = Quaternion.Lerp (myTransform.rotation, Quaternion.LookRotation (Vector3.down, myTransform.TransformDirection (new Vector3 (1, 1, 0.5f))), 0.01f);
		} else if (Input.GetKey (KeyCode.LeftArrow)) {
			myTransform.rotation = Quaternion.Lerp (myTransform.rotation, Quaternion.LookRotation (Vector3.down, myTransform.TransformDirection (new Vector3 (-1, 1, 0.5f))), 0.01f);
		}
		
		WaterPhysics ();
	}
	
	public void WaterPhysics ()
	{
		if (Physics.Raycast (transform.position, -Vector3.up, out hit)) {
			var distanceToGround = hit.distance;
		}
	}
}
