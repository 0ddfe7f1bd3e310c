/*
 * Offers a quick verification that a RadTextBox is in multi-line mode. Initialize returns false
 * for any other input type and otherwise returns the multi-line flag itself. As a result the task
 * is offered only for multi-line text boxes. GetTask then builds a descriptor carrying that flag.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class MultilineQuickTask : RadControlQuickTask
    {
        private bool isMultiline;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("is {0}in multi-line mode", isMultiline ? string.Empty : "not ");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadTextBox");
            var input = currentElement.As<RadInputHtmlControl>();
            if (input.InputType != RadInputType.TextBox)
            {
                return false;
            }

            this.isMultiline = currentElement.As<RadTextBoxHtmlControl>().IsMultiline;

            return isMultiline;
        }

        public override AutomationDescriptor GetTask()
        {
           
            return new MultilineVerificationDescriptor(ControlElement, isMultiline);
        }
    }
}
