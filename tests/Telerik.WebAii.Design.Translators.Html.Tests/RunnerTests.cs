using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using Tests.Shared;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The command-line runner (ArtOfTest.Runner.exe under Mono) runs the project's test list, whose tests'
    /// second step is the social share translator's verification: it loads the translators folder the
    /// settings name, reads the tests, runs them in headless Chromium and writes the result.
    /// </summary>
    [Collection("Chromium")]
    public class RunnerTests
    {
        private readonly TranslatorsFixture _fixture;

        public RunnerTests(TranslatorsFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void The_runner_runs_the_translator_step_of_the_lists_tests()
        {
            string outFolder = Path.Combine(_fixture.Root, "out");
            string output;

            int exitCode = Run(out output, "list=" + _fixture.ListPath, "out=" + outFolder);

            Assert.True(exitCode == (int)ExitCode.HasFails, output);
            string resultFile = Assert.Single(Directory.GetFiles(Path.Combine(outFolder, RunResult.ResultsFolderName), "*" + RunResult.ResultFileExtension));
            RunResult run = new FileHandler<RunResult>().LoadFromDisk(resultFile);
            Assert.Equal(new[] { ResultType.Pass, ResultType.Fail }, run.TestResults.Select(test => test.Result).ToArray());
            Assert.Equal(new[] { ResultType.Pass, ResultType.Fail }, run.TestResults.Select(test => test.StepResults[1].ResultType).ToArray());
        }

        // Runs the runner with the fixture's settings (the registry this process uses); its browser keeps its profile in
        // a folder of its own.
        private int Run(out string output, params string[] args)
        {
            ProcessStartInfo info = RunnerProcess.StartInfo(args);
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_fixture.Root, "registry");
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(_fixture.Root, "runner-data");
            return RunnerProcess.Run(info, out output);
        }
    }
}
