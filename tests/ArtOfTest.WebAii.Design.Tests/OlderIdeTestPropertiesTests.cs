using System;
using System.IO;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// What the older IDE's test type keeps in a test: its properties (stored as VSProperties), its deployment items
    /// (relative to the test's folder) and the fragment flag.
    /// </summary>
    public class OlderIdeTestPropertiesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "OlderIdeTest_" + Guid.NewGuid().ToString("N"));

        public OlderIdeTestPropertiesTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheOlderIdesPropertiesAreSavedWithTheTestAndOnlyWhenSet()
        {
            Test plain = new Test("Plain", "Plain.tstest");
            Test test = new Test("Login", "Login.tstest") { IsTestFragment = true };
            test.CustomProperties.Add("Timeout", "30");
            test.DeploymentItems.Add(@"..\Data\users.xls");

            Test loaded = SaveAndLoad(test);
            string plainPath = Path.Combine(_folder, "Plain.tstest");
            string savePath;
            TestFileHandler.SaveToDisk(plain, out savePath, plainPath, false);

            Assert.True(loaded.IsTestFragment);
            Assert.Equal("30", loaded.CustomProperties["Timeout"]);
            Assert.Equal(new[] { @"..\Data\users.xls" }, loaded.DeploymentItems);
            Assert.Contains("VSProperties", File.ReadAllText(Path.Combine(_folder, "Login.tstest")));
            string plainText = File.ReadAllText(plainPath);
            Assert.DoesNotContain("VSProperties", plainText);
            Assert.DoesNotContain("DeploymentItems", plainText);
            Assert.DoesNotContain("IsTestFragment", plainText);
        }

        // The item is relative to the project's folder, or rooted (the project's assembly in its output folder).
        [Theory]
        [InlineData(@"Data\x.xls", false, @"Tests\Login\a.tstest", @"..\..\Data\x.xls")]
        [InlineData(@"Tests\b.tstest", false, @"Tests\Login\a.tstest", @"..\b.tstest")]
        [InlineData(@"Data\x.xls", false, @"a.tstest", @"Data\x.xls")]
        [InlineData(@"bin\Proj.dll", true, @"Tests\a.tstest", @"..\bin\Proj.dll")]
        public void ADeploymentItemIsRelativeToTheTestsFolder(string item, bool rooted, string testPath, string expected)
        {
            Test test = new Test("a", testPath);
            test.Project = new Project(_folder);

            Assert.Equal(expected, test.GetDeploymentItemRelativePath(rooted ? Path.Combine(_folder, item) : item, testPath));
        }

        private Test SaveAndLoad(Test test)
        {
            string path = Path.Combine(_folder, test.Name + ".tstest");
            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, path, false));
            FileOpenResult result;
            return (Test)TestFileHandler.LoadFromDisk(path, out result);
        }
    }
}
