/*
 * Specializes InputValueQuickTask for the DisplayValue of numeric and date inputs. The inherited
 * Initialize rejects empty controls, calls the ValidateInputType override here, and then calls
 * InitializeValue, which stores DisplayValue in the shared Value property. GetTask tags the
 * resulting descriptor with InputValueType.DisplayValue.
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
    /// QuickTask for verifying the DisplayValue property of a RadInput.
    /// </summary>
    public class DisplayValueQuickTask : InputValueQuickTask
    {
        #region Protected Members

        protected override string DisplayMessage
        {
            // Value was filled by InitializeValue, so this text is only meaningful after a
            // successful Initialize.
            get { return string.Format("display value is '{0}'.", Value); }
        }

        #endregion

        #region Public Methods
        public override AutomationDescriptor GetTask()
        {
            // The shared descriptor type is reused; only the InputValueType argument marks it as a
            // display-value check.
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.DisplayValue);
        }

        #endregion

        #region Protected Methods

        protected override void InitializeValue(InputControl input)
        {
            // Called by the base Initialize only after the emptiness and type checks pass.
            Value = input.DisplayValue;
        }

        protected override bool ValidateInputType(InputControl input)
        {
            // Only NumericTextBox and DateInput pass. A plain TextBox returns false, and the base
            // Initialize stops before reading a value.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.NumericTextBox &&
                input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.DateInput)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
