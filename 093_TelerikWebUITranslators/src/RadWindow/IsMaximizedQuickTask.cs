/*
 * Quick task that captures whether a window is maximized and turns that into a maximized-state
 * verification; it is always applicable.
 */
namespace Telerik.Web.UI.Translators.RadWindow
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class IsMaximizedQuickTask : RadControlQuickTask
    {
        bool isMaximized;

        protected override string DisplayMessage
        {
            get
            {
                // For example, a maximized window reads "is maximized." with a leading space.
                return string.Format(" {0} maximized.",
                    isMaximized ? "is" : "is not");
            }
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement);
            var window = currentElement.As<RadWindowHtmlControl>();
            // The state is read once here, and DisplayMessage and GetTask reuse it.
            isMaximized = window.IsMaximized;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new IsMaximizedVerificationDescriptor(
                this.ControlElement, isMaximized);
        }
    }
}
