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

	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(Session).Assembly.Location), name.Name + ".dll");
			return isolated.Contains(name.Name) ? LoadFromAssemblyPath(path) : null;
		}
	}
}
