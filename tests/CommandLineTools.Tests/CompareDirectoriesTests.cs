using System.IO;
using Xunit;

namespace CommandLineTools.Tests
{
    public class CompareDirectoriesTests : ToolTests
    {
        private static Tool Run(string dir, params string[] args)
        {
            return Tool.Run("064_CompareDirectories", "CompareDirectories", dir, null, args);
        }

        [Fact]
        public void LogsFoldersAndFilesOnOneSideOnlyAndFilesThatDiffer()
        {
            var dir = Tool.TempDir();
            var left = Path.Combine(dir, "left");
            var right = Path.Combine(dir, "right");
            Tool.Write(Path.Combine(left, "sub", "left.txt"), "l");
            Tool.Write(Path.Combine(right, "sub", "right.txt"), "r");
            Tool.Write(Path.Combine(left, "sub", "both.txt"), "old");
            Tool.Write(Path.Combine(right, "sub", "both.txt"), "new");
            Directory.CreateDirectory(Path.Combine(left, "onlyleft"));
            Directory.CreateDirectory(Path.Combine(right, "onlyright"));
            Tool.Write(Path.Combine(dir, "result.log"), "stale");

            var run = Run(dir, "--path1", left, "--path2", right, "--logfile", "result.log");

            Assert.True(run.ExitCode == 0, run.Error);
            var log = File.ReadAllText(Path.Combine(dir, "result.log"));
            Assert.DoesNotContain("stale", log);
            Assert.Contains("Left Only Folder: onlyleft", log);
            Assert.Contains("Right only Folder: onlyright", log);
            Assert.Contains("Left Only Files:\n" + Path.Combine(left, "sub", "left.txt"), log.Replace("\r", ""));
            Assert.Contains("Right Only Files:\n" + Path.Combine(right, "sub", "right.txt"), log.Replace("\r", ""));
            Assert.Contains("\"" + Path.Combine(left, "sub", "both.txt") + "\" and \"" + Path.Combine(right, "sub", "both.txt") + "\"", log);
        }

        [Fact]
        public void FileNamesMatchIgnoringCaseButFolderNamesDoNot()
        {
            var dir = Tool.TempDir();
            var left = Path.Combine(dir, "left");
            var right = Path.Combine(dir, "right");
            Tool.Write(Path.Combine(left, "sub", "Readme.TXT"), "same");
            Tool.Write(Path.Combine(right, "sub", "readme.txt"), "same");
            Directory.CreateDirectory(Path.Combine(left, "Docs"));
            Directory.CreateDirectory(Path.Combine(right, "docs"));

            var run = Run(dir, "--path1", left, "--path2", right, "--logfile", "result.log");

            Assert.True(run.ExitCode == 0, run.Error);
            var log = File.ReadAllText(Path.Combine(dir, "result.log"));
            Assert.DoesNotContain("Only Files", log);
            Assert.DoesNotContain("Mismatch", log);
            Assert.Contains("Left Only Folder: Docs", log);
            Assert.Contains("Right only Folder: docs", log);
        }

        [Fact]
        public void RootFilesAreComparedAndPairedByName()
        {
            var dir = Tool.TempDir();
            try
            {
                var left = Path.Combine(dir, "left");
                var right = Path.Combine(dir, "right");
                // Names in the other case on the right, written in the other order: the listings need not share an order.
                foreach (var name in "abcdef")
                    Tool.Write(Path.Combine(left, name + ".txt"), name.ToString());
                foreach (var name in "fedcba")
                    Tool.Write(Path.Combine(right, char.ToUpper(name) + ".TXT"), name == 'b' ? "changed" : name.ToString());

                var run = Run(dir, "--path1", left, "--path2", right, "--logfile", "result.log");

                Assert.True(run.ExitCode == 0, run.Error);
                var log = File.ReadAllText(Path.Combine(dir, "result.log")).Replace("\r", "");
                Assert.Equal("Mismatch Between Files: \n\"" + Path.Combine(left, "b.txt") + "\" and \"" + Path.Combine(right, "B.TXT") + "\"\n", log);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RelativeFolderPathsAreTakenFromTheCurrentFolder()
        {
            var dir = Tool.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "left", "sub"));
            Directory.CreateDirectory(Path.Combine(dir, "right", "sub"));
            Directory.CreateDirectory(Path.Combine(dir, "left", "onlyleft"));

            var run = Run(dir, "--path1", "left", "--path2", "right", "--logfile", "result.log");

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Contains("Left Only Folder: onlyleft", File.ReadAllText(Path.Combine(dir, "result.log")));
        }

        [Fact]
        public void MissingRequiredOptionShowsUsageAndExitsWithOne()
        {
            var dir = Tool.TempDir();

            var run = Run(dir, "--path1", dir, "--path2", dir);

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("--logfile", run.Error);
            Assert.Contains("Example: --Path1 Temp1", run.Error);
            Assert.False(File.Exists(Path.Combine(dir, "result.log")));
        }
    }
}
