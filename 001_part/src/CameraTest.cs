/*
 * After the camera renders, draws two overlapping triangles in viewport coordinates from 0 to 1
 * with the material's first pass; with no material it logs an error every frame.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour
{
	public Material mat;


	public void OnPostRender ()
	{
		if (!mat) {
			Debug.LogError ("Please Assign a material on the inspector");
		} else {
			GL.PushMatrix ();
			mat.SetPass (0);
			GL.LoadOrtho ();
			GL.Begin (GL.TRIANGLES);
			GL.Vertex3 (0, 0, 0);
			GL.Vertex3 (1, 0.5f, 1);
			GL.Vertex3 (0, 1, 0);
		
			GL.Vertex3 (1, 0, 0); 
			GL.Vertex3 (0, 0.5f, 1);
			GL.Vertex3 (1, 1, 0); 
			GL.End ();
			GL.PopMatrix ();
		}
	}
}
