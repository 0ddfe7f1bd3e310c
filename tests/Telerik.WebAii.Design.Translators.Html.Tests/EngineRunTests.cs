using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A test whose step is a translator's verification, read back from its file after the translators were
    /// loaded, runs through the execution engine as the command-line runner hands it over (ExecuteTestCommand,
    /// manual execution), in headless Chromium.
    /// </summary>
    [Collection("Chromium")]
    public class EngineRunTests
    {
        private readonly TranslatorsFixture _fixture;

        public EngineRunTests(TranslatorsFixture fixture)
        {
            _fixture = fixture;
        }

        [Theory]
        [InlineData(3, ResultType.Pass)]
        [InlineData(5, ResultType.Fail)]
        public void A_translator_verification_step_read_from_its_file_passes_or_fails_in_the_engine(int expected, ResultType result)
        {
            _fixture.Chromium.AddPage("socialshare.html", SocialShareTranslatorTests.Page);
            Test test = _fixture.SocialShareTests[expected];
            Assert.IsType<SocialShareMainButtonsCountDescriptor>(((AutomationStep)test.Steps[1]).AutoStep);
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            // the navigation's address is relative to the base URL of the project's settings, here the page server's
            ((NavigateToActionDescriptor)((AutomationStep)test.Steps[0]).AutoStep).BaseUrl = _fixture.Chromium.BaseUrl.TrimEnd('/');

            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            settings.DisableDialogMonitoring = true;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;
            ExecuteTestCommand command = new ExecuteTestCommand(test, settings, new DesignTimeExecutionParams(),
                Path.Combine(_fixture.ProjectFolder, "bin"), _fixture.ProjectFolder, ExecutionType.ManualExecution, Guid.Empty, Guid.Empty,
                IntPtr.Zero, new DebuggerOptions(), wasHtmlFile: false, vsOptions: null);

            TestResult run = ExecutionEngine.ExecuteTest(command).TestResult;

            Assert.Equal(result, run.Result);
            Assert.Equal(new[] { ResultType.Pass, result }, run.StepResults.Select(step => step.ResultType).ToArray());
        }
    }
}
