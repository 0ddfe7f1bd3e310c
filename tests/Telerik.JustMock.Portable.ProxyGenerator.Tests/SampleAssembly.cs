using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using Mono.Cecil;

namespace Telerik.JustMock.Portable.ProxyGenerator.Tests
{
    /// <summary>
    /// A small test assembly compiled from source in a temp folder beside the mocking runtime,
    /// woven through the host's Main, and loaded.
    /// </summary>
    internal sealed class SampleAssembly
    {
        static readonly string runtimePath = typeof(Telerik.JustMock.Mock).Assembly.Location;
        static readonly List<string> folders = new List<string>();

        internal readonly string Path;
        internal readonly string WovenPath;

        internal SampleAssembly(string source)
        {
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "weave-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            folders.Add(dir);
            File.Copy(runtimePath, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(runtimePath)));
            // A new name each time, since an assembly of one name loads only once per domain.
            this.Path = System.IO.Path.Combine(dir, "Sample" + Guid.NewGuid().ToString("N") + ".dll");
            this.WovenPath = System.IO.Path.ChangeExtension(this.Path, ".woven.dll");

            var parameters = new CompilerParameters(new[] { "System.dll", runtimePath }, this.Path);
            var results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            if (results.Errors.HasErrors)
                throw new InvalidOperationException(string.Join(Environment.NewLine, results.Errors.Cast<CompilerError>()));
        }

        /// <summary>
        /// Runs the weaving host on the assembly; returns its exit code, with what it wrote to the
        /// error stream.
        /// </summary>
        internal int Weave(out string errors)
        {
            var oldError = Console.Error;
            var error = new StringWriter();
            Console.SetError(error);
            try
            {
                return WeaverHost.Program.Main(new[] { this.Path, this.WovenPath });
            }
            finally
            {
                Console.SetError(oldError);
                errors = error.ToString();
            }
        }

        internal Assembly Load()
        {
            return Assembly.LoadFrom(this.WovenPath);
        }

        internal ModuleDefinition ReadWoven()
        {
            return ModuleDefinition.ReadModule(this.WovenPath);
        }

        /// <summary>
        /// Removes the temp folders of the samples made so far (the tests run one at a time).
        /// </summary>
        internal static void DeleteFolders()
        {
            foreach (var dir in folders)
                Directory.Delete(dir, true);
            folders.Clear();
        }

        internal static object Call(Assembly assembly, string method)
        {
            return assembly.GetType("Sample").GetMethod(method).Invoke(null, null);
        }
    }
}
