// Stand-in for the part of Unity's engine that runs the player loop (the engine is not available
// here): the host program drives frames, screen and input through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameStep = 1f / 60f;
		public static bool QuitRequested;
		public static TextWriter Out = Console.Out;
		static string dataPath;
		public static string DataPath
		{
			get => dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin", Identifier);
			set { dataPath = value; PlayerPrefs.Unload(); }
		}
		public static IEnumerable<GameObject> AllObjects => Engine.Live.ToList();
		public static string Identifier = "com.example.game";
		public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void Print(string line) => Out.WriteLine(line);

		public static void LoadScene()
		{
			if (Engine.loaded) return;
			Engine.loaded = true;
			Time.OnLoad();
			for (int i = 0; i < Engine.objects.Count; i++)
			{
				var go = Engine.objects[i];
				if (!go.destroyed && go.activeInHierarchy) Engine.ActivateObject(go);
			}
		}

		public static void Step()
		{
			if (!Engine.loaded) LoadScene();
			Time.Advance(FrameStep);
			Input.BeginFrame();
			Engine.RunStarts();
			// Only Update and OnGUI are broadcast, once each per frame; Unity's loop also calls
			// FixedUpdate and LateUpdate, which never run here.
			Engine.Broadcast("Update");
			Engine.RunCoroutines(false);
			Animator.Tick();
			Engine.Broadcast("OnGUI");
			Engine.RunCoroutines(true);
			Engine.RunDestroys();
			Input.EndFrame();
		}

		// Frames for that much game time.
		public static void Run(float seconds)
		{
			double start = Time.timeExact;
			while (!QuitRequested && Time.timeExact - start < seconds - 1e-6) Step();
		}

		public static void SetScreen(int width, int height) => Screen.Set(width, height);
		public static void Touch(float x, float y) => Input.HostTouch(x, y);
		public static void Release() => Input.HostRelease();
		public static void Tap(float x, float y) => Input.HostTap(x, y);
		public static void PressKey(KeyCode key) => Input.HostKey(key);
	}
}
