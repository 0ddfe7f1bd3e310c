/*
 * Defines a test step that checks whether a RadTextBox is or is not in multi-line mode.
 * ExtractData stores IsMultiline under the key "IsMultiline". Verify compares that value with true
 * for Is and false for IsNot, and ToCode emits a check on the same property.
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
    /// This custom descriptor provides multiline state verification 
    /// operations for a RadTextBox control.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "MultilineVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class MultilineVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Passes "RadTextBox" to the base together with the element; a value of true means the
        /// step expects multi-line mode.
        /// </summary>
        public MultilineVerificationDescriptor(Element input, bool value)
            : base("RadTextBox", input)
        {
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Only this constructor registers the RadTextBox target type; the parameterless one
            // leaves TargetsCustomControlTypes as the base set it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBox));
        }

        public MultilineVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "multi-line mode state";
                // IsNot yields is not in multi-line mode.; an extraction step only names the
                // state.
                return string.Format("{0} in multi-line mode.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
       
        protected override string FailureMessage
        {
            get
            {
                return "RadTextBox: multi-line verification failed!";
            }
        }
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = { new MultilineQuickTask() };
            return tasks;
        }

        #region Access methods
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key must match the one that Verify reads back.
            dataStore.Add("IsMultiline", this.ControlElement.As<RadTextBox>().IsMultiline);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("IsMultiline");
            // The expectation is true for Is and false for IsNot; the actual value is the boolean
            // that ExtractData stored.
            bool targetValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            // The generated code reads RadTextBox.IsMultiline, the same property that ExtractData
            // reads.
            this.ToCode(typeof(RadTextBox), "IsMultiline");
        }
        #endregion
    }
}
