/*
 * Offers a quick task for a RadDockZone that captures its FitDocks flag and produces a FitDocks
 * verification step expecting that same flag. Initialize fills the field, and DisplayMessage and
 * GetTask read it afterwards, so the call order matters.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class FitDocksQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private bool fitDocks;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            // Prints "fitDocks is on." when the captured flag is true and "fitDocks is not on."
            // otherwise.
            get { return string.Format("fitDocks {0} on.", fitDocks ? "is" : "is not"); }
        }

        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new FitDocksVerificationDescriptor(ControlElement, fitDocks);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDockZone dockZone = ControlElement.As<RadDockZone>();
            // Read once from the zone; the step keeps this value even if the page changes later.
            fitDocks = dockZone.FitDocks;
            return true;
        }

        #endregion
    }
}
