/*
 * Records whether a RadMenu item is focused, together with its text, and turns that into a
 * MenuItemStateVerificationDescriptor for the Focused state. Initialize binds to the enclosing
 * "RadMenuItem" and reads both values once; DisplayMessage and GetTask reuse them.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    public class ItemFocusedQuickTask : RadControlQuickTask
    {
        private string itemText;
        private Boolean isFocused;

        protected override string DisplayMessage
        {
            // An item with text "Home" that is not focused gives "item 'Home' is not focused",
            // with no trailing period.
            get { return string.Format("item '{0}' is {1}", itemText, (isFocused ? string.Empty : "not ") + "focused"); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Return a verification descriptor
            return new MenuItemStateVerificationDescriptor(
                ControlElement, MenuItemState.Focused, isFocused, itemText);            
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            // Both values are read from the element passed in, not from the ControlElement set by
            // the base call.
            RadMenuItemHtmlControl items = currentElement.As<RadMenuItemHtmlControl>();
            isFocused = items.Focused;
            itemText = items.Text;
            return true;
        }
    }
}
