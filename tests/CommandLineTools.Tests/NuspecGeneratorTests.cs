using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace CommandLineTools.Tests
{
    public class NuspecGeneratorTests : ToolTests
    {
        // The program writes into ".\Nuspecs\WPF" under the output path.
        private static readonly Dictionary<string, string> IoMap = new Dictionary<string, string> { { "MONO_IOMAP", "all" } };

        private static string Library(string displayName, string frameworkName, string body)
        {
            return @"using System.Reflection;
[assembly: AssemblyDescription(""Sample controls"")]
[assembly: AssemblyProduct(""Sample Suite"")]
[assembly: AssemblyFileVersion(""1.2.3.4"")]
[assembly: System.Runtime.Versioning.TargetFramework(""" + frameworkName + @""", FrameworkDisplayName = """ + displayName + @""")]
public class Control { " + body + " }";
        }

        private static string MakeBinaries(string dir)
        {
            var bin = Path.Combine(dir, "bin");
            Directory.CreateDirectory(Path.Combine(bin, "Silverlight"));
            Directory.CreateDirectory(Path.Combine(bin, "WPF40"));
            Directory.CreateDirectory(Path.Combine(bin, "WPF45"));
            return bin;
        }

        private static XElement Metadata(string dir, string id)
        {
            var file = Path.Combine(dir, "out", "Nuspecs", "WPF", id + ".nuspec");
            Assert.True(File.Exists(file), file);
            return XDocument.Load(file).Root.Element("metadata");
        }

        [Fact]
        public void WritesANuspecWithItsDependenciesAndOneForItsLocalization()
        {
            var dir = Tool.TempDir();
            var bin = MakeBinaries(dir);
            // Listed as an external package and left out of the scan by its name.
            var sharpDx = Tool.CompileLibrary(Path.Combine(bin, "WPF45", "SharpDX.dll"), "namespace SharpDX { public class Vector { } }");
            Tool.CompileLibrary(Path.Combine(bin, "WPF45", "Sample.Controls.dll"), Library(".NET Framework 4.5", ".NETFramework,Version=v4.5", "public SharpDX.Vector V; public System.Xml.XmlDocument D;"), sharpDx, "System.Xml.dll");
            Tool.CompileLibrary(Path.Combine(bin, "WPF45", "de", "Sample.Controls.resources.dll"), Library(".NET Framework 4.5", ".NETFramework,Version=v4.5", ""));
            Tool.Write(Path.Combine(bin, "WPF45", "Sample.Controls.xml"), "<doc />");

            var run = Tool.Run("067_NuspecGenerator", "NuspecGenerator", dir, IoMap, "--binariespath", bin, "--outputpath", Path.Combine(dir, "out"));

            Assert.True(run.ExitCode == 0, run.Error);
            var controls = Metadata(dir, "Sample.Controls");
            Assert.Equal("Sample.Controls.for.$PartialID$", controls.Element("id").Value);
            Assert.Equal("$Version$", controls.Element("version").Value);
            Assert.Equal("Sample controls", controls.Element("description").Value);
            var dependency = controls.Element("dependencies").Element("dependency");
            Assert.Equal("SharpDX", (string)dependency.Attribute("id"));
            Assert.Equal(
                new[] { "mscorlib|net45", "System.Xml|net45" },
                controls.Element("frameworkAssemblies").Elements().Select(e => e.Attribute("assemblyName").Value + "|" + e.Attribute("targetFramework").Value));
            var files = controls.Parent.Element("files").Elements("file").Select(f => Path.GetFileName(f.Attribute("src").Value.Replace('\\', '/'))).ToArray();
            Assert.Equal(new[] { "Sample.Controls.dll", "Sample.Controls.xml", "*.*" }, files);

            var german = Metadata(dir, "Sample.Controls.de");
            Assert.Equal("Sample.Controls.for.$PartialID$.de", german.Element("id").Value);
            Assert.Equal("de", german.Element("language").Value);
            var parent = german.Element("dependencies").Element("dependency");
            Assert.Equal("Sample.Controls.for.$PartialID$", (string)parent.Attribute("id"));
            Assert.Equal("[$Version$]", (string)parent.Attribute("version"));
            Assert.False(File.Exists(Path.Combine(dir, "out", "Nuspecs", "WPF", "SharpDX.nuspec")));
        }

        [Fact]
        public void ALibraryBuiltForBothFrameworksGetsOnePackageWithBothBuilds()
        {
            var dir = Tool.TempDir();
            var bin = MakeBinaries(dir);
            Tool.CompileLibrary(Path.Combine(bin, "WPF40", "Sample.Shared.dll"), Library(".NET Framework 4", ".NETFramework,Version=v4.0", ""));
            Tool.CompileLibrary(Path.Combine(bin, "WPF45", "Sample.Shared.dll"), Library(".NET Framework 4.5", ".NETFramework,Version=v4.5", ""));

            var run = Tool.Run("067_NuspecGenerator", "NuspecGenerator", dir, IoMap, "--binariespath", bin, "--outputpath", Path.Combine(dir, "out"));

            Assert.True(run.ExitCode == 0, run.Error);
            var shared = Metadata(dir, "Sample.Shared");
            var targets = shared.Parent.Element("files").Elements("file").Select(f => f.Attribute("target").Value).ToArray();
            Assert.Equal(new[] { "lib\\net40", "lib\\net45", "LicenseAgreements" }, targets);
        }

        [Fact]
        public void EachBuildOfALibraryGetsTheFrameworkAssembliesItReferences()
        {
            var dir = Tool.TempDir();
            var bin = MakeBinaries(dir);
            Tool.CompileLibrary(Path.Combine(bin, "WPF40", "Sample.Shared.dll"), Library(".NET Framework 4", ".NETFramework,Version=v4.0", ""));
            Tool.CompileLibrary(Path.Combine(bin, "WPF45", "Sample.Shared.dll"), Library(".NET Framework 4.5", ".NETFramework,Version=v4.5", "public System.Xml.XmlDocument D;"), "System.Xml.dll");

            var run = Tool.Run("067_NuspecGenerator", "NuspecGenerator", dir, IoMap, "--binariespath", bin, "--outputpath", Path.Combine(dir, "out"));

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Equal(
                new[] { "mscorlib|net40", "mscorlib|net45", "System.Xml|net45" },
                Metadata(dir, "Sample.Shared").Element("frameworkAssemblies").Elements().Select(e => e.Attribute("assemblyName").Value + "|" + e.Attribute("targetFramework").Value));
        }

        [Fact]
        public void ARelativeBinariesPathIsTakenFromTheCurrentFolder()
        {
            var dir = Tool.TempDir();
            var bin = MakeBinaries(dir);
            Tool.CompileLibrary(Path.Combine(bin, "WPF45", "Sample.Controls.dll"), Library(".NET Framework 4.5", ".NETFramework,Version=v4.5", ""));

            var run = Tool.Run("067_NuspecGenerator", "NuspecGenerator", dir, IoMap, "--binariespath", "bin", "--outputpath", "out");

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Equal("Sample.Controls.for.$PartialID$", Metadata(dir, "Sample.Controls").Element("id").Value);
        }

        [Fact]
        public void MissingOutputPathShowsUsageAndExitsWithOne()
        {
            var dir = Tool.TempDir();

            var run = Tool.Run("067_NuspecGenerator", "NuspecGenerator", dir, IoMap, "--binariespath", MakeBinaries(dir));

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("--outputpath", run.Error);
        }
    }
}
