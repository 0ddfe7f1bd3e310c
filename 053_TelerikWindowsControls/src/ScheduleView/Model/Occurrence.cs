using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// One showing of an appointment on the schedule: the appointment itself (master), a generated
    /// occurrence of its series, or an exception that replaces one.
    /// </summary>
    public class Occurrence : IOccurrence
    {
        private Occurrence(IAppointment master, IAppointment appointment, RecurrenceState state, DateTime start, DateTime end, DateTime originalStart)
        {
            this.Master = master;
            this.Appointment = appointment;
            this.State = state;
            this.Start = start;
            this.End = end;
            this.OriginalStart = originalStart;
        }

        /// <summary>
        /// The appointment that owns the series.
        /// </summary>
        public IAppointment Master { get; private set; }

        /// <summary>
        /// The appointment shown: the master, or the exception's own appointment.
        /// </summary>
        public IAppointment Appointment { get; private set; }

        public RecurrenceState State { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        /// <summary>
        /// Where the series put this occurrence before it was changed.
        /// </summary>
        public DateTime OriginalStart { get; private set; }

        /// <summary>
        /// The occurrence a master occurrence was opened from.
        /// </summary>
        public Occurrence ChildOccurrence { get; private set; }

        public static Occurrence CreateMaster(IAppointment appointment)
        {
            return new Occurrence(appointment, appointment, RecurrenceState.Master, appointment.Start, appointment.End, appointment.Start);
        }

        public static Occurrence CreateMaster(Occurrence occurrence)
        {
            var master = CreateMaster(occurrence.Master);
            master.ChildOccurrence = occurrence;
            return master;
        }

        public static Occurrence CreateOccurrence(IAppointment master, DateTime start, DateTime end)
        {
            return new Occurrence(master, master, RecurrenceState.Occurrence, start, end, start);
        }

        public static Occurrence CreateException(IAppointment master, IAppointment exception, DateTime exceptionDate)
        {
            return new Occurrence(master, exception, RecurrenceState.Exception, exception.Start, exception.End, exceptionDate);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Occurrence;
            return other != null
                && this.State == other.State
                && Equals(this.Master, other.Master)
                && Equals(this.Appointment, other.Appointment)
                && this.OriginalStart == other.OriginalStart
                && (this.State == RecurrenceState.Exception || (this.Start == other.Start && this.End == other.End));
        }

        public override int GetHashCode()
        {
            return (this.Master == null ? 0 : this.Master.GetHashCode()) ^ this.OriginalStart.GetHashCode();
        }

        public override string ToString()
        {
            return this.Appointment + " " + this.Start + " - " + this.End;
        }
    }
}
