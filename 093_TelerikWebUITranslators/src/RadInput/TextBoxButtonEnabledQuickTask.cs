/*
 * Builds a quick task for RadTextBox controls that show a built-in button and turns that into a
 * button verification step. Initialize rejects inputs whose type is not Text, then succeeds only
 * when ShowButton is true. So after a successful Initialize, GetTask always sees isEnabled as
 * true.
 */
namespace Telerik.Web.UI.Translators.RadInput
{
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class TextBoxButtonEnabledQuickTask : RadControlQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get
            {
                return "built-in button is enabled.";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TextBoxButtonVerificationDescriptor(ControlElement, isEnabled);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadTextBox");
            RadInputHtmlControl control = currentElement.As<RadInputHtmlControl>();
            // Only plain text inputs reach the conversion to RadTextBoxHtmlControl below.
            if (control.InputType != InputType.Text)
            {
                return false;
            }
            isEnabled = currentElement.As<RadTextBoxHtmlControl>().ShowButton;

            return isEnabled;
        }
    }
}
