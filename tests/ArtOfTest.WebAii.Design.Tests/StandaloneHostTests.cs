using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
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

        /// <summary>
        /// The start loads the web package from Packages (the build copies it there) and keeps the recorder window it
        /// creates. The Record button of the package's developer tool bar (the older IDE's editor) threw while no
        /// recorder was registered; now it asks that recorder for a new recording browser, whose launch of Internet
        /// Explorer the framework's manager refuses here, and the tool bar shows that error.
        /// </summary>
        [Fact]
        public void Startup_RegistersTheWebPackagesRecorder_WhichTheDevToolbarsRecordButtonLaunches()
        {
            string[] introFiles = { Path.Combine(Path.GetTempPath(), "Intro.html"), Path.Combine(Path.GetTempPath(), "Intro.png") };
            bool hadIntro = File.Exists(introFiles[0]);
            host.Startup();
            var recorder = Assert.IsAssignableFrom<IWebRecorderWindowManager>(Orchestrator.Current.Recorders[TestType.Web]);
            try
            {
                IDevToolbar toolbar = ((IVSPkg)Orchestrator.Current.Packages[TestType.Web]).CreateDevToolbar(null, new WebTest());
                toolbar.VsToolStrip.Items.OfType<ToolStripSplitButton>().Single(b => b.Name == "recordBtn").PerformButtonClick();

                // The recorder launches on its own thread, which shows the error box; Mono's box keeps its text in
                // msgbox_text.
                Form box = null;
                for (int i = 0; i < 300 && box == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                }
                Assert.NotNull(box);
                string message = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                box.Invoke(new Action(box.Close));

                Assert.StartsWith("Failed to launch the browser. Error: System.NotSupportedException: A InternetExplorer browser can't be launched", message);
                ((IDisposable)toolbar).Dispose();
            }
            finally
            {
                host.ShutDown();
                recorder.Manager.Dispose();
                if (!hadIntro)
                    Array.ForEach(introFiles, File.Delete);
            }
        }

        /// <summary>
        /// The test the older IDE's editor gives the tool bar: a plain web test.
        /// </summary>
        private class WebTest : IWebAiiTest
        {
            public bool IsDataDriven => false;
            public Test TestCase { get; } = new Test("Login", "Login.tstest");
            public string DataSource => null;
            public void CreateCodeBehind() { }
            public ArtOfTest.WebAii.Design.CodeGeneration.TestCodeBase TestCode => null;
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
