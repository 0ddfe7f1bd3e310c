using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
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
