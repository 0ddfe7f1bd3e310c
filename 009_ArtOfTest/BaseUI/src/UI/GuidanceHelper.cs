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

        /// <summary>
        /// Whether the running tour is at its last step (the view that shows that step says so).
        /// </summary>
        public bool IsFinal { get; set; }

        /// <summary>
        /// Ends the running tour.
        /// </summary>
        public void ResetCurrentFlow()
        {
            CurrentFlow = GuidanceFlows.None;
            CurrentStep = 0;
            IsFinal = false;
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

        private readonly System.Collections.Generic.Dictionary<string, System.Action> stepActions = new System.Collections.Generic.Dictionary<string, System.Action>();

        // The steps' names in the order the views first gave them: a tour's steps in turn.
        private readonly System.Collections.Generic.List<string> stepNames = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Whether the running tour is at the named step (the step CurrentStep counts to, in the order the views gave the
        /// steps).
        /// </summary>
        public bool IsCurrentGuidanceFlowItem(string stepName)
        {
            return HasActiveFlow && CurrentStep < stepNames.Count && stepNames[CurrentStep] == stepName;
        }

        /// <summary>
        /// The views give the tours what to do at a step they serve, by the step's name (a later view's action for
        /// a name replaces the earlier one).
        /// </summary>
        public void UpdateAllFlowsSteps(System.Collections.Generic.IEnumerable<System.Tuple<string, System.Action>> steps)
        {
            foreach (var step in steps)
            {
                if (!stepActions.ContainsKey(step.Item1))
                {
                    stepNames.Add(step.Item1);
                }
                stepActions[step.Item1] = step.Item2;
            }
        }

        /// <summary>
        /// Runs what a view gave for the named step of the running tour; false when no tour runs or no view serves it.
        /// </summary>
        public bool RunStep(string stepName)
        {
            System.Action action;
            if (!HasActiveFlow || !stepActions.TryGetValue(stepName, out action))
            {
                return false;
            }

            action();
            return true;
        }
    }
}
