using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.LocalExecution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.Runner.Tests
{
    /// <summary>
    /// Execute List from the IDE's test lists tab: the controller hands the selected lists and the open project to its
    /// MainTestListRunner, which runs them in this process through the command-line runner; when the run completes the
    /// IDE switches to the results view, which reads the project's Results folder.
    /// </summary>
    [Collection(RunnerFixture.Collection)]
    public class IdeTestListRunTests
    {
        private readonly RunnerFixture _fixture;

        public IdeTestListRunTests(RunnerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ExecuteList_SavesTheRunWhereTheResultsViewReadsIt()
        {
            string resultsFolder = Path.Combine(_fixture.Project, RunResult.ResultsFolderName);
            try
            {
                // The open project, and the list's node under its test lists.
                Project project = new Project(_fixture.Project) { Id = Guid.NewGuid() };
                TestListNode listNode = new TestListNode(new TestListFolderNode(new ProjectNode(_fixture.Project, project),
                    Path.GetDirectoryName(_fixture.ListPath)), _fixture.ListPath);

                var completed = new ManualResetEventSlim();
                new MainTestListRunner().Run(new List<TestListNode> { listNode }, project, IntPtr.Zero, null, () => completed.Set());
                Assert.True(completed.Wait(TimeSpan.FromMinutes(3)));

                // The results view reads the result files of the project's Results folder (ResultsFolderNode.ReloadResults,
                // the folder the host's GetSpecialFolder names).
                Assert.True(Directory.Exists(resultsFolder));
                string resultFile = Assert.Single(Directory.GetFiles(resultsFolder, "*" + RunResult.ResultFileExtension));
                RunResult run = new FileHandler<RunResult>().LoadFromDisk(resultFile);
                Assert.Equal("1/2 passed, 1 failed, 0 not run", run.Summary);
                Assert.All(run.TestResults[0].StepResults, s => Assert.Equal(ResultType.Pass, s.ResultType));
                Assert.Contains(run.TestResults[1].StepResults, s => s.ResultType == ResultType.Fail);
            }
            finally
            {
                if (Directory.Exists(resultsFolder))
                {
                    Directory.Delete(resultsFolder, true);
                }
            }
        }
    }
}
