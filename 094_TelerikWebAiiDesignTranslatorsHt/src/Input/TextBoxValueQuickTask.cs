/*
 * Variant of InputValueQuickTask for the TextBoxValue of numeric text boxes. The inherited
 * Initialize rejects empty inputs, then this class admits only NumericTextBox types and copies
 * TextBoxValue into Value. GetTask passes Value on, tagged InputValueType.TextBoxValue.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInput;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying the TextBoxValue property of a RadInput.
    /// </summary>
    public class TextBoxValueQuickTask : InputValueQuickTask
    {
        #region Protected Members

        protected override string DisplayMessage
        {
            // Uses the Value captured by InitializeValue.
            get { return string.Format("text box value is '{0}'.", Value); }
        }

        #endregion

        #region Public Methods
        public override AutomationDescriptor GetTask()
        {
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.TextBoxValue);
        }

        #endregion

        #region Protected Methods

        protected override void InitializeValue(InputControl input)
        {
            // Called by the base Initialize only after the emptiness and type checks pass.
            Value = input.TextBoxValue;
        }

        protected override bool ValidateInputType(InputControl input)
        {
            // Date inputs and plain text boxes return false, which leaves Value unset.
            return (input.InputType == Telerik.WebAii.Controls.Html.RadInputControlType.NumericTextBox);
        }

        #endregion
    }
}
