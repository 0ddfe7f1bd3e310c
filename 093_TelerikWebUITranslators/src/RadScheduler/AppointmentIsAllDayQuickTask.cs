/*
 * Offers a quick task that records an appointment's all-day state and subject and builds an
 * AppointmentIsAllDayVerificationDescriptor from them.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    public class AppointmentIsAllDayQuickTask : RadControlQuickTask
    {

        private bool state;
        private string subject;

        protected override string DisplayMessage
        {
            get { return string.Format("is '{0}'", this.state ? "all day" : "not all day"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AppointmentIsAllDayVerificationDescriptor(this.ControlElement, this.subject, this.state);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "Appointment");
                       
            var appointment = currentElement.As<RadSchedulerAppointmentHtmlControl>();
            // State and subject are read here, and GetTask later hands both to the descriptor
            // without reading the page again.
            this.state = appointment.IsAllDay;
            this.subject = appointment.Subject;
            
            // Returning IsAllDay means the task is offered only for all-day appointments, although
            // the state is captured either way.
            return appointment.IsAllDay;
        }
    }
}
