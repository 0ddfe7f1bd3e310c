/*
 * Quick task that captures a RadInput text box value and offers it as an
 * InputValueVerificationDescriptor of kind TextBoxValue. InitializeValue stores the control's
 * TextBoxValue into Value, which both DisplayMessage and GetTask read.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class TextBoxValueQuickTask : InputValueQuickTask
    {
        protected override string DisplayMessage
        {
            get { return string.Format("text box value is '{0}'.", Value); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Return a verification descriptor
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.TextBoxValue);
        }

        protected override void InitializeValue(RadInputHtmlControl input)
        {
            Value = input.TextBoxValue;
        }

        protected override bool ValidateInputType(RadInputHtmlControl input)
        {
            // The task applies only when the input is a NumericTextBox; every other RadInput type
            // returns false.
            return input.InputType == RadInputControlType.NumericTextBox;
        }
    }
}
