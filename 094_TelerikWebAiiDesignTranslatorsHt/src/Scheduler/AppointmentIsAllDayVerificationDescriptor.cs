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
    /// Verification descriptor that encapsulates the logic of verifying whether a Scheduler's appointment is all day.  
    /// </summary>    
    [DataContract(
     Name = "AppointmentIsAllDayVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AppointmentIsAllDayVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Appointment text used only to name the appointment in the step description. The all-day
        /// check does not compare it.
        /// </summary>
        private string text;
       
        /// <summary>
        /// Builds the step for an appointment element. appState sets whether the appointment is
        /// expected to be all day.
        /// </summary>
        public AppointmentIsAllDayVerificationDescriptor(Element app,
            string text,
            bool appState)
            : base("Appointment", app)
        {
            // The expected all-day state lives only in IsOrIsNot, so no separate field holds it.
            this.IsOrIsNot = appState ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SchedulerAppointment));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public AppointmentIsAllDayVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Text to verify if the appointment state is all day
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [DataDriven, Description("The appointment text to verify")]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // Even the extract description names the appointment by its text, because a
                    // scheduler can hold many appointments.
                    return string.Format("with text '{0}', all day state", this.text);
                }

                return string.Format("with text '{0}' {1} all day ",
                this.Text, this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Appointment state verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppointmentIsAllDayQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler appointment state.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Only IsAllDay is stored. The appointment text takes no part in verification.
            dataStore.Add("IsAllDay", ControlElement.As<SchedulerAppointment>().IsAllDay);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // With IsNot this expects false, which means "not all day".
            bool expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;
            bool actual = dataStore.GetValue<bool>("IsAllDay");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // No value argument is passed, because the expected bool is implied by the is/is-not
            // setting.
            ToCode(typeof(SchedulerAppointment), "IsAllDay");
        }
    }
}
