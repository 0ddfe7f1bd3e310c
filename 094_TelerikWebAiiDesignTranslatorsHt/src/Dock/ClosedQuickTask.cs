/*
 * Offers a quick task that records whether a RadDock is closed and builds a Closed verification
 * step from that state. Initialize stores the flag, and DisplayMessage and GetTask read it
 * afterwards, so Initialize has to be called first.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class ClosedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private bool closed;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            get { return string.Format("control {0} closed.", closed ? "is" : "is not"); }
        }

        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            // The flag captured in Initialize is handed to the new step together with the element.
            return new ClosedVerificationDescriptor(ControlElement, closed);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();
            // Read once here; the message and the step both reuse this value.
            closed = dock.Closed;
            return true;
        }

        #endregion
    }
}
