/*
 * Offers a quick verification of a combo box item's position. Initialize captures the item's Text
 * and Index together. The descriptor from GetTask therefore carries both the label and the
 * position seen at that moment.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    public class ComboItemIndexQuickTask : RadControlQuickTask
    {
        private int itemIndex;
        private string itemText;

        protected override string DisplayMessage
        {
            get
            {
                // For an item with text "Apple" at index 2 this gives "item'Apple' index is 2".
                return string.Format("item'{0}' index is {1}", itemText, itemIndex);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ComboBoxItemIndexVerificationDescriptor(ControlElement, itemText, itemIndex);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadComboBoxItem");

            RadComboBoxItemHtmlControl comboItem = currentElement.As<RadComboBoxItemHtmlControl>();

            this.itemText = comboItem.Text;
            this.itemIndex = comboItem.Index;

            return true;
        }
    }
}
