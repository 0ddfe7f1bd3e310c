using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;
using static Tests.Shared.HtmlElements;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // A test built in memory runs through ExecutionEngine.ExecuteTest as the command-line runner hands it over
    // (ExecuteTestCommand, manual execution, no design-time browser), in headless Chromium against a page on 127.0.0.1.
    [Collection(EngineCollection.Name)]
    public class EngineRunTests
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

        // A failing step that may fail lets the test go on (the test still fails); a disabled step is not run.
        [Fact]
        public void AStepThatMayFailLetsTheRunGoOnAndADisabledStepIsNotRun()
        {
            string url = _fixture.AddPage("steps.html", "<html><body>Steps</body></html>");

            TestResult result = Run("Steps", test =>
            {
                test.Steps[1].ContinueOnFailure = true;
                test.Steps[2].Enabled = false;
            }, new NavigateToActionDescriptor(url), new UrlVerificationDescriptor(url + "?other"), new UrlVerificationDescriptor(url + "?disabled"),
                new UrlVerificationDescriptor(url));

            Assert.Equal(ResultType.Fail, result.Result);
            Assert.Equal(new[] { ResultType.Pass, ResultType.Fail, ResultType.NotRun, ResultType.Pass }, result.StepResults.Select(s => s.ResultType).ToArray());
        }

        [Fact]
        public void TheStepsFindTheirElementsTypeClickAndVerifyTheContent()
        {
            string url = _fixture.AddPage("form.html", "<html><body><input id=\"name\" type=\"text\"/>"
                + "<button id=\"greet\" onclick=\"document.getElementById('greeting').textContent = 'Hello, ' + document.getElementById('name').value + '!'\">Greet</button>"
                + "<p id=\"greeting\"></p></body></html>");
            PageUri page = new PageUri(new Uri(url), "Greeting form");

            var setText = new SetTextActionDescriptor { Text = "Ada" };
            AddElement(setText, page, "name", "NameText", typeof(HtmlInputText));
            var click = new ClickActionDescriptor();
            AddElement(click, page, "greet", "GreetButton", typeof(HtmlButton));
            var verify = new ContentVerificationDescriptor { TagSegmentType = FindContentType.TextContent, CompareType = StringCompareType.Exact, ExpectedString = "Hello, Ada!" };
            verify.SetRole(VerificationDescriptorRole.Verification);
            AddElement(verify, page, "greeting", "GreetingText", typeof(HtmlControl));

            TestResult result = Run("Form", new NavigateToActionDescriptor(url), setText, click, verify);

            Assert.Equal(ResultType.Pass, result.Result);
            Assert.Equal(4, result.StepResults.Count(s => s.ResultType == ResultType.Pass));
        }

        private const string CodeBehind = @"namespace Coded
{
    public class Greeting : ArtOfTest.WebAii.Design.BaseWebAiiTest
    {
        [ArtOfTest.WebAii.Design.CodedStep(@""Check the greeting"")]
        public void Greeting_CodedStep()
        {
            string text = ActiveBrowser.Find.ById(""greeting"").InnerText;
            if (text != ""Hello"")
            {
                throw new System.InvalidOperationException(""The greeting is '"" + text + ""'."");
            }
        }
    }
}";

        // The test's code-behind class (Test.TestClass in Test.TestAssembly, in the project's bin folder) runs its coded
        // step's method on the page; an exception thrown there fails the step with its message.
        [Theory]
        [InlineData("Hello", ResultType.Pass)]
        [InlineData("Goodbye", ResultType.Fail)]
        public void ACodedStepRunsItsMethodOfTheCodeBehindClass(string greeting, ResultType expected)
        {
            CompileCodeBehind();
            string url = _fixture.AddPage("coded-" + greeting + ".html", "<html><body><p id=\"greeting\">" + greeting + "</p></body></html>");

            TestResult result = Run("Coded", test =>
            {
                test.HasCodeBehind = true;
                test.TestClass = "Coded.Greeting";
                test.TestAssembly = "Coded.dll";
                test.Steps[1].StepState = AutomationStepState.Coded;
                test.Steps[1].Id = "Greeting_CodedStep";
            }, new NavigateToActionDescriptor(url), new CodedStepDescriptor());

            Assert.Equal(expected, result.Result);
            Assert.Equal(expected, result.StepResults[1].ResultType);
            if (expected == ResultType.Fail)
            {
                Assert.Contains("The greeting is 'Goodbye'.", result.StepResults[1].Exception.InnerException.Message);
            }
        }

        private void CompileCodeBehind()
        {
            string assembly = System.IO.Path.Combine(_fixture.ProjectFolder, "bin", "Coded.dll");
            if (System.IO.File.Exists(assembly))
            {
                return;
            }
            System.CodeDom.Compiler.CompilerParameters parameters = new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = assembly };
            parameters.ReferencedAssemblies.Add(typeof(BaseWebAiiTest).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(Browser).Assembly.Location);
            using (Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider())
            {
                System.CodeDom.Compiler.CompilerResults results = provider.CompileAssemblyFromSource(parameters, CodeBehind);
                Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : null);
            }
        }

        private TestResult Run(string name, string navigateUrl, string expectedUrl)
        {
            return Run(name, new NavigateToActionDescriptor(navigateUrl), new UrlVerificationDescriptor(expectedUrl));
        }

        private TestResult Run(string name, params AutomationDescriptor[] steps)
        {
            return Run(name, test => { }, steps);
        }

        private TestResult Run(string name, Action<Test> setUp, params AutomationDescriptor[] steps)
        {
            Test test = new Test(name, name + ".tstest");
            // the project keeps the elements that the steps use, as the command-line runner's project does
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            foreach (AutomationDescriptor step in steps)
            {
                test.Steps.Add(new AutomationStep(step, step.GetType().Name, test));
            }
            setUp(test);

            return _fixture.Run(test);
        }
    }
}
