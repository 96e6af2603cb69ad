// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> calls = new List<Action>();
		public void AddListener(Action a) { calls.Add(a); }
		public void Invoke() { foreach (Action a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T>
	{
		List<Action<T>> calls = new List<Action<T>>();
		public void AddListener(Action<T> a) { calls.Add(a); }
		public void Invoke(T v) { foreach (Action<T> a in calls.ToArray()) a(v); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class ToggleGroup : Behaviour { }

	public class Toggle : Selectable
	{
		bool on;
		public ToggleGroup group;
		public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		/// <summary>Setting it tells the listeners; turning one on turns the others of its group off.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (on && group != null)
					foreach (Component c in Engine.AllComponents())
					{
						Toggle t = c as Toggle;
						if (t != null && t != this && t.group == group) t.isOn = false;
					}
				onValueChanged.Invoke(on);
			}
		}
	}

	public class Slider : Selectable
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current;
		public GameObject firstSelectedGameObject;

		void OnEnable() { current = this; }

		/// <summary>
		/// This is empty in the stub, unlike Unity, where it makes the given object the current
		/// selection.
		/// </summary>
		public void SetSelectedGameObject(GameObject g) { }
	}
}
