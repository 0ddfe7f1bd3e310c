// Stands in for the build-time weaving host: it reads the compiled assembly, gives the module and
// an error log to ModuleWeaver, runs it, and writes the assembly back unless an error was logged
// (a logged error fails the build).
using System;
using System.IO;
using Mono.Cecil;
using Telerik.JustMock.Portable.ProxyGenerator;

namespace WeaverHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: WeaverHost.exe <assembly> [<output>]");
				return 2;
			}

			var input = Path.GetFullPath(args[0]);
			var output = args.Length > 1 ? args[1] : input;
			var resolver = new DefaultAssemblyResolver();
			resolver.AddSearchDirectory(Path.GetDirectoryName(input));
			var module = ModuleDefinition.ReadModule(input, new ReaderParameters { AssemblyResolver = resolver });

			var errors = 0;
			var weaver = new ModuleWeaver
			{
				ModuleDefinition = module,
				LogError = message =>
				{
					errors++;
					Console.Error.WriteLine("error: " + message);
				}
			};
			weaver.Execute();
			if (errors > 0)
				return 1;

			module.Write(output);
			Console.WriteLine("woven: " + output);
			return 0;
		}
	}
}
