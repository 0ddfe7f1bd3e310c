using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A step's action as a translator library defines one (the intrinsic translators' descriptors wait with
    /// the intrinsic translators).
    /// </summary>
    [Serializable]
    [DataContract]
    public class NoteActionDescriptor : ActionDescriptor
    {
        [DataMember]
        public string Note { get; set; }

        public override void Execute(IAutomationHost autoHost)
        {
        }
    }

    /// <summary>
    /// Tests (.tstest) and test lists (.aiilist) written to disk and read back through the model's file handlers.
    /// </summary>
    public class PersistenceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignPersistence_" + Guid.NewGuid().ToString("N"));

        public PersistenceTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TestWithStepsIsSavedAndLoadedBack()
        {
            Test test = new Test("Login", "Login.tstest");
            test.Steps.Add(new AutomationStep(new NoteActionDescriptor { Note = "open" }, "Open the page", test));
            test.Steps.Add(new AutomationStep(new NoteActionDescriptor { Note = "type" }, "Type the name", test));
            string path = Path.Combine(_folder, "Login.tstest");

            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, path, false));
            FileOpenResult result;
            Test loaded = (Test)TestFileHandler.LoadFromDisk(path, out result);

            Assert.Equal(FileOpenResult.DeserializationCompleted, result);
            Assert.Equal(test.UniqueId, loaded.UniqueId);
            Assert.Equal(new[] { "open", "type" }, loaded.Steps.Cast<AutomationStep>().Select(s => ((NoteActionDescriptor)s.AutoStep).Note));
            Assert.All(loaded.Steps.Cast<AutomationStep>(), s => Assert.Same(loaded, s.OwnerTest));
        }

        [Fact]
        public void RunOptionsAreKeptInTheTestFileAndLoadedBackThroughTheProject()
        {
            Test test = new Test("Data", "Data.tstest")
            {
                IsSilverlightApp = true,
                SilverlightAppWebUrl = "http://127.0.0.1/app",
                WpfAppPath = @"C:\apps\app.exe",
                InheritParentDataSource = true,
                DisableDialogMonitoring = true,
                ReuseAppWindow = 3,
                WebKitExecutionDelay = 250,
                ProfilerResultsDirectory = "perf",
                StopTestListOnFailure = true,
            };
            test.CurrentReferences.Add("Lib.dll");
            string path = Path.Combine(_folder, "Data.tstest");

            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, path, false));
            Test loaded = Project.LoadTest(path);

            Assert.True(loaded.IsSilverlightApp && loaded.InheritParentDataSource && loaded.DisableDialogMonitoring && loaded.StopTestListOnFailure);
            Assert.Equal(new object[] { "http://127.0.0.1/app", @"C:\apps\app.exe", 3, 250, "perf" },
                new object[] { loaded.SilverlightAppWebUrl, loaded.WpfAppPath, loaded.ReuseAppWindow, loaded.WebKitExecutionDelay, loaded.ProfilerResultsDirectory });
            Assert.Equal(new[] { "Lib.dll" }, loaded.CurrentReferences);
            Assert.Null(Project.LoadTest(Path.Combine(_folder, "Missing.tstest")));
        }

        [Theory]
        [InlineData("namespace Coded { public class Login { public bool Step() { return ArtOfTest.WebAii.Core.Manager.Current == null; } } }", false)]
        [InlineData("namespace Coded { public class Login { public bool Step() { return undefinedName; } } }", true)]
        public void CodedStepsCompileThroughCodeDom(string code, bool hasErrors)
        {
            File.WriteAllText(Path.Combine(_folder, "Login.tstest.cs"), code);
            Project project = new Project(_folder) { VsProjectLanguage = "CSharp", UserSettings = new UserSettings { AssemblyName = "Coded" } };

            CompilerResults results = project.Compile();

            Assert.Equal(hasErrors, results.Errors.HasErrors);
            Assert.Equal(!hasErrors, File.Exists(Path.Combine(_folder, "bin", "Coded.dll")));
        }

        [Fact]
        public void DamagedTestFileGivesError()
        {
            string path = Path.Combine(_folder, "Broken.tstest");
            File.WriteAllText(path, "{ \"__type\": \"ArtOfTest.WebAii.Design.ProjectModel.Test\", \"Steps\": [ ");
            FileOpenResult result;
            Assert.Null(TestFileHandler.LoadFromDisk(path, out result));
            Assert.Equal(FileOpenResult.Error, result);
        }

        [Fact]
        public void TestListIsSavedAndLoadedBack()
        {
            string projectFolder = Path.Combine(_folder, "Proj");
            Directory.CreateDirectory(Path.Combine(projectFolder, "TestLists"));
            File.WriteAllText(Path.Combine(projectFolder, "Settings.aiis"), "{}");
            TestList list = new TestList("Smoke") { OwnerName = "qa", ListType = TestListType.Automated };
            list.Tests.Add(new TestInfo(Guid.NewGuid().ToString(), "Login.tstest", Telerik.TestStudio.Shared.Communication.Transports.PathType.File));
            string path = Path.Combine(projectFolder, "TestLists", "Smoke.aiilist");

            new FileHandler<TestList>().SaveToDisk(path, list);
            TestList loaded = TestList.LoadFromFile(path);

            Assert.Equal(list.Id, loaded.Id);
            Assert.Equal("Smoke", loaded.TestListName);
            Assert.False(loaded.IsDynamic);
            Assert.Equal("Login.tstest", loaded.Tests.Single().Path);
            Assert.Equal(projectFolder, TestList.GetProjectRootPath(path));
        }
    }
}
