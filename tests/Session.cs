using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// An editor host session in a load context of its own, so that each test starts with a fresh scene and fresh
/// statics, as a new Unity session does. The tests' own scripts load into it too.
/// </summary>
public class Session
{
	static readonly HashSet<string> isolated = new HashSet<string> { "example", "Antares", "UnityEngine", "UnityEditor", "Antares.Tests" };
	readonly StringWriter output = new StringWriter();
	readonly object host;
	readonly MethodInfo run;

	static Session()
	{
		// the update request goes to this machine, where nothing answers unless a test starts the update server
		if (Environment.GetEnvironmentVariable("http_proxy") == null) Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
	}

	public Session(params string[] commands)
	{
		Context context = new Context();
		context.LoadFromAssemblyName(new AssemblyName("Antares.Tests"));
		host = context.LoadFromAssemblyName(new AssemblyName("example")).GetType("Host").GetConstructors()[0].Invoke(new object[] { output });
		run = host.GetType().GetMethod("Run");
		Run(commands);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) run.Invoke(host, new object[] { command });
		return output.ToString().Substring(start);
	}

	/// <summary>A project folder with the given files (path, content), for the "project" command.</summary>
	public static string Project(params string[] files)
	{
		string dir = Path.Combine(Path.GetTempPath(), "antares-test-" + Guid.NewGuid().ToString("N"));
		for (int i = 0; i < files.Length; i += 2)
		{
			string path = Path.Combine(dir, files[i]);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, files[i + 1]);
		}
		Directory.CreateDirectory(Path.Combine(dir, "Assets"));
		return dir;
	}

	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(Session).Assembly.Location), name.Name + ".dll");
			return isolated.Contains(name.Name) ? LoadFromAssemblyPath(path) : null;
		}
	}
}
