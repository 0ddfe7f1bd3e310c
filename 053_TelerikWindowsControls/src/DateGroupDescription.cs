using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Windows.Markup;
using System.ComponentModel;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// Defines a criteria used for grouping appointments in segments, where every segment corressponds to one dat.
    /// </summary>
    public class DateGroupDescription : GroupDescription {
        static readonly TimeSpan GroupDuration = TimeSpan.FromDays(1);

        /// <summary>
        /// Gets or sets the length of the group.
        /// </summary>
        /// <value>The length of the group.</value>
        public virtual TimeSpan GroupLength {
            get {
                return GroupDuration;
            }
        }

        private DateTime Start {
            get;
            set;
        }

        private DateTime End {
            get;
            set;
        }

        private Func<object, bool> Filter {
            get;
            set;
        }

        /// <summary>
        /// Creates the groups segments.
        /// </summary>
        /// <param name="start">The start time.</param>
        /// <param name="end">The end time.</param>
        /// <param name="filter">The group filter.</param>
        public void CreateGroupNames(DateTime start, DateTime end, Func<object, bool> filter, TimeZoneInfo timeZone) {
            // Group names are rebuilt only when the range or filter changes; the time zone is not
            // compared and is not used, so a call differing only in zone does nothing.
            if (this.Start != start || this.End != end || this.Filter != filter) {
                this.Start = start;
                this.End = end;
                this.Filter = filter;
                this.GroupNames.Clear();
                // One name per GroupLength step from Start, stored as the date part; End is
                // exclusive.
                for (DateTime current = this.Start; current < this.End; current = current.Add(this.GroupLength)) {
                    if (filter == null || filter(current)) {
                        GroupNames.Add(current.Date);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the groups segments.
        /// </summary>
        /// <param name="start">The start time.</param>
        /// <param name="end">The end time.</param>
        /// <param name="filter">The group filter.</param>
        public void CreateGroupNames(DateTime start, DateTime end, Func<object, bool> filter) {
            this.CreateGroupNames(start, end, filter, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Creates the groups segments.
        /// </summary>
        /// <param name="start">The start time.</param>
        /// <param name="end">The end time.</param>
        public void CreateGroupNames(DateTime start, DateTime end) {
            this.CreateGroupNames(start, end, null, TimeZoneInfo.Local);
        }

        /// <summary>
        /// When overridden in a derived class, returns the key that corresponds to the group to which the specified item belongs.
        /// </summary>
        /// <param name="item">The object to which the specified group description is applied.</param>
        /// <param name="level">The level index of the key to return.</param>
        /// <param name="culture">The culture that is used when you are comparing strings.</param>
        /// <returns>
        /// The key that (semantically) corresponds to the level index for the specified item.
        /// </returns>
        public override object GroupNameFromItem(object item, int level, CultureInfo culture) {
            var names = new List<DateTime>();
            IAppointment appointment = item as IAppointment;
            DateTime start = this.Start;
            DateTime end = this.End;
            // The item is assumed to be an IAppointment; any other item throws here.
            var appointmentOccurrences = appointment.GetOccurrences(start, end);
            Func<object, bool> filter = this.Filter ?? ((date) => true);
            for (int i = 0; i < appointmentOccurrences.Count; i++) {
                var o = appointmentOccurrences[i];
                long groupTicksStart;
                TimeSpan groupTimeSpanStart;
                DateTime appointmentStart, appointmentEnd, current, appointmentAnchorDate;

                groupTimeSpanStart = o.Start - start;
                // Integer division snaps the occurrence start down to its group boundary counted
                // from the range start. E.g. with 1-day groups and a range from midnight, an
                // occurrence at 2 days 5 hours is anchored to 2 days.
                groupTicksStart = groupTimeSpanStart.Ticks / this.GroupLength.Ticks * this.GroupLength.Ticks + start.Ticks;
                appointmentAnchorDate = new DateTime(groupTicksStart);
                appointmentStart = appointmentAnchorDate > start ? appointmentAnchorDate : start;
                // The end is exclusive; one tick is added only for a zero-length occurrence so it
                // still reaches its group; the end is clamped to the range end.
                appointmentEnd = o.End < end ? (o.End > o.Start ? o.End : o.End.AddTicks(1)) : end;

                for (current = appointmentStart; current < appointmentEnd; current = current.Add(this.GroupLength)) {
                    if (!filter(current)) {
                        continue;
                    }

                    // An appointment spanning several groups, or with several occurrences in one
                    // group, yields each date once.
                    if (!names.Contains(current.Date)) {
                        names.Add(current.Date);
                    }
                }
                
            }
            return names;
        }
    }

    internal class MonthViewGroupDescription : DateGroupDescription {
        public override TimeSpan GroupLength {
            get {
                return GroupDuration;
            }
        }

        /// <summary>
        /// Month view groups by weeks, so each name marks the date starting a 7-day step from the
        /// range start.
        /// </summary>
        private static readonly TimeSpan GroupDuration = TimeSpan.FromDays(7);
    }
}
