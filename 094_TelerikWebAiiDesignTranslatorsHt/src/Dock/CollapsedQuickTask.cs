/*
 * Offers a quick task that captures whether a RadDock is collapsed and produces a Collapsed
 * verification step built from that value. Initialize must run first, because DisplayMessage and
 * GetTask only read the field it fills.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class CollapsedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private bool collapsed;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            // Prints "control is collapsed." when the captured flag is true and "control is not
            // collapsed." otherwise.
            get { return string.Format("control {0} collapsed.", collapsed ? "is" : "is not"); }
        }

        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new CollapsedVerificationDescriptor(ControlElement, collapsed);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();
            // Snapshot of the live state at the moment the quick task is set up.
            collapsed = dock.Collapsed;
            return true;
        }

        #endregion
    }
}
