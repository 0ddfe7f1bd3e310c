using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public class AppointmentSavingEventArgs : AppointmentCancelEventArgs
    {
        public AppointmentSavingEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }
}
