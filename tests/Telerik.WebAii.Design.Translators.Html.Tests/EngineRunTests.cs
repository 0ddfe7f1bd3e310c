using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A test whose step is a translator's verification runs through the execution engine as the
    /// command-line runner hands it over (ExecuteTestCommand, manual execution), in headless Chromium.
    /// </summary>
    [Collection("Chromium")]
    public class EngineRunTests : IDisposable
    {
        private readonly ChromiumFixture _chromium;
        private readonly string _project = Path.Combine(Path.GetTempPath(), "translators-engine-" + Guid.NewGuid().ToString("N"));

        public EngineRunTests(ChromiumFixture chromium)
        {
            _chromium = chromium;
            Directory.CreateDirectory(Path.Combine(_project, "bin"));
        }

        [Theory]
        [InlineData(3, ResultType.Pass)]
        [InlineData(5, ResultType.Fail)]
        public void A_translator_verification_step_passes_or_fails_in_the_engine(int expected, ResultType result)
        {
            string url = _chromium.AddPage("engine-socialshare.html", SocialShareTranslatorTests.Page);
            var verification = new SocialShareMainButtonsCountDescriptor { SocialShareMainButtonsCount = expected, CompareType = NumberCompareType.Equals };
            verification.SetRole(VerificationDescriptorRole.Verification);
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=RadSocialShare1")) };
            var find = new FindExpressionElement(expressions, "SocialShare", TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            verification.ElementDescriptors.Add(verification.PrimaryTargetKey,
                new ElementDescriptor(verification.PrimaryTargetKey, new PageUri(new Uri(url), "Social share"), null, null, find, typeof(RadSocialShare), string.Empty));

            Test test = new Test("SocialShare", "SocialShare.tstest");
            test.Project = new Project(_project) { UserSettings = new UserSettings() };
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor(url), "Navigate", test));
            test.Steps.Add(new AutomationStep(verification, "Verify", test));

            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            settings.DisableDialogMonitoring = true;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;
            ExecuteTestCommand command = new ExecuteTestCommand(test, settings, new DesignTimeExecutionParams(),
                Path.Combine(_project, "bin"), _project, ExecutionType.ManualExecution, Guid.Empty, Guid.Empty, IntPtr.Zero,
                new DebuggerOptions(), wasHtmlFile: false, vsOptions: null);

            TestResult run = ExecutionEngine.ExecuteTest(command).TestResult;

            Assert.Equal(result, run.Result);
            Assert.Equal(new[] { ResultType.Pass, result }, run.StepResults.Select(step => step.ResultType).ToArray());
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_project, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
