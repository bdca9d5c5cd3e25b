// Stand-in for Unity's Time, Input, Touch, KeyCode and Screen (the engine is not available here);
// the host sets the frame step, the input for one frame and the screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeExact, unscaledExact, levelLoadAt;
		public static float timeScale { get; set; } = 1f;
		public static float time => (float)timeExact;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime => (float)unscaledExact;
		public static float realtimeSinceStartup => (float)unscaledExact;
		public static float timeSinceLevelLoad => (float)(timeExact - levelLoadAt);
		public static float smoothDeltaTime => deltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => time;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }
		internal static void OnLoad() => levelLoadAt = timeExact;
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			unscaledExact += step;
			timeExact += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool touchHeld, touchNew, touchEnded;
		static Vector2 touchPos, touchLast;
		static readonly List<Touch> current = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static bool pendingMouse;
		public static Vector3 mousePosition { get; private set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; }
		public static bool touchSupported => true;
		public static int touchCount => current.Count;
		public static Touch GetTouch(int index) => current[index];
		public static Touch[] touches => current.ToArray();
		public static bool anyKey => keysHeld.Count > 0 || touchCount > 0;
		public static bool anyKeyDown => keysDown.Count > 0;
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetKey(string name) => GetKey(Parse(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static float GetAxis(string axisName) => 0f;
		public static float GetAxisRaw(string axisName) => 0f;
		public static bool GetButton(string buttonName) => false;
		public static bool GetButtonDown(string buttonName) => false;
		public static bool GetButtonUp(string buttonName) => false;
		static KeyCode Parse(string name) => Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;

		internal static void HostTouch(float x, float y) { if (!touchHeld) touchNew = true; touchHeld = true; touchEnded = false; touchPos = new Vector2(x, y); }
		internal static void HostRelease() { if (touchHeld) { touchHeld = false; touchEnded = true; } }
		internal static void HostTap(float x, float y) { mousePosition = new Vector3(x, y, 0); pendingMouse = true; }
		internal static void HostKey(KeyCode key) => pendingKeys.Add(key);

		// The frame's input: new presses go down and held, last frame's presses come up.
		internal static void BeginFrame()
		{
			if (pendingMouse) { pendingKeys.Add(KeyCode.Mouse0); pendingMouse = false; }
			foreach (var k in pendingKeys) { keysDown.Add(k); keysHeld.Add(k); }
			pendingKeys.Clear();
			current.Clear();
			if (touchHeld || touchEnded)
			{
				TouchPhase phase = touchEnded ? TouchPhase.Ended : touchNew ? TouchPhase.Began : touchPos != touchLast ? TouchPhase.Moved : TouchPhase.Stationary;
				current.Add(new Touch { fingerId = 0, position = touchPos, rawPosition = touchPos, deltaPosition = touchNew ? Vector2.zero : touchPos - touchLast, deltaTime = Time.unscaledDeltaTime, tapCount = 1, phase = phase });
				touchNew = false;
				touchEnded = false;
				touchLast = touchPos;
			}
		}

		internal static void EndFrame()
		{
			keysUp.Clear();
			foreach (var k in keysDown) { keysUp.Add(k); keysHeld.Remove(k); }
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static float dpi => 420f;
		public static Rect safeArea => new Rect(0, 0, width, height);
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		internal static void Set(int w, int h) { width = w; height = h; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon, Less, Equals, Greater, Question, At,
		LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
	}
}
