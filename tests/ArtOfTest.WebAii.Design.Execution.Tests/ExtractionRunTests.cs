using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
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
    // A test without data runs through ExecutionEngine.ExecuteTest as the command-line runner hands it over: an extraction
    // step (a content verification in the Extraction role, as the designer's "extract" saves it) stores an element's
    // text under its DataBindVariableName, and later steps use it through $(key): a set-text bound to it types it, and
    // a verification bound to an expression around it compares the page with it.
    [Collection(EngineCollection.Name)]
    public class ExtractionRunTests
    {
        private readonly EngineFixture _fixture;

        public ExtractionRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void LaterStepsSeeTheExtractedValueThroughItsKey()
        {
            string url = _fixture.AddPage("extract.html", "<html><body><p id=\"who\">Ada</p><input id=\"name\" type=\"text\"/>"
                + "<button id=\"greet\" onclick=\"document.getElementById('greeting').textContent = 'Hello, ' + document.getElementById('name').value + '!'\">Greet</button>"
                + "<p id=\"greeting\"></p></body></html>");
            PageUri page = new PageUri(new Uri(url), "Greeting form");

            var extract = new ContentVerificationDescriptor { TagSegmentType = FindContentType.TextContent, CompareType = StringCompareType.Exact };
            extract.SetRole(VerificationDescriptorRole.Extraction);
            extract.DataBindVariableName = "Who";
            AddElement(extract, page, "who", "WhoText", typeof(HtmlControl));
            var setText = new SetTextActionDescriptor();
            setText.DataBindingExpressions.Add("Text", "$(Who)");
            AddElement(setText, page, "name", "NameText", typeof(HtmlInputText));
            var click = new ClickActionDescriptor();
            AddElement(click, page, "greet", "GreetButton", typeof(HtmlButton));
            var verify = new ContentVerificationDescriptor { TagSegmentType = FindContentType.TextContent, CompareType = StringCompareType.Exact };
            verify.DataBindingExpressions.Add("ExpectedString", "Hello, $(Who)!");
            verify.SetRole(VerificationDescriptorRole.Verification);
            AddElement(verify, page, "greeting", "GreetingText", typeof(HtmlControl));

            Test test = new Test("Extract", "Extract.tstest");
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            foreach (AutomationDescriptor step in new AutomationDescriptor[] { new NavigateToActionDescriptor(url), extract, setText, click, verify })
            {
                test.Steps.Add(new AutomationStep(step, step.GetType().Name, test));
            }

            TestResult result = _fixture.Run(test);

            Assert.False(result.IsDataDrivenResult);
            Assert.True(result.Result == ResultType.Pass, string.Join("\n", result.StepResults.Select(s => s.ResultType + " " + (s.Exception != null ? s.Exception.ToString() : ""))));
            Assert.Equal(5, result.StepResults.Count(s => s.ResultType == ResultType.Pass));
        }
    }
}
