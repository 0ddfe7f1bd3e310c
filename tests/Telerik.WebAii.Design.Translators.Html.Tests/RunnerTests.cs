using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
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
            ProcessStartInfo info = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtOfTest.Runner.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_fixture.Root, "registry");
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(_fixture.Root, "runner-data");
            using (Process runner = Process.Start(info))
            {
                StringBuilder text = new StringBuilder();
                runner.OutputDataReceived += (s, e) => { lock (text) text.AppendLine(e.Data); };
                runner.ErrorDataReceived += (s, e) => { lock (text) text.AppendLine(e.Data); };
                runner.BeginOutputReadLine();
                runner.BeginErrorReadLine();
                if (!runner.WaitForExit(180000))
                {
                    runner.Kill();
                    throw new TimeoutException("The runner did not exit in 3 minutes.");
                }
                runner.WaitForExit();
                lock (text)
                {
                    output = text.ToString();
                }
                return runner.ExitCode;
            }
        }
    }
}
