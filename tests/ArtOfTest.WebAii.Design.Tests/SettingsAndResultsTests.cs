using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A project's settings (Settings.aiis) and a run's result (.aiiresult) written to disk and read back.
    /// </summary>
    public class SettingsAndResultsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignSettingsResults_" + Guid.NewGuid().ToString("N"));

        public SettingsAndResultsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void SettingsAreReadBackFromTheProjectFolder()
        {
            UserSettings settings = new UserSettings { AssemblyName = "Coded", SelectedBrowserOption = PersistableBrowserOptions.Chrome };
            settings.ProjectReferences.Add("My.Library.dll");
            // As FileSystemProvider.CreateProject writes a new project's settings (its project load needs the WPF dispatcher).
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(_folder, UserSettings.SETTINGS_FILENAME), settings);

            Project project = new Project(_folder);
            project.LoadSettings();

            Assert.Equal("Coded", project.UserSettings.AssemblyName);
            Assert.Equal(PersistableBrowserOptions.Chrome, project.UserSettings.SelectedBrowserOption);
            Assert.Equal(settings.ProjectReferences, project.UserSettings.ProjectReferences);
        }

        [Fact]
        public void RunResultIsSummedUpSavedAndReadBack()
        {
            Test test = new Test("Login", "Login.tstest");
            string testId = test.UniqueId.ToString();
            TestResult called = new TestResult(test);
            called.AddStepResult(new AutomationStepResult { TestId = testId, Order = 1, StepDescription = "Inner", ResultType = ResultType.Pass });
            TestResult passed = new TestResult(test);
            passed.AddStepResult(new AutomationStepResult { TestId = testId, Order = 1, StepDescription = "Open", ResultType = ResultType.Pass });
            passed.AddStepResult(new TestAsStepResult(called) { TestId = testId, Order = 2, StepDescription = "Call", ResultType = ResultType.Pass });
            TestResult failed = new TestResult(test);
            AutomationHostState state = new AutomationHostState("<html/>", null, BrowserStateCaptureMode.DomOnly, ArtOfTest.Common.TechnologyType.Html, "No input");
            failed.AddStepResult(new AutomationStepResult { TestId = testId, Order = 1, StepDescription = "Type", ResultType = ResultType.Fail, Exception = new ExecutionException(state, "No input") });
            RunResult run = new RunResult("Smoke") { Id = Guid.NewGuid(), EndTime = DateTime.UtcNow };
            run.TestResults.Add(passed);
            run.TestResults.Add(failed);
            run.TestResults.Add(new TestResult(test));
            run.GenerateResultSummary();

            string path = run.SaveToResultFile(_folder, false)[FileFormat.Json];
            RunResult loaded = new FileHandler<RunResult>().LoadFromDisk(path);

            Assert.Equal(Path.Combine(_folder, "Results", "Smoke.aiiresult"), path);
            Assert.Equal("1/3 passed, 1 failed, 1 not run", loaded.Summary);
            Assert.False(loaded.PassedResult);
            Assert.Equal(run.Id, loaded.Id);
            Assert.Equal(new[] { "Pass", "Fail", "NotRun" }, loaded.TestResults.Select(r => r.Result.ToString()));
            Assert.All(loaded.TestResults, r => Assert.Same(loaded, r.Parent));
            Assert.Equal(new[] { "Open", "Call" }, loaded.TestResults[0].StepResults.Select(s => s.StepDescription));
            Assert.Equal("Inner", ((TestAsStepResult)loaded.TestResults[0].StepResults[1]).TestResult.StepResults.Single().StepDescription);
            ExecutionException error = loaded.TestResults[1].StepResults.Single().Exception;
            Assert.Equal("No input", error.Message);
            Assert.Equal("No input", ((AutomationHostState)error.HostState).Message);
        }
    }
}
