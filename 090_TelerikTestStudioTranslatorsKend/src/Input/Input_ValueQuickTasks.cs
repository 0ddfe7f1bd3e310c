/*
 * Provides two quick checks for a Kendo input, one for its value and one for its text. Each
 * Initialize reads the current value or text from the element into a field, and DisplayMessage
 * echoes that field. GetTask wraps the field in the matching verification descriptor as the
 * expected value, so Initialize must run first.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{
    public class KendoUIInputValueQuickTask : KendoUIQuickTask
    {
        string inputValue;

        protected override string DisplayMessage
        {
            get
            {
                // failWarningText is always empty, so the message reads, for example, "value is
                // '42'.".
                string failWarningText = string.Empty;

                return String.Format("{0}value is '{1}'.", failWarningText, Value);
            }
        }

        protected string Value
        {
            get
            {
                return this.inputValue;
            }
            set
            {
                this.inputValue = value;
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);


            KendoInput control = ControlElement.As<KendoInput>();

            // This snapshot of the live value becomes the expected value handed to
            // KendoUIInputValueVerificationDescriptor.
            this.Value = control.InputValue;

            // Always reports true, even for a null or empty value, unlike the group-name task.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return
                new KendoUIInputValueVerificationDescriptor(this.ControlElement, this.Value);
        }
    }

    public class KendoUIInputTextQuickTask : KendoUIQuickTask
    {
        string inputText;

        protected override string DisplayMessage
        {
            get
            {
                string failWarningText = string.Empty;
                return String.Format("{0}text is '{1}'.", failWarningText, Text);
            }
        }

        protected string Text
        {
            get
            {
                return this.inputText;
            }
            set
            {
                this.inputText = value;
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);


            KendoInput control = ControlElement.As<KendoInput>();

            // Reads InputText rather than InputValue; the two descriptors compare these
            // separately.
            this.Text = control.InputText;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return
                new KendoUITextValueVerificationDescriptor(this.ControlElement, this.Text);
        }
    }
}
