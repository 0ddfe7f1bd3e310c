/*
 * Checks that a scheduler appointment's recurrence state does or does not equal an expected
 * string. The constructor stores the appointment element, the subject text and the state, and
 * registers the appointment wrapper type; ExpectedState and Text expose those two fields as
 * data-driven, serializable properties. Verify reads RecurrenceState from the live appointment and
 * compares it under the IsOrIsNot polarity. ToCode emits the equivalent check, and GetQuickTasks
 * offers the matching quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System.Security.Permissions;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [Serializable]
    [DataContract(Name = "AppointmentRecurrenceStateVerificationDescriptor")]
	public class AppointmentRecurrenceStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected recurrence state, compared by ordinal string equality in Verify.
        /// </summary>
        private string state;
        /// <summary>
        /// Appointment subject; it appears only in Description, and Verify does not compare it.
        /// </summary>
        private string text;
        public AppointmentRecurrenceStateVerificationDescriptor(Element app, string text, string appState)
            : base("Appointment", app)
        {
            this.state = appState;
            this.text = text;
            // Registers the appointment wrapper type under ControlName, the same type Verify
            // converts the element to.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerAppointmentHtmlControl));
        }

        /// <summary>
        /// The parameterless constructor leaves state and text null until the properties are set.
        /// </summary>
        public AppointmentRecurrenceStateVerificationDescriptor( ) {}

        [Category("Behavior")]
		[Description("The appointment recurrence state to verify")]
		[DataMember]
		[DataDriven]
        public string ExpectedState 
		{
			get { return state;}
			set 
			{ 
			    state = value;
				OnPropertyChanged("ExpectedState");
			}
        }

		[DataDriven]
		[Category("Behavior")]
		[Description("The appointment text to verify")]
		[DataMember]
		public string Text
		{
			get { return text;}
			set 
			{ 
			    text = value;
				OnPropertyChanged("Text");
			}
		}

        #region AutomationDescriptor members

        /// <summary>
        /// Returns the editable descriptor description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // For example, text "Meeting", IsNot and state "X" give "with subject 'Meeting' is
                // not 'X'".
                return string.Format("with subject '{0}' {1} '{2}'", text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", state);
            }
        }

        #endregion

        #region IQuickTaskProvider members

        /// <summary>
        /// Gets the IQuickTasks defined for the element.
        /// </summary>
        /// <returns>An array of the IQuickTasks defined for the element.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppointmentRecurrenceStateQuickTask() };
        }

        #endregion

        #region IVerifiation members

        /// <summary>
        /// Execute verification extension logic.
        /// <remarks>
        /// A filure to verify should throw a VerificationException.
        /// </remarks>
        /// </summary>
        /// <param name="targetBrowser">The target browser on which the verification is executed.</param>
        /// <exception cref="VerificationException">The exception that is thrown when a value could not be verified.</exception>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerAppointmentHtmlControl appt = ControlElement.As<RadSchedulerAppointmentHtmlControl>();

            string actual = appt.RecurrenceState;
            // Is fails when the states differ and IsNot fails when they match; the comparison is
            // case-sensitive.
            if (IsOrIsNot == SimpleBooleanLogic.Is ? actual != ExpectedState : actual == ExpectedState)
            {
                // For IsNot the reported expectation is prefixed, e.g. "not X", so the exception
                // shows the excluded value.
                string expect = IsOrIsNot == SimpleBooleanLogic.Is ? ExpectedState.ToString() : "not " + ExpectedState; 
                string message = string.Format("Appointment recurrence state verification failed");

                throw new VerificationException(targetBrowser, this, message, expect, actual.ToString());
            }
        }

        #endregion
        #region IDataDriven

        public override void ToCode()
        {
            base.ToCode();

            string message = "Appointment recurrence state verification failed";
            // Passes the property name, the expected state and the polarity as a bool (true for
            // Is), mirroring the comparison Verify makes.
            this.ToCode(message, typeof(RadSchedulerAppointmentHtmlControl), "RecurrenceState", ExpectedState, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
