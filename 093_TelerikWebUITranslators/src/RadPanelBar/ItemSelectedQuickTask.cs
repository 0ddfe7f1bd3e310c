/*
 * Offers a check of a panel bar item's selected state. Initialize always accepts and records the
 * state and text, and GetTask builds a Selected-state descriptor from them.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class ItemSelectedQuickTask : RadControlQuickTask
    {
        bool isSelected;
        string itemText;

        protected override string DisplayMessage
        {
            // Example: a captured false for an item "Home" reads "'Home' is not selected".
            get { return string.Format("'{0}' is {1}", itemText, isSelected ? "selected" : "not selected"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemStateVerificationDescriptor(this.ControlElement, PanelBarItemState.Selected, isSelected, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPanelBarItem");

            RadPanelBarItemHtmlControl item = currentElement.As<RadPanelBarItemHtmlControl>();
            this.isSelected = item.Selected;
            this.itemText = item.Text;

            return true;
        }
    }
}
