using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

/// <summary>
/// Starts the example's scene as `dotnet run --project example` does, in a fresh load context, so
/// every run begins with fresh statics as a new process would. Runs that share a data folder share
/// saved progress, as restarts on one device do.
/// </summary>
public sealed class GameRun
{
	static readonly string[] Own = { "Game", "Stubs", "Example" };
	readonly Assembly[] assemblies;
	readonly StringWriter output = new StringWriter();
	readonly object runner;
	int read;

	class Context : AssemblyLoadContext
	{
		public Context() : base(true) { }
		protected override Assembly Load(AssemblyName name) =>
			Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
	}

	public GameRun(string dataPath = null)
	{
		DataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
		var context = new Context();
		assemblies = Own.Select(n => context.LoadFromAssemblyName(new AssemblyName(n))).ToArray();
		Type("UnityEngine.Host").GetProperty("DataPath").SetValue(null, DataPath);
		runner = Activator.CreateInstance(Type("Example.Runner"), output);
	}

	public string DataPath { get; }

	/// <summary>Runs the commands and returns what the start printed meanwhile.</summary>
	public string Run(params string[] commands)
	{
		foreach (var command in commands)
			runner.GetType().GetMethod("Execute").Invoke(runner, new object[] { command });
		var all = output.ToString();
		var text = all.Substring(read);
		read = all.Length;
		return text;
	}

	public Type Type(string name) => assemblies.Select(a => a.GetType(name)).First(t => t != null);

	public object Static(string type, string member) =>
		(object)Type(type).GetField(member)?.GetValue(null) ?? Type(type).GetProperty(member).GetValue(null);

	/// <summary>The game's saved and session data (GameDataSingleton.GetInstance).</summary>
	public dynamic Data => Static("GameDataSingleton", "GetInstance");

	/// <summary>Every live scene object, active or not.</summary>
	public IEnumerable<dynamic> Objects => ((IEnumerable)Type("UnityEngine.Host").GetProperty("AllObjects").GetValue(null)).Cast<dynamic>();

	/// <summary>The scene object of that name, active or not.</summary>
	public dynamic Object(string name) => Objects.First(g => g.name == name);

	/// <summary>A device whose saved data the setup changed, restarted.</summary>
	public static GameRun Device(Action<dynamic> setup)
	{
		var first = new GameRun();
		setup(first.Data);
		first.Data.SaveData();
		return new GameRun(first.DataPath);
	}

	/// <summary>A device that has played one game and had its first gift (the next waits), restarted.</summary>
	public static GameRun Played(Action<dynamic> more = null) => Device(data =>
	{
		data.TotalGamesPlayed = 1;
		data.FreeGiftIndex = 1;
		data.LastFreeGiftTime = DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
		more?.Invoke(data);
	});

	/// <summary>The pieces in flight that `show` printed.</summary>
	public static List<(string kind, float x, float y)> Pieces(string show) =>
		Regex.Matches(show, @"piece (\w+) x=(\S+) y=(\S+)")
			.Select(m => (m.Groups[1].Value, Float(m.Groups[2].Value), Float(m.Groups[3].Value))).ToList();

	/// <summary>The text of the last label of that name that `show` printed, null when none.</summary>
	public static string Label(string show, string name) =>
		show.Split('\n').Where(l => l.StartsWith("label " + name + ": ")).Select(l => l.Substring(name.Length + 8).TrimEnd('\r')).LastOrDefault();

	static float Float(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
