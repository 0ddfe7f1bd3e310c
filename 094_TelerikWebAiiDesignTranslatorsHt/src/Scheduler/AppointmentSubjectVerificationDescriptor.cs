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
    /// Verification descriptor that encapsulates the logic of verifying a Scheduler's appointment subject.  
    /// </summary>    
    [DataContract(
     Name = "AppointmentSubjectVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AppointmentSubjectVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected appointment subject, compared as an exact string.
        /// </summary>
        private string subject;
        
        /// <summary>
        /// Builds the step for an appointment element with the subject to expect.
        /// </summary>
        public AppointmentSubjectVerificationDescriptor(Element app,
            string text)
            : base("Appointment", app)
        {
            this.subject = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SchedulerAppointment));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public AppointmentSubjectVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// The appointment subject that is being verified.
        /// </summary>
        [DataMember]
        [DataDriven, Description("The appointment subject to verify")]
        [Category("Behavior")]
        [SentenceParam("subject", IsExtractedValue = true)]
        public string ExpectedSubject
        {
            get
            {
                return this.subject;
            }
            set
            {
                this.subject = value;
                OnPropertyChanged("ExpectedSubject");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "appointment subject";
                }

                return string.Format("appointment subject {0} '{1}'",
                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.subject.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Appointment subject verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppSubjectQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler appointment subject.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The actual subject is stored under "ExpectedSubject", the same key Verify reads, not
            // a separate "actual" key.
            dataStore.Add("ExpectedSubject", ControlElement.As<SchedulerAppointment>().Subject);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData resolves a data-driven subject when one is bound. The expected value is the
            // subject itself for both Is and IsNot.
            string expected = this.BindData<string>("ExpectedSubject");
            string actual = dataStore.GetValue<string>("ExpectedSubject");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // BindDataCode lets generated code take a data-driven subject.
            ToCode(typeof(SchedulerAppointment), "Subject", this.BindDataCode("ExpectedSubject"));
        }
    }
}
