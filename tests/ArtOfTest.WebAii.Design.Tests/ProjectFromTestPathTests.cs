using System;
using System.IO;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The project of a test file by its path (the older IDE's editor pane and tip find a test's project so): the open
    /// project when the file lies in its folder.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class ProjectFromTestPathTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "projpath-" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly Project project;

        public ProjectFromTestPathTests()
        {
            project = new Project(Path.Combine(root, "TestProject1"));
            Orchestrator.Current = new Orchestrator { Project = project };
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
        }

        [Theory]
        [InlineData("TestProject1/Web/Login.tstest", true)]
        [InlineData("TestProject10/Login.tstest", false)]
        public void The_open_project_holds_only_the_tests_in_its_folder(string testPath, bool inProject)
        {
            Project found = Project.GetProjectFromTestPath(Path.Combine(root, testPath));

            Assert.Equal(inProject ? project : null, found);
        }

        [Fact]
        public void No_project_is_found_when_none_is_open()
        {
            Orchestrator.Current.Project = null;

            Assert.Null(Project.GetProjectFromTestPath(Path.Combine(root, "TestProject1", "Login.tstest")));
        }
    }
}
