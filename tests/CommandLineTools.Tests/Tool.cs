using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using Xunit;

namespace CommandLineTools.Tests
{
    /// <summary>The tests of one class run one at a time; after each, the temp folders it made go.</summary>
    public abstract class ToolTests : IDisposable
    {
        public void Dispose()
        {
            Tool.DeleteTempDirs();
        }
    }

    /// <summary>Starts one of the programs from its own output folder and collects what it wrote.</summary>
    internal sealed class Tool
    {
        private static readonly List<string> TempDirs = new List<string>();

        private static readonly string TestBin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        // tests/CommandLineTools.Tests/bin/<Configuration>/net48
        private static readonly string Configuration = Path.GetFileName(Path.GetDirectoryName(TestBin));
        private static readonly string Root = Path.GetFullPath(Path.Combine(TestBin, "..", "..", "..", "..", ".."));

        public int ExitCode;
        public string Output;
        public string Error;

        /// <summary>Mono's xbuild folder, which MSBuild's evaluation takes as its install (MSBUILD_EXE_PATH).</summary>
        public static string XBuildExe
        {
            get
            {
                var frameworkDir = Path.GetDirectoryName(typeof(object).Assembly.Location);
                return Path.GetFullPath(Path.Combine(frameworkDir, "..", "xbuild", "14.0", "bin", "xbuild.exe"));
            }
        }

        public static Tool Run(string part, string assembly, string workingDirectory, IDictionary<string, string> environment, params string[] args)
        {
            var exe = Path.Combine(Root, part, "bin", Configuration, "net48", assembly + ".exe");
            Assert.True(File.Exists(exe), exe);
            var arguments = string.Join(" ", args.Select(Quote));
            var onMono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? Quote(exe) + " " + arguments : arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workingDirectory,
            };
            // A run under "dotnet test" inherits the SDK's MSBuild settings; the programs run as from a plain shell.
            foreach (var key in info.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MSBuild", StringComparison.OrdinalIgnoreCase)).ToList())
            {
                info.EnvironmentVariables.Remove(key);
            }

            if (environment != null)
            {
                foreach (var pair in environment)
                {
                    info.EnvironmentVariables[pair.Key] = pair.Value;
                }
            }

            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), "timed out: " + assembly);
                return new Tool { ExitCode = process.ExitCode, Output = output, Error = error.Result };
            }
        }

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "clt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            TempDirs.Add(dir);
            return dir;
        }

        public static void DeleteTempDirs()
        {
            foreach (var dir in TempDirs.Where(Directory.Exists))
            {
                Directory.Delete(dir, true);
            }

            TempDirs.Clear();
        }

        public static string Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Compiles a small library whose version resource comes from its assembly attributes.</summary>
        public static string CompileLibrary(string path, string source, params string[] references)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var parameters = new CompilerParameters(references) { OutputAssembly = path, GenerateExecutable = false };
            using (var provider = new CSharpCodeProvider())
            {
                var results = provider.CompileAssemblyFromSource(parameters, source);
                Assert.False(results.Errors.HasErrors, string.Join(Environment.NewLine, results.Errors.Cast<CompilerError>()));
            }

            return path;
        }

        private static string Quote(string arg)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono splits the command line as a POSIX shell does inside double quotes.
                return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }

            // Windows: backslashes are doubled only before a quote.
            var quoted = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var c in arg)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                quoted.Append(c);
                backslashes = 0;
            }

            quoted.Append('\\', backslashes * 2);
            return quoted.Append('"').ToString();
        }
    }
}
