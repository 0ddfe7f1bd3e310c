/*
 * Verification descriptor that compares a RadInput control's current input value with an expected
 * string, using the chosen comparison type. Value is serialized under the name "Value" and is
 * data-driven. Verify reads InputValue from the live control, compares it and throws
 * VerificationException on a mismatch, while ToCode emits equivalent code against the same
 * InputValue property.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    [Serializable]
    [RuleEditor("Input Text Comparison", typeof(InputTextVerificationRuleEditor))]
    [DataContract(Name = "InputTextVerificationDescriptor")]
    public class InputTextVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        // Hold value to text-box value
        private string inputValue;

        public InputTextVerificationDescriptor(Element input, string value)
            : base(input)
        {
            inputValue = value;
            // Registers RadInputHtmlControl as the custom control type for this descriptor's
            // control name; both constructors do this.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
        }

        /// <summary>
        /// Leaves Value null until it is assigned through the property.
        /// </summary>
        public InputTextVerificationDescriptor()
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
        }

        [DataMember(Name = "Value")]
        [Category("Behavior"), DataDrivenAttribute, Description("The RadInput control value.")]
        public string Value
        {
            get
            {
                return inputValue;
            }
            set
            {
                inputValue = value;
                // Notifies listeners using the property's own name, "Value".
                OnPropertyChanged("Value");
            }
        }

        protected override string Description
        {
            get
            {
                // The compare type name and the value are each wrapped in single quotes, e.g. text
                // 'X' 'abc' for compare type X and value abc.
                return string.Format("text {0} '{1}'", '\'' + CompareType.ToString() + '\'', Value);
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadInputHtmlControl input = ControlElement.As<RadInputHtmlControl>();
            string currentValue = input.InputValue;

            if (!BaseControlAssert<RadInputHtmlControl>.StringCompare(currentValue, Value, CompareType))
            {
                // Create a message for the exception
                string errMsg = string.Format("RadInput: input value by operator '{0}' verification failed!", CompareType.ToString());
                // The expected text is the compare type name, a space and the expected value; the
                // actual text is the control's current input value.
                throw new VerificationException(targetBrowser, this, errMsg, CompareType.ToString() + " " + Value, currentValue);
            }
        }

        public override void ToCode()
        {
            // Generated code checks RadInputHtmlControl.InputValue against this descriptor's Value
            // property.
            ToCode(typeof(RadInputHtmlControl), "Value", typeof(RadInputHtmlControl).GetProperty("InputValue"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // No follow-up quick tasks are offered for this verification.
            return new IQuickTask[] {};
        }
    }
}
