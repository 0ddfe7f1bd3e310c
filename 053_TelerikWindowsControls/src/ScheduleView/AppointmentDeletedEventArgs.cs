using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public class AppointmentDeletedEventArgs : AppointmentEventArgs
    {
        public AppointmentDeletedEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }
}
