/*
 * Once at start, negates the y axis of the main camera's projection, so the view renders upside
 * down.
 */
using UnityEngine;

public class FlipCamera : MonoBehaviour {

    
		public void Start()
		{
			var m = Camera.main.projectionMatrix;
	        m *= Matrix4x4.Scale(new Vector3(1, -1, 1));
	        Camera.main.projectionMatrix = m;
		}


}
