using System;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The command-line runner's preparation of a project folder: its settings and its binary folder. (Whether its
    /// coded steps need compiling is not tested yet: the tests provider reads ProfilerResultsDirectory and
    /// IsSilverlightApp from each test file, which the test model does not write yet, so it caches no light test.)
    /// </summary>
    public class CommandLineHelperTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "CommandLine_" + Guid.NewGuid().ToString("N"));
        private readonly string _project;

        public CommandLineHelperTests()
        {
            _project = Path.Combine(_folder, "Proj");
            Directory.CreateDirectory(_project);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private void WriteSettings(string outputFolder)
        {
            UserSettings settings = new UserSettings { AssemblyName = "Coded", OutputFolder = outputFolder };
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(_project, UserSettings.SETTINGS_FILENAME), settings);
        }

        [Theory]
        [InlineData(null, "bin")]
        [InlineData("out", "out")]
        public void ProjectIsPreparedFromItsSettings(string outputFolder, string binary)
        {
            WriteSettings(outputFolder);

            Project project = CommandLineHelper.PrepareProject(_project);

            Assert.Equal("Proj", project.Name);
            Assert.Equal(_folder, project.SolutionPath);
            Assert.Equal("Coded", project.UserSettings.AssemblyName);
            Assert.Equal(Path.Combine(_project, binary), CommandLineHelper.GetBinaryFolder(project, _project));
        }
    }
}
