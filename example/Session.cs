/*
 * Drives one whole run of the game. Start resets the static fields of both assemblies, registers
 * the scene builders, hooks Contacts in after each physics step, applies preset prefs and loads
 * the managers scene. Do reads one text command, feeds input to Input, Rewired and ETCInput, moves
 * time forward with Run and reports through Print, which writes to the console and keeps a copy in
 * output. The contacts the host solves itself, and those asked for with hit, reach the objects
 * through SendMessage in Contact. Show and Look turn the visible state into text lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// One run of the game: a fresh world, the scenes registered, the managers scene loaded, and the
	/// player's commands turned into input, frames and reports.
	/// </summary>
	public class Session
	{
		/// <summary>
		/// Collects every line that Print writes, in order.
		/// </summary>
		public StringBuilder output = new StringBuilder();

		public static Session Start(bool steam = false, bool amazon = false, params string[] prefs)
		{
			// The resets come first, so everything set below in Start survives into the run.
			ResetStatics(typeof(Engine).Assembly);
			ResetStatics(typeof(GameSceneManager).Assembly);
			CompilationSettings.AMAZON = amazon;
			SceneManager.Register("ManagersScene", () => MenuScenes.Managers(steam));
			SceneManager.Register("Menu", MenuScenes.Menu);
			SceneManager.Register("Classic Menu", MenuScenes.ClassicMenu);
			SceneManager.Register("Game", GameScene.Build);
			SceneManager.Register("Game 2", GameScene.Build);
			foreach (string p in Prototypes.Names)
			{
				// The local copy gives each registered lambda its own name.
				string name = p;
				SceneManager.Register(name, () => Prototypes.Build(name));
			}
			Engine.afterPhysics = Contacts;
			Session s = new Session();
			// prefs is read as key, value pairs; a trailing key with no value is ignored, so ("a",
			// "1", "b") sets only a = 1.
			for (int i = 0; i + 1 < prefs.Length; i += 2) Pref(prefs[i], prefs[i + 1]);
			SceneManager.LoadScene("ManagersScene");
			// The pending load is processed before Start returns, so the managers scene already
			// exists when the first Run begins.
			SceneManager.ProcessPending();
			return s;
		}

		/// <summary>Back to the state of a program just started: every static field as its initialiser leaves it.</summary>
		static void ResetStatics(Assembly assembly)
		{
			// Generic definitions and compiler-named types (whose names start with '<') are
			// skipped. Every other static field that is neither const nor readonly is set to zero
			// or null; then, if the type has a static constructor, a dynamic method bound to its
			// module, with visibility checks off, calls that constructor again so the initialisers
			// run as they would at startup.
			foreach (Type t in assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition || t.Name.StartsWith("<")) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}

		public void Run(int frames)
		{
			// Each Engine.Step is one frame.
			for (int i = 0; i < frames; i++) Engine.Step();
		}

		/// <summary>The contacts the host solves, after each physics step: walls and limits, the floor, the water.</summary>
		static void Contacts(Dictionary<Rigidbody2D, Vector2> before)
		{
			StopAtWalls(before);
			RestOnFloor();
			WaterContacts();
		}

		/// <summary>
		/// A body whose collider ran into a wall in this physics step stops at it, and both are told of the
		/// contact. The arena's limits stop every body; the walls of layer 29 only what runs or flies on layer 13.
		/// </summary>
		static void StopAtWalls(Dictionary<Rigidbody2D, Vector2> before)
		{
			// before maps each body to its position before the step. A ray is cast from there
			// along the move, with length move plus half the body's width; on a hit, the body is
			// set back from the hit point by min(half, distance). Example: a move from (0,0) to
			// (3,0) with half 0.5 against a wall at x = 2 casts 3.5, hits at distance 2 and leaves
			// the body at (1.5, 0). Hits at distance 0 (starting inside the wall) and bodies that
			// did not move are skipped.
			foreach (KeyValuePair<Rigidbody2D, Vector2> b in before)
			{
				if (b.Key == null || !b.Key.gameObject.activeInHierarchy) continue;
				Vector2 to = b.Key.transform.position, move = to - b.Value;
				if (move.sqrMagnitude == 0) continue;
				int walls = 1 << GameScene.LimitLayer | (b.Key.gameObject.layer == 13 ? 1 << GameScene.WallLayer : 0);
				BoxCollider2D own = b.Key.GetComponent<BoxCollider2D>();
				// Without a BoxCollider2D the half-width defaults to 0.5.
				float half = own == null ? 0.5f : Mathf.Abs(own.size.x * own.transform.lossyScale.x) / 2;
				RaycastHit2D hit = Physics2D.Raycast(b.Value, move, move.magnitude + half, walls);
				if (!hit || hit.distance == 0) continue;
				b.Key.transform.position = hit.point - move.normalized * Mathf.Min(half, hit.distance);
				Vector2 rel = -b.Key.velocity;
				Contact(b.Key.gameObject, hit.collider.gameObject, rel, hit.point, hit.normal);
				Contact(hit.collider.gameObject, b.Key.gameObject, -rel, hit.point, -hit.normal);
			}
		}

		/// <summary>The one contact the host solves: bodies stand on the arena floor.</summary>
		static void RestOnFloor()
		{
			// The floor's top is its centre y plus half its box height. Any active, non-kinematic
			// body with gravity whose position lies below the top is lifted to it and loses only
			// its downward speed. A body at exactly the top is left alone.
			GameObject floor = GameObject.Find("Floor");
			if (floor == null) return;
			BoxCollider2D box = floor.GetComponent<BoxCollider2D>();
			float top = floor.transform.position.y + box.size.y / 2;
			foreach (GameObject g in Engine.AllObjects())
			{
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				if (body == null || body.isKinematic || body.gravityScale == 0 || !g.activeInHierarchy || g.transform.position.y >= top) continue;
				Vector3 p = g.transform.position;
				p.y = top;
				g.transform.position = p;
				if (body.velocity.y < 0) body.velocity = new Vector2(body.velocity.x, 0);
			}
		}

		/// <summary>The water prototype's trigger: a hull under the water's surface stays in it.</summary>
		static void WaterContacts()
		{
			// A hull at or below the water's height sends OnTriggerStay, with the hull's 3D
			// collider, to the water once per physics step.
			GameObject water = GameObject.Find("Water"), hull = GameObject.Find("Hull");
			if (water == null || hull == null || hull.transform.position.y > water.transform.position.y) return;
			water.SendMessage("OnTriggerStay", hull.GetComponent<Collider>());
		}

		public static GameObject Find(string name)
		{
			// An active object whose Collider2D is enabled, or that has none, is returned at once;
			// otherwise the first active match with a disabled collider is the fallback, and null
			// means no active match. With two "Sword" objects, the first with its collider off and
			// the second with it on, the second is returned.
			GameObject any = null;
			foreach (GameObject g in Engine.AllObjects())
			{
				if (g.name != name || !g.activeInHierarchy) continue;
				Collider2D c = g.GetComponent<Collider2D>();
				if (c == null || c.enabled) return g;
				if (any == null) any = g;
			}
			return any;
		}

		public void Print(string line) { output.AppendLine(line); Console.WriteLine(line); }

		public void Script(string text)
		{
			// A '\r' left by a Windows line break is removed by the Trim in Do.
			foreach (string line in text.Split('\n')) Do(line);
		}

		public void Do(string line)
		{
			// rest is the line after the first word with its inner spacing kept; click, scene,
			// look and pref use it as a name or value that may contain spaces.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			switch (w[0])
			{
				case "run": Run(int.Parse(w[1])); break;
				case "key": Input.PressKey(Key(w[1])); Run(1); break;
				case "hold":
					// The last word is the frame count n, and every word between is a key held for
					// n frames; "hold A D 30" holds A and D together and runs 30 frames.
					int n = int.Parse(w[w.Length - 1]);
					for (int k = 1; k < w.Length - 1; k++) Input.PressKey(Key(w[k]), n);
					Run(n);
					break;
				case "axis":
					// The axis is set in all three input systems, and no frame runs.
					float v = F(w[2]);
					Input.SetAxis(w[1], v);
					Rewired.ReInput.players.GetPlayer(0).SetAxis(w[1], v);
					ETCInput.SetAxis(w[1], v);
					break;
				case "button":
					Input.PressButton(w[1]);
					Rewired.ReInput.players.GetPlayer(0).PressButton(w[1]);
					Run(1);
					break;
				case "mouse": Input.Click(new Vector3(F(w[1]), F(w[2]), 0)); Run(1); break;
				// A touch is a swipe that starts and ends at the same point.
				case "touch": Touch(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[1]), F(w[2]))); break;
				case "swipe": Touch(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4]))); break;
				case "click": Click(rest); Run(1); break;
				case "hit":
					// With at least five words, the last two are the velocity, so "hit Player
					// Enemy 2 0" uses (2, 0); otherwise Hit works it out from the bodies.
					Vector2? given = w.Length >= 5 ? new Vector2(F(w[w.Length - 2]), F(w[w.Length - 1])) : (Vector2?)null;
					Hit(w[1], w[2], given);
					Run(1);
					break;
				case "scene": GameSceneManager.instance.switchToScene(rest); Run(1); break;
				case "pref":
					// Keys for the current level and for any level name are refused. Otherwise the
					// value is everything after the key, spaces included, so "pref playerName Big
					// Bob" stores "Big Bob", and "pref flag" alone stores "".
					if (w[1] == "currentLevel" || LevelInfoArchive.instance.levelNames.Contains(w[1])) Print("refused: " + w[1] + " is not set by hand; a level opens by play or by purchase");
					else Pref(w[1], w.Length > 2 ? rest.Substring(w[1].Length).Trim() : "");
					break;
				case "show": Show(); break;
				case "look": Look(rest); break;
				case "prefs": foreach (KeyValuePair<string, object> p in PlayerPrefs.All.OrderBy(x => x.Key)) Print("pref " + p.Key + " = " + p.Value); break;
				default: Print("unknown command: " + line); break;
			}
		}

		/// <summary>
		/// Invariant culture makes "0.5" parse the same way under every system locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// The key name is matched without regard to case, so "space" gives KeyCode.Space.
		/// </summary>
		static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

		static void Pref(string key, string value)
		{
			int i;
			float f;
			// Whole numbers become ints, values that contain '.' and parse as a float become
			// floats, and everything else becomes a string; "3" is an int, "0.5" a float, and
			// "1e3" a string.
			if (int.TryParse(value, out i)) PlayerPrefs.SetInt(key, i);
			else if (value.Contains(".") && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, value);
		}

		void Touch(Vector2 from, Vector2 to)
		{
			// Takes three frames: Began at from, Moved at the midpoint, then Ended at to, each
			// move carrying half the distance. From (0,0) to (100,0) gives Moved at (50,0) with
			// delta (50,0), then Ended at (100,0) with delta (50,0). The touches are then cleared
			// without running another frame.
			Input.touches = new[] { new UnityEngine.Touch { position = from, phase = TouchPhase.Began } };
			Run(1);
			Input.touches = new[] { new UnityEngine.Touch { position = (from + to) / 2, deltaPosition = (to - from) / 2, phase = TouchPhase.Moved } };
			Run(1);
			Input.touches = new[] { new UnityEngine.Touch { position = to, deltaPosition = (to - from) / 2, phase = TouchPhase.Ended } };
			Run(1);
			Input.touches = new UnityEngine.Touch[0];
		}

		void Click(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) { Print("no active object named " + name); return; }
			Button b = g.GetComponent<Button>();
			Toggle t = g.GetComponent<Toggle>();
			// A button takes priority over a toggle on the same object.
			if (b != null && b.interactable) b.onClick.Invoke();
			else if (t != null && t.interactable) t.isOn = t.group == null || !t.isOn ? !t.isOn : true;
			else Print(name + " is not an interactable button or toggle");
		}

		/// <summary>A contact between two objects: each gets the other and the velocity of the other relative to itself.</summary>
		void Hit(string a, string b, Vector2? velocity)
		{
			// Both names are resolved through Find, so an object with an enabled collider is
			// chosen over one with its collider off.
			GameObject ga = Find(a), gb = Find(b);
			if (ga == null || gb == null) { Print("no active object named " + (ga == null ? a : b)); return; }
			Hit(ga, gb, velocity);
		}

		public void Hit(GameObject ga, GameObject gb, Vector2? velocity = null)
		{
			bool touchA = Touchable(ga);
			if (!touchA || !Touchable(gb)) { Print("no contact: the collider of " + (touchA ? gb : ga).name + " is off"); return; }
			Rigidbody2D ra = ga.GetComponent<Rigidbody2D>(), rb = gb.GetComponent<Rigidbody2D>();
			// By default rel is a's velocity minus b's. The point is the midpoint and the normal
			// points from b to a. Example: a at (0,0) moving (2,0) and b at (1,0) at rest give rel
			// (2,0); a receives (-2,0) with normal (-1,0), b receives (2,0) with normal (1,0),
			// both at (0.5, 0).
			Vector2 rel = velocity ?? ((ra == null ? Vector2.zero : ra.velocity) - (rb == null ? Vector2.zero : rb.velocity));
			Vector2 point = (ga.transform.position + gb.transform.position) / 2;
			Vector2 normal = ((Vector2)(ga.transform.position - gb.transform.position)).normalized;
			Contact(ga, gb, -rel, point, normal);
			Contact(gb, ga, rel, point, -normal);
		}

		/// <summary>An object takes contacts through its own enabled collider or a child's that has no body of its own.</summary>
		static bool Touchable(GameObject g)
		{
			// An object with no Collider2D counts as touchable. With a disabled one, it still
			// counts if an active direct child has an enabled, non-trigger collider and no
			// Rigidbody2D of its own.
			Collider2D own = g.GetComponent<Collider2D>();
			if (own == null || own.enabled) return true;
			foreach (GameObject c in Engine.AllObjects())
			{
				Collider2D part = c.GetComponent<Collider2D>();
				if (c.transform.parent == g.transform && c.activeInHierarchy && part != null && part.enabled && !part.isTrigger && c.GetComponent<Rigidbody2D>() == null) return true;
			}
			return false;
		}

		static void Contact(GameObject self, GameObject other, Vector2 rel, Vector2 point, Vector2 normal)
		{
			Collider2D mine = self.GetComponent<Collider2D>(), theirs = other.GetComponent<Collider2D>();
			// If either side is a trigger, only OnTriggerEnter2D is sent, carrying the other's
			// collider, which may be null. Every contact sent here is an Enter; nothing sends Stay
			// or Exit.
			if ((mine != null && mine.isTrigger) || (theirs != null && theirs.isTrigger))
			{
				self.SendMessage("OnTriggerEnter2D", theirs);
				return;
			}
			Collision2D c = new Collision2D();
			c.gameObject = other;
			c.collider = theirs;
			c.rigidbody = other.GetComponent<Rigidbody2D>();
			c.relativeVelocity = rel;
			c.contacts = new[] { new ContactPoint2D { point = point, normal = normal } };
			self.SendMessage("OnCollisionEnter2D", c);
		}

		/// <summary>What the player sees: loaded scenes, active panels and screens, every shown text, what was opened outside the game, the time scale.</summary>
		public string Show()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("scenes: " + string.Join(", ", SceneManager.LoadedSceneNames()));
			List<string> panels = new List<string>();
			// Panels are the active objects whose names end in Group, Screen, Menu or UI.
			foreach (GameObject g in Engine.AllObjects())
				if (g.activeInHierarchy && (g.name.EndsWith("Group") || g.name.EndsWith("Screen") || g.name.EndsWith("Menu") || g.name.EndsWith("UI")))
					panels.Add(g.name);
			s.AppendLine("panels: " + string.Join(", ", panels));
			foreach (GameObject g in Engine.AllObjects())
			{
				if (!g.activeInHierarchy) continue;
				Text t = g.GetComponent<Text>();
				TextMesh m = g.GetComponent<TextMesh>();
				// UI texts are listed only when the component is enabled and non-empty; text
				// meshes are listed when non-empty, with their colour added unless they are white.
				if (t != null && t.enabled && t.text != "") s.AppendLine("text " + g.name + ": " + t.text);
				if (m != null && m.text != "") s.AppendLine("text " + g.name + ": " + m.text + (m.color == Color.white ? "" : " " + ColorName(m.color)));
			}
			List<string> opened = new List<string>(Application.openedURLs);
			opened.AddRange(Prime31.PlayGameServices.screensShown.Select(x => "Play Games " + x));
			opened.AddRange(Steamworks.SteamFriends.overlaysShown.Select(x => "Steam overlay " + x));
			// The opened line gathers URLs, Play Games screens, overlays and a quit request; it is
			// left out when there are none.
			if (Application.quitRequested) opened.Add("quit");
			if (opened.Count > 0) s.AppendLine("opened: " + string.Join(", ", opened));
			List<string> told = Prime31.PlayGameServices.achievements.Select(x => "Play Games " + x).Concat(Steamworks.SteamUserStats.achievements.Select(x => "Steam " + x)).ToList();
			if (told.Count > 0) s.AppendLine("achievements: " + string.Join(", ", told));
			s.AppendLine("time scale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
			Print(s.ToString().TrimEnd());
			// Returns the same text it prints, so a caller can check it.
			return s.ToString();
		}

		/// <summary>What a player sees or hears of each active object of that name; where there are more than ten, their count and spread.</summary>
		public void Look(string name)
		{
			List<GameObject> found = Engine.AllObjects().Where(g => g.name == name && g.activeInHierarchy).ToList();
			if (found.Count == 0) Print("no active object named " + name);
			else if (found.Count > 10)
				Print(name + ": " + found.Count + " objects, x " + Spread(found.Select(g => g.transform.position.x)) + ", y " + Spread(found.Select(g => g.transform.position.y)) + ", z " + Spread(found.Select(g => g.transform.position.z)));
			else foreach (GameObject g in found) Print(name + ": " + Describe(g));
		}

		static string Describe(GameObject g)
		{
			Transform t = g.transform;
			// The z coordinate is left out when it is 0.
			List<string> s = new List<string> { "at " + N(t.position.x) + " " + N(t.position.y) + (t.position.z != 0 ? " " + N(t.position.z) : "") };
			if (t.eulerAngles != Vector3.zero) s.Add("rotation " + V(t.eulerAngles));
			if (t.localScale != Vector3.one) s.Add("scale " + V(t.localScale));
			s.Add("layer " + g.layer);
			Animation a = g.GetComponent<Animation>();
			if (a != null) foreach (AnimationState st in a) if (a.IsPlaying(st.name)) s.Add("playing " + st.name);
			// Lists every active descendant at any depth, not only direct children, that currently
			// draws a sprite, line or playing particles.
			List<string> parts = Engine.AllObjects().Where(c => c != g && c.activeInHierarchy && Draws(c) && Below(c.transform, t)).Select(c => c.name).ToList();
			if (parts.Count > 0) s.Add("draws " + string.Join(", ", parts));
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null) s.Add("sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name) + " " + ColorName(sprite.color) + (sprite.enabled ? "" : " off"));
			Rigidbody2D body = g.GetComponent<Rigidbody2D>();
			if (body != null) s.Add("velocity " + V(body.velocity));
			Rigidbody body3 = g.GetComponent<Rigidbody>();
			if (body3 != null) s.Add("velocity " + V(body3.velocity));
			ParticleSystem particles = g.GetComponent<ParticleSystem>();
			if (particles != null) s.Add("particles " + (particles.isPlaying ? "playing" : "stopped"));
			AudioSource audio = g.GetComponent<AudioSource>();
			if (audio != null) s.Add("sound " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped") + " volume " + N(audio.volume));
			AudioLowPassFilter muffle = g.GetComponent<AudioLowPassFilter>();
			if (muffle != null) s.Add("cutoff " + N(muffle.cutoffFrequency));
			LineRenderer line = g.GetComponent<LineRenderer>();
			if (line != null) s.Add("line " + string.Join(" - ", line.positions.Select(V)) + (line.enabled ? "" : " off"));
			Camera camera = g.GetComponent<Camera>();
			// A negative m11 in the projection matrix flips the image vertically, and that is
			// reported as mirrored.
			if (camera != null) s.Add("camera " + (camera.projectionMatrix.m11 < 0 ? "mirrored" : "not mirrored"));
			Renderer renderer = g.GetComponent<Renderer>();
			if (renderer != null && renderer.sharedMaterial != null) s.Add("texture offset " + V(renderer.sharedMaterial.GetTextureOffset("_MainTex")));
			MeshFilter mesh = g.GetComponent<MeshFilter>();
			// Height is reported as the range of the vertex y values.
			if (mesh != null && mesh.sharedMesh != null) s.Add("mesh " + mesh.sharedMesh.vertices.Length + " vertices, height " + Spread(mesh.sharedMesh.vertices.Select(v => v.y)));
			Slider slider = g.GetComponent<Slider>();
			if (slider != null) s.Add("slider " + N(slider.value));
			Toggle toggle = g.GetComponent<Toggle>();
			if (toggle != null) s.Add(toggle.isOn ? "on" : "off");
			Button button = g.GetComponent<Button>();
			if (button != null) s.Add(button.interactable ? "interactable" : "not interactable");
			return string.Join("; ", s);
		}

		static bool Draws(GameObject g)
		{
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			LineRenderer line = g.GetComponent<LineRenderer>();
			ParticleSystem particles = g.GetComponent<ParticleSystem>();
			return (sprite != null && sprite.enabled && sprite.sprite != null) || (line != null && line.enabled) || (particles != null && particles.isPlaying);
		}

		static bool Below(Transform t, Transform root)
		{
			// Only strict ancestors count, so a transform is never below itself.
			for (Transform p = t.parent; p != null; p = p.parent) if (p == root) return true;
			return false;
		}

		static string Spread(IEnumerable<float> values)
		{
			List<float> v = values.ToList();
			return v.Count == 0 ? "none" : N(v.Min()) + " to " + N(v.Max());
		}

		/// <summary>
		/// Rounds to two places, so 1.236 prints "1.24"; adding 0.0 turns a rounded -0 into 0, so
		/// -0.001 prints "0" and not "-0".
		/// </summary>
		static string N(float f) { return (Math.Round(f, 2) + 0.0).ToString(CultureInfo.InvariantCulture); }

		static string V(Vector3 v) { return N(v.x) + " " + N(v.y) + (v.z != 0 ? " " + N(v.z) : ""); }

		static string ColorName(Color c)
		{
			if (c == Color.white) return "(white)";
			// Alpha is ignored here: (1, 0.8, 0) is yellow, and any colour with equal channels
			// below 0.4, black included, is grey; all other colours print as Color's own text.
			if (c.r > 0.9f && c.g > 0.7f && c.b < 0.1f) return "(yellow)";
			if (c.r < 0.4f && c.r == c.g && c.g == c.b) return "(grey)";
			return "(" + c + ")";
		}
	}
}
