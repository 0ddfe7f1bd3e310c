/*
 * Computes the panel's scroll extents, offsets and scrollbar visibility, and rebuilds group
 * headers and appointment layout when grouping or the view changes. RegenerateGroupHeaders resets
 * the grouping flags and clears the old containers. It then passes the filtered group descriptions
 * to the data connection and adds a header for each displayed top-level group. Last it runs
 * Initialize, InvalidateCalculations, InvalidateMeasure and UpdateTicks in that order.
 * GetArrangeSize turns an occurrence's slot into a pixel size along and across the time axis. The
 * scrollbar handlers write offsets back unless deferred scrolling holds a thumb drag.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Telerik.Windows.Controls.ScheduleView;
    using Telerik.Windows.Controls.ScheduleView.Snapping;

    public partial class ScheduleViewBase
    {
        /// <summary>
        /// Extent here is only the overflow: desired size minus available size, never below zero.
        /// For example, desired height 1200 and available 800 give ExtentHeight 400, and a
        /// VerticalOffset of 500 is pulled back to 400. The same steps run for the horizontal axis,
        /// and a pending time ruler scroll is replayed at the end.
        /// </summary>
        private void UpdateScrollProperties()
        {
            bool isHorizontal = this.IsHorizontal();
            TimeSpan marginScrollOffset;
            Visibility verticalScrollBarVisibility;
            Visibility horizontalScrollBarVisibility;
            var size = this.PanelAvailableSize;
            // An infinite available height means the panel was measured without a limit, so
            // nothing can scroll: the offset goes to zero and the bar collapses.
            if (!double.IsInfinity(size.Height))
            {
                // In horizontal orientation the vertical axis runs across appointments, so one
                // small step is the minimum appointment height. Otherwise the vertical axis is
                // time, and one small step is a minor tick.
                if (isHorizontal)
                {
                    this.VerticalSmallChange = this.MinAppointmentHeight;
                    this.VerticalLargeChange = GetFiniteValueOrZero(this.PanelAvailableSize.Height);
                }
                else
                {
                    this.VerticalSmallChange = this.timeRulerHelper.MinorTickLength;
                    this.VerticalLargeChange = GetFiniteValueOrZero(this.PanelAvailableSize.Height);
                }

                this.ExtentHeight = Math.Max(0, this.PanelDesiredSize.Height - this.PanelAvailableSize.Height);
                // AreClose absorbs floating-point noise, so an extent that is almost zero counts
                // as no overflow and the offset is reset.
                if (DoubleUtil.AreClose(0, this.ExtentHeight))
                {
                    this.VerticalOffset = 0;
                    verticalScrollBarVisibility = Visibility.Collapsed;
                }
                else
                {
                    verticalScrollBarVisibility = Visibility.Visible;
                    // When the content shrinks, the old offset may lie past the new extent; it is
                    // clamped so the view never scrolls beyond its content.
                    if (DoubleUtil.GreaterThan(this.VerticalOffset, this.ExtentHeight))
                    {
                        this.VerticalOffset = this.ExtentHeight;
                    }
                }
            }
            else
            {
                this.VerticalOffset = 0;
                verticalScrollBarVisibility = Visibility.Collapsed;
            }

            // The user's ScrollBarVisibility setting decides the final state. Only Auto takes the
            // visibility computed above, Disabled and Hidden always collapse, and Visible always
            // shows.
            switch (this.verticalScrollBarVisibilityCache)
            {
                case ScrollBarVisibility.Auto:
                    this.ComputedVerticalScrollBarVisibility = verticalScrollBarVisibility;
                    break;
                case ScrollBarVisibility.Disabled:
                case ScrollBarVisibility.Hidden:
                    this.ComputedVerticalScrollBarVisibility = Visibility.Collapsed;
                    break;
                case ScrollBarVisibility.Visible:
                    this.ComputedVerticalScrollBarVisibility = Visibility.Visible;
                    break;
            }

            size = this.PanelAvailableSize;
            if (!double.IsInfinity(size.Width))
            {
                // Mirrors the vertical case: in horizontal orientation the horizontal axis is
                // time, so one small step is a minor tick.
                if (isHorizontal)
                {
                    this.HorizontalSmallChange = this.timeRulerHelper.MinorTickLength;
                    this.HorizontalLargeChange = GetFiniteValueOrZero(this.PanelAvailableSize.Width);
                }
                else
                {
                    this.HorizontalSmallChange = this.MinAppointmentWidth;
                    this.HorizontalLargeChange = GetFiniteValueOrZero(this.PanelAvailableSize.Width);
                }

                this.ExtentWidth = Math.Max(0, this.PanelDesiredSize.Width - this.PanelAvailableSize.Width);
                if (DoubleUtil.AreClose(0, this.ExtentWidth))
                {
                    this.HorizontalOffset = 0;
                    horizontalScrollBarVisibility = Visibility.Collapsed;
                }
                else
                {
                    horizontalScrollBarVisibility = Visibility.Visible;
                    if (DoubleUtil.GreaterThan(this.HorizontalOffset, this.ExtentWidth))
                    {
                        this.HorizontalOffset = this.ExtentWidth;
                    }
                }
            }
            else
            {
                this.HorizontalOffset = 0;
                horizontalScrollBarVisibility = Visibility.Collapsed;
            }

            switch (this.horizontalScrollBarVisibilityCache)
            {
                case ScrollBarVisibility.Auto:
                    this.ComputedHorizontalScrollBarVisibility = horizontalScrollBarVisibility;
                    break;
                case ScrollBarVisibility.Disabled:
                case ScrollBarVisibility.Hidden:
                    this.ComputedHorizontalScrollBarVisibility = Visibility.Collapsed;
                    break;
                case ScrollBarVisibility.Visible:
                    this.ComputedHorizontalScrollBarVisibility = Visibility.Visible;
                    break;
            }

            // The scroll data is marked valid before a pending time span is replayed. The stored
            // span is cleared before ScrollTimeRuler runs, so it is used only once.
            this.isTimeRulerScrollDataValid = true;
            if (this.oldTimeSpan != null)
            {
                marginScrollOffset = this.oldTimeSpan.Value;
                this.oldTimeSpan = null;
                this.ScrollTimeRuler(marginScrollOffset, true);
            }
        }

        /// <summary>
        /// The flags are reset before the isInitialized check, so an uninitialized view reports no
        /// date grouping, no rounding to day and zero header length.
        /// </summary>
        private void RegenerateGroupHeaders()
        {
            this.IsGroupedByDate = false;
            this.RoundAppointmentDurationToDay = false;
            this.durationIsInitialized = false;
            this.HeadersLength = 0;
            this.enableSmallAppointmentRendering = false;

            if (!this.isInitialized)
            {
                return;
            }

            // Starts again from one collision per slot;
            // InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount raises it later.
            this.MaxIntersectedAppointmentsCount = 1;
            // Editing is ended before the containers are recycled, so no edited item is torn down
            // while it is in use.
            this.EnsureNotEditing();
            this.ClearOldContainers();

            // A null result from GetGroupDescriptions is treated as an empty sequence, which
            // leaves the data connection with no groups.
            IEnumerable<GroupDescription> groupDescriptions = this.GetGroupDescriptions() ?? Enumerable.Empty<GroupDescription>();
            if (this.ActiveViewDefinitionInternal != null)
            {
                this.enableSmallAppointmentRendering = this.ActiveViewDefinitionInternal.GetShouldRoundAppointmentToMinorTickLength();
                // UpdateGroupDescriptor fills in group names and drops every description that ends
                // up with none. IsGroupedByDate needs groups plus at least one
                // DateGroupDescription, and rounding to day also needs a
                // MonthViewGroupDescription.
                using (this.preparingGroups.BeginScope())
                {
                    this.DataConnection.SetGroupingAndFiltering(groupDescriptions.Where(this.UpdateGroupDescriptor));
                    this.IsGroupedByDate = this.DataConnection.HaveGroups && this.DataConnection.GroupDescriptions.OfType<DateGroupDescription>().Any();
                    this.RoundAppointmentDurationToDay = this.IsGroupedByDate && this.DataConnection.GroupDescriptions.OfType<MonthViewGroupDescription>().Any();
                }

                if (this.DataConnection.HaveGroups)
                {
                    // Each top-level group is wrapped at level 1 with no parent and the view's
                    // sub-group filter. Groups whose ShouldDisplayGroup is false get no header.
                    Func<IGroupInfo, bool> subGroupsFilter = this.GetSubGroupsFilter();
                    IEnumerable<GroupItemInfo> groupInfos = this.DataConnection.Groups
                        .Cast<object>()
                        .Select(g => new GroupItemInfo(g as CollectionViewGroup, 1, null, subGroupsFilter));

                    foreach (GroupItemInfo groupInfo in groupInfos)
                    {
                        if (groupInfo.ShouldDisplayGroup)
                        {
                            GroupHeader header = this.GetGroupHeader();
                            this.PrepareGroupContainer(header, groupInfo, null);
                            this.children.Add(header);
                        }
                    }

                    // Automation clients are told that both the column and the row headers went
                    // from empty to the new header list.
                    AutomationPeerHalper.RaiseAutomationPropertyChanged(
                        this,
                        TablePatternIdentifiers.ColumnHeadersProperty,
                        Enumerable.Empty<GroupHeader>(),
                        this.children.ToArray());
                    AutomationPeerHalper.RaiseAutomationPropertyChanged(
                        this,
                        TablePatternIdentifiers.RowHeadersProperty,
                        Enumerable.Empty<GroupHeader>(),
                        this.children.ToArray());
                }
            }

            // This runs even without an active view definition. Headers must exist before
            // Initialize counts columns, and the ticks are refreshed last.
            this.Initialize();
            this.InvalidateCalculations();
            this.InvalidateMeasure();
            this.UpdateTicks();
        }

        /// <summary>
        /// The column-headers automation event is raised before the children are cleared, because
        /// it has to carry the old header list as its previous value.
        /// </summary>
        private void ClearOldContainers()
        {
            if (this.appointmentsPanel != null)
            {
                this.appointmentsPanel.RecycleAll();
            }

            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.Reset();
            }

            AutomationPeerHalper.RaiseAutomationPropertyChanged(
                this,
                TablePatternIdentifiers.ColumnHeadersProperty,
                this.children.ToArray(),
                Enumerable.Empty<GroupHeader>().ToArray());

            this.children.Clear();
            this.special.Clear();
        }

        /// <summary>
        /// Each new appointment container gets its own proxy and the current tooltip settings, and
        /// is hooked into drag and drop before it is returned.
        /// </summary>
        private AppointmentItem GetItemContainer()
        {
            var item = new AppointmentItem();
            item.DataItemProxy = new AppointmentItemProxy();
            this.SetToolTipSettings(this.ToolTipTemplate, this.ToolTipStyle, item);
            this.DragDropHelper.HookToAppointmentItemEvents(item);
            return item;
        }

        private GroupHeader GetGroupContainer()
        {
            GroupHeader item = new GroupHeader();
            item.DataItemProxy = new GroupHeaderProxy();
            return item;
        }

        private void ApplyGroupHeaderStyle(GroupHeader header)
        {
            Style style = null;

            if (this.GroupHeaderStyleSelector != null)
            {
                // With group info, the selector gets the group object; without it, the selector
                // gets the proxy's name.
                object dataItem = header.Info != null ? header.Info.Group : header.DataItemProxy.Name;
                style = this.GroupHeaderStyleSelector.SelectStyle(dataItem, header, this.ActiveViewDefinitionInternal);
            }

            // Called even when no selector is set or it returns null, so EnsureElementStyle also
            // handles the unstyled case.
            EnsureElementStyle(header, style);
        }

        /// <summary>
        /// Length runs along the time axis and height across it; the orientation decides which one
        /// is the width. The span size is 1 when durations round to whole days or appointments do
        /// not stretch. Otherwise it is the slot's ColumnsSpan, which GetAppointmentHeight uses.
        /// </summary>
        private Size GetArrangeSize(
            AppointmentsHelper.AppointmentSlotInfo slotInfo,
            DateTime? groupByDate,
            double appointmentLength,
            double appointmentPanelLength,
            long effectiveTicksPerPixel,
            bool isHorizontal,
            bool allowAppointmentOverlapping,
            bool simpleRendering)
        {
            int appointmentSpanSize = this.PositioningHelper.RoundAppointmentDurationToDay || !this.StretchAppointments ? 1 : slotInfo.ColumnsSpan;
            Occurrence occurrence = slotInfo.Occurrence;
            IAppointment appointment = occurrence.Appointment;

            // With simple rendering, a recurring appointment is measured from its master, not from
            // the single occurrence.
            bool useMasterAppointment = simpleRendering && appointment.IsRecurring();
            var desiredSpan = useMasterAppointment ? (IDateSpan)appointment : occurrence;
            var roundService = this.PositioningHelper.RoundService;
            TimeSpan duration = this.GetDuration();
            double appointmentItemLength;

            // When grouped by date, the rounded span is measured inside that date's column using
            // the view duration. Otherwise it is measured against the cached visible range.
            if (groupByDate.HasValue)
            {
                var effectiveDateSpan = roundService.GetAppointmentDateSpan(desiredSpan);
                appointmentItemLength = Math.Max(0, this.GetAppointmentLength(effectiveDateSpan, appointmentPanelLength, groupByDate.Value, effectiveTicksPerPixel, duration));
            }
            else
            {
                appointmentItemLength = Math.Max(0, this.GetAppointmentLength(desiredSpan, effectiveTicksPerPixel, this.visibleRangeCache));
            }

            double appointmentItemHeight = Math.Max(0, GetAppointmentHeight(appointmentLength, allowAppointmentOverlapping, appointmentSpanSize));

            // The master's span is no use for this occurrence, so a span is rebuilt from the
            // occurrence start to its end time of day. If the end time is earlier than the start
            // time, the span crosses midnight. For example, a start at 22:00 with an end at 02:00
            // ends at 02:00 on the day after the group date.
            if (useMasterAppointment && this.appointmentsPanel != null && this.IsGroupedByDate)
            {
                // PERF: On occurrence recalculation, we must query the neighboring dates to calculate the correct recurrence length. 
                // This is done by taking the end as time of day and recreating the DateSpan of it.
                TimeSpan endTime = occurrence.End.TimeOfDay;
                DateSpan neighboringDateSpan;
                if (endTime < occurrence.Start.TimeOfDay)
                {
                    neighboringDateSpan = new DateSpan(occurrence.Start, groupByDate.Value.Date.AddDays(1).Add(endTime));
                }
                else
                {
                    neighboringDateSpan = new DateSpan(occurrence.Start, occurrence.Start.Date.Add(endTime));
                }

                var neighboringOccurrenceSpan = roundService.GetAppointmentDateSpan(neighboringDateSpan);
                appointmentItemLength = Math.Max(0, this.GetAppointmentLength(neighboringOccurrenceSpan, appointmentPanelLength, groupByDate.Value, effectiveTicksPerPixel, duration));
                appointmentItemHeight = this.appointmentsPanel.GetLength(occurrence);

                // The panel returns NaN when it has no length for this occurrence; the caller then
                // gets Size.Empty.
                if (double.IsNaN(appointmentItemHeight))
                {
                    return Size.Empty;
                }
            }

            if (isHorizontal)
            {
                return new Size(appointmentItemLength, appointmentItemHeight);
            }

            return new Size(appointmentItemHeight, appointmentItemLength);
        }

        /// <summary>
        /// Unlike Recalculate, this also recounts columns and collisions before the minimum length
        /// and render rectangles are recomputed.
        /// </summary>
        private void Initialize()
        {
            this.RecycleAppointmentItems();

            this.InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount();
            this.UpdateCalculatedMinLength();

            this.CalculateAppointmentItemRenderRectangle();
        }

        private void Recalculate()
        {
            this.RecycleAppointmentItems();
            this.UpdateCalculatedMinLength();
            this.CalculateAppointmentItemRenderRectangle();
        }

        /// <summary>
        /// The range starts as the cached visible range. For a by-date group, the start moves to
        /// that date plus the day start time. The end becomes start plus the view duration, except
        /// with simple recurrence rendering, where the visible end is kept.
        /// </summary>
        private IDateSpan GetEffectiveRange(GroupItemInfo groupItemInfo, bool getWholeDay)
        {
            var start = this.visibleRangeCache.Start;
            var end = this.visibleRangeCache.End;

            var groupbyDate = groupItemInfo?.GetGroupbyDate();
            if (groupbyDate != null)
            {
                start = groupbyDate.Value.Add(this.dayStartTimeCache);
                if (!this.EnableSimpleReccurrenceRendering)
                {
                    end = start.Add(this.GetDuration());
                }
            }

            // With getWholeDay, when the time-of-day gap is at most a day, both ends are cut to
            // midnight of their dates.
            if (getWholeDay)
            {
                //PERF: See whether the occurrenceSpan does not exceed a day
                //Set occurrenceSpan range to include whole day if the desired span is until the end of the day
                if (end.TimeOfDay.Subtract(start.TimeOfDay) <= TimeSpan.FromDays(1))
                {
                    start = start.Date;
                    end = end.Date;
                }
            }

            return new DateSpan(start, end);
        }

        /// <summary>
        /// Non-recurring appointments yield master occurrences. Recurring ones use the simple
        /// expansion when it is enabled, and otherwise the full expansion filtered by parent
        /// resources and grouped resource type names.
        /// </summary>
        private IEnumerable<Occurrence> GetOccurrences(IAppointment appointment, IDateSpan effectiveSpan, IEnumerable<IResource> parentKeys)
        {
            if (appointment.IsRecurring())
            {
                if (this.EnableSimpleReccurrenceRendering)
                {
                    return AppointmentsHelper.GetSimpleRecurrenceOccurrences(appointment, effectiveSpan);
                }

                return AppointmentsHelper.GetRecurrenceOccurrences(appointment, effectiveSpan, parentKeys, this.GetGroupByResourceTypeNames());
            }

            return AppointmentsHelper.GetMasterOccurrences(appointment, effectiveSpan);
        }

        private void InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount()
        {
            // Without an appointments source, the groups and the collision count stay as they
            // were.
            if (this.AppointmentsSource == null)
            {
                return;
            }

            bool isGroupedVertically = !this.IsGroupedByDate && !this.IsGrouping;
            // All on an empty description list is true, so an ungrouped view with the all-day area
            // shown counts as day view.
            bool isDayView = this.PositioningHelper.ShowAllDayArea && this.ActualGroupDescriptions.All(gd => gd is DateGroupDescription);

            if (isDayView || isGroupedVertically)
            {
                // Use all day columns only for month and day view
                this.groups = this.GetAppointmentSlotGroupInfos(null, isDayView);
            }
            else
            { // Time axis view
                this.groups = new List<AppointmentsHelper.AppointmentSlotGroupInfo>();
            }

            this.IsHorizontal();
            bool areGroupHeadersRotated = this.AppointmentOverlappingActualValue && !isDayView;

            // When headers are not rotated and slot groups exist, the widest group's column count
            // is the maximum, never below 1. In the all-day case with a date description last, it
            // is instead the largest IntersectedAppointmentsCount among the distinct parents of
            // the bottom-level headers. Otherwise the value stays unchanged.
            if (!areGroupHeadersRotated && this.groups.Any())
            {
                // PERF: Calculate the UI max collisions
                this.MaxIntersectedAppointmentsCount = Math.Max(1, this.groups.Max(g => g.Columns));
            }
            else if (this.PositioningHelper.ShowAllDayArea && this.appointmentsPanel != null && this.appointmentsPanel.BottomLevelHeaders.Any() && this.ActualGroupDescriptions.LastOrDefault() is DateGroupDescription)
            {
                int maxIntersectedAppointments = 1;
                foreach (var gh in this.appointmentsPanel.BottomLevelHeaders.Select(gh => gh.ParentGroup).OfType<GroupHeader>().Distinct())
                {
                    maxIntersectedAppointments = Math.Max(maxIntersectedAppointments, gh.IntersectedAppointmentsCount);
                }

                this.MaxIntersectedAppointmentsCount = maxIntersectedAppointments;
            }

            this.UpdateCalculatedMinLength();
        }

        /// <summary>
        /// Horizontal without the all-day area, or vertical with it, stacks appointments by height;
        /// the other cases use width. For example, MinAppointmentHeight 20 with 3 intersected
        /// appointments gives a CalculatedMinLength of 60.
        /// </summary>
        private void UpdateCalculatedMinLength()
        {
            var isHorizontal = this.IsHorizontal();
            var isDayView = this.PositioningHelper.ShowAllDayArea;
            var isMinorTickDominant = isHorizontal && !isDayView || !isHorizontal && isDayView;

            var minAppoLength = isMinorTickDominant ? this.MinAppointmentHeight : this.MinAppointmentWidth;
            this.CalculatedMinLength = minAppoLength * this.MaxIntersectedAppointmentsCount;
        }

        /// <summary>
        /// This works as a filter that also builds the group names. A resource description is
        /// dropped when there is no ResourceTypesSource or no type matches its name, ignoring case.
        /// A date description builds names from the visible range, the group filter and the time
        /// zone.
        /// </summary>
        private bool UpdateGroupDescriptor(GroupDescription descriptor)
        {
            if (descriptor is ResourceGroupDescription resourceGroupDescription)
            {
                if (this.ResourceTypesSource == null)
                {
                    return false;
                }

                IResourceType resourceType = this.ResourceTypesSource
                    .OfType<IResourceType>()
                    .FirstOrDefault(r => r.Name.Equals(resourceGroupDescription.ResourceType, StringComparison.OrdinalIgnoreCase));
                if (resourceType == null)
                {
                    return false;
                }

                resourceGroupDescription.CreateGroupNames(this);
            }
            else if (descriptor is DateGroupDescription dateGroupDescription)
            {
                dateGroupDescription.CreateGroupNames(
                    this.VisibleRange.Start,
                    this.VisibleRange.End,
                    this.GetGroupFilter(),
                    this.TimeZone);
            }
            else if (descriptor is TimeZoneGroupDescription timeZoneGroupDescription)
            {
                timeZoneGroupDescription.CreateGroupNames(this);
            }

            // Only descriptions that end up with at least one group name are kept.
            return descriptor != null && descriptor.GroupNames.Any();
        }

        private void UpdatePixelLength()
        {
            this.EffectivePixelLength = this.GetPixelLength();
        }

        private void UpdateOrientation()
        {
            this.EffectiveOrientation = this.GetOrientation();
        }

        private void UpdateStretchGroupHeaders()
        {
            this.StretchGroupHeaders = this.ActiveViewDefinitionInternal != null && this.ActiveViewDefinitionInternal.StretchGroupHeaders;
        }

        /// <summary>
        /// Each provider setter in TimeRulerHelper regenerates items when the value changes.
        /// Without a view definition, only the minor and major providers are cleared, and the group
        /// provider is kept.
        /// </summary>
        private void UpdateTicks()
        {
            if (this.ActiveViewDefinitionInternal != null)
            {
                this.timeRulerHelper.MinorTickLengthProvider = this.ActiveViewDefinitionInternal.GetMinorTickLength();
                this.timeRulerHelper.MajorTickLengthProvider = this.ActiveViewDefinitionInternal.GetMajorTickLength();
                this.timeRulerHelper.GroupTickLengthProvider = this.GetGroupTickLengthProvider();
            }
            else
            {
                this.timeRulerHelper.MinorTickLengthProvider = this.timeRulerHelper.MajorTickLengthProvider = null;
            }
        }

        /// <summary>
        /// Marks the time ruler scroll data stale and the helper's containers ungenerated, then
        /// asks the ruler panel to measure again.
        /// </summary>
        private void RecreateTimeRulerItems()
        {
            this.isTimeRulerScrollDataValid = false;

            if (this.timeRulerHelper != null)
            {
                this.timeRulerHelper.RecreateContainers();
            }

            if (this.TimeRulerPanel != null)
            {
                this.TimeRulerPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// The automation event carries the old offset and the new value, so it is raised before
        /// the offset changes.
        /// </summary>
        private void HorizontalScrollChanged(object sender, ScrollEventArgs e)
        {
            AutomationPeerHalper.RaiseAutomationPropertyChanged(
                this,
                ScrollPatternIdentifiers.HorizontalScrollPercentProperty,
                this.HorizontalOffset,
                e.NewValue);

            bool shouldUpdate = this.ShouldUpdate(e);
            if (shouldUpdate)
            {
                this.HorizontalOffset = e.NewValue;
            }
        }

        private void VerticalScrollChanged(object sender, ScrollEventArgs e)
        {
            AutomationPeerHalper.RaiseAutomationPropertyChanged(
                this,
                ScrollPatternIdentifiers.VerticalScrollPercentProperty,
                this.VerticalOffset,
                e.NewValue);

            bool shouldUpdate = this.ShouldUpdate(e);
            if (shouldUpdate)
            {
                this.VerticalOffset = e.NewValue;
            }
        }

        /// <summary>
        /// Thumb drags update the offset live only without deferred scrolling. Every other scroll
        /// type, such as line or page steps, always applies.
        /// </summary>
        private bool ShouldUpdate(ScrollEventArgs e)
        {
            switch (e.ScrollEventType)
            {
                case ScrollEventType.ThumbPosition:
                case ScrollEventType.ThumbTrack:
                    return !this.IsDeferredScrollingEnabled;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Walks the header tree depth-first; bottom-level headers have no children to visit.
        /// </summary>
        private void InvalidateGroupHeaderMeasure(List<GroupHeader> list, Orientation orientation)
        {
            foreach (GroupHeader header in list)
            {
                header.InvalidateCalculatedSize();
                header.Orientation = orientation;
                if (!header.IsBottomLevel)
                {
                    this.InvalidateGroupHeaderMeasure(header.Children, orientation);
                }
            }
        }

        /// <summary>
        /// The selection and the current date are set before scrolling, so the occurrence's day is
        /// shown when ScrollIntoView runs.
        /// </summary>
        private void NavigateToOccurrence(Occurrence occurrenceToShow)
        {
            this.SelectedAppointment = occurrenceToShow;
            this.CurrentDate = occurrenceToShow.Start.Date;
            this.ScrollIntoView(occurrenceToShow);
        }

        /// <summary>
        /// Header caches are cleared and headers remeasured before Recalculate. The ruler and tick
        /// panels are then rebuilt from the new layout.
        /// </summary>
        private void InvalidateCalculations()
        {
            if (this.appointmentsPanel != null)
            {
                this.appointmentsPanel.InvalidateHeadersCalculations();
            }

            this.RemeasureGroupHeaders();
            this.Recalculate();
            this.timeRulerHelper.RecreateContainers();
            this.InvalidatePanels();

            var tickPanels = this.TickPanelDisplayData.GetDisplayedElements();
            foreach (var tickPanel in tickPanels)
            {
                tickPanel.InvalidateMeasure();
                tickPanel.Reset();
            }
        }

        /// <summary>
        /// Each header is reinitialized and its appointment items recycled, then its children are
        /// visited unless it is bottom level.
        /// </summary>
        private void InvalidateIntersectedAppointments(List<GroupHeader> headers)
        {
            foreach (var header in headers)
            {
                header.Initialize();
                header.RecycleAppointmentItems();
                if (!header.IsBottomLevel)
                {
                    this.InvalidateIntersectedAppointments(header.Children);
                }
            }
        }

        /// <summary>
        /// Gives internal callers access to private members of the schedule view by forwarding each
        /// call to it.
        /// </summary>
        internal class InternalTestHook
        {
            private ScheduleViewBase scheduleView;

            public InternalTestHook(ScheduleViewBase schedule)
            {
                this.scheduleView = schedule;
            }

            public void SetAppointmentSelectionHelper(IAppointmentSelectionHelper helper)
            {
                this.scheduleView.SetAppointmentSelectionHelper(helper);
            }

            public double GetMinTimerulerExtent()
            {
                return this.scheduleView.GetMinTimerulerExtent();
            }

            public double GetMaxTimerulerExtent()
            {
                return this.scheduleView.GetMaxTimerulerExtent();
            }
        }
    }
}
