/*
 * Detects a negative value in a RadNumericTextBox. Initialize names the control
 * "RadNumericTextBox", drops anything that is not a NumericTextBox, reads IsNegative through the
 * numeric wrapper and succeeds only when it is true. GetTask hands that flag to
 * NumericNegativeValueVerificationDescriptor.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInput;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying the NumericNegativeValue property for a RadNumericTextBox.
    /// </summary>
    public class NumericNegativeValueQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Flag captured in Initialize; it stays false when the type check fails.
        /// </summary>
        private bool isNegative;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            // Fixed text, since Initialize succeeds only for negative values.
            get { return "value is negative."; }
        }

        #endregion

        #region Public Methods

        public override AutomationDescriptor GetTask()
        {
            // Relies on isNegative from Initialize; called before it, it passes false.
            return new NumericNegativeValueVerificationDescriptor(ControlElement, isNegative);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement, "RadNumericTextBox");

            // Validate the input type.
            InputControl input = ControlElement.As<InputControl>();
            // The type is checked on the generic RadInput view before the numeric wrapper is used.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.NumericTextBox)
            {
                return false;
            }

            // Get the input value.
            isNegative = ControlElement.As<Telerik.WebAii.Controls.Html.RadNumericTextBox>().IsNegative;

            // Zero and positive values return false.
            return isNegative;
        }

        #endregion
    }
}
