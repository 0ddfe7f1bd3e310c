/*
 * Offers a quick verification of a color picker's column count. Initialize reads Columns from the
 * element once, and DisplayMessage shows that number in quotes; for 8 columns it reads "columns
 * are '8'". GetTask hands the same number to a columns verification descriptor.
 */
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    public class ColorPickerColumnsQuickTask : RadControlQuickTask
    {
        private int columns;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("columns are '{0}'", columns);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadColorPickerHtmlControl picker = currentElement.As<RadColorPickerHtmlControl>();
            
            columns = picker.Columns;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerColumnsVerificationDescriptor(ControlElement, columns);
        }
    }
}
