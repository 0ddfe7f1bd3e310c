/*
 * Helpers that decide which appointment occurrences belong to a grouped schedule area and how
 * overlapping ones are laid out side by side. Occurrences for a date range are produced as a
 * single master, as one span covering a simple recurrence, or as each recurrence filtered to its
 * resource group. Each occurrence then becomes a start event and an end event, which are sorted
 * with CompareAppointmentInformations and swept by InitializeAppointmentSlotGroup into groups of
 * chained overlaps. SplitToColumns then gives each occurrence in a group a column and a width.
 * Other helpers walk group-item parents for keys and time zones, round spans to day boundaries and
 * test whether one slot covers another in time and resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Controls.ScheduleView.Snapping;

namespace Telerik.Windows.Controls
{
    internal static class AppointmentsHelper
    {
        /// <summary>
        /// True only when both slots exist, their resources agree for every listed resource type,
        /// and the part meets the whole in time, directly or through one of the whole's
        /// repetitions.
        /// </summary>
        public static bool IsPartOf(Slot whole, Slot part, IEnumerable<IResourceType> resourceTypes)
        {
            return whole != null && part != null && DoesInteresect(whole.Resources.OfType<IResource>(), part.Resources.OfType<IResource>(), resourceTypes) && IsPartOf(whole, part);
        }

        internal static IEnumerable<Occurrence> GetMasterOccurrences(IAppointment appointment, IDateSpan effectiveRange)
        {
            if (appointment.IntersectsWith(effectiveRange))
            {
                yield return Occurrence.CreateMaster(appointment);
            }
        }

        /// <summary>
        /// Collapses every repetition in the range into one occurrence, so callers get either
        /// nothing or exactly one item.
        /// </summary>
        internal static IEnumerable<Occurrence> GetSimpleRecurrenceOccurrences(IAppointment appointment, IDateSpan effectiveRange)
        {
            IEnumerable<DateTime> starts = appointment.RecurrenceRule.Pattern.GetOccurrences(appointment.Start, effectiveRange.Start, effectiveRange.End);

            if (starts.Any())
            {
                //// The recurrence is simple so we can assume that the first and last are the smallest and biggest
                DateTime min = starts.First();
                // The last start plus the appointment's duration gives the end of the final
                // repetition.
                DateTime max = starts.Last() + appointment.Duration();

                return Occurrence.CreateOccurrence(appointment, min, max).ToEnumerable();
            }
            return Enumerable.Empty<Occurrence>();
        }

        /// <summary>
        /// Keeps only the occurrences whose appointment resources match the parent group keys, as
        /// IsInGroup2 decides.
        /// </summary>
        internal static IEnumerable<Occurrence> GetRecurrenceOccurrences(IAppointment appointment, IDateSpan effectiveRange, IEnumerable<IResource> parentKeys, IEnumerable<string> groupedResources)
        {
            return appointment.GetOccurrences(effectiveRange.Start, effectiveRange.End).Where(o => IsInGroup2(parentKeys, o.Appointment.GetResources(), groupedResources));
        }

        /// <summary>
        /// Each occurrence becomes two events, a start and an end, all tagged with the same index.
        /// </summary>
        internal static IEnumerable<AppointmentInformation> GenerateAppointmentSlotInformations(IEnumerable<Occurrence> occurrences, IRoundService roundService, int index)
        {
            return occurrences.SelectMany(o => GenerateAppointmentSlotInformations(o, roundService, index));
        }

        internal static bool IsInGroup(IEnumerable<object> parentKeys, IEnumerable resources, IEnumerable<string> groupByResourceTypes)
        {
            return IsInGroup2(parentKeys.OfType<IResource>(), resources.OfType<IResource>(), groupByResourceTypes);
        }

        /// <summary>
        /// Yields this item's name first and then each parent's, up to the root, skipping time zone
        /// names always and date names when skipDates is set.
        /// </summary>
        internal static IEnumerable<object> GetParentKeysAndSelf(IGroupItemInfo info, bool skipDates)
        {
            IGroupItemInfo currentInfo = info;
            while (currentInfo != null)
            {
                if (!(currentInfo.Name is DateTime) || !skipDates)
                {
                    if (!(currentInfo.Name is TimeZoneInfo))
                    {
                        yield return currentInfo.Name;
                    }
                }
                currentInfo = currentInfo.ParentGroupItemInfo;
            }
        }

        /// <summary>
        /// Returns the nearest time zone found walking up from this item, or null when no level is
        /// grouped by time zone.
        /// </summary>
        internal static TimeZoneInfo GetTimeZone(IGroupItemInfo info)
        {
            for (IGroupItemInfo currentInfo = info; currentInfo != null; currentInfo = currentInfo.ParentGroupItemInfo)
            {
                if (currentInfo.Name is TimeZoneInfo)
                {
                    return currentInfo.Name as TimeZoneInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Sweep over start and end events already sorted by CompareAppointmentInformations: the
        /// counter holds how many occurrences are open at the current event. For A 9-11, B 10-12, C
        /// 13-14 the events 9, 10, 11, 12 give counts 1, 2, 1, 0, closing a group 9-12 with Columns
        /// 2; C then forms a second group 13-14 with Columns 1.
        /// </summary>
        internal static List<AppointmentSlotGroupInfo> InitializeAppointmentSlotGroup(IEnumerable<AppointmentInformation> sortedAppointmentInfo, IEnumerable<IResource> parentResources)
        {
            int currentSlotsCount = 0;
            List<AppointmentSlotGroupInfo> asgiCollectinon = new List<AppointmentSlotGroupInfo>();
            var asgi = new AppointmentSlotGroupInfo();
            foreach (AppointmentInformation info in sortedAppointmentInfo)
            {
                if (asgi.Start == null)
                {
                    asgi.Start = info.Time;
                }
                // Only start events add the occurrence, so each occurrence is listed once; every
                // entry shares the same parentResources reference.
                if (info.IsFirst)
                {
                    currentSlotsCount++;
                    asgi.Occurrences.Add(new OccurrenceInfo { Occurrence = info.Occurrence, GroupResources = parentResources });
                }
                else
                {
                    currentSlotsCount--;
                }
                // Columns keeps the highest number of occurrences open at once within the group.
                asgi.Columns = asgi.Columns < currentSlotsCount ? currentSlotsCount : asgi.Columns;
                // A group is closed only when the count returns to zero; events left open when the
                // input ends are not returned.
                if (currentSlotsCount == 0)
                {
                    asgiCollectinon.Add(asgi);
                    if (asgi.End == null)
                    {
                        asgi.End = info.Time;
                    }
                    asgi = new AppointmentSlotGroupInfo();
                }
            }
            return asgiCollectinon;
        }

        /// <summary>
        /// Puts the group's occurrences, in their order, each into the first column where it
        /// overlaps no occurrence already there (spans as the round service gives them); each one
        /// then spans the free columns to its right, up to the group's column count.
        /// </summary>
        internal static List<List<AppointmentSlotInfo>> SplitToColumns(AppointmentSlotGroupInfo group, IRoundService roundService)
        {
            var columns = new List<List<AppointmentSlotInfo>>();
            var spans = new Dictionary<AppointmentSlotInfo, IDateSpan>();
            foreach (OccurrenceInfo info in group.Occurrences)
            {
                var slotInfo = new AppointmentSlotInfo { Occurrence = info.Occurrence, ColumnsSpan = 1 };
                IDateSpan span = roundService.GetAppointmentDateSpan(info.Occurrence);
                spans[slotInfo] = span;
                var column = columns.FirstOrDefault(c => c.All(other => !Overlap(spans[other], span)));
                if (column == null)
                {
                    column = new List<AppointmentSlotInfo>();
                    columns.Add(column);
                }

                column.Add(slotInfo);
            }

            // Spans are computed against at least the group's peak overlap, even when first-fit
            // needed fewer columns.
            int columnCount = Math.Max(group.Columns, columns.Count);
            for (int i = 0; i < columns.Count; i++)
            {
                foreach (AppointmentSlotInfo slotInfo in columns[i])
                {
                    int next = i + 1;
                    // Walks right until a column holds an occurrence that overlaps this one.
                    while (next < columns.Count && columns[next].All(other => !Overlap(spans[other], spans[slotInfo])))
                    {
                        next++;
                    }

                    // Reaching the last column stretches the item to columnCount. Example with
                    // Columns 2: A 9-11, B 10-11, C 11-12 give columns [A, C] and [B]; A spans 1
                    // because B blocks it, C spans 2 because B ends as C starts, and B spans 1.
                    slotInfo.ColumnsSpan = (next < columns.Count ? next : columnCount) - i;
                }
            }

            return columns;
        }

        /// <summary>
        /// Spans are half-open, so one ending exactly when another starts does not overlap.
        /// </summary>
        private static bool Overlap(IDateSpan first, IDateSpan second)
        {
            return first.Start < second.End && second.Start < first.End;
        }

        internal static DateTime GetOccurrenceEnd(Occurrence occurrence, bool roundAppointmentDurationToDay)
        {
            if (roundAppointmentDurationToDay)
            {
                // Any end past midnight is pushed to the next midnight, and an end at midnight is
                // kept, so 14:30 on a day becomes 00:00 of the following day.
                if (occurrence.End.TimeOfDay != TimeSpan.Zero)
                {
                    // 00:00 + 1 = 00:00 in the next day
                    return occurrence.End.Date.AddDays(1);
                }

                return occurrence.End.Date;
            }

            return occurrence.End;
        }

        /// <summary>
        /// Moves the start back to the latest day boundary at dayTime. With dayTime 06:00, a start
        /// at 08:00 gives 06:00 the same day, while a start at 03:00 gives a diff of -3h, floored
        /// to -1 day, so 06:00 the day before.
        /// </summary>
        internal static DateTime RoundSpanStartToDay(DateTime occurrenceStart, TimeSpan dayTime)
        {
            DateTime newOccurrenceStart = occurrenceStart.Date + dayTime;

            TimeSpan diff = occurrenceStart - newOccurrenceStart;
            return newOccurrenceStart + diff.GetWholeDays();
        }

        /// <summary>
        /// Moves the end forward to the next boundary at dayTime. With dayTime 06:00, an end at
        /// 03:00 gives 06:00 the same day; an end at 08:00 gives a diff of -2h, floored to -1 day,
        /// so 06:00 the next day.
        /// </summary>
        internal static DateTime RoundSpanEndToDay(DateTime occurrenceEnd, TimeSpan dayTime)
        {
            // Rounding MaxValue up would add a day past the largest DateTime, which throws.
            if (occurrenceEnd == DateTime.MaxValue)
            {
                return DateTime.MaxValue;
            }

            var diff = dayTime - occurrenceEnd.TimeOfDay;
            return occurrenceEnd + diff - diff.GetWholeDays();
        }

        /// <summary>
        /// Floors toward negative infinity, so -3 hours yields -1 day, not zero; both rounding
        /// helpers rely on this.
        /// </summary>
        internal static TimeSpan GetWholeDays(this TimeSpan time)
        {
            return TimeSpan.FromDays(Math.Floor(time.TotalDays));
        }

        /// <summary>
        /// An empty list and a list of only nulls both count as having no parent keys.
        /// </summary>
        internal static bool IsEmptyOrWithNulls(List<object> parentKeys)
        {
            if (parentKeys.Count == 0 || parentKeys.All(o => o == null))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Orders events by rounded time. At equal times, end events come before start events, so
        /// back-to-back appointments are not counted as open together and a group closes between
        /// them.
        /// </summary>
        internal static int CompareAppointmentInformations(AppointmentInformation si1, AppointmentInformation si2)
        {
            int result = si1.Time.CompareTo(si2.Time);

            if (result == 0)
            {
                // A start compares as greater than an end at the same time.
                result = si1.IsFirst == si2.IsFirst ? 0 : (si1.IsFirst ? 1 : -1);
            }

            if (result == 0)
            {
                result = si1.OriginalTime.CompareTo(si2.OriginalTime);
            }

            if (result == 0)
            {
                TimeSpan firstDuration = si1.Occurrence.Duration();
                TimeSpan secondDuration = si2.Occurrence.Duration();
                // Both events share IsFirst here. Among starts, the longer occurrence sorts first;
                // among ends, the shorter one sorts first.
                result = firstDuration.CompareTo(secondDuration) * (si1.IsFirst ? -1 : 1);
            }

            if (result == 0)
            {
                // The index is the last tie-break, keeping the order deterministic.
                result = si1.Index.CompareTo(si2.Index);
            }

            return result;
        }

        /// <summary>
        /// One start or end event of an occurrence; Index ties it to the source it came from.
        /// </summary>
        internal struct AppointmentInformation
        {
            public int Index;

            public bool IsFirst;

            public Occurrence Occurrence;

            private readonly IRoundService appointmentRounder;

            public AppointmentInformation(Occurrence occurrence, int index, bool isFirst, IRoundService appointmentRounder)
            {
                Index = index;
                Occurrence = occurrence;
                IsFirst = isFirst;
                this.appointmentRounder = appointmentRounder;
            }

            /// <summary>
            /// Recomputed through the round service on each read, giving the rounded start for
            /// start events and the rounded end for end events.
            /// </summary>
            public DateTime Time
            {
                get
                {
                    IDateSpan appointmentDateSpan = this.appointmentRounder.GetAppointmentDateSpan(Occurrence);
                    if (!IsFirst)
                        return appointmentDateSpan.End;
                    return appointmentDateSpan.Start;
                }
            }

            /// <summary>
            /// The unrounded start or end, used to break ties between equal rounded times.
            /// </summary>
            public DateTime OriginalTime
            {
                get
                {
                    if (!IsFirst)
                        return Occurrence.End;
                    return Occurrence.Start;
                }
            }
        }

        internal class AppointmentSlotInfo
        {
            public Occurrence Occurrence { get; set; }

            public int ColumnsSpan { get; set; }
        }

        internal class AppointmentSlotGroupInfo
        {
            private List<OccurrenceInfo> occurrences;

            public AppointmentSlotGroupInfo()
                : this(Enumerable.Empty<OccurrenceInfo>())
            {
            }

            /// <summary>
            /// Copies the given items into a new list, so later additions do not change the source
            /// sequence.
            /// </summary>
            public AppointmentSlotGroupInfo(IEnumerable<OccurrenceInfo> occurrences)
            {
                this.occurrences = new List<OccurrenceInfo>(occurrences);
            }

            public int Columns { get; set; }

            public DateTime? Start { get; set; }

            public DateTime? End { get; set; }

            /// <summary>
            /// Returns the live list, which InitializeAppointmentSlotGroup appends to directly.
            /// </summary>
            public List<OccurrenceInfo> Occurrences
            {
                get
                {
                    return occurrences;
                }
            }
        }

        internal class OccurrenceInfo
        {
            /// <summary>
            /// Starts as Rect.Empty until a layout value is assigned.
            /// </summary>
            private Rect calculatedRect = Rect.Empty;

            public Rect CalculatedRect
            {
                get
                {
                    return this.calculatedRect;
                }
                set
                {
                    this.calculatedRect = value;
                }
            }

            public Occurrence Occurrence { get; set; }

            public AppointmentItem Container { get; set; }

            public IEnumerable<IResource> GroupResources { get; set; }

            public bool HasContainer
            {
                get
                {
                    return this.Container != null;
                }
            }
        }

        /// <summary>
        /// For example, when grouping by room and person with parent keys {room A}, an occurrence
        /// with room A and no person matches, while one with room A and a person does not.
        /// </summary>
        private static bool IsInGroup2(IEnumerable<IResource> parentGroupsResources, IEnumerable<IResource> occurrenceResources, IEnumerable<string> groupByResourceTypes)
        {
            // All the parent groups' resources must be contained in the occurrence
            bool containsAll = parentGroupsResources.All(r => occurrenceResources.Contains(r));

            // No resources must be missing in the parent groups. If there is a missing resource type it should be null not empty
            bool hasNoMissing = groupByResourceTypes.Where(t => !parentGroupsResources.OfType<IResource>().Any(r => r.ResourceType == t)).All(t => !occurrenceResources.Any(r => r.ResourceType == t));

            return containsAll && hasNoMissing;
        }

        private static bool IsPartOf(Slot whole, Slot part)
        {
            # region not recurring

            if (whole.RecurrencePattern == null)
            {
                return part.IntersectsWith(whole);
            }
            #endregion

            #region recurring
            // Each repetition produced by the pattern near the part is taken as the whole's span
            // moved to that occurrence start.
            TimeSpan duration = whole.Duration();
            // Searching from one duration before the part finds repetitions that start earlier but
            // still run into it; the tick check keeps the subtraction from going below
            // DateTime.MinValue.
            DateTime from = part.Start.Ticks > duration.Ticks ? part.Start - duration : DateTime.MinValue;
            foreach (DateTime start in whole.RecurrencePattern.GetOccurrences(whole.Start, from, part.End))
            {
                if (part.IntersectsWith(new DateSpan(start, start + duration)))
                {
                    return true;
                }
            }
           

            return false;
            #endregion
        }

        /// <summary>
        /// Only the listed resource types are checked; with no types the result is true.
        /// </summary>
        private static bool DoesInteresect(IEnumerable<IResource> whole, IEnumerable<IResource> part, IEnumerable<IResourceType> resourceTypes)
        {
            foreach (IResourceType rt in resourceTypes)
            {
                IEnumerable<IResource> resources = rt.Resources.OfType<IResource>().ToList();
                IEnumerable<IResource> wholeResources = whole.Where(r => r.ResourceType == rt.Name);
                IEnumerable<IResource> partResources = part.Where(r => r.ResourceType == rt.Name);
                // Both slots must either have or lack resources of this type, and each of the
                // part's resources of this type must also be on the whole.
                if ((wholeResources.Any() != partResources.Any()) || partResources.Any(r => !wholeResources.Contains(r)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The start event is always yielded before the end event.
        /// </summary>
        private static IEnumerable<AppointmentInformation> GenerateAppointmentSlotInformations(Occurrence occurrence, IRoundService roundService, int index)
        {
            yield return new AppointmentInformation(occurrence, index, true, roundService);
            yield return new AppointmentInformation(occurrence, index, false, roundService);
        }
    }
}
