/*
 * Offers a quick verification of how many child items a panel bar item has. Initialize captures
 * the item's Text and the count of its Items together, and GetTask passes both to the descriptor.
 * The count is thus tied to that item's label; an item "Mail" with 3 children shows "'Mail' items
 * count is '3'".
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class PanelBarItemChildrenCount : RadControlQuickTask
    {
        private string itemText;
        private int count;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' items count is '{1}'", itemText, count);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemChildrenCountVerificationDescriptor(ControlElement, count, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPanelBarItem");
            RadPanelBarItemHtmlControl barItem = currentElement.As<RadPanelBarItemHtmlControl>();
            
            this.itemText = barItem.Text;
            this.count = barItem.Items.Count;
            return true;
        }
    }
}
