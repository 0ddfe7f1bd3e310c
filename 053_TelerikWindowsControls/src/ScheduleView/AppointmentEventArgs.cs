using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of the routed events about one appointment.
    /// </summary>
    public class AppointmentEventArgs : RadRoutedEventArgs
    {
        public AppointmentEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent)
        {
            this.Appointment = appointment;
        }

        public IAppointment Appointment { get; private set; }
    }
}
