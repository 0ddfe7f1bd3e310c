/*
 * Offers a quick check of an input's enabled state. Initialize takes the task only when
 * ValidateInputType and ValidateValue both pass, then stores the value from GetInputValue; GetTask
 * pairs that value with State in a state verification. The virtual members let subclasses reuse
 * this flow for another state.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class EnabledQuickTask : Common.RadControlQuickTask
    {
        private bool inputValue;

        protected override string DisplayMessage
        {
            get { return string.Format("input is {0}.", ValueKeyword); }
        }

        protected virtual string ValueKeyword
        {
            get { return inputValue ? "enabled" : "disabled"; }
        }

        protected virtual InputState State
        {
            get { return InputState.Enabled; }
        }

        protected bool Value
        {
            get { return inputValue; }
            set { inputValue = value; }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadInputHtmlControl input = ControlElement.As<RadInputHtmlControl>();
            // With the base hooks, ValidateValue passes only for a disabled input, so Value
            // becomes false and the message reads "input is disabled."
            if (ValidateInputType(input)
                && ValidateValue(input))
            {
                InitializeValue(input);
                return true;
            }
            return false;
        }

        public override AutomationDescriptor GetTask()
        {
            return new InputStateVerificationDescriptor(ControlElement, State, Value);
        }

        protected void InitializeValue(RadInputHtmlControl input)
        {
            Value = GetInputValue(input);
        }

        protected virtual bool GetInputValue(RadInputHtmlControl input)
        {
            return input.Enabled;
        }

        protected virtual bool ValidateValue(RadInputHtmlControl input)
        {
            return !input.Enabled;
        }

        protected virtual bool ValidateInputType(RadInputHtmlControl input)
        {
            return true;
        }
    }
}
