using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a SchedulerWindow control.
    /// </summary>
    public class SchedulerWindow : RadWindow, ISchedulerWindow
    {
        public SchedulerWindow()
        {
        }

        /// <summary>
        /// Reassigns any properties that need to be re-evaluated when a Reference has been changed
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // Only the base reference is reassigned; the buttons below are looked up on every
            // access.
            base.AssignReference(reference);
        }

        #region Properties

        /// <summary>
        /// Gets the Save/OK button for the Scheduler Window.
        /// </summary>
        public IRadButton OKButton
        {
            // Found by automation id, so the lookup is independent of the button's caption.
            get { return this.Find.ByAutomationId<RadButton>("OKButton"); }
        }

        /// <summary>
        /// Gets the Cancel/Close button for the Scheduler Window.
        /// </summary>
        public IRadButton CancelButton
        {
            get { return this.Find.ByAutomationId<RadButton>("CancelButton"); }
        }
        #endregion
    }
}
