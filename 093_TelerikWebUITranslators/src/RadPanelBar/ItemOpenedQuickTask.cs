/*
 * Offers a one-click check of a panel bar item's expanded state. Initialize reads the item's
 * current Expanded flag and its text. GetTask turns them into a
 * PanelBarItemStateVerificationDescriptor that expects the same state. Initialize must run before
 * DisplayMessage or GetTask, because both read the captured fields.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class ItemOpenedQuickTask : RadControlQuickTask
    {
        private string itemText;
        private bool isExpanded;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' is {1}", itemText, isExpanded ? "expanded" : "collapsed"); }
        }

        public override ArtOfTest.WebAii.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new PanelBarItemStateVerificationDescriptor(this.ControlElement, PanelBarItemState.Expanded, this.isExpanded, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPanelBarItem");
            RadPanelBarItemHtmlControl currentPanelItem = currentElement.As<RadPanelBarItemHtmlControl>();
            this.isExpanded = currentPanelItem.Expanded;
            this.itemText = currentPanelItem.Text;
            // Returns true for every element, whether the item is expanded or collapsed.
            return true;
        }

        
    }
}
