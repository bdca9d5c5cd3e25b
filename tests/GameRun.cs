using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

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
}
