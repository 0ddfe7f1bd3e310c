using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;
using static Tests.Shared.HtmlElements;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // Wait steps as the designer records them (an exists or a visible verification given the Wait role, with its
    // timeout), run by ExecutionEngine.ExecuteTest as EngineRunTests runs a test, on a page that adds one element and
    // shows another after a delay.
    [Collection(EngineCollection.Name)]
    public class WaitStepRunTests
    {
        private readonly EngineFixture _fixture;

        public WaitStepRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        // The exists and the visible waits pass once their elements show; a wait for an element that never comes
        // fails after its timeout with its message.
        [Fact]
        public void WaitsPassOnceTheElementShowsAndAWaitForAMissingElementFailsAfterItsTimeout()
        {
            string url = _fixture.AddPage("wait.html", "<html><body><p id=\"hidden\" style=\"display:none\">Shown</p><script>"
                + "setTimeout(function () { var p = document.createElement('p'); p.id = 'late'; p.textContent = 'Late'; document.body.appendChild(p); }, 1500);"
                + "setTimeout(function () { document.getElementById('hidden').style.display = 'block'; }, 2500);"
                + "</script></body></html>");
            PageUri page = new PageUri(new Uri(url), "Wait page");

            var exists = new ExistsVerificationDescriptor { Timeout = 10000 };
            AddElement(exists, page, "late", "LateText", typeof(HtmlControl));
            exists.SetRole(VerificationDescriptorRole.Wait);
            var visible = new VisibleVerificationDescriptor { Timeout = 10000 };
            AddElement(visible, page, "hidden", "HiddenText", typeof(HtmlControl));
            visible.SetRole(VerificationDescriptorRole.Wait);
            var missing = new ExistsVerificationDescriptor { Timeout = 2000, LogMessageOnFailure = "The missing element never came." };
            AddElement(missing, page, "never", "NeverText", typeof(HtmlControl));
            missing.SetRole(VerificationDescriptorRole.Wait);

            Test test = new Test("Waits", "Waits.tstest");
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            foreach (AutomationDescriptor step in new AutomationDescriptor[] { new NavigateToActionDescriptor(url), exists, visible, missing })
            {
                test.Steps.Add(new AutomationStep(step, step.GetType().Name, test));
            }

            TestResult result = _fixture.Run(test);

            Assert.Equal(ResultType.Fail, result.Result);
            Assert.Equal(new[] { ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Fail }, result.StepResults.Select(s => s.ResultType).ToArray());
            var timedOut = Assert.IsType<ArtOfTest.Common.Design.Exceptions.VerificationWaitException>(result.StepResults[3].Exception);
            Assert.Equal(WaitResultType.TimedOut, timedOut.WaitResult.WaitResult.ResultType);
            Assert.Contains("The element does not exist.", timedOut.Message);
            Assert.Equal("The missing element never came.", result.StepResults[3].LogMessageOnError);
            Assert.Contains("On Failure Message: The missing element never came.", result.Message);
        }
    }
}
