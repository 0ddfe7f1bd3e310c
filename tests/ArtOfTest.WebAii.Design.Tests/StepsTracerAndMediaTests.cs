using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Tracking;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Newtonsoft.Json.Linq;
using Xunit;
using CommonSteps = ArtOfTest.Common.Design.ProjectModel.AutomationStepList;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The step statistics of saved tests (JsonStepsTracer) and the HTML audio and video players' translators.
    /// </summary>
    public class StepsTracerAndMediaTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "StepsTracer_" + Guid.NewGuid().ToString("N"));

        public StepsTracerAndMediaTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        // Job: the tracer reads saved tests and counts their steps by kind, the steps of a logical step's
        // branches included; the largest test's count and the total add up over the files.
        [Fact]
        public void The_tracer_counts_the_steps_of_saved_tests_by_kind()
        {
            Test first = new Test("Order", "Order.tstest");
            var then = new CommonSteps();
            then.Add(new AutomationStep(new CommentActionDescriptor("paid"), "Comment", first));
            then.Add(new AutomationStep(new ManualStepActionDescriptor("check the mail"), "Manual", first));
            first.Steps.Add(new AutomationStep(new NavigateToActionDescriptor("/order"), "Navigate", first));
            first.Steps.Add(new AutomationStep(new IfThenElseLogicalDescriptor(new UrlVerificationDescriptor("/paid"), then, new CommonSteps()), "If", first));
            first.Steps.Add(new AutomationStep(new CodedStepDescriptor(), "Coded", first));
            Test second = new Test("Home", "Home.tstest");
            second.Steps.Add(new AutomationStep(new NavigateToActionDescriptor("/"), "Navigate", second));

            // the step types are matched against those the loader indexed, as the IDE has them once it started
            Loader.LoadTranslatorGroups(true);
            var tracer = new JsonStepsTracer();
            tracer.TraceFiles(new[] { Save(first), Save(second), Path.Combine(_folder, "Missing.tstest") });

            Assert.Equal(6, tracer.TotalStepCount);
            Assert.Equal(5, tracer.LargestPerTestStepsCount);
            Assert.Equal(1, tracer.LogicalStepsCount);
            Assert.Equal(1, tracer.CodedStepsCount);
            Assert.Equal(1, tracer.ManualStepsCount);
            Assert.Equal(3, tracer.ActionStepsCount);
        }

        // Job: the project's other readers of saved tests (the elements explorer's extractor, the test-as-step
        // references of the tests provider) find the steps, those of a logical step's branches included.
        [Fact]
        public void The_projects_readers_of_saved_tests_find_their_steps()
        {
            Test login = new Test("Login", "Login.tstest");
            Test order = new Test("Order", "Order.tstest");
            var page = new PageUri(new Uri("http://127.0.0.1/order"), "Order");
            var find = new HtmlFindExpressionElement(new HtmlFindExpression("id=pay"), "Pay");
            var then = new CommonSteps();
            then.Add(new AutomationStep(new ClickActionDescriptor { PrimaryTarget = new ElementDescriptor("Pay", page, null, null, find, typeof(HtmlButton), string.Empty) }, "Click", null)); // no project: the element joins none
            order.Steps.Add(new AutomationStep(new ExecuteTestActionDescriptor(login.Path, login.Name, login.UniqueId), "Log in", order));
            order.Steps.Add(new AutomationStep(new IfThenElseLogicalDescriptor(new UrlVerificationDescriptor("/paid"), then, new CommonSteps()), "If", order));
            string path = Save(order);

            Loader.LoadTranslatorGroups(true); // the element types resolve as in the IDE once it started
            var extractor = new ElementExtractor(new Dictionary<ElementDescriptor, string>(), new List<ArtOfTest.Common.Design.ProjectModel.TestBase>(), null, path);
            Assert.Equal("id=pay", extractor.ExtractElements(path).Single().Key.FindExpressionInfo.Expression);

            // the provider's load hands the saved test to this reader (the load itself ends on the WPF dispatcher)
            var provider = new LightTestsProvider();
            typeof(LightTestsProvider).GetMethod("ExtractTestAsStepsAsync", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(provider, new object[] { JToken.Parse(File.ReadAllText(path))["__value"], path });
            Assert.Equal(login.UniqueId, provider.TestAsStepRefs.Single().RefId);
        }

        // Job: the recorder gives a click on an audio or video player to its translator in the HTML group, which
        // records it as a desktop click from the lower corner nearer the click (left half: lower left, else lower right).
        [Theory]
        [InlineData("<video id='clip' width='640' height='360'></video>", "HtmlVideo", 100, OffsetReference.BottomLeftCorner, 100)]
        [InlineData("<video id='clip' width='640' height='360'></video>", "HtmlVideo", 500, OffsetReference.BottomRightCorner, -140)]
        [InlineData("<audio id='song'></audio>", "HtmlAudio", 10, OffsetReference.BottomLeftCorner, 10)]
        public void A_click_on_a_player_is_recorded_from_its_lower_corner(string markup, string translator, int x, OffsetReference reference, int recordedX)
        {
            Element player = (Element)new HtmlTreeBuilder().BuildDomTree("<form>" + markup + "</form>").GetChildren().Single();
            IControlLocator match = new HtmlTranslatorGroup().MatchTranslator(player, TranslatorSupportTypes.Action, true);
            var click = new HtmlCapturedCommand(new HtmlCommandType(BrowserCommandType.Click), player, new ActionPoint(new System.Drawing.Point(x, 100)),
                null, ActionPoint.Empty, null, null, null) { ElementRect = new System.Drawing.Rectangle(0, 0, 640, 360) };
            ActionDescriptor step;

            Assert.Equal(translator, match.Name);
            Assert.True(((IActionTranslator)match).TranslateCommand(player, click, out step));
            Assert.IsType<DesktopActionDescriptor>(step);
            Assert.Equal(reference, click.XYOffset.OffsetReference);
            Assert.Equal(recordedX, click.XYOffset.X);
            Assert.Equal(-260, click.XYOffset.Y);
        }

        private string Save(Test test)
        {
            string path = Path.Combine(_folder, test.Name + ".tstest");
            string savePath;
            Assert.True(TestFileHandler.SaveToDisk(test, out savePath, path, false));
            return path;
        }
    }
}
