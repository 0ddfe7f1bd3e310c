/*
 * Offers a quick task that records whether a RadDock has AutoPostBack switched on and turns that
 * state into an AutoPostBack verification step. Initialize reads the flag from the chosen element.
 * DisplayMessage and GetTask then both use the stored value, so Initialize must run before either
 * is used.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class AutoPostBackQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private bool autoPostBack;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            get { return string.Format("control AutoPostBack {0} on.", this.autoPostBack ? "is" : "is not"); }
        }

        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new AutoPostBackVerificationDescriptor(this.ControlElement, this.autoPostBack);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = this.ControlElement.As<RadDock>();
            // Snapshot taken once; a later change on the page is not seen until Initialize runs
            // again.
            this.autoPostBack = dock.AutoPostBack;

            return true;
        }

        #endregion
    }
}
