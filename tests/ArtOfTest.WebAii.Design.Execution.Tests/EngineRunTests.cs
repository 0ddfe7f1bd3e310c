using System;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // A test built in memory runs through ExecutionEngine.ExecuteTest as the command-line runner hands it over
    // (ExecuteTestCommand, manual execution, no design-time browser), in headless Chromium against a page on 127.0.0.1.
    public class EngineRunTests : IClassFixture<EngineFixture>
    {
        private readonly EngineFixture _fixture;

        public EngineRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ANavigationAndAMatchingUrlVerificationPass()
        {
            string url = _fixture.AddPage("home.html", "<html><head><title>Home</title></head><body><p id=\"greeting\">Hello</p></body></html>");

            TestResult result = Run("Pass", url, url);

            Assert.Equal(ResultType.Pass, result.Result);
            Assert.Equal(2, result.StepResults.Count);
            Assert.All(result.StepResults, s => Assert.Equal(ResultType.Pass, s.ResultType));
        }

        [Fact]
        public void AFailingVerificationFailsTheTestAndItsStep()
        {
            string url = _fixture.AddPage("other.html", "<html><body>Other</body></html>");

            TestResult result = Run("Fail", url, _fixture.BaseUrl + "elsewhere.html");

            Assert.Equal(ResultType.Fail, result.Result);
            Assert.Equal(ResultType.Pass, result.StepResults[0].ResultType);
            Assert.Equal(ResultType.Fail, result.StepResults[1].ResultType);
        }

        private TestResult Run(string name, string navigateUrl, string expectedUrl)
        {
            Test test = new Test(name, name + ".tstest");
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor(navigateUrl), "Navigate to the page", test));
            test.Steps.Add(new AutomationStep(new UrlVerificationDescriptor(expectedUrl), "Verify the URL", test));

            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            // A run without a desktop session (headless) has no dialogs to watch; the engine refuses to monitor them there.
            settings.DisableDialogMonitoring = true;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;

            ExecuteTestCommand command = new ExecuteTestCommand(
                test,
                settings,
                new DesignTimeExecutionParams(),
                System.IO.Path.Combine(_fixture.ProjectFolder, "bin"),
                _fixture.ProjectFolder,
                ExecutionType.ManualExecution,
                Guid.Empty,
                Guid.Empty,
                IntPtr.Zero,
                new DebuggerOptions(),
                wasHtmlFile: false,
                vsOptions: null);

            ExecutionReturnValues values = ExecutionEngine.ExecuteTest(command);
            return values.TestResult;
        }
    }
}
