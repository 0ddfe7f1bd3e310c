using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;
using static Tests.Shared.HtmlElements;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // Logical steps as the IDE saves them (a while loop over a verification, an if/else over a verification, a loop
    // of a fixed count), run through ExecutionEngine.ExecuteTest as the command-line runner hands a test over, in
    // headless Chromium against a page on 127.0.0.1.
    [Collection(EngineCollection.Name)]
    public class LogicalStepRunTests
    {
        private const string Page = "<html><body>"
            + "<p id=\"status\">Pending</p><p id=\"clicks\">0</p><p id=\"adds\">0</p><p id=\"branch\"></p>"
            + "<button id=\"next\" onclick=\"var c = document.getElementById('clicks'); c.textContent = +c.textContent + 1;"
            + " if (+c.textContent == 3) document.getElementById('status').textContent = 'Done';\">Next</button>"
            + "<button id=\"add\" onclick=\"var a = document.getElementById('adds'); a.textContent = +a.textContent + 1;\">Add</button>"
            + "<button id=\"yes\" onclick=\"document.getElementById('branch').textContent += 'yes;';\">Yes</button>"
            + "<button id=\"no\" onclick=\"document.getElementById('branch').textContent += 'no;';\">No</button>"
            + "</body></html>";

        private readonly EngineFixture _fixture;

        public LogicalStepRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        // WHILE status is 'Pending' click Next (the page says 'Done' after the third click); IF status is 'Done'
        // click Yes ELSE No (the then branch); IF status is 'Pending' ... (the else branch); LOOP 2 times click Add.
        [Fact]
        public void AWhileLoopAnIfElseOverEachBranchAndACountedLoopRunTheirStepsAsOftenAsTheyShould()
        {
            string url = _fixture.AddPage("logical.html", Page);
            PageUri page = new PageUri(new Uri(url), "Logical steps");
            Test test = NewTest("Logical");

            var whileLoop = new WhileLoopLogicalDescriptor(Status(page, "Pending"), Steps(test, Click(page, "next", "NextButton")));
            var ifDone = new IfThenElseLogicalDescriptor(Status(page, "Done"), Steps(test, Click(page, "yes", "YesButton")), Steps(test, Click(page, "no", "NoButton")));
            var ifPending = new IfThenElseLogicalDescriptor(Status(page, "Pending"), Steps(test, Click(page, "yes", "YesButton")), Steps(test, Click(page, "no", "NoButton")));
            var loop = new LoopLogicalDescriptor();
            ((LoopCountVerificationDescriptor)loop.Verification).Count = 2;
            loop.GetStepsForBranch(0).Add(new AutomationStep(Click(page, "add", "AddButton"), "Click Add", test));

            TestResult result = Run(test, new NavigateToActionDescriptor(url), whileLoop, ifDone, ifPending, loop,
                Content(page, "clicks", "3"), Content(page, "adds", "2"), Content(page, "branch", "yes;no;"));

            Assert.Equal(new[] { ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Pass, ResultType.Pass },
                result.StepResults.Select(s => s.ResultType).ToArray());
            Assert.Equal(ResultType.Pass, result.Result);
            LogicalStepResult[] logical = result.StepResults.OfType<LogicalStepResult>().ToArray();
            Assert.Equal(4, logical.Length);
            Assert.Equal(3, logical[0].LoopIteration);
            Assert.Equal(1, logical[1].BranchTaken);
            Assert.StartsWith("IF (", logical[1].StepDescription);
            Assert.Equal(0, logical[2].BranchTaken);
            Assert.Equal("ELSE", logical[2].StepDescription);
            Assert.Equal(2, logical[3].LoopIteration);
        }

        private static VerificationDescriptor Status(PageUri page, string text)
        {
            return Content(page, "status", text);
        }

        private static ContentVerificationDescriptor Content(PageUri page, string id, string text)
        {
            var verify = new ContentVerificationDescriptor { TagSegmentType = FindContentType.TextContent, CompareType = StringCompareType.Exact, ExpectedString = text };
            verify.SetRole(VerificationDescriptorRole.Verification);
            AddElement(verify, page, id, id + "Text", typeof(HtmlControl));
            return verify;
        }

        private static ClickActionDescriptor Click(PageUri page, string id, string name)
        {
            var click = new ClickActionDescriptor();
            AddElement(click, page, id, name, typeof(HtmlButton));
            return click;
        }

        private static ArtOfTest.Common.Design.ProjectModel.AutomationStepList Steps(Test test, AutomationDescriptor step)
        {
            var steps = new ArtOfTest.Common.Design.ProjectModel.AutomationStepList();
            steps.Add(new AutomationStep(step, step.GetType().Name, test));
            return steps;
        }

        private Test NewTest(string name)
        {
            Test test = new Test(name, name + ".tstest");
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            return test;
        }

        // The steps added to the test, then run as the command-line runner hands it over (EngineFixture.Run)
        private TestResult Run(Test test, params AutomationDescriptor[] steps)
        {
            foreach (AutomationDescriptor step in steps)
            {
                test.Steps.Add(new AutomationStep(step, step.GetType().Name, test));
            }

            return _fixture.Run(test);
        }
    }
}
