/*
 * Static helpers that make named GameObjects at a local x, y under an optional parent, optionally
 * inactive, and attach components, sprites, clips, UI controls and layer masks. GameScene calls
 * these to build a whole scene in code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>Small helpers that lay out GameObjects the way the editor's inspector would.</summary>
	public static class Build
	{
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
		{
			GameObject g = new GameObject(name);
			// Placement comes after parenting, so x and y are local to the parent; with no parent
			// they are world coordinates.
			if (parent != null) g.transform.SetParent(parent);
			g.transform.localPosition = new Vector3(x, y, 0);
			if (!active) g.SetActive(false);
			return g;
		}

		public static GameObject UI(string name, Transform parent, float x = 0, float y = 0, bool active = true)
		{
			// Made with a RectTransform in place of a plain Transform, for the canvas controls
			// built on it.
			GameObject g = new GameObject(name, typeof(RectTransform));
			if (parent != null) g.transform.SetParent(parent);
			g.transform.localPosition = new Vector3(x, y, 0);
			if (!active) g.SetActive(false);
			return g;
		}

		public static T Add<T>(GameObject g) where T : Component { return (T)g.AddComponent(typeof(T)); }

		public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) where T : Component
		{
			return Add<T>(Obj(name, parent, x, y, active));
		}

		public static Text Label(string name, Transform parent, string text = "", bool active = true)
		{
			Text t = Add<Text>(UI(name, parent, 0, 0, active));
			t.text = text;
			return t;
		}

		public static Button NewButton(string name, Transform parent, Action onClick, bool active = true)
		{
			Button b = Add<Button>(UI(name, parent, 0, 0, active));
			if (onClick != null) b.onClick.AddListener(onClick);
			return b;
		}

		public static Toggle NewToggle(string name, Transform parent, Action onChange, ToggleGroup group = null, bool on = false)
		{
			Toggle t = Add<Toggle>(UI(name, parent));
			t.group = group;
			t.isOn = on;
			// The new value is dropped, so onChange takes no argument and fires on every change,
			// on or off.
			if (onChange != null) t.onValueChanged.AddListener(v => onChange());
			return t;
		}

		public static Sprite[] Sprites(params string[] names)
		{
			Sprite[] s = new Sprite[names.Length];
			for (int i = 0; i < names.Length; i++) s[i] = new Sprite(names[i]);
			return s;
		}

		public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

		/// <summary>A clip with its events given as name, time pairs.</summary>
		public static AnimationClip Clip(string name, float length, bool loop, params object[] events)
		{
			AnimationClip c = new AnimationClip(name, length);
			if (loop) c.wrapMode = WrapMode.Loop;
			// Events come as name, time pairs, and i + 1 < Length drops a trailing item with no
			// time: ("LoadIt", 4.2f, "GoDef") adds only LoadIt at 4.2.
			for (int i = 0; i + 1 < events.Length; i += 2) c.AddEvent((string)events[i], Convert.ToSingle(events[i + 1]));
			return c;
		}

		/// <summary>An Animation holding the clips; the first is the default clip.</summary>
		public static Animation Anim(GameObject g, params AnimationClip[] clips)
		{
			Animation a = Add<Animation>(g);
			// Each clip is stored under its own name, the name it is later played by.
			foreach (AnimationClip c in clips) a.AddClip(c, c.name);
			return a;
		}

		public static Mitarix_Text TextMeshLabel(string name, Transform parent, string text, float x = 0, float y = 0, bool active = true)
		{
			GameObject g = Obj(name, parent, x, y, active);
			Add<TextMesh>(g).text = text;
			// Returns the Mitarix_Text so callers can Write, SetColor or Animate the label.
			return Add<Mitarix_Text>(g);
		}

		public static SpriteRenderer NewSprite(string name, Transform parent, string sprite, bool active = true)
		{
			SpriteRenderer r = Add<SpriteRenderer>(name, parent, 0, 0, active);
			r.sprite = new Sprite(sprite);
			return r;
		}

		public static Rigidbody2D Body(GameObject g, bool box = true)
		{
			Rigidbody2D r = Add<Rigidbody2D>(g);
			// The BoxCollider2D has its default size; callers such as GameScene.Fighter resize it.
			if (box) Add<BoxCollider2D>(g);
			return r;
		}

		public static LayerMask Mask(params int[] layers)
		{
			int m = 0;
			// Sets bit l for each layer, so Mask(9, 27) is 512 + 134217728 = 134218240.
			foreach (int l in layers) m |= 1 << l;
			return m;
		}
	}
}
