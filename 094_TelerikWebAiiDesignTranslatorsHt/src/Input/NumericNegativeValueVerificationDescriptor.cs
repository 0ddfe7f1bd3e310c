/*
 * Defines a test step that checks whether a RadNumericTextBox holds a negative value. ExtractData
 * stores IsNegative under the key "IsNegative". Verify compares that value with true for Is and
 * false for IsNot, and ToCode emits a check on the same property.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// This custom descriptor provides numeric value negative state 
    /// verification operations for a RadNumericTextBox control.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "NumericNegativeValueVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class NumericNegativeValueVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Passes "RadNumericTextBox" to the base together with the element; isNegative true means
        /// the step expects a negative value.
        /// </summary>
        public NumericNegativeValueVerificationDescriptor(Element input, bool isNegative)
            : base("RadNumericTextBox", input)
        {
            this.IsOrIsNot = isNegative ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Only this constructor registers the RadNumericTextBox target type; the parameterless
            // one adds nothing.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadNumericTextBox));
        }

        public NumericNegativeValueVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "numeric value negative state";
                // IsNot yields numeric value is not negative.; an extraction step only names the
                // state.
                return string.Format("numeric value {0} negative.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadNumericTextBox: negative value verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = { new NumericNegativeValueQuickTask() };
            return tasks;
        }
        #region Access methods
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "IsNegative" must match the one that Verify reads back.
            dataStore.Add("IsNegative", this.ControlElement.As<RadNumericTextBox>().IsNegative);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("IsNegative");
            // The expectation is true for Is and false for IsNot; for example, IsNot with a
            // control that shows a negative number compares false against true.
            bool targetValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            // The generated code reads RadNumericTextBox.IsNegative, the same property that
            // ExtractData reads.
            this.ToCode(typeof(RadNumericTextBox), "IsNegative");
        }
        #endregion
    }
}
