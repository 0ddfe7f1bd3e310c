/*
 * Variant of InputValueQuickTask that captures EditValue and builds an
 * InputValueVerificationDescriptor marked EditValue. The inherited Initialize drives it: after the
 * non-empty check it calls ValidateInputType, and then InitializeValue fills Value.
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
    /// QuickTask for verifying the EditValue property of a RadInput.
    /// </summary>
    public class EditValueQuickTask : InputValueQuickTask
    {
        #region Protected Members

        protected override string DisplayMessage
        {
            // Uses the Value stored by InitializeValue; before that it is null.
            get { return string.Format("edit value is '{0}'.", Value); }
        }

        #endregion

        #region Public Methods
        public override AutomationDescriptor GetTask()
        {
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.EditValue);
        }

        #endregion

        #region Protected Methods

        protected override void InitializeValue(InputControl input)
        {
            // Runs only when the base checks have passed.
            Value = input.EditValue;
        }

        protected override bool ValidateInputType(InputControl input)
        {
            // Narrower than the display-value task: only DateInput controls qualify, and numeric
            // text boxes are refused.
            return (input.InputType == Telerik.WebAii.Controls.Html.RadInputControlType.DateInput);
        }

        #endregion
    }
}
