/*
 * Captures the built-in label message of a RadTextBox. Initialize accepts only TextBox inputs,
 * reads LabelMessage through the text-box wrapper and succeeds only when the message is neither
 * null nor empty. The captured label fills the display text and is passed to
 * TextBoxLabelVerificationDescriptor. It derives from RadControlQuickTask rather than the
 * Is-or-Is-Not base.
 */
using System;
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
    /// QuickTask for verifying that the built-in label message is set for a RadTextBox.
    /// </summary>
    public class TextBoxLabelQuickTask : RadControlQuickTask
    {
        #region Members

        /// <summary>
        /// Label captured in Initialize; it stays null when the type check fails.
        /// </summary>
        private string label;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            // Shows the label in quotes, for example "built-in label message is 'Name'.".
            get { return string.Format("built-in label message is '{0}'.", label); }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement, "RadTextBox");

            // Validate the input type.
            InputControl input = ControlElement.As<InputControl>();
            // The type is checked on the generic RadInput view before the RadTextBox wrapper is
            // used.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.TextBox)
            {
                return false;
            }

            // Get the current state.
            label = ControlElement.As<Telerik.WebAii.Controls.Html.RadTextBox>().LabelMessage;

            // An unset label, whether null or "", returns false.
            return !String.IsNullOrEmpty(label);
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the captured label as the expected text.
            return new TextBoxLabelVerificationDescriptor(ControlElement, label);
        }

        #endregion

    }
}
