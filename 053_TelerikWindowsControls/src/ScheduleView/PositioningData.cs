/*
 * Exposes the owning schedule view's settings and layout data to the positioning code, converting
 * pixel offsets into group and time-ruler positions. Most members read the schedule view live on
 * each call. The two index trees, BottomLevelGroupItemInfos and Ticks are instead supplied from
 * outside through setters. Only this class reads them back, so they must be assigned before
 * GetGroup, GetTick or GetTickIndex is used. Geometry helpers handle three jobs: swapping axes for
 * vertical orientation, shifting points by the scroll offsets, and mapping host coordinates into
 * the highlight panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.ScheduleView
{
    internal class PositioningData : IPositioningDataSource, IRangeData, IGroupHeadersData
    {
        private ScheduleViewBase scheduleView;

        public PositioningData(ScheduleViewBase scheduleView)
        {
            this.scheduleView = scheduleView;
            this.BottomLevelGroupItemInfos = new List<IGroupItemInfo>();
        }

        /// <summary>
        /// Both trees have private getters, so callers can replace them but only this class can
        /// query them. TimeRulerIndexTree maps time ticks to ruler slots.
        /// BottomLevelGroupsIndexTree maps offsets across the group axis to group indexes.
        /// </summary>
        public IValuesContainer TimeRulerIndexTree { private get; set; }
        public IValuesContainer BottomLevelGroupsIndexTree { private get; set; }

        public IList<IGroupItemInfo> BottomLevelGroupItemInfos { get; set; }
        /// <summary>
        /// Read only through GetTick, which clamps the index into range. With an empty list the
        /// clamp still yields index 0, which has no element.
        /// </summary>
        public IList<ITimeRange> Ticks { private get; set; }

        /// <summary>
        /// Gets the minor tick length of the active view definition.
        /// </summary>
        public TimeSpan MinorTickLength
        {
            get
            {
                // The provider comes from the active view definition; with none, the length is
                // TimeSpan.Zero.
                ITickProvider minorTickLengthProvider = this.GetMinorTickLengthProvider();
                if (minorTickLengthProvider != null)
                {
                    // The provider is asked for the tick start that follows VisibleRangeStart,
                    // passing one pixel's worth of time ticks. Subtracting VisibleRangeStart turns
                    // that start into a length measured from the first visible tick.
                    return minorTickLengthProvider.GetNextStart(TimeSpan.FromTicks(this.EffectivePixelLengthTicks), this.VisibleRangeStart).Subtract(this.VisibleRangeStart);
                }
                return TimeSpan.Zero;
            }
        }

        public bool RoundAppointmentToMinorTickLength
        {
            get
            {
                // Returns false when there is no active view definition, so no minimum-length
                // rounding is applied.
                return this.GetShouldRoundAppointmentToMinTimerulerLength();
            }
        }

        public TimeSpan ScheduleViewDuration
        {
            get
            {
                return this.scheduleView.GetDuration();
            }
        }

        public DateTime VisibleRangeStart
        {
            get
            {
                return this.scheduleView.VisibleRange.Start;
            }
        }

        public TimeSpan VisibleRangeDuration
        {
            get
            {
                return this.scheduleView.VisibleRange.Duration();
            }
        }

        public bool IsGroupedByDate
        {
            get
            {
                return this.scheduleView.IsGroupedByDate;
            }
        }

        public TimeSpan DayStartTime
        {
            get
            {
                return this.scheduleView.DayStartTimeCache;
            }
        }

        public TimeSpan DayEndTime
        {
            get
            {
                return this.scheduleView.DayEndTimeCache;
            }
        }

        public bool SnapAppointments
        {
            get
            {
                return this.scheduleView.SnapAppointments;
            }
        }

        public bool RoundAppointmentDurationToDay
        {
            get
            {
                return this.scheduleView.RoundAppointmentDurationToDay;
            }
        }

        public long EffectivePixelLengthTicks
        {
            get
            {
                // Time ticks represented by one pixel along the time axis. It converts pixel
                // offsets to durations in both directions.
                return this.scheduleView.EffectiveTicksPerPixel;
            }
        }

        public bool EnableSimpleReccurrenceRendering
        {
            get
            {
                return this.scheduleView.EnableSimpleReccurrenceRendering;
            }
        }

        public double MinAppointmentWidth
        {
            get
            {
                return this.scheduleView.MinAppointmentWidth;
            }
        }

        public double MinAppointmentHeight
        {
            get
            {
                return this.scheduleView.MinAppointmentHeight;
            }
        }

        public Size ScheduleViewHighlightPanelSize
        {
            get
            {
                return this.scheduleView.ScheduleViewHighlightPanel.RenderSize;
            }
        }

        public bool ShowAllDayArea
        {
            get
            {
                return this.scheduleView.GetShowAllDayArea();
            }
        }

        /// <summary>
        /// Explicit interface implementation that returns the same list as the public property,
        /// typed as a sequence.
        /// </summary>
        IEnumerable<IGroupItemInfo> IGroupHeadersData.BottomLevelGroupItemInfos
        {
            get
            {
                return this.BottomLevelGroupItemInfos;
            }
        }

        public bool IsHorizontal
        {
            get
            {
                return this.scheduleView.EffectiveOrientation == Orientation.Horizontal;
            }
        }

        public TimeZoneInfo TimeZone
        {
            get
            {
                return this.scheduleView.TimeZone;
            }
        }

        public bool IsInTrimmingTimelineDaysMode
        {
            get
            {
                return this.scheduleView.IsInTrimmingTimelineDaysMode;
            }
        }

        /// <summary>
        /// Looks up which bottom-level group occupies the given offset on the group axis (Y after
        /// any swap).
        /// </summary>
        public IGroupItemInfo GetGroup(double offset)
        {
            if (this.HasGroups())
            {
                int index = this.BottomLevelGroupsIndexTree.GetIndex(offset);
                // The tree and the info list are set separately, so the index is checked against
                // the list as well as for -1. Either failure returns null.
                if (index > -1 && index < this.BottomLevelGroupItemInfos.Count)
                {
                    return this.BottomLevelGroupItemInfos[index];
                }
            }

            return null;
        }

        public bool HasGroups()
        {
            // Groups count as present only when both collections are set and the tree is
            // non-empty. The info list itself may still be empty, which GetGroup and
            // GetGroupByIdentifier guard against.
            return this.BottomLevelGroupItemInfos != null
                && this.BottomLevelGroupsIndexTree != null
                && this.BottomLevelGroupsIndexTree.Count > 0;
        }

        /// <summary>
        /// Treats the tree value at i as the end offset of group i, so group index starts where
        /// group index-1 ends. With values 100, 250, 400, index 2 gives GetValue(1) = 250 and index
        /// 0 gives 0. An index past the end is clamped to the last value: index 5 gives GetValue(2)
        /// = 400, the total length.
        /// </summary>
        public double GetGroupOffset(int index)
        {
            if (!this.HasGroups() || index <= 0)
            {
                return 0;
            }
            return this.BottomLevelGroupsIndexTree.GetValue(Math.Min(this.BottomLevelGroupsIndexTree.Count, index) - 1);
        }

        public double GetGroupLength(int index)
        {
            // Difference of consecutive start offsets. With values 100, 250, 400, group 1 has
            // length 250 - 100 = 150. Any index at or past the count clamps both offsets to the
            // total and yields 0.
            return this.GetGroupOffset(index + 1) - this.GetGroupOffset(index);
        }

        public IGroupItemInfo GetGroupByIdentifier(IGroupIdentifier groupIdentifier)
        {
            if (!this.HasGroups())
            {
                return null;
            }

            IServiceProvider serviceProvider = this.scheduleView.GetServiceProvider();
            GroupIterationService groupIterationService = serviceProvider.GetServiceOrThrow<GroupIterationService>();
            // The group's position is the number of groups TakeTo yields in iteration order, minus
            // one. An empty sequence gives -1, which the range check below turns into null.
            int groupIndex = groupIterationService.GetGroups().TakeTo(groupIdentifier).Count() - 1;

            if (groupIndex < 0 || groupIndex >= this.BottomLevelGroupItemInfos.Count)
            {
                return null;
            }
            return this.BottomLevelGroupItemInfos[groupIndex];
        }

        public ITimePoint GetTick(int index)
        {
            // Out-of-range indexes snap to the first or last tick, so callers may pass index - 1
            // or index + 2 without checking bounds.
            return this.Ticks[Math.Max(0, Math.Min(index, this.Ticks.Count - 1))];
        }

        /// <summary>
        /// In vertical orientation, X and Y are swapped so that callers can always treat X as the
        /// time axis and Y as the group axis.
        /// </summary>
        public Point SwapCoordinates(Point point)
        {
            if (this.scheduleView.EffectiveOrientation == Orientation.Horizontal)
            {
                return point;
            }
            return new Point(point.Y, point.X);
        }

        public Point TranslateToAbsoluteCoordiates(Point point)
        {
            // Adds the scroll offsets, turning a viewport point into a point in the scrolled
            // content.
            return new Point(point.X + this.scheduleView.HorizontalOffset, point.Y + this.scheduleView.VerticalOffset);
        }

        public Point TranslateToRelativeCoordiates(Point point)
        {
            // Inverse of TranslateToAbsoluteCoordiates.
            return new Point(point.X - this.scheduleView.HorizontalOffset, point.Y - this.scheduleView.VerticalOffset);
        }

        public int GetTickIndex(long ticks)
        {
            // Maps a time value in ticks to its slot index in the time ruler tree.
            return this.TimeRulerIndexTree.GetIndex(ticks);
        }

        public int GetTicksCount()
        {
            return this.TimeRulerIndexTree.Count;
        }

        public DateTime? SnapDateToGroup(DateTime baseDateTime)
        {
            // Picks the last group date at or before the given time, relying on the group infos
            // being in ascending date order; null when no group has a date at or before it.
            return this.BottomLevelGroupItemInfos.Select(gr => gr.GetGroupbyDate()).LastOrDefault(d => d.HasValue && d.Value <= baseDateTime);
        }

        public Point TransFromPointToHighlightPanel(Point point)
        {
            // Converts a point from the host element's coordinates into the highlight panel's
            // coordinates.
            return this.GetHighlightDecorationsPanelTransformFromRoot().Transform(point);
        }

        public FrameworkElement GetHost()
        {
            return ScheduleViewBase.GetHost(this.scheduleView);
        }

        private GeneralTransform GetHighlightDecorationsPanelTransformFromRoot()
        {
            FrameworkElement elementHost = this.GetHost();
            HighlightPanel highlightDecorationsPanel = this.scheduleView.ScheduleViewHighlightPanel;
            if (elementHost != null && highlightDecorationsPanel != null)
            {
                // When the host or the panel is missing, an identity transform is returned, so
                // callers always get a usable transform.
                return elementHost.TransformToDescendant(highlightDecorationsPanel);
            }

            return PositioningHelper.IdentityTransform;
        }

        private ITickProvider GetMinorTickLengthProvider()
        {
            if (this.scheduleView.ActiveViewDefinitionInternal != null)
            {
                return this.scheduleView.ActiveViewDefinitionInternal.GetMinorTickLength();
            }
            return null;
        }

        private bool GetShouldRoundAppointmentToMinTimerulerLength()
        {
            if (this.scheduleView.ActiveViewDefinitionInternal != null)
            {
                return this.scheduleView.ActiveViewDefinitionInternal.GetShouldRoundAppointmentToMinorTickLength();
            }

            return false;
        }
    }
}
