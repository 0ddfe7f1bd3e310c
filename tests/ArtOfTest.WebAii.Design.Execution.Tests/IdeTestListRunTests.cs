using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.LocalExecution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Tests.Shared;
using Xunit;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    /// <summary>
    /// Execute List from the IDE's test lists tab: the controller hands the selected lists and the open project to its
    /// MainTestListRunner, which runs them in this process through the command-line runner; when the run completes the
    /// IDE switches to the results view, which reads the project's Results folder (its ProjectNode's Results).
    /// </summary>
    [Collection(EngineCollection.Name)]
    public class IdeTestListRunTests
    {
        private readonly EngineFixture _fixture;

        public IdeTestListRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ExecuteList_SavesTheRunWhereTheResultsViewReadsIt()
        {
            string folder = Path.Combine(_fixture.Root, "IdeListProject");
            CopyFolder(ChromiumHost.ExampleFolder(), folder);
            try
            {
                foreach (string page in Directory.GetFiles(Path.Combine(folder, "Pages")))
                {
                    _fixture.AddPage(Path.GetFileName(page), File.ReadAllText(page));
                }
                new CommandLineRunner();
                string listPath = Path.Combine(folder, "TestLists", "Greeting.aiilist");
                TestList list = TestList.LoadFromFile(listPath);
                list.Settings.Web.BaseUrl = _fixture.BaseUrl.TrimEnd('/');
                new FileHandler<TestList>().SaveToDisk(listPath, list);

                // The open project as the IDE's host holds it, and the list's node under its test lists.
                Project project = new Project(folder) { Id = Guid.NewGuid() };
                ProjectNode root = new ProjectNode(new StandaloneHost(), folder, project);
                TestListNode listNode = new TestListNode(root.TestLists, listPath);

                var completed = new ManualResetEventSlim();
                new MainTestListRunner().Run(new List<TestListNode> { listNode }, project, IntPtr.Zero, null, () => completed.Set());
                Assert.True(completed.Wait(TimeSpan.FromMinutes(3)));

                RunResult run = Assert.Single(root.Results.ReloadResults(DateTime.MinValue, DateTime.MaxValue, null)).RunResult;
                Assert.Equal("1/1 passed, 0 failed, 0 not run", run.Summary);
                TestResult test = Assert.Single(run.TestResults);
                Assert.NotEmpty(test.StepResults);
                Assert.All(test.StepResults, s => Assert.Equal(ResultType.Pass, s.ResultType));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }
    }
}
