// Starts the editor host: runs the commands of the file given, or of standard input, one a line.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		// opened before the host makes its project folder the working folder
		using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
		{
			new Host(Console.Out).RunScript(input);
		}
	}
}
