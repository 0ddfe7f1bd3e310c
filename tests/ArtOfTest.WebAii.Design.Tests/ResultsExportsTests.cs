using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The results view's exports of a run read from the project's results folder: a run opened from its file is held
    /// whole, as the build server's export asks before it writes the run.
    /// </summary>
    public class ResultsExportsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignResultsExports_" + Guid.NewGuid().ToString("N"));

        public ResultsExportsTests()
        {
            Directory.CreateDirectory(_folder);
            Test test = new Test("Login", "Login.tstest");
            TestResult result = new TestResult(test);
            result.AddStepResult(new AutomationStepResult { TestId = test.UniqueId.ToString(), Order = 1, StepDescription = "Navigate to form", ResultType = ResultType.Pass });
            result.AddStepResult(new AutomationStepResult { TestId = test.UniqueId.ToString(), Order = 2, StepDescription = "Verify greeting", ResultType = ResultType.Fail });
            RunResult run = new RunResult("Nightly") { Id = Guid.NewGuid() };
            run.TestResults.Add(result);
            run.EndTime = run.StartTime.AddSeconds(3);
            run.GenerateResultSummary();
            run.SaveToResultFile(_folder, false);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private RunResultNode LoadRun()
        {
            var project = new Project(_folder) { Id = Guid.NewGuid() };
            var root = new ProjectNode(new StandaloneHost(), _folder, project);
            return root.Results.ReloadResults(DateTime.MinValue, DateTime.MaxValue, null).Single();
        }

        [Fact]
        public void RunOpenedFromItsFile_IsHeldForTheBuildServerExport()
        {
            RunResultNode node = LoadRun();

            // As the test results pane opens a run of the results folder.
            node.LightRunResult.Initialize(true, null);
            node.LightRunResult.LoadRunResult();

            Assert.True(node.RunResult.IsCached);
        }
    }
}
