using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of the routed events that come before a change and may cancel it.
    /// </summary>
    public class AppointmentCancelEventArgs : AppointmentEventArgs
    {
        public AppointmentCancelEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }

        public bool Cancel { get; set; }
    }
}
