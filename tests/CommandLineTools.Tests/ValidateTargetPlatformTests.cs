using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CommandLineTools.Tests
{
    public class ValidateTargetPlatformTests : ToolTests
    {
        private static Tool Run(string dir, params string[] args)
        {
            var environment = new Dictionary<string, string> { { "MSBUILD_EXE_PATH", Tool.XBuildExe } };
            return Tool.Run("071_ValidateTargetPlatform", "ValidateTargetPlatform", dir, environment, args);
        }

        private static string Project(string dir, string name, string body)
        {
            return Tool.Write(Path.Combine(dir, "src", name, name + ".csproj"), "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n" + body + "</Project>\n");
        }

        private static string Group(string condition, string platformTarget)
        {
            return "  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == '" + condition + "' \">" + (platformTarget == null ? string.Empty : "<PlatformTarget>" + platformTarget + "</PlatformTarget>") + "</PropertyGroup>\n";
        }

        [Fact]
        public void ReportsProjectsWithoutTheConfigurationOrWithAnotherPlatformTarget()
        {
            var dir = Tool.TempDir();
            // A classic project that imports the C# targets from the tools folder.
            Project(dir, "Good", Group("Release|x86", "x86") + "  <Import Project=\"$(MSBuildToolsPath)\\Microsoft.CSharp.targets\" />\n");
            var wrong = Project(dir, "Wrong", Group("Release|x86", "X86"));
            var missing = Project(dir, "Missing", Group("Debug|x86", "x86"));
            // Silverlight projects need only the configuration group.
            Project(dir, "Silverlight", "  <PropertyGroup><SilverlightApplication>True</SilverlightApplication></PropertyGroup>\n" + Group("Release|x86", null));

            var run = Run(dir, "--directory", "src", "--outfile", Path.Combine("out", "report.txt"), "--Configuration", "Release", "--Platform", "x86");

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Contains("Successfully wrote errors to: " + Path.Combine(dir, "out", "report.txt"), run.Output);
            var report = File.ReadAllText(Path.Combine(dir, "out", "report.txt")).Replace("\r", "");
            Assert.Contains("No matching configuration exists: 'Release|x86'!\n  - " + missing + "\n", report);
            Assert.Contains("TargetPlatform is 'X86', instead of 'x86' for 'Release|x86' configuration!\n  - " + wrong + "\n", report);
            Assert.Equal(4, report.Split('\n').Length - 1);
        }

        [Fact]
        public void NoProblemWritesNoReport()
        {
            var dir = Tool.TempDir();
            Project(dir, "Good", Group("Release|AnyCPU", "AnyCPU"));

            var run = Run(dir, "--directory", "src", "--outfile", "report.txt", "--Configuration", "Release", "--Platform", "AnyCPU");

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Contains("No problems found!", run.Output);
            Assert.False(File.Exists(Path.Combine(dir, "report.txt")));
        }

        [Fact]
        public void MissingPlatformShowsUsageAndExitsWithOne()
        {
            var dir = Tool.TempDir();

            var run = Run(dir, "--directory", dir, "--outfile", "report.txt", "--Configuration", "Release");

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("Sets \"Platform\" that will be checked.", run.Error);
        }
    }
}
