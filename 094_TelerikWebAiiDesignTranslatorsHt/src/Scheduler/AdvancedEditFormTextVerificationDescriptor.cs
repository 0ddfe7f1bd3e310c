using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Drawing.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    /// <summary>
    /// Verification descriptor that encapsulates the logic of verifying a Scheduler's advanced edit form text.  
    /// </summary>    
    [DataContract(
     Name = "AdvancedEditFormTextVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AdvancedEditFormTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected text for the form. It is set by the designer or by deserialization and is
        /// compared as a whole string.
        /// </summary>
        private string advancedFormText;

        /// <summary>
        /// Builds the step for a scheduler element with the text to expect. It registers
        /// RadScheduler under the control name so the step resolves its target as that control
        /// type.
        /// </summary>
        public AdvancedEditFormTextVerificationDescriptor(
            Element scheduler,
            string text)
            : base("AdvancedForm", scheduler)
        {
            this.advancedFormText = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public AdvancedEditFormTextVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// The text that will be compared with the advanced form text.
        /// </summary>
        [Category("Behavior")]
        [DataMember, DataDriven]
        [SentenceParam("text", IsExtractedValue = true), Description("Advanced form text")]
        public string Text
        {
            get
            {
                return this.advancedFormText;
            }
            set
            {
                this.advancedFormText = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                // Extract-data steps describe only what is read, so no expected value or is/is-not
                // wording appears.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }

                return string.Format("verify text {0} '{1}'",
                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                this.advancedFormText);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler advanced form text verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AdvancedFormTextQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler advanced form text.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Text" must match the one read in Verify, or the stored value will not be
            // found.
            dataStore.Add("Text", ControlElement.As<RadScheduler>().AdvancedFormText);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is the text itself for both Is and IsNot;
            // GenerateVerificationResult applies IsOrIsNot.
            string expected = this.Text.ToString();
            string actual = dataStore.GetValue<string>("Text");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // The expected value goes through BindDataCode, so generated code can use a
            // data-driven value in place of the literal.
            ToCode(typeof(RadScheduler), "AdvancedFormText", this.BindDataCode("Text"));
        }
    }
}
