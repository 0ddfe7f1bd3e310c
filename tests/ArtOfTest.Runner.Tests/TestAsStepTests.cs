using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Shared.Communication.Transports;
using Xunit;

namespace ArtOfTest.Runner.Tests
{
    /// <summary>
    /// Test as step: a test of the example project whose step calls another test of the project (the step as the IDE's
    /// step builder saves it: the called test's path, name and id), run by ArtOfTest.Runner.exe from a test list of the
    /// project folder. The called test's steps run inside the caller on its browser, their result nests in the caller's
    /// step result, and a failing called test fails its step and the caller.
    /// </summary>
    [Collection(RunnerFixture.Collection)]
    public class TestAsStepTests
    {
        private readonly RunnerFixture _fixture;

        public TestAsStepTests(RunnerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ACalledTestRunsInsideItsCallerAndItsFailureFailsTheCaller()
        {
            string[] files =
            {
                SaveCaller("CallsGreeting", "Greeting.tstest", "d9922ab9-e515-42ab-9b85-e2053503ee98"),
                SaveCaller("CallsWrongGreeting", "WrongGreeting.tstest", "46a84b8a-ea5b-4b44-85e2-d1e625ef0894"),
                Path.Combine(Path.GetDirectoryName(_fixture.ListPath), "Callers.aiilist")
            };
            try
            {
                TestList list = TestList.LoadFromFile(_fixture.ListPath).Clone("Callers");
                list.Tests = new[] { new TestInfo(Guid.NewGuid().ToString(), "CallsGreeting.tstest", PathType.File), new TestInfo(Guid.NewGuid().ToString(), "CallsWrongGreeting.tstest", PathType.File) }.ToList();
                new FileHandler<TestList>().SaveToDisk(files[2], list);
                string outFolder = Path.Combine(_fixture.Root, "out-" + Guid.NewGuid().ToString("N"));

                string output;
                Assert.True(_fixture.Run(out output, "list=" + files[2], "out=" + outFolder) == (int)ExitCode.HasFails, output);

                string resultFile = Assert.Single(Directory.GetFiles(Path.Combine(outFolder, RunResult.ResultsFolderName), "*" + RunResult.ResultFileExtension));
                RunResult run = new FileHandler<RunResult>().LoadFromDisk(resultFile);
                Assert.Equal("1/2 passed, 1 failed, 0 not run", run.Summary);

                // The caller of Greeting: its call step holds Greeting's result (four steps passed), and its own step
                // after the call finds the page that Greeting's steps opened in the caller's browser.
                TestResult passed = run.TestResults[0];
                Assert.True(passed.Result == ResultType.Pass, passed.Message);
                TestAsStepResult call = Assert.IsType<TestAsStepResult>(passed.StepResults[0]);
                Assert.Equal(ResultType.Pass, call.ResultType);
                Assert.Equal("Greeting", call.TestResult.TestName);
                Assert.Equal(new[] { ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Pass }, call.TestResult.StepResults.Select(s => s.ResultType).ToArray());
                Assert.Equal(ResultType.Pass, passed.StepResults[1].ResultType);

                // The caller of WrongGreeting: the called test's verification fails, so does the call step and the caller;
                // the caller stops there.
                TestResult failed = run.TestResults[1];
                Assert.Equal(ResultType.Fail, failed.Result);
                call = Assert.IsType<TestAsStepResult>(Assert.Single(failed.StepResults));
                Assert.Equal(ResultType.Fail, call.ResultType);
                Assert.Equal(ResultType.Fail, call.TestResult.StepResults[3].ResultType);
                Assert.Contains("Expected Result: 'Hello, Bob!'", call.TestResult.Message);
            }
            finally
            {
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
        }

        // Saves into the project a test that calls the project's test, then verifies the page's address.
        private string SaveCaller(string name, string calledPath, string calledId)
        {
            Test test = new Test(name, name + ".tstest");
            ExecuteTestActionDescriptor call = new ExecuteTestActionDescriptor(calledPath, Path.GetFileNameWithoutExtension(calledPath), new Guid(calledId));
            test.Steps.Add(new AutomationStep(call, call.FriendlyDescription, test));
            UrlVerificationDescriptor url = new UrlVerificationDescriptor(_fixture.BaseUrl + "form.html");
            test.Steps.Add(new AutomationStep(url, url.FriendlyDescription, test));

            string path = Path.Combine(_fixture.Project, name + ".tstest");
            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, path, false));
            return path;
        }
    }
}
