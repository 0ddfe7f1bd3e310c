using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CommandLineTools.Tests
{
    public class ValidateHintPathsTests : ToolTests
    {
        private const string Pattern = @"^\.\.\\\.\.\\lib\\";

        private static Tool Run(string dir, params string[] args)
        {
            var environment = new Dictionary<string, string> { { "MSBUILD_EXE_PATH", Tool.XBuildExe } };
            return Tool.Run("070_ValidateHintPaths", "ValidateHintPaths", dir, environment, args);
        }

        private static void Project(string path, string references)
        {
            Tool.Write(path, "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n  <ItemGroup>\n" + references + "  </ItemGroup>\n</Project>\n");
        }

        [Fact]
        public void ReportsReferencesWhoseHintPathBreaksThePatternOrIsMissing()
        {
            var dir = Tool.TempDir();
            var a = Path.Combine(dir, "src", "A", "A.csproj");
            Project(a,
                "    <Reference Include=\"Telerik.Good\"><HintPath>..\\..\\lib\\Good.dll</HintPath></Reference>\n" +
                "    <Reference Include=\"Telerik.Bad\"><HintPath>C:\\Program Files\\Bad.dll</HintPath></Reference>\n" +
                "    <Reference Include=\"Telerik.NoHint\" />\n" +
                "    <Reference Include=\"Other.NoHint\" />\n" +
                "    <Reference Include=\"telerik.lowercase\"><HintPath>elsewhere\\x.dll</HintPath></Reference>\n");
            Project(Path.Combine(dir, "src", "B", "B.csproj"), "    <Reference Include=\"Telerik.Good\"><HintPath>..\\..\\lib\\Good.dll</HintPath></Reference>\n");

            var run = Run(dir, "--directory", "src", "--file", Path.Combine("report", "hints.txt"), "--regex", Pattern);

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Contains("Successfully wrote errors to: " + Path.Combine(dir, "report", "hints.txt"), run.Output);
            Assert.Equal(
                new[]
                {
                    a,
                    "  - Incorrect HintPath! -> C:\\Program Files\\Bad.dll",
                    "  - Missing HintPath! -> Telerik.NoHint",
                },
                File.ReadAllLines(Path.Combine(dir, "report", "hints.txt")));
        }

        [Fact]
        public void NoBrokenHintPathWritesNoReport()
        {
            var dir = Tool.TempDir();
            Project(Path.Combine(dir, "src", "B", "B.csproj"), "    <Reference Include=\"Telerik.Good\"><HintPath>..\\..\\LIB\\Good.dll</HintPath></Reference>\n");

            var run = Run(dir, "--directory", "src", "--file", Path.Combine("report", "hints.txt"), "--regex", Pattern, "--verbose");

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Contains("Regex:     " + Pattern, run.Output);
            Assert.Contains("No problems found!", run.Output);
            Assert.True(Directory.Exists(Path.Combine(dir, "report")));
            Assert.False(File.Exists(Path.Combine(dir, "report", "hints.txt")));
        }

        [Fact]
        public void MissingRegexShowsUsageAndExitsWithOne()
        {
            var dir = Tool.TempDir();

            var run = Run(dir, "--directory", dir, "--file", "hints.txt");

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("Sets regex that will be used.", run.Error);
        }
    }
}
