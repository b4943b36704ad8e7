// Stand-in for the Unity 4 engine (UnityEngine), written for this project: application, device, input and the other static services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static string loadedName = "";

		public static string loadedLevelName { get { return loadedName; } }
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Engine.BuildSettings.Length; } }
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static NetworkReachability internetReachability { get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; } }
		/// <summary>
		/// Platform is always Android, language always English and isEditor always false, whatever
		/// machine runs this stub; Unity reports the real platform and device language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;

		// Applied at the start of the next Engine.Frame, as Unity applies it after the current frame.
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.BuildSettings.Length) throw new ArgumentOutOfRangeException("index", "Scene index " + index + " is not in the build settings");
			Engine.RequestLoad(Engine.BuildSettings[index]);
		}

		/// <summary>
		/// OpenURL and Quit only print, and Quit raises Engine.QuitRequested; Unity opens the
		/// address in a browser or closes the player.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("url " + url); }
		public static void Quit() { Engine.Print("quit"); Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 screen at 240 dpi, unlike Unity, which gives the device's real size
		/// and density.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static float dpi { get { return 240f; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static bool supportsVibration { get { return true; } }
		public static string deviceUniqueIdentifier { get { return "0000000000000000"; } }
		public static string deviceModel { get { return "Stand-in phone"; } }
		public static string operatingSystem { get { return "Android OS 4.4"; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("vibrate"); }
	}

	// Silent: the game's logging is not part of what the screen shows.
	public static class Debug
	{
		public static void Log(object message) { }
		public static void Log(object message, Object context) { }
		public static void LogWarning(object message) { }
		public static void LogWarning(object message, Object context) { }
		public static void LogError(object message) { }
		public static void LogError(object message, Object context) { }
		public static void LogException(Exception exception) { }
	}

	public static class Random
	{
		static int seedValue;
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers until seed is set; Unity starts from
		/// a varying seed.
		/// </summary>
		static System.Random rng = new System.Random(0);

		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }

		// As Unity: the int form excludes max, the float form includes it.
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.x * v.x + v.y * v.y + v.z * v.z <= 1f) return v;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.x * v.x + v.y * v.y <= 1f) return v;
				}
			}
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

		// No assets here: each path gives one blank prefab-like object (never active, never found by name).
		public static Object Load(string path)
		{
			GameObject asset;
			if (!cache.TryGetValue(path, out asset) || asset.isDestroyed)
			{
				int slash = path.LastIndexOf('/');
				asset = new GameObject(slash < 0 ? path : path.Substring(slash + 1), true);
				cache[path] = asset;
			}
			return asset;
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		int id;
		Vector2 pos;
		TouchPhase touchPhase;

		internal Touch(int fingerId, Vector2 position, TouchPhase phase) { id = fingerId; pos = position; touchPhase = phase; }

		public int fingerId { get { return id; } }
		public Vector2 position { get { return pos; } }
		/// <summary>
		/// deltaPosition is always zero and tapCount always 1, unlike Unity, which reports the
		/// finger's movement and repeated taps.
		/// </summary>
		public Vector2 deltaPosition { get { return Vector2.zero; } }
		public float deltaTime { get { return Time.deltaTime; } }
		public int tapCount { get { return 1; } }
		public TouchPhase phase { get { return touchPhase; } }
	}

	// This frame's input, set by the host (Engine.Touch/Key) before the frame and cleared after it.
	// A touch is Began in its frame and Ended (same place) in the next one, as a tap on the phone.
	public static class Input
	{
		internal static readonly List<Touch> current = new List<Touch>();
		internal static readonly List<Touch> ended = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Touch[] touches
		{
			get
			{
				List<Touch> all = new List<Touch>(ended);
				all.AddRange(current);
				return all.ToArray();
			}
		}

		public static int touchCount { get { return ended.Count + current.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// GetKeyDown and GetKey both answer from this frame's key set, and GetKeyUp is always
		/// false, whereas Unity tells press, hold and release apart.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool anyKeyDown { get { return keys.Count > 0 || current.Count > 0; } }

		internal static void EndFrame()
		{
			ended.Clear();
			foreach (Touch t in current) ended.Add(new Touch(t.fingerId, t.position, TouchPhase.Ended));
			current.Clear();
			keys.Clear();
		}

		internal static void Clear() { current.Clear(); ended.Clear(); keys.Clear(); }
	}

	// Text typed by the host (Engine.Type) shows in the open keyboard for one frame; the next frame it is done and closes.
	public class TouchScreenKeyboard
	{
		internal static string typed;
		static TouchScreenKeyboard open;

		bool isActive = true;
		bool isDone;
		bool closing;

		public string text { get; set; } = "";
		public bool done { get { return isDone; } }
		/// <summary>
		/// wasCanceled is always false here; in Unity it is true when the user dismisses the
		/// keyboard.
		/// </summary>
		public bool wasCanceled { get { return false; } }
		public bool active { get { return isActive && !isDone; } set { isActive = value; if (value) { isDone = false; open = this; } } }

		public static bool hideInput { get; set; }
		public static bool visible { get { return open != null && open.isActive && !open.isDone; } }

		public static TouchScreenKeyboard Open(string text)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text ?? "";
			open = k;
			if (typed != null) k.Fill();
			return k;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text); }

		void Fill() { text = typed; typed = null; closing = true; }

		internal static void FrameStart()
		{
			if (open == null) return;
			if (open.closing) { open.closing = false; open.isDone = true; }
			else if (typed != null && open.active) open.Fill();
		}

		internal static void FrameEnd() { typed = null; }
		internal static void Reset() { typed = null; open = null; hideInput = false; }
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7
	}

	// A file:// address is read from disk, as Unity's WWW does; any other finishes at once with an error: no network here.
	public class WWW : IDisposable
	{
		readonly byte[] data;

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path != null && System.IO.File.Exists(path)) data = System.IO.File.ReadAllBytes(path);
		}

		public string url { get; private set; }
		/// <summary>
		/// Always done with full progress straight after construction, unlike Unity's WWW, which
		/// loads over later frames; texture is a new 2 by 2 texture whatever was read.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return data != null ? null : "no network"; } }
		public string text { get { return data != null ? System.Text.Encoding.UTF8.GetString(data) : ""; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public void Dispose() { }
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
		Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, Unknown = 40
	}

	// Unity's numeric values (the game casts ints to KeyCode).
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40,
		RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55,
		Alpha8 = 56, Alpha9 = 57, Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63,
		At = 64, LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108,
		M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119,
		X = 120, Y = 121, Z = 122, Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262,
		Keypad7 = 263, Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268,
		KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
		PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291,
		F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305,
		LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightApple = 309, RightCommand = 309, LeftApple = 310,
		LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316,
		SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
		JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337,
		JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340, JoystickButton11 = 341,
		JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344, JoystickButton15 = 345,
		JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349
	}
}
