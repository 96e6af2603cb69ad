/*
 * Opens standalone prototype scenes one at a time and checks what each one builds. These are
 * voxels from image pixels, a noise terrain rebuilt on Space, a boat driven by the arrows, and a
 * car caching its parts. The rest are a raft pushed up by water, a flipped camera projection, a
 * shadow camera with a replacement shader, and GL triangles drawn after render.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class PrototypeTests
{
	static Session Open(string scene)
	{
		Session s = Harness.Start();
		s.Do("scene " + scene);
		s.Run(2);
		return s;
	}

	static GameObject[] Named(string name) { return Engine.AllObjects().Where(g => g.name == name).ToArray(); }

	[Fact]
	public void Convert2dTo3d1BuildsAVoxelForEachLitPixel()
	{
		Session s = Open("Convert2dTo3d1");
		s.Run(20);
		// Skip(1) leaves out the first object named Voxel; the rest are one per lit pixel.
		GameObject[] voxels = Named("Voxel").Skip(1).ToArray();
		Assert.Equal(15, voxels.Length);
		// A pixel of brightness 3/16 sets the red channel to 3/16 and places the voxel at z =
		// -3/16 * 10 = -1.875.
		Assert.Equal(new Vector3(3, 3, -3f / 16 * 10), voxels[2].transform.position);
		Assert.Equal(3f / 16, voxels[2].GetComponent<Renderer>().material.color.r, 3);
	}

	[Fact]
	public void Convert2dTo3dRebuildsTheVoxelsAfterEachRender()
	{
		Session s = Open("Convert2dTo3d");
		RenderTexture image = Object.FindObjectOfType<Convert2dTo3d>().myTexture;
		// Voxels are indexed 12 to a row, so 10 * 12 + 10 is grid cell (10,10), the cell pixel
		// (40,40) falls in. Grey 0.5 gives z = -0.5 * 10 = -5, and black lifts the voxel above y =
		// 1000.
		Transform voxel = Object.FindObjectOfType<Convert2dTo3d>().myVoxels[10 * 12 + 10];
		image.SetPixel(40, 40, new Color(0.5f, 0.5f, 0.5f));
		s.Run(1);
		Assert.Equal(new Vector3(40, 40, -5), voxel.position);
		image.SetPixel(40, 40, Color.black);
		s.Run(1);
		Assert.True(voxel.position.y > 1000);
	}

	[Fact]
	public void PerlinNoisePlaneMakesANewTerrainOnSpace()
	{
		Session s = Open("PerlinNoisePlane");
		Mesh mesh = Object.FindObjectOfType<MeshFilter>().mesh;
		float[] first = mesh.vertices.Select(v => v.y).ToArray();
		// Heights stay within ±1.5 and take more than 10 distinct values.
		Assert.All(first, y => Assert.InRange(y, -1.5f, 1.5f));
		Assert.True(first.Distinct().Count() > 10);
		// Reseeding before Space keeps the new terrain repeatable.
		Random.InitState(7);
		s.Do("key Space");
		float[] second = mesh.vertices.Select(v => v.y).ToArray();
		Assert.NotEqual(first, second);
	}

	[Fact]
	public void BoatThrustsAndTurnsWithTheArrows()
	{
		Session s = Open("Boat");
		Transform boat = GameObject.Find("Boat").transform;
		s.Do("hold UpArrow 30");
		Assert.True(boat.GetComponent<Rigidbody>().velocity.y > 0);
		Quaternion before = boat.rotation;
		s.Do("hold RightArrow 30");
		Assert.NotEqual(before.eulerAngles, boat.rotation.eulerAngles);
	}

	[Fact]
	public void CarCachesItsParts()
	{
		Open("Car");
		Car car = Object.FindObjectOfType<Car>();
		Assert.Same(car.gameObject, car.myGO);
		Assert.Same(car.GetComponent<Rigidbody>(), car.myRigidbody);
	}

	[Fact]
	public void WaterPushesABodyUp()
	{
		Session s = Open("NewBehaviourScript");
		s.Run(10);
		Assert.True(GameObject.Find("Raft").GetComponent<Rigidbody>().velocity.y > 0);
	}

	[Fact]
	public void FlipCameraMirrorsTheProjection()
	{
		Open("FlipCamera");
		// A negative m11 means the projection's y axis is flipped.
		Assert.True(Camera.main.projectionMatrix.m11 < 0);
	}

	[Fact]
	public void SNLightRendersWithTheReplacementShader()
	{
		Session s = Open("SNLight");
		Camera cam = GameObject.Find("ShadowCamera").GetComponent<Camera>();
		int renders = cam.renderCount;
		s.Run(3);
		Assert.Equal(renders + 3, cam.renderCount);
		Assert.Equal("ShadowReplacement", cam.replacementShader.name);
	}

	[Fact]
	public void CameraTestDrawsTwoTrianglesAfterRender()
	{
		Open("CameraTest");
		Assert.Equal(GL.TRIANGLES, GL.mode);
		Assert.Equal(6, GL.vertices.Count);
		Assert.Equal(new Vector3(1, 0.5f, 1), GL.vertices[1]);
	}
}
