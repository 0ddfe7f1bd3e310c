/*
 * Offers two quick verifications for a menu item: its index and how many items it holds. Each
 * Initialize captures the item's text and a number from the live element and always returns true,
 * so both tasks are offered for every menu item. GetTask and DisplayMessage then reuse the
 * captured values, so Initialize must run first.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    public class ItemIndexQuickTask : RadControlQuickTask
    {
        string itemText;
        int itemIndex;

        protected override string DisplayMessage
        {
            get { return string.Format("item '{0}' has index '{1}'", itemText, itemIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemIndexVerificationDescriptor(this.ControlElement, itemIndex, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");

            RadMenuItemHtmlControl item = currentElement.As<RadMenuItemHtmlControl>();
            // Index and text are captured at this moment, and later page changes are not reflected
            // in the task.
            this.itemIndex = item.Index;
            this.itemText = item.Text;
            return true;
        }
    }

    public class MenuItemChildrenCount : RadControlQuickTask
    {
        string itemText;
        int count;
        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' items count is '{1}'", itemText, count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemChildrenCountVerificationDescriptor(this.ControlElement, count, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");

            RadMenuItemHtmlControl item = currentElement.As<RadMenuItemHtmlControl>();
            this.itemText = item.Text; 
            // An item with no child items gives 0 and is still offered.
            this.count = item.Items.Count;
            return true;
        }
    }
}
