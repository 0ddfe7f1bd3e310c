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

    public class AppointmentCreatedEventArgs : AppointmentEventArgs
    {
        public AppointmentCreatedEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }

    public class AppointmentEditedEventArgs : AppointmentEventArgs
    {
        public AppointmentEditedEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }

    public class AppointmentDeletedEventArgs : AppointmentEventArgs
    {
        public AppointmentDeletedEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }

    public class AppointmentCreatingEventArgs : AppointmentCancelEventArgs
    {
        public AppointmentCreatingEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }

    public class AppointmentSavingEventArgs : AppointmentCancelEventArgs
    {
        public AppointmentSavingEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }

    public class AppointmentDeletingEventArgs : AppointmentCancelEventArgs
    {
        public AppointmentDeletingEventArgs(RoutedEvent routedEvent, IAppointment appointment)
            : base(routedEvent, appointment)
        {
        }
    }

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
