/*
 * On a 2D collision it zeroes the other body's velocity and applies a force of 2000 along the
 * reversed normal of the first contact.
 */
using UnityEngine;

[System.Serializable]
public class Limits : MonoBehaviour
{
	public GameObject collisionObject;
	public Transform thisT;
	public bool leftLimit;
	
	public void  OnCollisionEnter2D ( Collision2D c  ){
		collisionObject = c.gameObject;
		collisionObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		collisionObject.GetComponent<Rigidbody2D>().AddForce( c.contacts[0].normal * -2000 );
	}
}
