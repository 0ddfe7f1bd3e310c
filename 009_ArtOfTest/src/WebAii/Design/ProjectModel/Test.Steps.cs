using System;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    public partial class Test
    {
        /// <summary>
        /// Raised when a step of this test is selected (in its step list or its storyboard).
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<AutomationStepSelectedEventArgs> AutomationStepSelected;

        public void OnAutomationStepSelected(StepViewModel step)
        {
            var handler = AutomationStepSelected;
            if (handler != null)
                handler(this, new AutomationStepSelectedEventArgs(step));
        }
    }
}
