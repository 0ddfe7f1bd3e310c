using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Xunit;
using static Tests.Shared.HtmlElements;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The host's recording offers each recorded descriptor to its interceptor (IInterceptTranslation) before it
    /// becomes a step of the active test.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class RecordingInterceptionTests : IDisposable
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1/form.html"), "Form");
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "RecordingInterception" + Guid.NewGuid().ToString("N"));

        public RecordingInterceptionTests()
        {
            Directory.CreateDirectory(_folder);
            Orchestrator.Current = new Orchestrator();
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
            Directory.Delete(_folder, true);
        }

        // Job: the recorder sends each burst of typing as a set-text step, as the HTML translator makes it. A burst into
        // the element of the last step folds into that step, which then holds the field's whole text; a burst into
        // another element is a step of its own, holding that field's whole text.
        [Fact]
        public void Typing_again_into_the_last_steps_element_folds_into_that_step()
        {
            var test = new Test("Form", "Form.tstest") { Project = new Project(_folder) };
            Orchestrator.Current.ActiveTest = test;
            var recorderHost = new RecorderHost(null);

            Record(recorderHost, new NavigateToActionDescriptor("/form.html"));
            Record(recorderHost, Typing("name", "Ad", "Ad"));
            Record(recorderHost, Typing("name", "Ada", "a"));
            Record(recorderHost, Typing("city", "London", "don"));

            Assert.Equal(3, test.Steps.Count);
            Assert.Equal(new[] { "Ada", "London" }, test.Steps.Skip(1).Select(s => ((SetTextActionDescriptor)s.AutoStep).Text));
        }

        // Job: the user selects the step that typed into "name" (not the last step) and types on in that field; the
        // burst folds into the selected step (the step list's current row, after which its AddStep puts a recorded
        // step) instead of becoming a new step after it.
        [Fact]
        public void Typing_into_the_selected_steps_element_folds_into_the_selected_step()
        {
            var test = new Test("Form", "Form.tstest") { Project = new Project(_folder) };
            var name = new AutomationStep(Typing("name", "Ad", "Ad"), string.Empty, test);
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor("/form.html"), string.Empty, test));
            test.Steps.Add(name);
            test.Steps.Add(new AutomationStep(Typing("city", "London", "London"), string.Empty, test));
            var controller = new RecordersTests.Double<ITestExplorerController>(new Dictionary<string, object>
            {
                { "GetCurrentItem", new StepViewModel(null, name, null) }
            });
            test.TestView = new RecordersTests.Double<ITestExplorerView>(new Dictionary<string, object>
            {
                { "get_Controller", controller.Object }
            }).Object;
            Orchestrator.Current.ActiveTest = test;

            Record(new RecorderHost(null), Typing("name", "Ada", "a"));

            Assert.Equal("Ada", ((SetTextActionDescriptor)name.AutoStep).Text);
            Assert.DoesNotContain(controller.Calls, call => call.StartsWith("ExecuteCommand"));
        }

        private static void Record(RecorderHost recorderHost, AutomationDescriptor descriptor)
        {
            recorderHost.RecordDescriptorsInProject(new[] { descriptor }, false, new Rectangle[0]);
        }

        private static SetTextActionDescriptor Typing(string id, string elementText, string typedText)
        {
            var typing = new SetTextActionDescriptor { Text = typedText, TypingInfo = new TextTypingInfo(elementText, typedText, elementText.Length, false) };
            AddElement(typing, Page, id, id, typeof(HtmlInputText));
            return typing;
        }
    }
}
