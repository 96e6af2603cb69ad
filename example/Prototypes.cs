/*
 * Builds one small scene for each prototype component; Session registers every entry of Names as a
 * scene whose builder calls Build with that name. Each case creates a main camera through
 * MainCamera, then adds the prototype component and sets its fields. Voxel gives the shared
 * template object with a diffuse material, and Picture gives the input image. A name with no case
 * builds nothing.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>One small scene for each prototype script.</summary>
	public static class Prototypes
	{
		/// <summary>
		/// Each entry here must match a case label in Build exactly, or its registered scene is
		/// left empty.
		/// </summary>
		public static readonly string[] Names = { "Convert2dTo3d1", "Convert2dTo3d", "PerlinNoisePlane", "Boat", "Car", "NewBehaviourScript", "FlipCamera", "SNLight", "CameraTest" };

		static Camera MainCamera()
		{
			GameObject cam = Obj("Main Camera", null, 0, 0);
			cam.tag = "MainCamera";
			return Add<Camera>(cam);
		}

		static GameObject Voxel()
		{
			GameObject v = Obj("Voxel", null, 0, 0);
			Add<MeshRenderer>(v).sharedMaterial = new Material(new Shader("Diffuse"));
			return v;
		}

		/// <summary>A picture with a lit diagonal: grey levels rise along x, black elsewhere.</summary>
		public static Texture2D Picture(int size)
		{
			// Only the pixels where x == y get a grey of x/size; all others are black. For size
			// 16, (0,0) is black, (8,8) is 0.5 grey and (15,15) is 0.9375.
			Texture2D t = new Texture2D(size, size);
			for (int y = 0; y < size; y++)
				for (int x = 0; x < size; x++)
					t.SetPixel(x, y, x == y ? new Color(x / (float)size, x / (float)size, x / (float)size) : Color.black);
			return t;
		}

		public static void Build(string name)
		{
			switch (name)
			{
				case "Convert2dTo3d1":
				{
					MainCamera();
					Convert2dTo3d1 c = Add<Convert2dTo3d1>("Converter");
					c.myTexture = Picture(16);
					c.voxel = Voxel();
					c.xSkip = 1;
					c.ySkip = 1;
					c.zDepth = 10;
					c.tilesPerFrame = 16;
					break;
				}
				case "Convert2dTo3d":
				{
					Camera cam = MainCamera();
					// The 48×48 render texture gets a 16-bit depth buffer and is filled pixel by
					// pixel from a Picture of the same size, so the converter reads the diagonal
					// image through the camera's target.
					cam.targetTexture = new RenderTexture(48, 48, 16);
					Texture2D picture = Picture(48);
					for (int y = 0; y < 48; y++)
						for (int x = 0; x < 48; x++) cam.targetTexture.SetPixel(x, y, picture.GetPixel(x, y));
					Convert2dTo3d c = Add<Convert2dTo3d>(cam.gameObject);
					c.myTexture = cam.targetTexture;
					c.voxel = Voxel();
					c.xSkip = 4;
					c.ySkip = 4;
					c.zDepth = 10;
					c.tilesPerFrame = 8;
					break;
				}
				case "PerlinNoisePlane":
				{
					MainCamera();
					GameObject plane = Obj("Terrain");
					Mesh mesh = new Mesh();
					Vector3[] grid = new Vector3[100];
					// The 100 vertices form a flat 10×10 grid: i % 10 gives x and i / 10 gives z,
					// so i = 23 sits at (3, 0, 2). The mesh has vertices only, with no triangles.
					for (int i = 0; i < 100; i++) grid[i] = new Vector3(i % 10, 0, i / 10);
					mesh.vertices = grid;
					Add<MeshFilter>(plane).sharedMesh = mesh;
					Add<PerlinNoisePlane>(plane).scale = 0.3f;
					break;
				}
				case "Boat":
				{
					MainCamera();
					GameObject boat = Obj("Boat");
					// The boat's body ignores gravity, while the car's body keeps the default.
					Add<Rigidbody>(boat).useGravity = false;
					Add<Boat>(boat);
					break;
				}
				case "Car":
				{
					MainCamera();
					GameObject car = Obj("Car");
					Add<Rigidbody>(car);
					Add<Car>(car);
					break;
				}
				case "NewBehaviourScript":
				{
					MainCamera();
					GameObject water = Obj("Water", null, 0, 0);
					Add<BoxCollider>(water).isTrigger = true;
					Add<NewBehaviourScript>(water);
					// The raft starts 2 below the water, so Session.WaterContacts, which looks up
					// "Water" and "Hull" by these names, finds the hull submerged from the first
					// step.
					GameObject raft = Obj("Raft", null, 0, -2);
					Add<Rigidbody>(raft).useGravity = false;
					Add<BoxCollider>(Obj("Hull", raft.transform));
					break;
				}
				case "FlipCamera":
					Add<FlipCamera>(MainCamera().gameObject);
					break;
				case "SNLight":
				{
					MainCamera();
					GameObject light = Obj("ShadowCamera");
					// The shadow camera is disabled as soon as it is created.
					Add<Camera>(light).enabled = false;
					Add<SNLight>(light).shadowShader = new Shader("ShadowReplacement");
					break;
				}
				case "CameraTest":
					Add<CameraTest>(MainCamera().gameObject).mat = new Material(new Shader("Lines"));
					break;
			}
		}
	}
}
