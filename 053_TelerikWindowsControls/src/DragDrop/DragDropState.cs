using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// What a drag or resize of appointments in the schedule view is about: the appointments, where they come from and
    /// go to, and the slots they would land in.
    /// </summary>
    public class DragDropState
    {
        public IOccurrence Appointment { get; internal set; }

        public IEnumerable<IOccurrence> DraggedAppointments { get; internal set; }

        public IServiceProvider ServiceProvider { get; internal set; }

        public IEnumerable SourceAppointmentsSource { get; internal set; }

        public IEnumerable DestinationAppointmentsSource { get; internal set; }

        public IEnumerable<Slot> DestinationSlots { get; internal set; }

        public TimeSpan SlotDuration { get; internal set; }

        public IOccurrence TargetedAppointment { get; internal set; }

        public IEnumerable<IResource> SourceResources { get; internal set; }

        /// <summary>
        /// Whether Control was held when the state was taken: a drop then copies instead of moving.
        /// </summary>
        public bool IsControlPressed { get; internal set; }

        internal static DragDropState GetDragState(IEnumerable sourceAppointmentsSource, IOccurrence appointment)
        {
            return new DragDropState
            {
                SourceAppointmentsSource = sourceAppointmentsSource,
                Appointment = appointment,
                DraggedAppointments = appointment == null ? new IOccurrence[0] : new[] { appointment },
                IsControlPressed = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control
            };
        }

        internal static DragDropState GetResizeState(IEnumerable sourceAppointmentsSource, IOccurrence appointment)
        {
            return new DragDropState
            {
                SourceAppointmentsSource = sourceAppointmentsSource,
                Appointment = appointment,
                DraggedAppointments = new[] { appointment }
            };
        }
    }
}
