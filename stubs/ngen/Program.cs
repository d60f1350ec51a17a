// Stand-in for the .NET Framework's native image generator (ngen.exe), which is not on this machine.
// It compiles nothing: it appends the arguments it is called with, one call a line, to ngen.log beside
// itself, and prints them.
using System;
using System.IO;
using System.Reflection;

static class Program
{
	static int Main(string[] args)
	{
		string line = string.Join(" ", args);
		// Under Mono the location keeps the backslash the caller wrote before "ngen.exe".
		string self = Assembly.GetExecutingAssembly().Location.Replace('\\', Path.DirectorySeparatorChar);
		string log = Path.Combine(Path.GetDirectoryName(self), "ngen.log");
		File.AppendAllText(log, line + Environment.NewLine);
		Console.WriteLine("ngen " + line);
		return 0;
	}
}
