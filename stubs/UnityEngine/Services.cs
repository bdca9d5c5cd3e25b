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
		/// <summary>
		/// Always false, whereas Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => false;
		/// <summary>
		/// Messages are discarded, unlike Unity, which writes them to the console and log.
		/// </summary>
		public static void Log(object message) { }
		public static void LogWarning(object message) => Host.Print("warning: " + message);
		public static void LogError(object message) => Host.Print("error: " + message);
		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
			Host.Print("exception: " + exception.GetType().Name + ": " + exception.Message + (at != null ? " (" + at + ")" : ""));
		}
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		/// <summary>
		/// Always Android here, whatever the host machine is.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string identifier => Host.Identifier;
		public static NetworkReachability internetReachability => Host.InternetReachability;
		public static void OpenURL(string url) => Host.Print("url: " + url);
		/// <summary>
		/// Only sets a flag, which Host.Run checks before each frame, and Step ignores it.
		/// </summary>
		public static void Quit() => Host.QuitRequested = true;
	}

	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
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
		static void Remove(string key) { Prefs.ints.Remove(key); Prefs.strings.Remove(key); }
		/// <summary>
		/// Writes the file on every set, whereas Unity writes prefs on Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); Prefs.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Prefs.strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static void Save()
		{
			Directory.CreateDirectory(Host.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	// Resources.Load(name) reads <app folder>/Resources/<name>.json into the ScriptableObject class
	// named as the file: each property sets the field of that name. The same path gives the same asset again.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out var cached) && cached != null) return cached;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			JsonElement root = doc.RootElement;
			string assetName = Path.GetFileName(path);
			Type assetType = Engine.FindType(assetName);
			if (assetType == null || !typeof(ScriptableObject).IsAssignableFrom(assetType))
			{
				Debug.LogError("Resources.Load: no ScriptableObject type for " + path);
				return null;
			}
			var asset = Engine.CreateScriptable(assetType, so => Serializer.ApplyJson(so, root));
			asset.name = assetName;
			loaded[path] = asset;
			return asset;
		}
	}

	// No network here: a request finishes at once with no text.
	public class WWW
	{
		public WWW(string url) { }
		public string text => "";
	}

	public static class GUI
	{
		// GUI rects count from the top left; the mouse from the bottom left.
		public static bool Button(Rect position, string text)
		{
			// True on the press itself and nothing is drawn, whereas Unity's Button draws and
			// reports a click on release inside the rect.
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
