/*
 * Offers a one-click verification that a text box is in password mode, and only for text-box
 * inputs that actually are in that mode.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;


namespace Telerik.Web.UI.Translators.RadInput
{
    public class PasswordQuickTask : EnabledQuickTask
    {

        bool isPassword;

        protected override string DisplayMessage
        {
            get
            {
                return "is in password mode.";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new PasswordVerificationDescriptor(ControlElement, isPassword);
        }

        public override bool Initialize(Element currentElement)
        {
            // The base is set up for the text box control before the checks below.
            base.Initialize(currentElement, "RadTextBox");

            var typeCtrl = currentElement.As<RadInputHtmlControl>();
            
            // Non-text-box inputs are rejected before the element is cast to the text box control.
            if (typeCtrl.InputType != InputType.TextBox)
                return false;

            isPassword = (currentElement.As<RadTextBoxHtmlControl>()).IsInPasswordMode;
            // Returning the flag itself means the task is offered only when password mode is on.
            return isPassword;
        }
    }
}
