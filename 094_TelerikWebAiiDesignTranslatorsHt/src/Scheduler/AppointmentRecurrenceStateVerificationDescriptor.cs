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
    /// Verification descriptor that encapsulates the logic of verifying a Scheduler's appointment recurrence state.  
    /// </summary>    
    [DataContract(
     Name = "AppointmentRecurrenceStateVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AppointmentRecurrenceStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected recurrence state, compared as a plain string against what the appointment
        /// reports.
        /// </summary>
        private string state;
        /// <summary>
        /// Appointment text that identifies the appointment in descriptions only.
        /// </summary>
        private string text;
        
        /// <summary>
        /// Builds the step for an appointment element. appState is the recurrence state string to
        /// expect.
        /// </summary>
        public AppointmentRecurrenceStateVerificationDescriptor(Element app,
            string text,
            string appState)
            : base("Appointment", app)
        {
            this.state = appState;
            this.text = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SchedulerAppointment));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public AppointmentRecurrenceStateVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets the appointment recurrence state
        /// </summary>
        [Category("Behavior")]
        [DataMember, Description("The appointment recurrence state to verify")]
        public string RecurrenceState
        {
            get { return state; }
            set
            {
                state = value;
                OnPropertyChanged("ExpectedRecurrenceState");
            }
        }

        /// <summary>
        /// Gets or sets the appointment text to verify
        /// </summary>
        [DataMember]
        [Description("The appointment text to verify")]
        [Category("Behavior")]
        [DataDriven]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // The extract description names the appointment by its text, because the state
                    // alone would not show which appointment was read.
                    return string.Format("recurrence state of '{0}'", text);
                }

                return string.Format("with subject '{0}' {1} '{2}'",
                this.Text, this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.state);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Appointment recurrence state verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppointmentRecurrenceStateQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler appointment state.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "RecurrenceState" must match the one read in Verify.
            dataStore.Add("RecurrenceState", ControlElement.As<SchedulerAppointment>().RecurrenceState);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is resolved through BindData, so a data-driven run can replace
            // RecurrenceState. GenerateVerificationResult applies IsOrIsNot.
            string expected = this.BindData<string>("RecurrenceState");
            string actual = dataStore.GetValue<string>("RecurrenceState");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // BindDataCode lets generated code use the bound data value instead of a fixed
            // literal.
            ToCode(typeof(SchedulerAppointment), "RecurrenceState", this.BindDataCode("RecurrenceState"));
        }
    }
}
