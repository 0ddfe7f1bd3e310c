using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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
    /// Recording into a test that its step list shows goes on from the step list's current row (its AddStep puts a
    /// recorded step after that row), so the recorded descriptor's interceptor is offered that row's step.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class RecordingFromSelectedStepTests : IDisposable
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1/form.html"), "Form");
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "RecordingFromSelectedStep" + Guid.NewGuid().ToString("N"));

        public RecordingFromSelectedStepTests()
        {
            Directory.CreateDirectory(_folder);
            Orchestrator.Current = new Orchestrator();
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
            Directory.Delete(_folder, true);
        }

        // Job: the user selects the step that typed into "name" (not the last step) and types on in that field; the
        // burst folds into the selected step instead of becoming a new step after it.
        [Fact]
        public void Typing_into_the_selected_steps_element_folds_into_the_selected_step()
        {
            var test = new Test("Form", "Form.tstest") { Project = new Project(_folder) };
            var name = new AutomationStep(Typing("name", "Ad", "Ad"), string.Empty, test);
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor("/form.html"), string.Empty, test));
            test.Steps.Add(name);
            test.Steps.Add(new AutomationStep(Typing("city", "London", "London"), string.Empty, test));
            var controller = new Double<ITestExplorerController>(new Dictionary<string, object>
            {
                { "GetCurrentItem", new StepViewModel(null, name, null) }
            });
            test.TestView = new Double<ITestExplorerView>(new Dictionary<string, object>
            {
                { "get_Controller", controller.Object }
            }).Object;
            Orchestrator.Current.ActiveTest = test;

            new RecorderHost(null).RecordDescriptorsInProject(new AutomationDescriptor[] { Typing("name", "Ada", "a") }, false, new Rectangle[0]);

            Assert.Equal("Ada", ((SetTextActionDescriptor)name.AutoStep).Text);
            Assert.DoesNotContain("ExecuteCommand", controller.Calls);
        }

        private static SetTextActionDescriptor Typing(string id, string elementText, string typedText)
        {
            var typing = new SetTextActionDescriptor { Text = typedText, TypingInfo = new TextTypingInfo(elementText, typedText, elementText.Length, false) };
            AddElement(typing, Page, id, id, typeof(HtmlInputText));
            return typing;
        }

        /// <summary>
        /// An interface double: logs each call by member name and answers from its table (default for the rest).
        /// </summary>
        private class Double<T> : RealProxy
        {
            public readonly List<string> Calls = new List<string>();
            private readonly Dictionary<string, object> answers;

            public Double(Dictionary<string, object> answers) : base(typeof(T))
            {
                this.answers = answers;
            }

            public T Object { get { return (T)GetTransparentProxy(); } }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.MethodName);
                object answer;
                answers.TryGetValue(call.MethodName, out answer);
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
