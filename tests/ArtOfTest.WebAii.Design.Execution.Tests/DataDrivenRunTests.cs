using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;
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
    // A data-driven test runs through ExecutionEngine.ExecuteTest as the command-line runner hands it over: its set-text
    // step is bound to the Name column and its verification to the Greeting column, and the engine runs one iteration
    // per row of the test's data (its built-in grid, or an XML file in the project's Data folder bound as the IDE's
    // BindTest dialog binds it).
    [Collection(EngineCollection.Name)]
    public class DataDrivenRunTests
    {
        private static readonly string[,] Rows = { { "Ada", "Hello, Ada!" }, { "Bob", "Hello, Bob!" }, { "Cy", "Hello, Bob!" } };

        private readonly EngineFixture _fixture;

        public DataDrivenRunTests(EngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Theory]
        [InlineData("grid")]
        [InlineData("xml")]
        public void EachRowRunsAnIterationWithItsValues(string source)
        {
            string url = _fixture.AddPage("data-" + source + ".html", "<html><body><input id=\"name\" type=\"text\"/>"
                + "<button id=\"greet\" onclick=\"document.getElementById('greeting').textContent = 'Hello, ' + document.getElementById('name').value + '!'\">Greet</button>"
                + "<p id=\"greeting\"></p></body></html>");
            PageUri page = new PageUri(new Uri(url), "Greeting form");

            var setText = new SetTextActionDescriptor();
            setText.DataBindingExpressions.Add("Text", "$(Name)");
            AddElement(setText, page, "name", "NameText", typeof(HtmlInputText));
            var click = new ClickActionDescriptor();
            AddElement(click, page, "greet", "GreetButton", typeof(HtmlButton));
            var verify = new ContentVerificationDescriptor { TagSegmentType = FindContentType.TextContent, CompareType = StringCompareType.Exact };
            verify.DataBindingExpressions.Add("ExpectedString", "$(Greeting)");
            verify.SetRole(VerificationDescriptorRole.Verification);
            AddElement(verify, page, "greeting", "GreetingText", typeof(HtmlControl));

            Test test = new Test("Data" + source, "Data" + source + ".tstest");
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };
            foreach (AutomationDescriptor step in new AutomationDescriptor[] { new NavigateToActionDescriptor(url), setText, click, verify })
            {
                test.Steps.Add(new AutomationStep(step, step.GetType().Name, test));
            }
            if (source == "grid")
            {
                // the grid the test's data view makes and fills (TestDataViewer), two columns renamed by the user
                CustomizableDataTable grid = new CustomizableDataTable(2, 0);
                grid.Columns[0].ColumnName = "Name";
                grid.Columns[1].ColumnName = "Greeting";
                for (int i = 0; i < Rows.GetLength(0); i++)
                {
                    grid.Rows.Add(Rows[i, 0], Rows[i, 1]);
                }
                test.DataInfo.BuiltInDocument = grid;
                test.DataInfo.DataType = TestDataType.BuiltInGrid;
            }
            else
            {
                string dataFolder = Path.Combine(_fixture.ProjectFolder, "Data");
                Directory.CreateDirectory(dataFolder);
                File.WriteAllText(Path.Combine(dataFolder, "greetings.xml"), "<Greetings>"
                    + string.Concat(Enumerable.Range(0, Rows.GetLength(0)).Select(i => "<Person><Name>" + Rows[i, 0] + "</Name><Greeting>" + Rows[i, 1] + "</Greeting></Person>"))
                    + "</Greetings>");
                // BindTest: the chosen source's file name on a copy of the test's binding, copied back on Bind
                DataInfo binding = test.DataInfo.Clone();
                binding.DataProvider = "greetings.xml";
                test.DataInfo.CopyFrom(binding);
                test.DataEnabled = true;
            }

            TestResult result = _fixture.Run(test);

            Assert.True(result.IsDataDrivenResult, result.Message);
            Assert.Equal(new[] { ResultType.Pass, ResultType.Pass, ResultType.Fail }, result.DataIterationResults.Select(r => r.Result.Result).ToArray());
            Assert.All(result.DataIterationResults.Take(2), r => Assert.Equal(4, r.Result.StepResults.Count(s => s.ResultType == ResultType.Pass)));
            Assert.Equal(ResultType.Fail, result.DataIterationResults[2].Result.StepResults[3].ResultType);
            Assert.Contains("Cy", result.DataIterationResults[2].Iteration);
            Assert.Equal(ResultType.Fail, result.Result);
        }
    }
}
