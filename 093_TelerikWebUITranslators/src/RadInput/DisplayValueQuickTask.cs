/*
 * Variant of the value quick task that verifies what a numeric or masked text box displays rather
 * than its raw value: it reads DisplayValue and builds a descriptor of type DisplayValue.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class DisplayValueQuickTask : InputValueQuickTask
    {
        protected override string DisplayMessage
        {
            get { return string.Format("display value is '{0}'.", Value); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.DisplayValue);
        }

        protected override void InitializeValue(RadInputHtmlControl input)
        {
            Value = input.DisplayValue;
        }

        protected override bool ValidateInputType(RadInputHtmlControl input)
        {
            // Every other input type makes Initialize return false, so no task is offered.
            if (input.InputType != RadInputControlType.NumericTextBox
                && input.InputType != RadInputControlType.MaskedTextBox)
                return false;
            return true;
        }
    }
}
