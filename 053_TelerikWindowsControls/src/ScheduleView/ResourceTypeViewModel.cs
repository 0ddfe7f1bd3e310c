namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// A resource type as the appointment dialog offers it for one appointment.
    /// </summary>
    public class ResourceTypeViewModel
    {
        public ResourceTypeViewModel(IResourceType resourceType, IAppointment appointment)
        {
            this.ResourceType = resourceType;
            this.Appointment = appointment;
        }

        public IResourceType ResourceType { get; private set; }

        public IAppointment Appointment { get; private set; }
    }
}
