using ArtOfTest.WebAii.Design.EventArguments;
using CodeGenerator = ArtOfTest.Common.Design.CodeGeneration.CodeGenerator;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The host's side of a step's requests on its code-behind (Orchestrator.AutomationStepCodeEvent, raised by the test
    /// explorer's convert to code, go to coded step and removal of a coded step's code), done through the host's code
    /// service. Written from the raisers (TestExplorerController): no file of the first commit handles the event.
    /// </summary>
    internal static class StepCodeRequests
    {
        /// <summary>
        /// Follows the orchestrator's requests, once however often a host starts on it.
        /// </summary>
        internal static void Subscribe(Orchestrator orchestrator)
        {
            orchestrator.AutomationStepCodeEvent -= OnAutomationStepCodeEvent;
            orchestrator.AutomationStepCodeEvent += OnAutomationStepCodeEvent;
        }

        private static void OnAutomationStepCodeEvent(object sender, AutomationStepCodeEventArg e)
        {
            IUIProject host = ((Orchestrator)sender).UIProject;
            AutomationStep step = e.Step.AutomationStep as AutomationStep;
            switch (e.EventType)
            {
                case AutomationStepCodeEventType.GenerateStepCode:
                    // The step's code becomes a coded function of the test, and the code service puts the coded step
                    // in the step's row (the controller then finds the row Coded).
                    host.AddCodedFunction(e.Test, step, CodeGenerator.GenerateStepCode(step, e.Test.Project.ProjectLanguage), true);
                    break;
                case AutomationStepCodeEventType.GotoCodedStep:
                    host.ShowTestCodeFile(e.Test, e.Step);
                    break;
                case AutomationStepCodeEventType.DeleteStepCode:
                    host.DeleteCodedFunction(e.Test, step);
                    break;
            }
        }
    }
}
