using System;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of the event before an appointment or one of its occurrences is edited; <see cref="IsDeleted"/> tells an
    /// edit that deletes an occurrence from a plain edit.
    /// </summary>
    public class AppointmentEditingEventArgs : AppointmentCancelEventArgs
    {
        public AppointmentEditingEventArgs(RoutedEvent routedEvent, IAppointment appointment, Occurrence occurrence, bool isDeleted)
            : base(routedEvent, appointment)
        {
            this.Occurrence = occurrence;
            this.IsDeleted = isDeleted;
        }

        public Occurrence Occurrence { get; private set; }

        public bool IsDeleted { get; private set; }
    }
}
