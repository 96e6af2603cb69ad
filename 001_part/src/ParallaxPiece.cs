/*
 * Moves the object by the camera's travel since it was first found, scaled by layerVelocity with
 * vertical travel halved; xOnly changes x alone. The camera is looked up in Awake and again each
 * frame until one exists, which fixes both origins. The snap helpers round a value's fraction to a
 * quarter unit.
 */
using UnityEngine;

public class ParallaxPiece : MonoBehaviour
{
	public float layerVelocity = 1;


	private Transform cam;

	private Vector3 myZero;

	private Vector3 myPos;

	private Vector3 thisVector;

	private float minValue;

	public bool xOnly;

	public void Awake ()
	{
		tryRetrieveCamera ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (cam) {
			// If the camera moved (10, 4, 0) and layerVelocity is 0.5, the offset is (5, 1, 0)
			// after halving y.
			thisVector = (cam.position - myZero) * layerVelocity;
			
			
			thisVector.y = thisVector.y * 0.5f;
			
			if (xOnly) {
				Vector3 pos = transform.position;
				pos.x = (myPos + thisVector).x;
				transform.position = pos;
			} else {
				transform.position = myPos + thisVector;
			}
			
		} else {
			tryRetrieveCamera ();
		}
	}
	
	/// <summary>
	/// Records the camera and object positions at the moment of discovery as the zero points for
	/// the offset.
	/// </summary>
	private void tryRetrieveCamera ()
	{
		var mainCamera = Camera.main;
		cam = mainCamera ? mainCamera.transform : null;
		if (cam) {
			myZero = cam.position;
			myPos = transform.position;
		}
	}
	
	public Vector3 PixelSnapWithTarget (Vector3 v, Vector3 dir)
	{
		return new Vector3 (PixelSnapWithTarget (v.x, dir.x), PixelSnapWithTarget (v.y, dir.y), v.z);
	}
	
	public Vector3 PixelSnap (Vector3 v)
	{
		return new Vector3 (PixelSnap (v.x), PixelSnap (v.y), v.z);
	}

	/// <summary>
	/// Snaps to a quarter by direction: for 2.3, an e of 0 or more gives 2.25, and a negative e
	/// gives 2.5.
	/// </summary>
	public float PixelSnapWithTarget (float f, float e)
	{
		int ipart;
		float fpart;
		minValue = 0.25f;
		ipart = (int)f;
		f -= ipart;
		fpart = 0;
		while (fpart < 1) {
			if (!(Mathf.Abs (f) > fpart + minValue)) {
				if (e >= 0) {
					f = fpart;
					fpart = 1;
				} else {
					f = fpart + minValue;
					fpart = 1;
				}
			}
			fpart += minValue;
			if (ipart < 0)
				f *= -1;
		}
		return (ipart + f);
	}

	/// <summary>
	/// Rounds the fraction to the nearest quarter: 2.3 gives 2.25 because 0.05 is nearer than 0.2,
	/// and 2.4 gives 2.5.
	/// </summary>
	public float PixelSnap (float f)
	{
		int ipart;
		float fpart;
		minValue = 0.25f;
		ipart = (int)f;
		f -= ipart;
		fpart = 0;
		while (fpart < 1) {
			if (!(Mathf.Abs (f) > fpart + minValue)) {
				if (!(Mathf.Abs (f) - fpart > fpart + minValue - Mathf.Abs (f))) {
					f = fpart;
					fpart = 1;
				} else {
					f = fpart + minValue;
					fpart = 1;
				}
			}
			fpart += minValue;
		}
		return (ipart + f);
	}






}
