/*
 * Displaces a mesh's vertices into Perlin noise terrain at start. Pressing Space picks a random
 * sample offset and rebuilds the terrain. A MeshFilter is added when missing.
 */
using UnityEngine;

public class PerlinNoisePlane : MonoBehaviour
{
	public float power = 3.0f;
	public float scale = 1.0f;
	
	private Vector2 v2SampleStart = new Vector2 (0, 0);

	public void Start()
	{
		MakeSomeNoise();
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			v2SampleStart = new Vector2(Random.Range( 0f, 100f), Random.Range( 0f, 100f));
			MakeSomeNoise();
		}
	}

	public void MakeSomeNoise()
	{
		var filter = GetComponent<MeshFilter>();
		if (filter == null)
			filter = (MeshFilter) gameObject.AddComponent(typeof(MeshFilter));
		Vector3[] vertices = filter.mesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			var x = v2SampleStart.x + vertices[i].x * scale;
			var z = v2SampleStart.y + vertices[i].z * scale;
			// PerlinNoise returns about 0 to 1, so subtracting 0.5 centers heights on zero; power
			// 3 gives roughly -1.5 to 1.5.
			vertices[i].y= (Mathf.PerlinNoise(x,z)-0.5f) * power;
		}
		filter.mesh.vertices = vertices;
		filter.mesh.RecalculateBounds();
		filter.mesh.RecalculateNormals();
	}

}
