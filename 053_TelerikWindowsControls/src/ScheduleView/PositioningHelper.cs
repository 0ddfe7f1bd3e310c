/*
 * Converts between screen points and schedule times or groups, building on an
 * IPositioningDataSource. A point is first shifted by the scroll offsets and swapped so that X is
 * time and Y is group. X times ticks-per-pixel then becomes a duration, which is added to the
 * visible range start or to the group's date and then rounded. SnapTime goes the other way: it
 * moves a time into the index tree's frame and snaps it to the nearer ruler tick.
 * Trimming-timeline mode removes the hidden hours outside DayStartTime–DayEndTime from every
 * conversion. Three IRoundService implementations, created once, supply day, minor-tick and
 * visible-day rounding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.ScheduleView.Snapping;

namespace Telerik.Windows.Controls.ScheduleView
{
    internal class PositioningHelper
    {
        private IPositioningDataSource positioningData;
        /// <summary>
        /// The day and visible-day services keep a reference back to this helper, so they read
        /// DayStartTime, DayEndTime and VisibleRange live on each call.
        /// </summary>
        private IRoundService roundToDayService;
        private IRoundService minorTickLengthRoundingRoundService;
        private IRoundService roundToVisibleDayRangeService;

        public PositioningHelper(IPositioningDataSource positioningData)
        {
            this.positioningData = positioningData;
            this.roundToDayService = new RoundToDayRoundService(this);
            this.minorTickLengthRoundingRoundService = new MinorTickLengthRoundingRoundService(positioningData);
            this.roundToVisibleDayRangeService = new RoundToVisibleDayRangeService(this);
        }

        /// <summary>
        /// A new MatrixTransform is built on every read.
        /// </summary>
        public static GeneralTransform IdentityTransform
        {
            get
            {
                return new MatrixTransform()
                {
                    Matrix = Matrix.Identity
                };
            }
        }

        public TimeZoneInfo TimeZone
        {
            get { return this.positioningData.TimeZone; }
        }

        public bool RoundAppointmentDurationToDay
        {
            get { return this.positioningData.RoundAppointmentDurationToDay; }
        }

        public TimeSpan DayStartTime
        {
            get { return this.positioningData.DayStartTime; }
        }

        public TimeSpan DayEndTime
        {
            get { return this.positioningData.DayEndTime; }
        }

        public long EffectivePixelLengthTicks
        {
            get { return this.positioningData.EffectivePixelLengthTicks; }
        }

        public bool IsHorizontal
        {
            get { return this.positioningData.IsHorizontal; }
        }

        public bool SnapAppointments
        {
            get { return this.positioningData.SnapAppointments; }
        }

        public bool ShowAllDayArea
        {
            get { return this.positioningData.ShowAllDayArea; }
        }

        public bool EnableSimpleReccurrenceRendering
        {
            get { return this.positioningData.EnableSimpleReccurrenceRendering; }
        }

        public bool IsInTrimmingTimelineDaysMode
        {
            get { return this.positioningData.IsInTrimmingTimelineDaysMode; }
        }

        public DateSpan VisibleRange
        {
            get { return new DateSpan(this.positioningData.VisibleRangeStart, this.positioningData.VisibleRangeStart + this.positioningData.VisibleRangeDuration); }
        }

        public IRoundService RoundService
        {
            get
            {
                // Day-rounding services are used only when RoundAppointmentDurationToDay is set.
                // Otherwise the minor-tick service applies, and it leaves start and end times
                // untouched.
                if (this.RoundAppointmentDurationToDay == false)
                {
                    return this.minorTickLengthRoundingRoundService;
                }

                return this.roundToDayService;
            }
        }

        public IRoundService AllDayAreaRoundService
        {
            get
            {
                return this.roundToDayService;
            }
        }

        public IRoundService TimelineTrimmingDaysService
        {
            get
            {
                return this.roundToVisibleDayRangeService;
            }
        }

        public IEnumerable<object> GetGroupResources(Point clickedPoint)
        {
            // Resolves the group under the point and collects its keys together with its parents'
            // keys.
            IEnumerable<object> resourses = AppointmentsHelper.GetParentKeysAndSelf(this.GetGroupInfo(clickedPoint), true);
            return resourses;
        }

        /// <summary>
        /// Projects a specific DateTime to the closest tick.
        /// <param name="time">The time to project</param>
        /// <param name="snapToLeft">true to snap to left, false to snap to right</param>
        /// <returns>The closest tick</returns>
        /// </summary>
        public DateTime SnapTime(DateTime time, bool snapToLeft)
        {
            // The index tree covers only the first visible day when grouped by date, so the time
            // is first projected into that frame. The difference is added back after snapping so
            // the result returns to the original date. Example: Wed 10:07 projects to Mon 10:07
            // and snaps to Mon 10:00; adding the two-day difference gives Wed 10:00.
            DateTime time1 = this.GetTimeToCompareWithIndexTree(time);
            long ticks = time1.Ticks;
            return new DateTime(this.SnapTime(ticks, snapToLeft)) + (time - time1);
        }

        public TimeSpan GetDayStartTime()
        {
            return this.positioningData.DayStartTime;
        }

        public DateTime GetTimeForPoint(Point point)
        {
            TimeSpan timeSpan = this.GetTimeOffset(point);
            // When grouped by date, the group column supplies the date. The time is that date plus
            // DayStartTime plus the offset, rounded by the current RoundService.
            if (this.positioningData.IsGroupedByDate)
            {
                IGroupItemInfo groupInfo = this.GetGroupInfo(point);
                if (groupInfo != null)
                {
                    DateTime? nullableGroupDate = groupInfo.GetGroupbyDate();

                    DateTime unroundedGroupStart = nullableGroupDate.Value.Add(this.positioningData.DayStartTime + timeSpan);
                    return this.RoundService.RoundSpanStart(unroundedGroupStart);
                }
            }

            DateTime visibleIntervalStart = this.positioningData.VisibleRangeStart;
            DateTime datasourcePoint = visibleIntervalStart.Add(timeSpan);

            if (this.IsInTrimmingTimelineDaysMode)
            {
                // In trimming mode the offset counts only visible hours. It is split into whole
                // visible days and a remainder. Example: 08:00–17:00 is 9h, so an offset of 20h
                // gives visibleDaysCount 2 and a remainder of 2h.
                TimeSpan visiblePartOfDay = this.DayEndTime - this.DayStartTime;
                long visibleDaysCount = timeSpan.Ticks / visiblePartOfDay.Ticks;
                long dataScheduleOffset = timeSpan.Ticks - (visiblePartOfDay.Ticks * visibleDaysCount);

                datasourcePoint = this.positioningData.VisibleRangeStart.Add(TimeSpan.FromTicks(dataScheduleOffset).AddDays(visibleDaysCount));
            }

            return datasourcePoint;
        }

        public TimeZoneInfo GetGroupTimeZone(Point clickedPoint)
        {
            // Uses the group's own time zone when it has one, otherwise the view's.
            return AppointmentsHelper.GetTimeZone(this.GetGroupInfo(clickedPoint)) ?? this.positioningData.TimeZone;
        }

        public TimeZoneInfo GetGroupTimeZone(IGroupItemInfo info)
        {
            return AppointmentsHelper.GetTimeZone(info) ?? this.positioningData.TimeZone;
        }

        public double GetGroupLength(IGroupItemInfo info)
        {
            return this.positioningData.GetGroupLength(info.Index);
        }

        public DateTime GetTimeToCompareWithIndexTree(DateTime baseDateTime)
        {
            if (this.positioningData.IsGroupedByDate)
            {
                if (this.RoundAppointmentDurationToDay)
                {
                    // With day rounding, the group dated at or before the time is found, and the
                    // whole days past that date are added to VisibleRangeStart. Times at or before
                    // the range start are kept as is. When no group date qualifies, the method
                    // falls through and returns the time unchanged.
                    var snappedDaySlot = this.positioningData.SnapDateToGroup(baseDateTime);
                    if (snappedDaySlot != null)
                    {
                        TimeSpan timeSpan = baseDateTime.Subtract(snappedDaySlot.Value);
                        DateTime projectedDateTime = this.positioningData.VisibleRangeStart.AddDays(timeSpan.Days);

                        return baseDateTime <= this.positioningData.VisibleRangeStart ? baseDateTime : projectedDateTime;
                    }
                }
                else
                {
                    DateTime start = this.positioningData.VisibleRangeStart;
                    DateTime end = this.positioningData.VisibleRangeStart.Date + this.DayEndTime;
                    TimeSpan timeOfDay = baseDateTime.TimeOfDay;
                    // Otherwise only the time of day is kept and placed on the first visible date.
                    // When this falls outside [start, start date + DayEndTime], it is pushed
                    // forward.
                    DateTime adapted = start.Date + timeOfDay;
                    if (adapted < start || adapted > end)
                    {
                        // Example: start Mon 08:00, DayEnd 18:00, base 06:30. The adapted value
                        // Mon 06:30 is before start and outside 08:00–18:00. In a two-day view the
                        // push is ceil(1.5) = 2h, giving 08:30; in a one-day view it is 24h,
                        // giving Tue 06:30.
                        bool startsAfterDayStart = (timeOfDay >= this.DayStartTime && timeOfDay <= this.DayEndTime) || (timeOfDay.AddDays(1) <= this.DayEndTime);
                        double hours = TimeSpan.FromDays(1).TotalHours;
                        if (this.positioningData.ScheduleViewDuration != TimeSpan.FromDays(1) && !startsAfterDayStart)
                        {
                            hours = Math.Ceiling((start - adapted).TotalHours);
                        }

                        adapted = adapted.AddHours(hours);
                    }

                    return adapted;
                }
            }

            return baseDateTime;
        }

        public DateTime GetTimeToCompareWithIndexTree(Point point)
        {
            TimeSpan offset = this.GetTimeOffset(point);
            DateTime clickedTime = this.GetTimeForPoint(point);

            if (this.positioningData.IsGroupedByDate && !this.RoundAppointmentDurationToDay)
            {
                // Takes the date from the raw offset and the time of day from the clicked time.
                // GetTimeForPoint has already added DayStartTime and rounding.
                return this.positioningData.VisibleRangeStart.Add(offset).Date + clickedTime.TimeOfDay;
            }

            return clickedTime;
        }

        public GeneralTransform GetFrameworkElemntTransformToRoot(FrameworkElement element)
        {
            // Identity is returned when the element or its host is missing.
            FrameworkElement rootElement = ScheduleViewBase.GetHost(element);
            if (rootElement != null && element != null)
            {
                return element.TransformToAncestor(rootElement);
            }

            return IdentityTransform;
        }

        public Point TransFromPointToHighlightPanel(Point point)
        {
            return this.positioningData.TransFromPointToHighlightPanel(point);
        }

        public DateTime GetNextDateTime(DateTime time, bool moveForward)
        {
            // Without snapping, the time passes through. Otherwise moveForward is passed as
            // SnapTime's snapToLeft argument.
            if (!this.SnapAppointments)
            {
                return time;
            }

            return this.SnapTime(time, moveForward);
        }

        public TimeSpan GetTimeOffset(Point point)
        {
            return this.GetTimeFromAbsoluteOffset(this.SwapAndTranslate(point).X);
        }

        public IGroupItemInfo GetGroupInfo(Point point)
        {
            return this.positioningData.GetGroup(this.SwapAndTranslate(point).Y);
        }

        public double GetAbsoluteGroupHeaderOffset(IGroupIdentifier groupIdentifier)
        {
            IGroupItemInfo groupInfo = this.positioningData.GetGroupByIdentifier(groupIdentifier);
            if (groupInfo != null)
            {
                return this.positioningData.GetGroupOffset(groupInfo.Index);
            }

            // An unknown group yields 0, the same value the first group's start returns.
            return 0;
        }

        public Point GetAbsolutePositionByLogicalCoordinates(TimeSpan timerulerPosition, IGroupIdentifier groupIdentifier)
        {
            // The swap restores screen axes in vertical orientation, because the offsets are
            // computed as time on X and group on Y.
            return this.positioningData.SwapCoordinates(new Point(
                this.GetAbsoluteTimerulerOffset(timerulerPosition),
                this.GetAbsoluteGroupHeaderOffset(groupIdentifier)));
        }

        internal Size GetScheduleViewHighlightPanelSize()
        {
            return this.positioningData.ScheduleViewHighlightPanelSize;
        }

        internal long GetAdditionalOffset(DateTime start, DateTime end)
        {
            // Hidden ticks per day multiplied by calendar days crossed. Example: with 08:00–17:00
            // visible, 15h are hidden each day, so Mon to Wed adds 30h of ticks.
            long totalRemaningTicksForDay = (TimeSpan.FromHours(24) - (this.positioningData.DayEndTime - this.positioningData.DayStartTime)).Ticks;
            return (end.Date - start.Date).Days * totalRemaningTicksForDay;
        }

        private TimeSpan GetTimeFromAbsoluteOffset(double offset)
        {
            // Pixels times ticks-per-pixel, rounded through TimeSpanExtensions.Round and capped at
            // the view duration. In trimming mode the cap is whole visible days times visible
            // hours. Example: a 2.5-day range with a 9h day is capped at ceil(2.5) × 9 = 27h.
            TimeSpan pointTimeOffset = TimeSpanExtensions.Round(TimeSpan.FromTicks((long)(this.positioningData.EffectivePixelLengthTicks * offset)));
            TimeSpan scheduleViewDuration = this.positioningData.ScheduleViewDuration;

            if (this.IsInTrimmingTimelineDaysMode)
            {
                TimeSpan timePeriod = this.positioningData.DayEndTime - this.positioningData.DayStartTime;
                scheduleViewDuration = TimeSpan.FromTicks((long)Math.Ceiling(this.positioningData.VisibleRangeDuration.TotalDays) * timePeriod.Ticks);
            }

            return pointTimeOffset > scheduleViewDuration ? scheduleViewDuration : pointTimeOffset;
        }

        private double GetAbsoluteTimerulerOffset(TimeSpan offset)
        {
            TimeSpan scheduleViewDuration = this.positioningData.ScheduleViewDuration;
            offset = offset > scheduleViewDuration ? scheduleViewDuration : offset;
            // Long division truncates the fractional pixel before the result becomes a double.
            return offset.Ticks / this.positioningData.EffectivePixelLengthTicks;
        }

        private Point SwapAndTranslate(Point point)
        {
            return this.positioningData.SwapCoordinates(this.positioningData.TranslateToAbsoluteCoordiates(point));
        }

        private long SnapTime(long ticks, bool snapToLeft)
        {
            long offsetTicks = 0;
            if (this.IsInTrimmingTimelineDaysMode)
            {
                // In trimming mode, the hidden hours between the range start and the time are
                // removed so the value lines up with the trimmed index tree. The later comparison
                // still uses the untrimmed ticks.
                offsetTicks = this.GetAdditionalOffset(this.positioningData.VisibleRangeStart, new DateTime(ticks));
            }

            // The index returned by the tree minus one is taken as the left tick. GetTick clamps,
            // so times beyond either end of the ruler snap to the first or last tick.
            int tickIndex = this.positioningData.GetTickIndex(ticks - offsetTicks) - 1;

            DateTime leftTick = this.positioningData.GetTick(tickIndex).DateTime;
            DateTime rightTick = this.positioningData.GetTick(tickIndex + 1).DateTime;
            if (this.IsInTrimmingTimelineDaysMode)
            {
                // A right tick at day end is skipped for the next tick when snapping right. A left
                // tick at day start shifts the pair one slot right when snapping left.
                if (!snapToLeft && rightTick.TimeOfDay == this.DayEndTime)
                {
                    rightTick = this.positioningData.GetTick(tickIndex + 2).DateTime;
                }
                else if (snapToLeft && leftTick.TimeOfDay == this.DayStartTime)
                {
                    leftTick = this.positioningData.GetTick(tickIndex + 1).DateTime;
                    rightTick = this.positioningData.GetTick(tickIndex + 2).DateTime;
                }
            }

            long leftTicks = leftTick.Ticks;
            long rightTicks = rightTick.Ticks;

            long threshold = this.GetTimeSnapThreshold(rightTicks - leftTicks);
            // With the threshold at half the slot, both directions put the boundary at the slot
            // midpoint. Example: ticks 10:00 and 10:30 give a boundary of 10:15, so 10:07 returns
            // 10:00 and 10:20 returns 10:30.
            long boundaryTicks = snapToLeft ? rightTicks - threshold : leftTicks + threshold;

            if (ticks >= boundaryTicks)
            {
                return rightTicks;
            }

            return leftTicks;
        }

        private long GetTimeSnapThreshold(long slotLength)
        {
            return slotLength / 2;
        }

        private class MinorTickLengthRoundingRoundService : IRoundService
        {
            private IPositioningDataSource positioningData;

            public MinorTickLengthRoundingRoundService(IPositioningDataSource positioningData)
            {
                this.positioningData = positioningData;
            }

            public IDateSpan GetAppointmentDateSpan(IDateSpan occurrence)
            {
                // Only the duration changes. A span shorter than one minor tick is stretched from
                // its start to one tick long, for example a 10-minute span with 30-minute ticks
                // becomes 30 minutes.
                if (this.positioningData.RoundAppointmentToMinorTickLength)
                {
                    TimeSpan appointmentTimerulerLength = this.positioningData.MinorTickLength;

                    if (occurrence.Duration() < appointmentTimerulerLength)
                    {
                        return new DateSpan(occurrence.Start, occurrence.Start.Add(appointmentTimerulerLength));
                    }
                }

                return occurrence;
            }

            public DateTime RoundSpanStart(DateTime occurrenceStart)
            {
                return occurrenceStart;
            }

            public DateTime RoundSpanEnd(DateTime occurrenceEnd)
            {
                return occurrenceEnd;
            }
        }

        private class RoundToDayRoundService : IRoundService
        {
            private PositioningHelper positioningHelper;

            public RoundToDayRoundService(PositioningHelper helper)
            {
                this.positioningHelper = helper;
            }

            public IDateSpan GetAppointmentDateSpan(IDateSpan occurrence)
            {
                DateTime occurrenveStart = occurrence.Start;
                DateTime occurrenveEnd = occurrence.End;

                Occurrence occurrenceEntity = occurrence as Occurrence;

                // The appointment is taken either from the span itself or from the Occurrence that
                // wraps it.
                IAppointment occAppointment = occurrence as IAppointment ?? (occurrenceEntity != null ? occurrenceEntity.Appointment : null);

                var isAllDayEvent = occAppointment != null && occAppointment.IsAllDayEvent;

                if (isAllDayEvent)
                {
                    // All-day events cover the visible part of each day, from DayStartTime on the
                    // first date to DayEndTime on the last.
                    return new DateSpan(occurrenveStart.Date.Add(this.positioningHelper.DayStartTime), occurrenveEnd.Date.Add(this.positioningHelper.DayEndTime));
                }
                else
                {
                    var dateSpan = new DateSpan(this.RoundSpanStart(occurrenveStart), this.RoundSpanEnd(occurrenveEnd));

                    if (dateSpan.Duration() == TimeSpan.Zero)
                    {
                        // A span that rounds to zero length is widened to one day, so it still
                        // occupies a slot.
                        dateSpan.End = dateSpan.Start.AddDays(1);
                    }

                    return dateSpan;
                }
            }

            public DateTime RoundSpanStart(DateTime occurrenceStart)
            {
                return AppointmentsHelper.RoundSpanStartToDay(occurrenceStart, this.positioningHelper.DayStartTime);
            }

            public DateTime RoundSpanEnd(DateTime occurrenceEnd)
            {
                return AppointmentsHelper.RoundSpanEndToDay(occurrenceEnd, this.positioningHelper.DayStartTime);
            }
        }

        private class RoundToVisibleDayRangeService : IRoundService
        {
            private PositioningHelper positioningHelper;

            public RoundToVisibleDayRangeService(PositioningHelper helper)
            {
                this.positioningHelper = helper;
            }

            public IDateSpan GetAppointmentDateSpan(IDateSpan occurrence)
            {
                DateTime occurrenveStart = occurrence.Start;
                DateTime occurrenveEnd = occurrence.End;

                return new DateSpan(this.RoundSpanStart(occurrenveStart), this.RoundSpanEnd(occurrenveEnd));
            }

            public DateTime RoundSpanStart(DateTime occurrenceStart)
            {
                DateTime result;
                // Example with 08:00–17:00 visible: Mon 18:00 becomes Tue 08:00, and Mon 03:00
                // becomes Mon 08:00. The result is never earlier than the visible range start.
                if (occurrenceStart.TimeOfDay >= this.positioningHelper.DayEndTime)
                {
                    result = occurrenceStart.Date.AddDays(1) + this.positioningHelper.DayStartTime;
                }
                else
                {
                    result = occurrenceStart.Date + this.positioningHelper.DayStartTime;
                }

                return result < this.positioningHelper.VisibleRange.Start ? this.positioningHelper.VisibleRange.Start : result;
            }

            public DateTime RoundSpanEnd(DateTime occurrenceEnd)
            {
                DateTime result;
                // Example with 08:00–17:00 visible: Tue 07:00 becomes Mon 17:00, and Tue 12:00
                // becomes Tue 17:00. The result is never later than the visible range end.
                if (occurrenceEnd.TimeOfDay <= this.positioningHelper.DayStartTime)
                {
                    result = occurrenceEnd.Date.AddDays(-1) + this.positioningHelper.DayEndTime;
                }
                else
                {
                    result = occurrenceEnd.Date + this.positioningHelper.DayEndTime;
                }

                return result > this.positioningHelper.VisibleRange.End ? this.positioningHelper.VisibleRange.End : result;
            }
        }
    }
}
