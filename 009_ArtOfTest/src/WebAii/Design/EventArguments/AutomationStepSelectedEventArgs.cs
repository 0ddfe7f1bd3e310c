using System;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Carries the row of the step that was selected (or opened for editing) in a test's step list.
    /// </summary>
    public class AutomationStepSelectedEventArgs : EventArgs
    {
        public StepViewModel SelectedStep { get; private set; }

        public AutomationStepSelectedEventArgs(StepViewModel selectedStep)
        {
            this.SelectedStep = selectedStep;
        }
    }
}
