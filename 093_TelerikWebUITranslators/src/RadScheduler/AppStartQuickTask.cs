/*
 * Offers a quick task that captures an appointment's start and turns it into an
 * AppointmentStartTimeVerificationDescriptor.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using System;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    public class AppStartQuickTask : RadControlQuickTask
    {
        private DateTime start;

        protected override string DisplayMessage
        {
            get { return string.Format("start date is '{0}'", this.start.ToShortDateString()); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AppointmentStartTimeVerificationDescriptor(this.ControlElement, this.start);
        }

        public override bool Initialize(Element currentElement)
        {
            // Initialize always returns true, so the task is offered for every appointment; the
            // start is read once here and reused by DisplayMessage and GetTask.
            base.Initialize(currentElement, "Appointment");

            var appointment = currentElement.As<RadSchedulerAppointmentHtmlControl>();
            this.start = appointment.Start;
            var end = appointment.Start;

            return true;
        }
    }
}
