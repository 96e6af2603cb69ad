// Stand-in for the Unity engine (UnityEngine): time, input, saved preferences, screen, application and log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public const float frameTime = 1f / 60f;
		static float scaledTime, realTime;
		internal static bool inFixedStep;
		public static float timeScale = 1;
		public static int frameCount;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return scaledTime; } }
		public static float unscaledTime { get { return realTime; } }
		/// <summary>
		/// Every frame lasts exactly frameTime (1/60 s) in this stub, unlike Unity, where deltaTime
		/// is the measured length of the last frame. For example, timeScale 0.5 gives 1/120 outside
		/// a fixed step.
		/// </summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return frameTime; } }

		internal static void BeginFrame()
		{
			frameCount++;
			realTime += frameTime;
			scaledTime += frameTime * timeScale;
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>What the player does, set by the host for the coming frame.</summary>
	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> buttons = new HashSet<string>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		/// <summary>The key goes down in the coming frame and is held for that many frames.</summary>
		public static void PressKey(KeyCode k, int frames = 1) { down.Add(k); held[k] = frames; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void PressButton(string name) { buttons.Add(name); }
		public static void Click(Vector3 position) { mousePosition = position; mouseDown = true; }

		internal static void EndFrame()
		{
			down.Clear();
			buttons.Clear();
			mouseDown = false;
			foreach (KeyCode k in new List<KeyCode>(held.Keys))
				if (--held[k] <= 0) held.Remove(k);
		}

		public static bool GetKey(KeyCode k) { return held.ContainsKey(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButtonDown(string name) { return buttons.Contains(name); }
		/// <summary>
		/// Only button 0 is tracked in this stub, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	/// <summary>Saved preferences, in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static IDictionary<string, object> All { get { return values; } }
		public static void SetInt(string key, int v) { values[key] = v; }
		public static void SetFloat(string key, float v) { values[key] = v; }
		public static void SetString(string key, string v) { values[key] = v; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int d) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float d) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : d; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string d) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : d; }
	}

	public static class Screen
	{
		/// <summary>
		/// The stub fixes the size at 1280 by 720, whereas Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static bool quitRequested;
		public static List<string> openedURLs = new List<string>();
		public static void Quit() { quitRequested = true; }
		/// <summary>
		/// The stub only records the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		/// <summary>
		/// This does nothing in the stub, unlike Unity, which loads the scene with that build
		/// index.
		/// </summary>
		public static void LoadLevel(int index) { }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
		/// <summary>
		/// This goes through Log with an "Error: " prefix, so quiet silences errors too, unlike
		/// Unity, which logs them as separate error entries.
		/// </summary>
		public static void LogError(object message) { Log("Error: " + message); }
	}

	public class Event { }

	public enum KeyCode
	{
		None = 0,
		Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		Mouse0 = 323,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
		JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
		JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6,
		Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13,
		Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19,
		Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button6,
		Joystick2Button7, Joystick2Button8, Joystick2Button9, Joystick2Button10, Joystick2Button11, Joystick2Button12, Joystick2Button13,
		Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17, Joystick2Button18, Joystick2Button19,
		Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button4, Joystick3Button5, Joystick3Button6,
		Joystick3Button7, Joystick3Button8, Joystick3Button9, Joystick3Button10, Joystick3Button11, Joystick3Button12, Joystick3Button13,
		Joystick3Button14, Joystick3Button15, Joystick3Button16, Joystick3Button17, Joystick3Button18, Joystick3Button19,
		Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button4, Joystick4Button5, Joystick4Button6,
		Joystick4Button7, Joystick4Button8, Joystick4Button9, Joystick4Button10, Joystick4Button11, Joystick4Button12, Joystick4Button13,
		Joystick4Button14, Joystick4Button15, Joystick4Button16, Joystick4Button17, Joystick4Button18, Joystick4Button19,
	}
}
