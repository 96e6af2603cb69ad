// Stand-in for the Unity engine (UnityEngine): audio, renderers, materials, textures, meshes, cameras and GL.
// Nothing is drawn: each holds what the code sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length / Math.Max(0.01f, Math.Abs(pitch))); }
		}

		public void Play() { playing = true; startedAt = Time.unscaledTime; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Shader : Object
	{
		public Shader(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetFloat(string n, float v) { floats[n] = v; }
		public void SetColor(string n, Color c) { colors[n] = c; }
		public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : Color.white; }
		public void SetTextureOffset(string n, Vector2 v) { offsets[n] = v; }
		public Vector2 GetTextureOffset(string n) { Vector2 v; return offsets.TryGetValue(n, out v) ? v : Vector2.zero; }
		/// <summary>
		/// This stub always returns true and makes nothing current, unlike Unity, where SetPass
		/// activates the material pass for GL drawing.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool instanced;

		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}

		internal override void AfterClone() { instanced = false; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();

		public void SetPosition(int i, Vector3 p)
		{
			while (positions.Count <= i) positions.Add(Vector3.zero);
			positions[i] = p;
		}

		internal override void AfterClone() { base.AfterClone(); positions = new List<Vector3>(positions); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool enableEmission = true;
		/// <summary>Plays each time its object becomes active.</summary>
		public bool playOnAwake;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// This does nothing in the stub, unlike Unity, which advances the particle system by t
		/// seconds.
		/// </summary>
		public void Simulate(float t, bool withChildren) { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			// The stub always clamps out-of-range coordinates to the edge, whereas Unity clamps or
			// repeats them according to the texture's wrap mode.
			x = Math.Max(0, Math.Min(width - 1, x));
			y = Math.Max(0, Math.Min(height - 1, y));
			return pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color c)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
		}

		/// <summary>Copies the block of the active render target (RenderTexture.active) to (dx, dy).</summary>
		public void ReadPixels(Rect source, int dx, int dy)
		{
			RenderTexture rt = RenderTexture.active;
			if (rt == null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(dx + x, dy + y, rt.GetPixel((int)source.x + x, (int)source.y + y));
		}

		/// <summary>
		/// This is empty in the stub, unlike Unity, where Apply uploads the set pixels to the GPU.
		/// Here the pixel array is read directly.
		/// </summary>
		public void Apply() { }
	}

	/// <summary>What a camera drew into: the host paints its pixels.</summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		Texture2D image;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			image = new Texture2D(width, height);
		}

		public Color GetPixel(int x, int y) { return image.GetPixel(x, y); }
		public void SetPixel(int x, int y, Color c) { image.SetPixel(x, y, c); }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }

		/// <summary>Nothing culls or lights here, so bounds and normals are not kept.</summary>
		public void RecalculateBounds() { }

		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool instanced;

		public Mesh mesh
		{
			get
			{
				if (!instanced)
				{
					Mesh copy = new Mesh();
					if (sharedMesh != null) { copy.name = sharedMesh.name; copy.vertices = sharedMesh.vertices; }
					sharedMesh = copy;
					instanced = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; instanced = true; }
		}

		internal override void AfterClone() { instanced = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public RenderTexture targetTexture;
		public Shader replacementShader;
		public int renderCount;
		Matrix4x4 projection;
		bool customProjection;

		/// <summary>The newest enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				Camera found = null;
				foreach (Component c in Engine.AllComponents())
				{
					Camera cam = c as Camera;
					if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera") found = cam;
				}
				return found;
			}
		}

		public Matrix4x4 projectionMatrix
		{
			get { return customProjection ? projection : Matrix4x4.Perspective(fieldOfView, (float)Screen.width / Screen.height, 0.3f, 1000f); }
			set { projection = value; customProjection = true; }
		}

		/// <summary>
		/// The stub ignores the tag, while Unity uses it to choose which subshaders of the
		/// replacement shader to render.
		/// </summary>
		public void SetReplacementShader(Shader shader, string tag) { replacementShader = shader; }

		/// <summary>Screen pixels to world units through an orthographic view centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		/// <summary>A render: the target becomes active and the object's scripts get OnPostRender.</summary>
		public void Render()
		{
			renderCount++;
			RenderTexture.active = targetTexture;
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Engine.Call(c, "OnPostRender");
			RenderTexture.active = null;
		}
	}

	/// <summary>Immediate-mode drawing: the vertices sent between Begin and End are kept for the frame.</summary>
	public static class GL
	{
		public const int TRIANGLES = 4;
		public static List<Vector3> vertices = new List<Vector3>();
		public static int mode;
		/// <summary>
		/// These three calls do nothing in the stub, while Unity saves, restores and sets the GL
		/// matrices. Vertex3 stores raw coordinates untransformed.
		/// </summary>
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int m) { mode = m; }
		public static void Vertex3(float x, float y, float z) { vertices.Add(new Vector3(x, y, z)); }
		public static void End() { }
	}
}
