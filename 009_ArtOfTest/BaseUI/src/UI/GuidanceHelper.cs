namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// The guided tours of the IDE: onboarding, the new project wizard and the tours that follow a first success.
    /// </summary>
    public enum GuidanceFlows
    {
        None,
        Onboarding,
        ProjectWizard,
        RecoilTrigger,
        SuccessfullyExtractedValueFromElement
    }

    /// <summary>
    /// The guided tour that runs: the views ask whether a tour is on and which, and move it one step on when the
    /// user did what the step asked. The tours are started from the IDE's start page, which
    /// is not in the repository: here no tour runs.
    /// </summary>
    public class GuidanceHelper
    {
        private static readonly GuidanceHelper current = new GuidanceHelper();

        public static GuidanceHelper Current
        {
            get { return current; }
        }

        public GuidanceFlows CurrentFlow { get; private set; }

        /// <summary>
        /// The step of the running tour the user is at (0 for its first).
        /// </summary>
        public int CurrentStep { get; private set; }

        public bool HasActiveFlow
        {
            get { return CurrentFlow != GuidanceFlows.None; }
        }

        public bool IsActiveFlow(GuidanceFlows flow)
        {
            return CurrentFlow == flow;
        }

        public void NextStep()
        {
            if (HasActiveFlow)
            {
                CurrentStep++;
            }
        }
    }
}
