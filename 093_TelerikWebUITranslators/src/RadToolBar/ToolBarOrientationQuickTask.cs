/*
 * Quick task that captures a toolbar's orientation code and turns it into an orientation
 * verification; it is always applicable.
 */
namespace Telerik.Web.UI.Translators.RadToolBar
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class ToolBarOrientationQuickTask : RadControlQuickTask
    {
        int orientation;

        protected override string DisplayMessage
        {
            get
            {
                // Code 0 reads Horizontal, and every other value reads Vertical.
                return string.Format("orientation is '{0}'", orientation == 0 ? "Horizontal" : "Vertical");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarOrientationVerificationDescriptor(
                this.ControlElement, orientation);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            var toolBar = currentElement.As<RadToolBarHtmlControl>();
            // The raw integer is stored and later passed unchanged to the verification.
            orientation = toolBar.Orientation;

            return true;
        }
    }
}
