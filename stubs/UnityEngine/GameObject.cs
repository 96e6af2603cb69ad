// Stand-in for the Unity engine (UnityEngine): GameObject, activation and messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal SceneData scene;
		Transform myTransform;
		bool activeSelfFlag = true;
		/// <summary>
		/// Any number is accepted, whereas Unity only allows layers 0 to 31.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is accepted, whereas setting a tag that is not defined in Unity throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			scene = SceneManager.buildingScene ?? SceneManager.ActiveSceneData();
			Engine.objects.Add(this);
			bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
			myTransform = (Transform)AttachNew(rect ? typeof(RectTransform) : typeof(Transform));
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		GameObject(string name, bool bare) { this.name = name; Engine.objects.Add(this); }

		public Transform transform { get { return myTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (myTransform.parent == null || myTransform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) { ChangeActivation(this, value, false); }

		public void SetActiveRecursively(bool value) { ChangeActivation(this, value, true); }

		static void ChangeActivation(GameObject root, bool value, bool recursive)
		{
			if (root.destroyed) return;
			List<GameObject> tree = root.Subtree();
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			if (recursive) foreach (GameObject g in tree) g.activeSelfFlag = value;
			else root.activeSelfFlag = value;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i] || Engine.suspended) continue;
				if (now) tree[i].Wake();
				else tree[i].Sleep();
			}
		}

		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].myTransform.children) list.Add(c.gameObject);
			return list;
		}

		internal void Wake()
		{
			foreach (Component c in components.ToArray()) Engine.Wake(c);
		}

		void Sleep()
		{
			foreach (Component c in components.ToArray()) Disable(c);
		}

		/// <summary>A component leaving the active world: OnDisable once, and its coroutines stop.</summary>
		static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken && b.enabled) Engine.Call(b, "OnDisable");
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) m.StopAllCoroutines();
		}

		internal void WakeNew()
		{
			foreach (Component c in components.ToArray())
				if ((c is Behaviour && !((Behaviour)c).awoken) || c is ParticleSystem) Engine.Wake(c);
		}

		internal void ActivateNew()
		{
			if (Engine.suspended) return;
			foreach (GameObject g in Subtree()) if (g.activeInHierarchy) g.WakeNew();
		}

		internal void SetScene(SceneData s)
		{
			foreach (GameObject g in Subtree()) g.scene = s;
		}

		Component AttachNew(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.owner = this;
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type t)
		{
			Component c = AttachNew(t);
			if (!Engine.suspended && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (activeInHierarchy) Disable(c);
			components.Remove(c);
			Engine.components.Remove(c);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string typeName)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == typeName) return c;
			return null;
		}

		public void SendMessage(string method) { SendMessage(method, null); }

		/// <summary>
		/// When no component has the method, nothing happens, while Unity's SendMessage by default
		/// logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null) Engine.Call(m, method, value);
			}
		}

		/// <summary>
		/// Matches on the object's name alone, whereas Unity's Find also accepts a slash-separated
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal void DestroyNow()
		{
			bool wasActive = activeInHierarchy;
			List<GameObject> tree = Subtree();
			if (wasActive) foreach (GameObject g in tree) if (g.activeInHierarchy) g.Sleep();
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					Engine.components.Remove(c);
				}
				g.destroyed = true;
				Engine.objects.Remove(g);
			}
			myTransform.SetParentRaw(null);
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, true);
			copy.scene = scene;
			copy.layer = layer;
			copy.tag = tag;
			copy.activeSelfFlag = activeSelfFlag;
			map[this] = copy;
			foreach (Component c in components)
			{
				Component k = c.CloneFor(copy);
				copy.components.Add(k);
				Engine.components.Add(k);
				map[c] = k;
				if (c == myTransform) copy.myTransform = (Transform)k;
			}
			copy.myTransform.SetParentRaw(parent);
			foreach (Transform child in myTransform.children.ToArray()) child.gameObject.CloneInto(copy.myTransform, map);
			return copy;
		}
	}
}
