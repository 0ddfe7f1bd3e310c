using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.Runner.Tests
{
    /// <summary>
    /// The command-line runner as a user runs it: help, bad arguments, missing files and the example project's list
    /// through ArtOfTest.Runner.exe, and the example's tests through its CommandLineRunner (a single test runs with the
    /// settings given to the runner: the program's defaults name Internet Explorer), each in headless chromium with its
    /// exit code and the result file written into out=.
    /// </summary>
    [Collection(RunnerFixture.Collection)]
    public class RunnerTests
    {
        private readonly RunnerFixture _fixture;

        public RunnerTests(RunnerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void HelpIsShown()
        {
            string output;
            Assert.Equal(2, _fixture.Run(out output, "/?"));
            Assert.Contains("USAGE:", output);
        }

        [Theory]
        [InlineData("Unsupported argument 'colour=red'!", "colour=red")]
        [InlineData("Pass either the .tstest or the .aiilist", "test=a.tstest", "list=b.aiilist")]
        [InlineData("Expected either a .tstest or .aiilist", "out=results")]
        public void BadArgumentsAreRefused(string message, params string[] args)
        {
            string output;
            Assert.Equal(3, _fixture.Run(out output, args));
            Assert.Contains(message, output);
        }

        [Theory]
        [InlineData("test=None.tstest", (int)ExitCode.MissingTestOrList, "Unable to find test at")]
        [InlineData("list=None.aiilist", (int)ExitCode.ListMissing, "Incorrect test list path")]
        public void MissingFileIsReported(string argument, int exitCode, string message)
        {
            string output;
            Assert.Equal(exitCode, _fixture.Run(out output, argument.Replace("=", "=" + _fixture.Root + "/")));
            Assert.Contains(message, output);
        }

        [Fact]
        public void PassingTest()
        {
            RunResult run = RunTest((int)ExitCode.AllPassed, "Greeting.tstest");

            Assert.True(run.PassedResult);
            Assert.Equal(ResultType.Pass, Assert.Single(run.TestResults).Result);
            Assert.Equal(Environment.MachineName, run.Machine.NetworkName);
        }

        [Fact]
        public void FailingVerification()
        {
            RunResult run = RunTest((int)ExitCode.HasFails, "WrongGreeting.tstest");

            Assert.False(run.PassedResult);
            TestResult test = Assert.Single(run.TestResults);
            Assert.Equal(ResultType.Fail, test.Result);
            Assert.Contains("Expected Result: 'Hello, Bob!'", test.Message);
        }

        [Fact]
        public void TestList()
        {
            string outFolder;
            RunResult run = RunList(out outFolder);

            Assert.Equal(2, run.TestResults.Count);
            Assert.Equal(ResultType.Pass, run.TestResults[0].Result);
            Assert.Equal(ResultType.Fail, run.TestResults[1].Result);
            Assert.Equal("1/2 passed, 1 failed, 0 not run", run.Summary);
        }

        // A runner that saves the run after each step, running the list a second time: the second run holds its own two
        // results once each (saved into the project, where a run without out= goes).
        [Fact]
        public void TestListSavedAfterEachStepRunsAgain()
        {
            string resultsFolder = Path.Combine(_fixture.Project, RunResult.ResultsFolderName);
            CommandLineRunner runner = new CommandLineRunner(null, null, null) { PersistResultForEachStep = true };
            try
            {
                runner.ExecuteTestList(_fixture.ListPath);
                Assert.Equal((int)ExitCode.HasFails, runner.ExecuteTestList(_fixture.ListPath));

                Assert.Equal("1/2 passed, 1 failed, 0 not run", ReadResult(_fixture.Project).Summary);
            }
            finally
            {
                Directory.Delete(resultsFolder, true);
            }
        }

        // A dynamic list as the IDE's dynamic list builder makes it (a condition under the lists' own property name
        // FriendlyName, which the runner's test match names Name) runs the project's tests its filter takes.
        [Fact]
        public void DynamicTestList()
        {
            var list = ArtOfTest.WebAii.Design.ProjectModel.TestList.LoadFromFile(_fixture.ListPath).Clone("Greetings");
            list.Tests = null;
            list.Filter = new Filter();
            list.Filter.Conditions["FriendlyName"] = "greeting";
            string listPath = Path.Combine(Path.GetDirectoryName(_fixture.ListPath), "Greetings.aiilist");
            new FileHandler<ArtOfTest.WebAii.Design.ProjectModel.TestList>().SaveToDisk(listPath, list);
            try
            {
                string outFolder = NewOutFolder();
                string output;
                Assert.True(_fixture.Run(out output, "list=" + listPath, "out=" + outFolder) == (int)ExitCode.AllPassed, output);

                Assert.Equal("Greeting", Assert.Single(ReadResult(outFolder).TestResults).TestName);
            }
            finally
            {
                File.Delete(listPath);
            }
        }

        // With a build server named, the run is also written as the server's test result file (sending it needs
        // Visual Studio's MSTest, which is not here: nothing is sent).
        [Fact]
        public void PublishArgumentsWriteTheBuildServersResultFile()
        {
            string outFolder;
            RunList(out outFolder, "server=tfs.example", "build=B1", "project=P", "platform=x86", "flavor=Debug");

            Assert.Single(Directory.GetFiles(Path.Combine(outFolder, "Temp"), "*.trx"));
        }

        // serverPublish=true: the run goes to the scheduling server at the URL that the project's settings keep, here a
        // free port of 127.0.0.1 where no server listens. The runner's client fails, the runner says so with that URL,
        // and the run keeps its own exit code and result file.
        [Fact]
        public void ServerPublishGoesToTheProjectsSchedulingServer()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/TestStudio/SchedulingService";
            listener.Stop();
            string settingsPath = Path.Combine(_fixture.Project, ArtOfTest.WebAii.Design.UserSettings.SETTINGS_FILENAME);
            string settings = File.ReadAllText(settingsPath);
            try
            {
                File.WriteAllText(settingsPath, settings.Replace("\"ScheduleServerUrl\": \"http://127.0.0.1:8009/\"", "\"ScheduleServerUrl\": \"" + url + "\""));
                string outFolder = NewOutFolder();
                string output;
                Assert.Equal((int)ExitCode.HasFails, _fixture.Run(out output, "list=" + _fixture.ListPath, "out=" + outFolder,
                    "serverPublish=true", "notifyOption=3", "mails=qa@example.test"));

                Assert.Contains("PublishRunResult: Publish to the scheduling server '" + url + "' failed!", output);
                Assert.Equal(2, ReadResult(outFolder).TestResults.Count);
            }
            finally
            {
                File.WriteAllText(settingsPath, settings);
            }
        }

        // Controller mode: the runner offers its pipe, a controller attaches and sends it a test, the runner runs it and
        // answers with the result, and it ends with 0 when told that the run is complete.
        [Fact]
        public void ControllerModeRunsTheTestsItIsSent()
        {
            using (Process runner = _fixture.Start("controller"))
            {
                runner.BeginOutputReadLine();
                runner.BeginErrorReadLine();
                RunnerController controller = new RunnerController();
                TestResult result = null;
                string error = null;
                ManualResetEvent answered = new ManualResetEvent(false);
                ManualResetEvent exited = new ManualResetEvent(false);
                controller.TestCompleted += (s, e) => { result = e.Result.TestResult; answered.Set(); };
                controller.ExecutionError += (s, e) => { error = e.Error; answered.Set(); };
                controller.Exited += (s, e) => exited.Set();
                Assert.True(controller.Attach(runner, "ArtOfTest.Runner.{0}"));

                FileOpenResult opened;
                Test test = (Test)TestFileHandler.LoadFromDisk(Path.Combine(_fixture.Project, "Greeting.tstest"), out opened);
                controller.Run(test, _fixture.ReadSettings(), Path.Combine(_fixture.Project, "bin"), _fixture.Project, ExecutionType.ManualExecution,
                    Guid.Empty, Guid.Empty, IntPtr.Zero, new DebuggerOptions());

                Assert.True(answered.WaitOne(120000));
                Assert.Null(error);
                Assert.True(result.Result == ResultType.Pass, result.Message);
                controller.RaiseRunCompleted();
                Assert.True(exited.WaitOne(30000));
                // Mono's shutdown now and then waits for a parked thread-pool worker of the runner to time out (up to a
                // minute) before the process ends.
                Assert.True(runner.WaitForExit(90000));
                Assert.Equal(0, runner.ExitCode);
                controller.Disconnect();
            }
        }

        // Runs a test of the example project through the runner, with the list's settings, into a new out folder.
        private RunResult RunTest(int exitCode, string test)
        {
            string outFolder = NewOutFolder();
            CommandLineRunner runner = new CommandLineRunner(outFolder, null, _fixture.Project) { CurrentSettings = _fixture.ReadSettings() };
            Assert.Equal(exitCode, runner.ExecuteTest(Path.Combine(_fixture.Project, test)));
            return ReadResult(outFolder);
        }

        // Runs the example project's list with ArtOfTest.Runner.exe into a new out folder; one of its tests fails.
        private RunResult RunList(out string outFolder, params string[] more)
        {
            outFolder = NewOutFolder();
            string output;
            int exitCode = _fixture.Run(out output, new[] { "list=" + _fixture.ListPath, "out=" + outFolder }.Concat(more).ToArray());
            Assert.True(exitCode == (int)ExitCode.HasFails, output);
            return ReadResult(outFolder);
        }

        private string NewOutFolder()
        {
            return Path.Combine(_fixture.Root, "out-" + Guid.NewGuid().ToString("N"));
        }

        // The one result file the run wrote into the out folder.
        private static RunResult ReadResult(string outFolder)
        {
            string resultFile = Assert.Single(Directory.GetFiles(Path.Combine(outFolder, RunResult.ResultsFolderName), "*" + RunResult.ResultFileExtension));
            return new FileHandler<RunResult>().LoadFromDisk(resultFile);
        }
    }
}
