using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public class AppointmentDeletingEventArgs : AppointmentCancelEventArgs
    {
        public AppointmentDeletingEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }
}
