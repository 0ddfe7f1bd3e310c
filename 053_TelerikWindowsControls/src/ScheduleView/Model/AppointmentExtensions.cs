using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Occurrence expansion of appointments and the appointment behind an occurrence.
    /// </summary>
    public static class AppointmentExtensions
    {
        public static bool IsRecurring(this IOccurrence occurrence)
        {
            var appointment = occurrence.GetMaster();
            return appointment != null && appointment.RecurrenceRule != null;
        }

        /// <summary>
        /// Begins an edit of <paramref name="exceptionAppointment"/>, one of the master's exceptions;
        /// false, and no edit, for an appointment that is none of them.
        /// </summary>
        public static bool BeginEditException(this IAppointment master, IAppointment exceptionAppointment)
        {
            if (master.RecurrenceRule == null || exceptionAppointment == null || !master.RecurrenceRule.Exceptions.Any(e => e.Appointment == exceptionAppointment))
            {
                return false;
            }

            exceptionAppointment.BeginEdit();
            return true;
        }

        /// <summary>
        /// Whether the span is an occurrence of a recurring appointment.
        /// </summary>
        public static bool IsRecurring(this IDateSpan span)
        {
            var occurrence = span as IOccurrence;
            return occurrence != null && occurrence.IsRecurring();
        }

        /// <summary>
        /// The appointment shown by <paramref name="occurrence"/>.
        /// </summary>
        public static IAppointment GetAppointment(this IOccurrence occurrence)
        {
            var item = occurrence as Occurrence;
            return item != null ? item.Appointment : occurrence as IAppointment;
        }

        /// <summary>
        /// The appointment that owns the series of <paramref name="occurrence"/>.
        /// </summary>
        public static IAppointment GetMaster(this IOccurrence occurrence)
        {
            var item = occurrence as Occurrence;
            return item != null ? item.Master : occurrence as IAppointment;
        }

        public static IEnumerable<IResource> GetResources(this IOccurrence occurrence)
        {
            var appointment = occurrence.GetAppointment();
            return appointment == null ? Enumerable.Empty<IResource>() : appointment.Resources.OfType<IResource>();
        }

        public static bool IsAllDay(this IAppointment appointment)
        {
            return appointment.IsAllDayEvent;
        }

        /// <summary>
        /// The occurrences of <paramref name="appointment"/> that intersect start-end: the changed occurrences
        /// (exceptions) take the place of the series' occurrences they replace; deleted ones are left out.
        /// </summary>
        public static IList<Occurrence> GetOccurrences(this IAppointment appointment, DateTime start, DateTime end)
        {
            var range = new DateSpan(start, end);
            var result = appointment.GetOccurrencesWithoutExceptionsFromDateTimeRange(start, end).ToList();
            if (appointment.RecurrenceRule != null)
            {
                result.AddRange(appointment.RecurrenceRule.Exceptions
                    .Where(e => e.Appointment != null && e.Appointment.IntersectsWith(range))
                    .Select(e => Occurrence.CreateException(appointment, e.Appointment, e.ExceptionDate)));
            }

            return result.OrderBy(o => o.Start).ToList();
        }

        /// <summary>
        /// The series' occurrences of <paramref name="appointment"/> that intersect start-end, without the changed
        /// or deleted ones; an appointment without a rule gives itself when it intersects.
        /// </summary>
        public static IEnumerable<Occurrence> GetOccurrencesWithoutExceptionsFromDateTimeRange(this IAppointment appointment, DateTime start, DateTime end)
        {
            var range = new DateSpan(start, end);
            if (appointment.RecurrenceRule == null || appointment.RecurrenceRule.Pattern == null)
            {
                if (appointment.IntersectsWith(range))
                {
                    yield return Occurrence.CreateMaster(appointment);
                }

                yield break;
            }

            TimeSpan duration = appointment.End - appointment.Start;
            DateTime from = start - DateTime.MinValue > duration ? start - duration : DateTime.MinValue;
            var exceptionDates = new HashSet<DateTime>(appointment.RecurrenceRule.Exceptions.Select(e => e.ExceptionDate));
            foreach (DateTime occurrenceStart in appointment.RecurrenceRule.Pattern.GetOccurrences(appointment.Start, from, end))
            {
                var span = new DateSpan(occurrenceStart, occurrenceStart + duration);
                if (!exceptionDates.Contains(occurrenceStart) && span.IntersectsWith(range))
                {
                    yield return Occurrence.CreateOccurrence(appointment, span.Start, span.End);
                }
            }
        }
    }
}
