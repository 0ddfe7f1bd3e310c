using System;
using System.Runtime.Serialization;
using ComponentModel = System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// The scheduler appointment start day verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AppointmentStartTimeVerificationDescriptor")]
    public class AppointmentStartTimeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Holds the start day to verify.
        /// </summary>
        DateTime start;

        /// <summary>
        /// Prepares a new object for verifying the scheduler appointment start day.
        /// </summary>
        /// <param name="app">The appointment element.</param>
        /// <param name="text">The expected start day.</param>
        public AppointmentStartTimeVerificationDescriptor(Element app, DateTime text)
            :base("Appointment", app)
        {
            // The full DateTime is stored, including any time of day, even though the description
            // shows only the date.
            this.start = text;
            // Without this mapping the "Appointment" control name would not resolve to the
            // appointment control type in Verify and in the generated code.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerAppointmentHtmlControl));
        }

        /// <summary>
        /// Constructs a new instance of AppointmentStartTimeVerificationDescriptor class.
        /// DO NOT invoke this constructor. It is ONLY used for serialization purposes.
        /// </summary>
        public AppointmentStartTimeVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the start day to verify.
        /// </summary>
        [DataDriven]
        [DataMember]
        [ComponentModel.Description("The appointment start date to verify")]
        [ComponentModel.Category("Behavior")]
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

        /// <summary>
        /// Gets this verification description.
        /// </summary>
        protected override string Description
        {
            get {
                // Only the date is shown here, so two expected values that differ only in time
                // read the same in the step list.
                return string.Format("start date {0} '{1}'", 
                    (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                    this.start.ToShortDateString());
            }
        }

        /// <summary>
        /// Gets an array of Types that represent the target controls saved quick tasks.
        /// </summary>
        /// <returns>An array of Quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Lets a saved verification of this type be offered again as the appointment start
            // quick task.
            return new IQuickTask[] { new AppStartQuickTask() };
        }

        /// <summary>
        /// Verifies the scheduler appointment start day against the expected value.
        /// </summary>
        /// <param name="targetBrowser">The target browser to verify against.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerAppointmentHtmlControl app = ControlElement.As<RadSchedulerAppointmentHtmlControl>();

            DateTime actual = app.Start;
            // DateTime equality compares ticks, so an appointment starting at 09:00 fails an
            // expected value of midnight on the same day, even though the description shows only
            // that day.
            if (this.IsOrIsNot == SimpleBooleanLogic.Is ? actual != this.ExpectedStart : actual == this.ExpectedStart)
            {
                // The expected value in the report includes the time of day, while the actual
                // value is trimmed to the date, so a failure caused only by the time shows the
                // same date on both sides.
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ?
                    this.ExpectedStart.ToString() : "not " + this.ExpectedStart;
                throw new VerificationException(targetBrowser, this, string.Format("Appointment start day verification failed"), expected, actual.ToShortDateString());
            }
        }

        /// <summary>
        /// Adds code representing this verification to the current Unit Test Method in the Unit Test Editor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string failureMessage = "Appointment start day verification failed";

            // The generated test compares the whole Start value, time included, just as Verify
            // does.
            ToCode(failureMessage, typeof(RadSchedulerAppointmentHtmlControl), "Start", this.ExpectedStart, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
