/*
 * Reads whether a RadTextBox shows its built-in button. Initialize is restricted to TextBox
 * inputs, reads ShowButton through the text-box wrapper and succeeds only when it is set. GetTask
 * turns the flag into a TextBoxButtonVerificationDescriptor, which encodes it as Is or Is Not.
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
    /// QuickTask for verifying the built-in button state of a RadTextBox.
    /// </summary>
    public class TextBoxButtonEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Mirrors ShowButton as read in Initialize.
        /// </summary>
        private bool isEnabled;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            // Fixed text, since only boxes that show the button succeed.
            get { return "built-in button is enabled."; }
        }

        #endregion

        #region Public Methods

        public override AutomationDescriptor GetTask()
        {
            // The descriptor turns true into Is and false into IsNot.
            return new TextBoxButtonVerificationDescriptor(ControlElement, isEnabled);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement, "RadTextBox");

            // Validate the input type.
            InputControl input = ControlElement.As<InputControl>();
            // Checked on the generic RadInput view; non-text-box inputs return false with
            // isEnabled left false.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.TextBox)
            {
                return false;
            }

            // Get the current state.
            isEnabled = ControlElement.As<Telerik.WebAii.Controls.Html.RadTextBox>().ShowButton;
            
            // A text box without the button returns false here.
            return isEnabled;
        }

        #endregion

    }
}
