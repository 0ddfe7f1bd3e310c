using System;
using ArtOfTest.WebAii.Design.EventArguments;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's side of the step list: the step selected in the active test's step list, which the other panes follow
    /// (the element explorer selects the step's element).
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
    }
}
