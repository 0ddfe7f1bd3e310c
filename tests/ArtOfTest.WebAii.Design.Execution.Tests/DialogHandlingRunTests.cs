using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Win32.Dialogs;
using Xunit;
using static Tests.Shared.HtmlElements;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // A test with the recorder's confirm handler step, run by ExecutionEngine.ExecuteTest as EngineRunTests runs one but
    // with dialog monitoring on, as a test that handles dialogs needs. The engine monitors dialogs only in an interactive
    // process (Settings.IsUserInteractiveMode, Environment.UserInteractive), and Mono's processes never are: the run is
    // refused before its first step, so the handler never answers the confirm here (the dialog monitor's answers in
    // headless Chromium are tested in ArtOfTest.WebAii.Dialogs.Tests).
    [Collection(EngineCollection.Name)]
    public class DialogHandlingRunTests
    {
        private readonly EngineFixture _fixture;

        public DialogHandlingRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ATestThatMonitorsDialogsIsRefusedBeforeItsStepsInANonInteractiveProcess()
        {
            Assert.False(Environment.UserInteractive);
            string url = _fixture.AddPage("confirm.html", "<html><body>"
                + "<button id=\"ask\" onclick=\"document.getElementById('answer').textContent = confirm('Go on?') ? 'OK' : 'Cancel'\">Ask</button>"
                + "<p id=\"answer\"></p></body></html>");
            var click = new ClickActionDescriptor();
            AddElement(click, new PageUri(new Uri(url), "Confirm"), "ask", "AskButton", typeof(HtmlButton));
            var handler = new ConfirmDialogHandlerDescriptor { HandleButton = DialogButton.CANCEL };

            Test test = new Test("Confirm", "Confirm.tstest");
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            foreach (AutomationDescriptor step in new AutomationDescriptor[] { new NavigateToActionDescriptor(url), click, handler })
            {
                test.Steps.Add(new AutomationStep(step, step.GetType().Name, test));
            }

            TestResult result = _fixture.Run(test, monitorDialogs: true);

            Assert.Equal(ResultType.Fail, result.Result);
            Assert.Empty(result.StepResults);
            Assert.Contains("Dialog monitoring can not be enabled when running in non-interactive mode", result.Message);
        }
    }
}
