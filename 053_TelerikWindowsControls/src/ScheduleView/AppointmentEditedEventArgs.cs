using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public class AppointmentEditedEventArgs : AppointmentEventArgs
    {
        public AppointmentEditedEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }
}
