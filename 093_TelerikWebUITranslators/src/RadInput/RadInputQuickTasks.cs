/*
 * Offers quick verifications for Telerik input boxes. Each Initialize reads one value from the
 * live element into a field and returns whether the task applies. DisplayMessage and GetTask then
 * read that field, so Initialize has to run first. The numeric and label tasks first check the
 * control's input type and decline any other kind of input.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class NumericNegativeValueQuickTask : RadControlQuickTask
    {
        private bool isNegative;

        protected override string DisplayMessage
        {
            get { return "value is negative."; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NumericNegativeValueVerificationDescriptor(this.ControlElement, isNegative);
        }

        public override bool Initialize(Element currentElement)
        {
            // Base initialization runs before the type check, so it still happens when the task is
            // declined for a non-numeric box.
            base.Initialize(currentElement, "RadNumericTextBox");
            RadInputHtmlControl control = currentElement.As<RadInputHtmlControl>();

            if (control.InputType != RadInputControlType.NumericTextBox)
            {
                return false;
            }

            // The task is offered only when the number is negative, so when it is offered the
            // descriptor is always built with true.
            this.isNegative = currentElement.As<RadNumericTextBoxHtmlControl>().IsNegative;

            return this.isNegative;
        }
    }

    public class TextBoxLabelQuickTask : RadControlQuickTask
    {
        private string label;

        protected override string DisplayMessage
        {
            get { return string.Format("built-in label message is '{0}'.", label); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadTextBox");
            RadInputHtmlControl control = currentElement.As<RadInputHtmlControl>();

            if (control.InputType != RadInputControlType.TextBox)
            {
                return false;
            }

            // A null or empty label message declines the task, so it is offered only for boxes
            // that show a label.
            this.label = currentElement.As<RadTextBoxHtmlControl>().LabelMessage;

            return !string.IsNullOrEmpty(this.label);
        }

        public override AutomationDescriptor GetTask()
        {
            return new TextBoxLabelVerificationDescriptor(this.ControlElement, this.label);
        }
    }

    public class AutoPostBackQuickTask : RadControlQuickTask
    {
        private bool value;

        protected override string DisplayMessage
        {
            get { return string.Format("auto postback is {0}.", value ? "enabled" : "not enabled"); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadInputHtmlControl control = currentElement.As<RadInputHtmlControl>();

            // The flag itself is returned, so the task is offered only when auto postback is
            // enabled on the control.
            this.value = control.AutoPostBack;

            return this.value;
        }

        public override AutomationDescriptor GetTask()
        {
            return new AutoPostBackVerificationDescriptor(ControlElement, value);
        }
    }

    public class CaretPositionQuickTask : RadControlQuickTask
    {
        private int position;

        protected override string DisplayMessage
        {
            get { return string.Format("caret position is '{0}'.", position); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadInputHtmlControl control = currentElement.As<RadInputHtmlControl>();

            // The caret position is read once here, and later page changes do not alter it.
            this.position = control.CaretPosition;

            // Position 0, the start of the text, declines the task. A caret at 4 is offered and
            // later verified against 4.
            return this.position > 0;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CaretPositionVerificationDescriptor(ControlElement, this.position);
        }
    }
}
