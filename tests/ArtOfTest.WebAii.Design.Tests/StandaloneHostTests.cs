using System;
using System.IO;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The IDE's host (StandaloneHost, the project explorer's IUIProject) over an open project: the tests it creates (a
    /// test made of another's steps) and where a new project goes. Opening a project loads it through WPF, which doesn't
    /// run here.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class StandaloneHostTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
        private readonly string projectFolder;
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly StandaloneHost host = new StandaloneHost();

        public StandaloneHostTests()
        {
            projectFolder = Path.Combine(root, "TestProject1");
            Directory.CreateDirectory(projectFolder);
            var project = new Project(host, projectFolder, null, "CSharp") { UserSettings = new UserSettings() };
            Orchestrator.Current = new Orchestrator { UIProject = host, Project = project };
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
            Directory.Delete(root, true);
        }

        [Fact]
        public void CreateTest_SavesANewTestOfTheSourcesTypeInTheProject()
        {
            var source = new Test("Login", "Login.tstest") { TestType = TestType.Wpf };

            Test created = host.CreateTest(Path.Combine(projectFolder, "Steps", "Extracted"), source);

            Assert.NotNull(created);
            Assert.Equal("Extracted", created.Name);
            Assert.Equal(TestType.Wpf, created.TestType);
            Assert.True(File.Exists(Path.Combine(projectFolder, "Steps", "Extracted.tstest")));
        }

        [Fact]
        public void GetDefaultNewProjectName_TakesTheFirstFreeNumberBesideTheOpenProject()
        {
            Directory.CreateDirectory(Path.Combine(root, "TestProject2"));

            Assert.Equal(Path.Combine(root, "TestProject3"), host.GetDefaultNewProjectName());
        }

        [Fact]
        public void PrepareForExit_ClosesTheOpenProject_AndShutDownLetsGoOfTheOrchestrator()
        {
            Assert.True(host.PrepareForExit());
            Assert.Null(Orchestrator.Current.Project);

            host.ShutDown();
            Assert.Null(Orchestrator.Current);
        }

        [Fact]
        public void LoadPackages_SkipsAMissingFolderAndAssembliesWithoutAPackage()
        {
            string packages = Path.Combine(root, "Packages");
            host.LoadPackages(packages);

            Directory.CreateDirectory(packages);
            File.WriteAllText(Path.Combine(packages, "Broken.dll"), "not an assembly");
            File.Copy(typeof(Assert).Assembly.Location, Path.Combine(packages, "NoPackage.dll"));
            host.LoadPackages(packages);

            Assert.Empty(Orchestrator.Current.Packages);
        }
    }

    /// <summary>
    /// The tests that set the static Orchestrator.Current run alone, so no other test sees their host.
    /// </summary>
    [CollectionDefinition("Orchestrator.Current", DisableParallelization = true)]
    public class OrchestratorCollection
    {
    }
}
