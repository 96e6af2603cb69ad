// Stand-in for the Unity engine (UnityEngine): the frame loop that the host drives, coroutines and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: it steps the frames and keeps the log of exceptions in scripts.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static bool suspended;
		public static List<string> errors = new List<string>();
		/// <summary>Set by the host: the contacts it solves, after each physics step, given where each 2D body was before it.</summary>
		public static Action<Dictionary<Rigidbody2D, Vector2>> afterPhysics;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedClock;

		public static IEnumerable<GameObject> AllObjects() { return objects.ToArray(); }
		internal static Component[] AllComponents() { return components.ToArray(); }

		internal static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static object Call(Component c, string method, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				string text = c.GetType().Name + "." + method + ": " + inner.GetType().Name + ": " + inner.Message;
				errors.Add(text + "\n" + inner.StackTrace);
				Debug.Log("Exception in " + text);
				return null;
			}
		}

		internal static void Wake(Component c)
		{
			ParticleSystem particles = c as ParticleSystem;
			if (particles != null && particles.playOnAwake) particles.Play();
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			}
			if (b.enabled) Call(b, "OnEnable");
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		static void CallAll(string method)
		{
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.started && Live(b)) Call(b, method);
			}
		}

		/// <summary>One frame: scenes queued for loading, Start, fixed steps (bodies, joints, the host's contacts), Update, coroutines, animations, LateUpdate, rendering.</summary>
		public static void Step()
		{
			Time.BeginFrame();
			SceneManager.ProcessPending();
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			fixedClock += Time.deltaTime;
			while (fixedClock >= Time.fixedDeltaTime && Time.timeScale > 0)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				CallAll("FixedUpdate");
				Dictionary<Rigidbody2D, Vector2> before = new Dictionary<Rigidbody2D, Vector2>();
				foreach (Component c in components.ToArray())
				{
					if (!c.gameObject.activeInHierarchy) continue;
					if (c is Rigidbody2D) { before[(Rigidbody2D)c] = c.transform.position; ((Rigidbody2D)c).Step(Time.fixedDeltaTime); }
					if (c is Rigidbody) ((Rigidbody)c).Step(Time.fixedDeltaTime);
				}
				foreach (Component c in components.ToArray())
					if (c is DistanceJoint2D && Live((DistanceJoint2D)c)) ((DistanceJoint2D)c).Hold();
				if (afterPhysics != null) afterPhysics(before);
				Time.inFixedStep = false;
			}
			CallAll("Update");
			RunCoroutines();
			foreach (Component c in components.ToArray())
				if (c is Animation && ((Animation)c).enabled && c.gameObject.activeInHierarchy) ((Animation)c).Advance(Time.deltaTime);
			CallAll("LateUpdate");
			GL.vertices.Clear();
			foreach (Component c in components.ToArray())
				if (c is Camera && Live((Camera)c)) ((Camera)c).Render();
			Input.EndFrame();
		}

		static void RunCoroutines()
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || m.coroutines.Count == 0 || !m.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in m.coroutines.ToArray())
				{
					if (co.done || co.lastFrame == Time.frameCount) continue;
					if (co.waitFor is AsyncOperation && !((AsyncOperation)co.waitFor).isDone) continue;
					if (co.waitFor is Coroutine && !((Coroutine)co.waitFor).done) continue;
					if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt) continue;
					Advance(co);
				}
			}
		}

		internal static void Advance(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			co.waitFor = null;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				errors.Add(co.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				Debug.Log("Exception in coroutine of " + co.owner.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				co.owner.coroutines.Remove(co);
				return;
			}
			object y = co.routine.Current;
			if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			if (y is IEnumerator) y = co.owner.StartCoroutine((IEnumerator)y);
			co.waitFor = y;
		}

		internal static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object;
					if (!ReferenceEquals(o, null) && map.ContainsKey(o)) f.SetValue(c, map[o]);
					Array a = v as Array;
					if (a != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							Object e = copy.GetValue(i) as Object;
							if (!ReferenceEquals(e, null) && map.ContainsKey(e)) copy.SetValue(map[e], i);
						}
						f.SetValue(c, copy);
					}
				}
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		/// <summary>
		/// A settable field here, whereas in Unity isDone is a read-only property.
		/// </summary>
		public bool isDone;
	}

}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	internal class SceneData
	{
		public string name;
		public bool isLoaded;
	}

	public struct Scene
	{
		internal SceneData data;
		public string name { get { return data == null ? null : data.name; } }
		public bool isLoaded { get { return data != null && data.isLoaded; } }
		public bool IsValid() { return data != null; }
	}

	/// <summary>Scenes are built by the host's builder registered under their name.</summary>
	public static class SceneManager
	{
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static List<SceneData> loaded = new List<SceneData>();
		static List<KeyValuePair<SceneData, AsyncOperation>> pending = new List<KeyValuePair<SceneData, AsyncOperation>>();
		internal static SceneData buildingScene;
		internal static SceneData dontDestroyScene = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };

		public static void Register(string name, Action build) { builders[name] = build; }

		internal static SceneData ActiveSceneData() { return loaded.Count > 0 ? loaded[0] : null; }

		public static int sceneCount { get { return loaded.Count; } }

		public static Scene GetSceneAt(int i) { return new Scene { data = loaded[i] }; }

		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData d in loaded) if (d.name == name) return new Scene { data = d };
			return new Scene();
		}

		public static IEnumerable<string> LoadedSceneNames()
		{
			foreach (SceneData d in loaded) yield return d.name;
		}

		public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }

		public static void LoadScene(string name, LoadSceneMode mode) { LoadSceneAsync(name, mode); }

		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			// An unregistered scene throws here, while Unity logs an error for a scene that is not
			// in the build and does not throw.
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			if (mode == LoadSceneMode.Single)
				foreach (SceneData d in loaded.ToArray()) UnloadScene(d.name);
			SceneData data = new SceneData { name = name };
			loaded.Add(data);
			AsyncOperation op = new AsyncOperation();
			pending.Add(new KeyValuePair<SceneData, AsyncOperation>(data, op));
			return op;
		}

		/// <summary>Builds the scenes asked for since the last frame and wakes their objects.</summary>
		public static void ProcessPending()
		{
			while (pending.Count > 0)
			{
				KeyValuePair<SceneData, AsyncOperation> p = pending[0];
				pending.RemoveAt(0);
				if (!loaded.Contains(p.Key)) continue;
				int first = Engine.objects.Count;
				buildingScene = p.Key;
				Engine.suspended = true;
				try { builders[p.Key.name](); }
				finally { Engine.suspended = false; buildingScene = null; }
				p.Key.isLoaded = true;
				List<GameObject> made = Engine.objects.GetRange(first, Engine.objects.Count - first);
				foreach (GameObject g in made)
					if (!g.destroyed && g.activeInHierarchy) g.WakeNew();
				p.Value.isDone = true;
			}
		}

		public static bool UnloadScene(string name)
		{
			SceneData data = null;
			foreach (SceneData d in loaded) if (d.name == name) { data = d; break; }
			if (data == null) return false;
			loaded.Remove(data);
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.scene == data && !g.destroyed && g.transform.parent == null) Object.Destroy(g);
			return true;
		}
	}
}
