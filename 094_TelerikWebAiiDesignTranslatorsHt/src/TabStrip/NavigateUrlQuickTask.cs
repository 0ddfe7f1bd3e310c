/*
 * Records one tab's navigate URL and its text, then turns them into a navigate-URL verification.
 * Initialize passes "Tab" to the base and reads ControlElement as a RadTab, and GetTask passes
 * both captured values to the descriptor.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    public class NavigateUrlQuickTask : RadControlQuickTask
    {
        private string tabText;
        private string navigateUrl;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' navigate url is '{1}'", tabText, navigateUrl);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabNavigateUrlVerificationDescriptor(ControlElement, navigateUrl, tabText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "Tab");

            RadTab tab = ControlElement.As<RadTab>();
            navigateUrl = tab.NavigateUrl;
            tabText = tab.Text;

            // The task is offered only for tabs whose ShouldNavigate is true. The URL and the text
            // are read in every case.
            return tab.ShouldNavigate;
        }
    }
}
