// Stand-in for Unity's Debug, Application, PlayerPrefs, Resources, WWW and GUI (the engine is not
// available here): logs and device output go through Host.Print, prefs to a file in Host.DataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild => false;
		public static void Log(object message) { }
		public static void Log(object message, Object context) { }
		public static void LogFormat(string format, params object[] args) { }
		public static void LogWarning(object message) => Host.Print("warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogError(object message) => Host.Print("error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
			Host.Print("exception: " + exception.GetType().Name + ": " + exception.Message + (at != null ? " (" + at + ")" : ""));
		}
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
		public static void Break() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, Spanish = 34, Unknown = 42 }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static bool isPlaying => true;
		public static bool isFocused => true;
		public static string identifier => Host.Identifier;
		public static string bundleIdentifier => Host.Identifier;
		public static string version => "1.0";
		public static string unityVersion => "2019.4";
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string persistentDataPath => Host.DataPath;
		public static string temporaryCachePath => Path.Combine(Host.DataPath, "cache");
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static NetworkReachability internetReachability => Host.InternetReachability;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static void OpenURL(string url) => Host.Print("url: " + url);
		public static void Quit() => Host.QuitRequested = true;
		public static void Quit(int exitCode) => Quit();
	}

	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string FilePath => Path.Combine(Host.DataPath, "PlayerPrefs.json");

		internal static void Unload() => store = null;
		static Store Prefs
		{
			get
			{
				if (store != null) return store;
				try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
				catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
				return store ??= new Store();
			}
		}
		static void Remove(string key) { Prefs.ints.Remove(key); Prefs.floats.Remove(key); Prefs.strings.Remove(key); }
		public static void SetInt(string key, int value) { Remove(key); Prefs.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); Prefs.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Prefs.strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);
		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Host.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	// Resources.Load(name) reads <app folder>/Resources/<name>.json: the ScriptableObject type is the
	// root's "$type" if given, else the requested type (Load<T>), else the class named as the file;
	// each other property sets the field of that name. The same path gives the same asset again.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue(path, out var cached) && cached != null && type.IsInstanceOfType(cached)) return cached;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			JsonElement root = doc.RootElement;
			string assetName = Path.GetFileName(path);
			Type assetType = root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out var t) ? Engine.FindType(t.GetString())
				: typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(ScriptableObject) ? type
				: Engine.FindType(assetName);
			if (assetType == null || !typeof(ScriptableObject).IsAssignableFrom(assetType))
			{
				Debug.LogError("Resources.Load: no ScriptableObject type for " + path);
				return null;
			}
			var asset = Engine.CreateScriptable(assetType, so => Serializer.ApplyJson(so, root));
			asset.name = assetName;
			loaded[path] = asset;
			return type.IsInstanceOfType(asset) ? asset : null;
		}
		public static T[] LoadAll<T>(string path) where T : Object => new T[0];
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
		public float progress => 1f;
	}

	// No network here: a request finishes at once with an error.
	public class WWW : IDisposable
	{
		public WWW(string url) { this.url = url; }
		public string url { get; }
		public bool isDone => true;
		public string error => "no network";
		public string text => "";
		public byte[] bytes => new byte[0];
		public float progress => 1f;
		public void Dispose() { }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		// GUI rects count from the top left; the mouse from the bottom left.
		public static bool Button(Rect position, string text)
		{
			if (!enabled || !Input.GetMouseButtonDown(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}
}
