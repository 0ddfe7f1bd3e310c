using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Something placed in time on the schedule: an appointment or one of its occurrences.
    /// </summary>
    public interface IOccurrence : IDateSpan
    {
    }

    /// <summary>
    /// An appointment of the schedule view.
    /// </summary>
    public interface IAppointment : IOccurrence, IEditableObject, ICopyable<IAppointment>, INotifyPropertyChanged
    {
        new DateTime Start { get; set; }

        new DateTime End { get; set; }

        string Subject { get; set; }

        bool IsAllDayEvent { get; set; }

        TimeZoneInfo TimeZone { get; set; }

        IList Resources { get; }

        IRecurrenceRule RecurrenceRule { get; set; }

        /// <summary>
        /// A rule of this appointment with the given pattern.
        /// </summary>
        IRecurrenceRule CreateRecurrenceRule(RecurrencePattern pattern);
    }

    /// <summary>
    /// An appointment with a body, category, time marker and importance.
    /// </summary>
    public interface IExtendedAppointment : IAppointment
    {
        string Body { get; set; }

        ICategory Category { get; set; }

        ITimeMarker TimeMarker { get; set; }

        Importance Importance { get; set; }
    }

    /// <summary>
    /// The repetition of an appointment: its pattern and the occurrences changed or deleted from it.
    /// </summary>
    public interface IRecurrenceRule : ICopyable<IRecurrenceRule>
    {
        RecurrencePattern Pattern { get; set; }

        ICollection<IExceptionOccurrence> Exceptions { get; }

        /// <summary>
        /// A copy of <paramref name="master"/> without a rule, to stand in for one of its occurrences.
        /// </summary>
        IAppointment CreateExceptionAppointment(IAppointment master);

        /// <summary>
        /// Replaces the occurrence starting at <paramref name="exceptionDate"/> by <paramref name="appointment"/>.
        /// </summary>
        void AddException(DateTime exceptionDate, IAppointment appointment);

        /// <summary>
        /// Deletes the occurrence starting at <paramref name="exceptionDate"/>.
        /// </summary>
        void AddException(DateTime exceptionDate);

        bool RemoveException(IAppointment appointment);

        /// <summary>
        /// Brings back the occurrence of the series at <paramref name="exceptionDate"/>, dropping its exception.
        /// </summary>
        bool RestoreException(DateTime exceptionDate);
    }

    /// <summary>
    /// An occurrence of a series that was changed (it has an appointment) or deleted (it has none).
    /// </summary>
    public interface IExceptionOccurrence
    {
        DateTime ExceptionDate { get; set; }

        IAppointment Appointment { get; set; }
    }
}
