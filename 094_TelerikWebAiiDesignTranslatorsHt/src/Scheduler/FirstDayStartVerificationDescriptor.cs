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
    /// Verification descriptor that encapsulates the logic of verifying a Scheduler's first day start.  
    /// </summary>    
    [DataContract(
     Name = "FirstDayStartVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class FirstDayStartVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected first day start. Only its date part is compared.
        /// </summary>
        private DateTime day;
        
        /// <summary>
        /// Builds the step for a scheduler element. Despite its name, the dayOfWeek parameter is a
        /// full DateTime, stored as-is.
        /// </summary>
        public FirstDayStartVerificationDescriptor(Element scheduler, DateTime dayOfWeek)
            : base(scheduler)
        {
            this.day = dayOfWeek;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public FirstDayStartVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets the FirstDayStart to verify
        /// </summary>
        [Description("Gets or sets the FirstDayStart to verify")]
        [DataMember]
        [SentenceParam("start", IsExtractedValue = true)]
        [Category("Behavior")]
        public DateTime FirstDayStart
        {
            get
            {
                return this.day;
            }
            set
            {
                this.day = value;
                OnPropertyChanged("FirstDayStart");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "first day start";
                }

                // The description prints the full DateTime including time, although Verify
                // compares only the date.
                return string.Format("first day start {0} '{1}'",
                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.day);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler first day start verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FirstDayStartQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler first day start.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("FirstDayStart", ControlElement.As<RadScheduler>().FirstDayStart);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Both sides become short date strings, so a difference in time of day never fails the
            // check. GenerateVerificationResult applies IsOrIsNot.
            string expected = GetDateString(this.BindData<DateTime>("FirstDayStart"));
            string actual = GetDateString(dataStore.GetValue<DateTime>("FirstDayStart"));
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // The DateTime type is passed so generated code can handle the bound value as a date.
            ToCode(typeof(RadScheduler), "FirstDayStart", typeof(DateTime), this.BindDataCode("FirstDayStart"));
        }

        /// <summary>
        /// Single point of date formatting, so expected and actual use the same culture pattern.
        /// </summary>
        private static string GetDateString(DateTime dateToConvert)
        {
            return dateToConvert.ToShortDateString();
        }
    }
}
