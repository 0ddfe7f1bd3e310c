/*
 * Detects a RadTextBox in password mode. It derives from EnabledQuickTask, but its own Initialize
 * and GetTask replace the inherited versions, and it keeps the password flag in isPassword rather
 * than in the inherited Value. Initialize accepts only TextBox inputs and reads IsInPasswordMode
 * through the text-box wrapper.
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
    /// QuickTask for verifying the IsInPasswordMode property for a RadTextBox.
    /// </summary>
    public class PasswordQuickTask : EnabledQuickTask
    {
        #region Members

        /// <summary>
        /// Flag captured in Initialize and passed on by GetTask.
        /// </summary>
        private bool isPassword;

        #endregion
        
        #region Protected Members

        protected override string DisplayMessage
        {
            // Fixed text, because Initialize succeeds only for password-mode boxes.
            get { return "is in password mode."; }
        }

        #endregion

        #region Public Methods
        public override AutomationDescriptor GetTask()
        {
            // Builds a PasswordVerificationDescriptor rather than the state descriptor that the
            // base class would build.
            return new PasswordVerificationDescriptor(ControlElement, isPassword);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement, "RadTextBox");

            // Validate the input type.
            InputControl input = ControlElement.As<InputControl>();
            // Only TextBox inputs are read further; other types return false with isPassword left
            // false.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.TextBox)
            {
                return false;
            }

            // Get the input value.
            isPassword = ControlElement.As<Telerik.WebAii.Controls.Html.RadTextBox>().IsInPasswordMode;

            // Returns the flag itself, so only password-mode text boxes succeed.
            return isPassword;
        }

        #endregion
    }
}
