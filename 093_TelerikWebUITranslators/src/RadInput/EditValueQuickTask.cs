using System;
using ArtOfTest.WebAii.Design;
using Telerik.Web.UI.Translators.RadInput;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.Web.UI.Translators.RadInput
{
    /// <summary>
    /// The 'input edit value' quick task  (generated from the Automation Task wizard).
    /// </summary>
    public class EditValueQuickTask : InputValueQuickTask
    {
        #region Protected Directives

        /// <summary>
        /// Gets the description that will be used as the message in the Automation Explorer
        /// window for this Quick Task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return String.Format("edit value is '{0}'.", Value);
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Create an instance of the descriptor for this automation task.
        /// </summary>
        /// <returns>The descriptor</returns>
        public override ArtOfTest.WebAii.Design.Extensibility.Descriptors.
            AutomationDescriptor GetTask()
        {
            // Verifies the edit value captured by InitializeValue.
            return new InputValueVerificationDescriptor(ControlElement,
                Value, InputValueType.EditValue);
        }

        #endregion

        #region Helper methods
        
        protected override void InitializeValue(RadInputHtmlControl input)
        {
            // Takes EditValue, which can differ from the displayed text.
            Value = input.EditValue;
        }

        protected override bool ValidateInputType(RadInputHtmlControl input)
        {
            // Offered only for masked text boxes; other input types reject this task.
            return input.InputType == RadInputControlType.MaskedTextBox;
        }

        #endregion
    }
}
