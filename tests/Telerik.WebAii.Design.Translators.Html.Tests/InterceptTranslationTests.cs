using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.AutoCompleteBox;
using Telerik.WebAii.Design.Translators.Html.Input;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// While recording, typing into the input of the last step is folded into that step (a
    /// backspace taking back a character) and the new step is dropped; any other last step, or
    /// none, lets the new step be added.
    /// </summary>
    public class InterceptTranslationTests
    {
        // Job: recording into the active test, the host offers each typing to its interceptor, so a second burst into
        // the same input joins the last step instead of adding one.
        [Fact]
        public void Typing_recorded_twice_into_one_input_is_one_step_of_the_active_test()
        {
            var test = new Test("Form", "Form.tstest");
            var host = new Orchestrator { ActiveTest = test };

            host.RecordDescriptorsInProject(new TypeInputTextAction { InputValue = "Ad" }, new TypeInputTextAction { InputValue = "a" });

            Assert.Equal("Ada", ((TypeInputTextAction)test.Steps.Single().AutoStep).InputValue);
        }

        [Fact]
        public void Typing_again_into_the_last_steps_input_merges_into_it()
        {
            var previous = new TypeInputTextAction { InputValue = "abd" };
            var steps = new AutomationStepList { new AutomationStepBase { AutoStep = previous } };

            var typed = new TypeInputTextAction { InputValue = "\u007fc" };

            bool stop;
            typed.InterceptTranslation(steps, typed, out stop);

            Assert.True(stop);
            Assert.Equal("abc", previous.InputValue);
            Assert.Single(steps);
        }

        [Fact]
        public void Typing_after_another_kind_of_step_or_none_is_a_step_of_its_own()
        {
            var other = new AutoCompleteBoxSetTextAction();
            var typed = new TypeInputTextAction { InputValue = "x" };
            bool stop;

            typed.InterceptTranslation(new AutomationStepList { new AutomationStepBase { AutoStep = other } }, typed, out stop);
            Assert.False(stop);

            typed.InterceptTranslation(new AutomationStepList(), typed, out stop);
            Assert.False(stop);
            Assert.Equal("x", typed.InputValue);
        }
    }
}
