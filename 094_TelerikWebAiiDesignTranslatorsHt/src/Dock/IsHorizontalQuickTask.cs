/*
 * Offers a quick task for a RadDockZone that records whether the zone's orientation is horizontal
 * and turns it into an IsHorizontal verification step. Initialize captures the flag, and
 * DisplayMessage and GetTask reuse it, so Initialize must run before either.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class IsHorizontalQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private bool isHorizontal;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            // Prints "orientation is horizontal." when the flag is true and "orientation is not
            // horizontal." when it is false.
            get { return string.Format("orientation {0} horizontal.", isHorizontal ? "is" : "is not"); }
        }

        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new IsHorizontalVerificationDescriptor(ControlElement, isHorizontal);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDockZone dockZone = ControlElement.As<RadDockZone>();
            // Snapshot of the zone's orientation at setup time; it is not refreshed later.
            isHorizontal = dockZone.IsHorizontal;
            return true;
        }

        #endregion
    }
}
