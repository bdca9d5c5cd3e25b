// Stand-in for Unity's Time, Input, Touch, KeyCode and Screen (the engine is not available here);
// the host sets the frame step, the input for one frame and the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeExact, unscaledExact, levelLoadAt;
		/// <summary>
		/// timeScale is fixed at 1 and cannot be set in this stub, unlike Unity, where it is
		/// settable and scales deltaTime.
		/// </summary>
		public static float timeScale { get; } = 1f;
		public static float time => (float)timeExact;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeSinceLevelLoad => (float)(timeExact - levelLoadAt);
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

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static bool touchHeld, touchEnded;
		static Vector2 touchPos;
		static readonly List<Touch> current = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static bool pendingMouse;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => current.Count;
		public static Touch GetTouch(int index) => current[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		internal static void HostTouch(float x, float y) { touchHeld = true; touchEnded = false; touchPos = new Vector2(x, y); }
		internal static void HostRelease() { if (touchHeld) { touchHeld = false; touchEnded = true; } }
		internal static void HostTap(float x, float y) { mousePosition = new Vector3(x, y, 0); pendingMouse = true; }
		internal static void HostKey(KeyCode key) => pendingKeys.Add(key);

		// The frame's input: new presses go down, last frame's presses come up; a released touch lasts its frame.
		internal static void BeginFrame()
		{
			if (pendingMouse) { pendingKeys.Add(KeyCode.Mouse0); pendingMouse = false; }
			foreach (var k in pendingKeys) keysDown.Add(k);
			pendingKeys.Clear();
			current.Clear();
			if (touchHeld || touchEnded)
			{
				current.Add(new Touch { position = touchPos });
				touchEnded = false;
			}
		}

		internal static void EndFrame()
		{
			keysUp.Clear();
			foreach (var k in keysDown) keysUp.Add(k);
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		/// <summary>
		/// safeArea is always the whole screen in this stub, while Unity reports the device's safe
		/// area, which can leave out notches and rounded corners.
		/// </summary>
		public static Rect safeArea => new Rect(0, 0, width, height);
		internal static void Set(int w, int h) { width = w; height = h; }
	}

	public enum KeyCode
	{
		Escape = 27, Space = 32,
		Alpha1 = 49, Alpha2, Alpha3,
		N = 110, Y = 121,
		Mouse0 = 323,
	}
}
