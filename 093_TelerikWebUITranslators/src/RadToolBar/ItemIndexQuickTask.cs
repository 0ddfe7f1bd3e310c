/*
 * Offers a check of a toolbar item's index. Initialize always accepts and records the item's
 * Index, which both the message and the descriptor reuse, so Initialize must run before GetTask.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    public class ItemIndexQuickTask : RadControlQuickTask
    {
        int itemIndex;

        protected override string DisplayMessage
        {
            get { return string.Format("index is '{0}'", itemIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarItemIndexVerificationDescriptor(this.ControlElement, itemIndex);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadToolBarItem");

            RadToolBarItemHtmlControl item = currentElement.As<RadToolBarItemHtmlControl>();
            // Example: an item with index 2 shows "index is '2'".
            this.itemIndex = item.Index;
            return true;
        }
    }
}
