using System;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's side of the step list: the step selected in the active test's step list, which the other panes follow
    /// (the element explorer selects the step's element), the steps recorded into the active test and the step list's
    /// requests to the host.
    /// </summary>
    public partial class Orchestrator
    {
        /// <summary>
        /// Raised with the row of the step selected in the active test's step list.
        /// </summary>
        public event EventHandler<AutomationStepSelectedEventArgs> AutomationStepSelected;

        public void OnAutomationStepSelected(AutomationStepSelectedEventArgs e)
        {
            var handler = AutomationStepSelected;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The step builder pane of the host (it lists the steps the selected element supports; a drop of its steps on
        /// the step list clears its selection), null while the host shows none.
        /// </summary>
        public UI.ElementStepListPane StepBuilder
        {
            get { return stepBuilder as UI.ElementStepListPane; }
            set { stepBuilder = value; }
        }

        // Kept as an object: the host object loads where WPF does not (the command-line runner, the tests).
        private object stepBuilder;

        /// <summary>
        /// Adds the descriptors to the active test as steps, in order: through its step list when the test explorer shows
        /// the test (each after the row recording goes on from, as a recorded step), else at the end of its steps. A
        /// descriptor that its interceptor folds into the row recording goes on from, or discards, adds none.
        /// Without an active test of the project's model nothing is added.
        /// </summary>
        public void RecordDescriptorsInProject(params AutomationDescriptor[] descriptors)
        {
            Test test = ActiveTest as Test;
            if (test == null)
                return;

            foreach (AutomationDescriptor descriptor in descriptors)
            {
                if (Intercepted(test, descriptor))
                    continue;
                AutomationStep step = new AutomationStep(descriptor, string.Empty, test);
                if (test.TestView != null && test.TestView.Controller != null)
                    AddStepThroughStepList(test.TestView.Controller, step);
                else
                    test.Steps.Add(step);
            }
        }

        /// <summary>
        /// Offers the descriptor to its interceptors before it becomes a step: 003's form with the test's steps, 009's form
        /// (once the test has a step) with the descriptor of the row recording goes on from (the step list's current row,
        /// else the last step) and the steps so far as PreviousSteps. True when the descriptor was folded into that step
        /// (stop) or asks to be discarded (RemoveStep).
        /// </summary>
        private static bool Intercepted(Test test, AutomationDescriptor descriptor)
        {
            bool stop = false;
            var stepsInterceptor = descriptor as ArtOfTest.Common.Design.Extensibility.IInterceptTranslation;
            if (stepsInterceptor != null)
                stepsInterceptor.InterceptTranslation(test.Steps, descriptor, out stop);

            var interceptor = descriptor as Extensibility.IInterceptTranslation;
            AutomationStepBase row = null;
            if (test.TestView != null && test.TestView.Controller != null)
                row = CurrentRowOfStepList(test.TestView.Controller);
            if (row == null && test.Steps.Count > 0)
                row = test.Steps[test.Steps.Count - 1];
            if (!stop && interceptor != null && row != null)
            {
                var previousStepsInterceptor = descriptor as Extensibility.IPreviousStepsInterceptTranslation;
                if (previousStepsInterceptor != null)
                    previousStepsInterceptor.PreviousSteps = test.Steps.ToList();
                interceptor.InterceptTranslation(row.AutoStep, out stop);
            }

            var remover = descriptor as Extensibility.IRemoveStepInterceptTranslation;
            return stop || (remover != null && remover.RemoveStep);
        }

        // The step list's current row, after which its AddStep puts a recorded step; null for its empty row or none.
        private static AutomationStepBase CurrentRowOfStepList(UI.ITestExplorerController controller)
        {
            var current = controller.GetCurrentItem() as UI.StepViewModel;
            return current == null || current.IsEmptyStep ? null : current.AutomationStep;
        }

        // Apart, so that recording into a test that no step list shows runs where WPF does not (the tests).
        private static void AddStepThroughStepList(UI.ITestExplorerController controller, AutomationStep step)
        {
            controller.ExecuteCommand(UI.TestExplorerCommands.AddStep, step);
        }

        /// <summary>
        /// Adds a manual step with the text to the active test (the step list's empty row, the surface's manual step).
        /// </summary>
        public void AddManualStep(string text)
        {
            RecordDescriptorsInProject(new ManualStepActionDescriptor(text));
        }

        /// <summary>
        /// Raised when a step asks for its code-behind (go to its coded step, generate or delete its code): the host's
        /// code editor does it.
        /// </summary>
        internal event EventHandler<AutomationStepCodeEventArg> AutomationStepCodeEvent;

        internal void OnAutomationStepCodeEvent(AutomationStepCodeEventArg e)
        {
            var handler = AutomationStepCodeEvent;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raised with the row of a step the user asked to edit (the host shows the step's properties).
        /// </summary>
        public event EventHandler<AutomationStepSelectedEventArgs> AutomationStepEdit;

        public void OnAutomationStepEdit(AutomationStepSelectedEventArgs e)
        {
            var handler = AutomationStepEdit;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raised with a failed step of a run the user asked to debug (the host shows the failure's details).
        /// </summary>
        public event EventHandler<DebugExecutionExceptionEventArgs> DebugExcecutionException;

        public void OnDebugExcecutionException(DebugExecutionExceptionEventArgs e)
        {
            var handler = DebugExcecutionException;
            if (handler != null)
                handler(this, e);
        }
    }
}
