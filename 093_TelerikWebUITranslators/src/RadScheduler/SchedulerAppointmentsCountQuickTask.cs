/*
 * Quick task that counts the scheduler's appointments and turns the count into a count
 * verification; it declines while the advanced form is open.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class SchedulerAppointmentsCountQuickTask : RadControlQuickTask
    {
        int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("appointments count is '{0}'.", count);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            // Uses ControlElement as set by the base Initialize rather than the argument, so the
            // base call has to come first.
            var scheduler = ControlElement.As<RadSchedulerHtmlControl>();

            if (scheduler.AdvancedFormVisible)
            {
                return false;
            }

            // The count is taken once here; a later change on the page does not update it.
            count = scheduler.Appointments.Count;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new AppointmentsCountVerificationDescriptor(
                this.ControlElement, count);
        }
    }
}
