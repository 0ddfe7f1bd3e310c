using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Drawing.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    /// <summary>
    /// Verification descriptor that encapsulates the logic of verifying a Scheduler's appointment start date.  
    /// </summary>    
    [DataContract(
     Name = "AppointmentStartTimeVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AppointmentStartTimeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected start. Only its date part matters, because Verify compares short date strings.
        /// </summary>
        private DateTime start;
        
        /// <summary>
        /// Builds the step for an appointment element with the expected start, passed in as a
        /// DateTime.
        /// </summary>
        public AppointmentStartTimeVerificationDescriptor(Element app,
            DateTime text)
            : base("Appointment", app)
        {
            this.start = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SchedulerAppointment));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public AppointmentStartTimeVerificationDescriptor() : base()
        {
        }

        /// <summary>
        /// The appointment start date that is being verified.
        /// </summary>
        [Description("The appointment start date to verify")]
        [DataMember]
        [Category("Behavior")]
        [SentenceParam("start", IsExtractedValue = true)]
        public DateTime ExpectedStart
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
                OnPropertyChanged("ExpectedStart");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "start date";
                }

                // The description shows only the short date, matching what Verify compares.
                return string.Format("start date {0} '{1}'",
                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.start.ToShortDateString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Appointment start day verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppStartQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler appointment start date.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The extracted start is stored under the same key as the expected property,
            // "ExpectedStart". Verify reads it back from the data store, not from the property.
            dataStore.Add("ExpectedStart", ControlElement.As<SchedulerAppointment>().Start);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Both sides become short date strings, so the time of day is ignored. For example,
            // 10:30 and 18:00 on the same day match. GenerateVerificationResult applies IsOrIsNot.
            string expected = GetDateString(this.BindData<DateTime>("ExpectedStart"));
            // Formatting uses the current culture's short date pattern. Expected and actual are
            // formatted by the same call, so they stay consistent within one run.
            string actual = GetDateString(dataStore.GetValue<DateTime>("ExpectedStart"));
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Single point of date formatting, so expected and actual are always rendered the same
        /// way.
        /// </summary>
        private static string GetDateString(DateTime dateToConvert)
        {
            return dateToConvert.ToShortDateString();
        }


        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // BindDataCode lets generated code take a data-driven start value.
            ToCode(typeof(SchedulerAppointment), "Start", this.BindDataCode("ExpectedStart"));
        }
    }
}
