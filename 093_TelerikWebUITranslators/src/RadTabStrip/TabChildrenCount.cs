/*
 * Offers a quick task for a tab with child tabs, recording its text and the number of its Tabs for
 * a TabChildrenCountVerificationDescriptor.
 */
namespace Telerik.Web.UI.Translators.RadTabStrip
{
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    public class TabChildrenCount : RadControlQuickTask
    {
        private string tabText;
        private int count;

        protected override string DisplayMessage
        {
            // A tab "Home" with 3 child tabs reads "'Home' children's count is '3'".
            get { return string.Format("'{0}' children's count is '{1}'", this.tabText, this.count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabChildrenCountVerificationDescriptor(this.ControlElement, this.count, this.tabText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "Tab");
            
            var tab = currentElement.As<RadTabHtmlControl>();
            // Tabs without children get no task, and their text and count are never captured.
            if (!tab.HasChildren)
            {
                return false;
            }

            this.tabText = tab.Text;
            this.count = tab.Tabs.Count;

            return true;
        }
    }
}
