/*
 * Quick task that records whether a RadToolBar item is focused, along with its index. It then
 * proposes a toolbar item-state verification for the Focused state that expects the focus captured
 * now.
 */
using System;

using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    public class ItemFocusedQuickTask : RadControlQuickTask
    {
        #region Protected Methods

        protected override string DisplayMessage
        {
            // Example: index 2 without focus gives: item '2' is not focused.
            get { return string.Format("item '{0}' is {1}", itemIndex, isFocused ? "focused" : "not focused"); }
        }
        #endregion

        #region IQuickTask Members

        public override bool Initialize(Element currentElement)
        {
            this.Initialize(currentElement, "RadToolBarItem");

            RadToolBarItemHtmlControl item = currentElement.As<RadToolBarItemHtmlControl>();
            this.isFocused = item.Focused;
            this.itemIndex = item.Index;
            // Offered for every toolbar item, focused or not.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarItemStateVerificationDescriptor(ControlElement, ToolBarItemState.Focused , itemIndex,  isFocused);
        }

        #endregion

        #region Private Members and Properties

        private int itemIndex;
        private bool isFocused;

        #endregion Private Members and Properties
    }    
}
