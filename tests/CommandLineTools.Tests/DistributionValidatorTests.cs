using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace CommandLineTools.Tests
{
    public class DistributionValidatorTests : ToolTests
    {
        private const string LibrarySource = @"using System.Reflection;
[assembly: AssemblyCompany(""Example Co"")]
[assembly: AssemblyCopyright(""Copyright 2024"")]
[assembly: AssemblyFileVersion(""5.1.0.7"")]
[assembly: AssemblyTitle(""Sample Trial Version"")]
public class C { }";

        private static Tool Run(string dir, params string[] args)
        {
            return Tool.Run("065_DistributionValidator", "DistributionValidator", dir, null, args);
        }

        private static string MakeDistribution(string dir)
        {
            var dist = Path.Combine(dir, "dist");
            Tool.CompileLibrary(Path.Combine(dist, "Bin", "Sample.dll"), LibrarySource);
            Tool.Write(Path.Combine(dist, "Docs", "readme.txt"), "read me");
            Tool.Write(Path.Combine(dist, "notes.txt"), "notes");
            return dist;
        }

        [Fact]
        public void RecordsTheFolderIntoADistributionFile()
        {
            var dir = Tool.TempDir();
            MakeDistribution(dir);

            var run = Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--companyname", "Example Co", "--copyrightstring", "Copyright 2024");

            Assert.True(run.ExitCode == 0, run.Error);
            var root = XDocument.Load(Path.Combine(dir, "dist.xml")).Root;
            Assert.Equal("Example Co", (string)root.Attribute("Company"));
            Assert.Equal("Copyright 2024", (string)root.Attribute("Copyright"));
            var rootDirectory = root.Element("RootDirectory");
            Assert.Equal("dist", (string)rootDirectory.Attribute("Name"));
            Assert.Equal(new[] { "notes.txt" }, rootDirectory.Elements("File").Select(f => (string)f.Attribute("Name")));
            Assert.Equal(new[] { "Bin", "Docs" }, rootDirectory.Elements("Directory").Select(d => (string)d.Attribute("Name")).OrderBy(n => n));
            var sample = rootDirectory.Elements("Directory").Single(d => (string)d.Attribute("Name") == "Bin").Element("File");
            Assert.Equal("Sample.dll", (string)sample.Attribute("Name"));
            // The trial text in the description turns the licence check on for this binary.
            Assert.Equal("true", (string)sample.Attribute("CheckLicense"));
        }

        [Fact]
        public void ValidationWritesSortedErrorsAndExitsWithOne()
        {
            var dir = Tool.TempDir();
            var dist = MakeDistribution(dir);
            Assert.Equal(0, Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--companyname", "Example Co", "--copyrightstring", "Copyright 2024").ExitCode);
            var xml = File.ReadAllText(Path.Combine(dir, "dist.xml")).Replace("<File Name=\"Sample.dll\"", "<File Name=\"*.dll\" Version=\"Major.Minor.0.7\"");
            File.WriteAllText(Path.Combine(dir, "dist.xml"), xml);
            Tool.Write(Path.Combine(dist, "extra.txt"), "not recorded");
            File.Delete(Path.Combine(dist, "Docs", "readme.txt"));

            var run = Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--outputfile", "errors.txt", "--versions", "Major=5;Minor=2");

            Assert.Equal(1, run.ExitCode);
            var sep = Path.DirectorySeparatorChar;
            Assert.Equal(
                new[]
                {
                    "! Bin" + sep + "Sample.dll (VersionError. Expected: <\"5.2.0.7\">, Actual: <\"5.1.0.7\">)",
                    "! Bin" + sep + "Sample.dll (LicenseError. Actual: <\"Sample Trial Version\">)",
                    "+ extra.txt",
                    "- Docs" + sep + "readme.txt",
                },
                File.ReadAllLines(Path.Combine(dir, "errors.txt")));
        }

        [Fact]
        public void CleanTrialValidationRemovesTheOldErrorFile()
        {
            var dir = Tool.TempDir();
            MakeDistribution(dir);
            Assert.Equal(0, Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--companyname", "Example Co", "--copyrightstring", "Copyright 2024").ExitCode);
            var xml = File.ReadAllText(Path.Combine(dir, "dist.xml")).Replace("<File Name=\"Sample.dll\"", "<File Name=\"Sample.dll\" Version=\"5.Minor.0.7\"");
            File.WriteAllText(Path.Combine(dir, "dist.xml"), xml);
            Tool.Write(Path.Combine(dir, "errors.txt"), "old errors");

            var run = Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--outputfile", "errors.txt", "--versions", "Minor=1", "--trial");

            Assert.True(run.ExitCode == 0, run.Error);
            Assert.Contains("No errors in the distribution were found!", run.Output);
            Assert.False(File.Exists(Path.Combine(dir, "errors.txt")));
        }

        [Fact]
        public void AFolderNamedInOtherCaseIsValidatedToo()
        {
            var dir = Tool.TempDir();
            var dist = Path.Combine(dir, "dist");
            Tool.Write(Path.Combine(dist, "Docs", "readme.txt"), "read me");
            Assert.Equal(0, Run(dir, "--directory", "dist", "--distributionfile", "dist.xml").ExitCode);
            File.WriteAllText(Path.Combine(dir, "dist.xml"), File.ReadAllText(Path.Combine(dir, "dist.xml")).Replace("Name=\"Docs\"", "Name=\"docs\""));
            File.Delete(Path.Combine(dist, "Docs", "readme.txt"));

            var run = Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--outputfile", "errors.txt", "--versions", "Major=5");

            Assert.Equal(1, run.ExitCode);
            Assert.Equal(new[] { "- Docs" + Path.DirectorySeparatorChar + "readme.txt" }, File.ReadAllLines(Path.Combine(dir, "errors.txt")));
        }

        [Fact]
        public void ABinaryWithAnUpperCaseExtensionIsChecked()
        {
            var dir = Tool.TempDir();
            Tool.CompileLibrary(Path.Combine(dir, "dist", "Sample.DLL"), LibrarySource);
            Assert.Equal(0, Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--companyname", "Example Co", "--copyrightstring", "Copyright 2024").ExitCode);

            var run = Run(dir, "--directory", "dist", "--distributionfile", "dist.xml", "--outputfile", "errors.txt", "--versions", "Major=5", "--trial");

            Assert.Equal(1, run.ExitCode);
            Assert.Equal(new[] { "! Sample.DLL (VersionError. XML attribute Version is missing for binary file!)" }, File.ReadAllLines(Path.Combine(dir, "errors.txt")));
        }

        [Fact]
        public void MissingDirectoryOptionShowsUsageAndExitsWithOne()
        {
            var dir = Tool.TempDir();

            var run = Run(dir, "--distributionfile", "dist.xml");

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("USAGE NOTE:", run.Error);
            Assert.False(File.Exists(Path.Combine(dir, "dist.xml")));
        }
    }
}
