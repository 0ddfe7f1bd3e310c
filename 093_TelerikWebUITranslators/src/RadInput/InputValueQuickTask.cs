/*
 * Offers a quick check of a RadInput's value. Initialize skips empty inputs and types rejected by
 * ValidateInputType, then InitializeValue stores the value that DisplayMessage shows and GetTask
 * puts in a value verification. Subclasses override the two hooks to read a different value or
 * limit input types.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class InputValueQuickTask : Common.RadControlQuickTask
    {
        private string inputValue;

        protected override string DisplayMessage
        {
            get { return string.Format("value is '{0}'.", Value); }
        }

        protected string Value
        {
            get { return inputValue; }
            set { inputValue = value; }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadInputHtmlControl input = currentElement.As<RadInputHtmlControl>();
            // IsEmpty is tested before the type hook, so an empty input is never offered whatever
            // the subclass accepts.
            if (!input.IsEmpty && ValidateInputType(input))
            {
                InitializeValue(input);
                return true;
            }
            return false;
        }

        public override AutomationDescriptor GetTask()
        {
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.Value);
        }

        protected virtual void InitializeValue(RadInputHtmlControl input)
        {
            Value = input.InputValue;
        }

        protected virtual bool ValidateInputType(RadInputHtmlControl input)
        {
            return true;
        }
    }
}
