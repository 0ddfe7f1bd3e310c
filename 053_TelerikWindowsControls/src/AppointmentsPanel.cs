/*
 * Lays out a schedule view's group headers, week headers, tick panels and appointment containers
 * inside one panel. On the first measure after a reset, AddHeaders builds the header tree from the
 * owner's root headers and flattens its leaves into BottomLevelHeaders in display order. Each
 * measure then sizes header levels and fills an IndexTree whose slot i holds leaf i's length along
 * the stacking axis and whose GetValue(i) is used as the running total through i. The scroll
 * offset is turned into a visible leaf range, so only appointments in that range are measured and
 * the ones scrolled out are recycled. Arrange reuses those lengths, the per-level maxima and each
 * container's CalculatedRect, so ScrollIntoView, GetLength and ArrangeOverride depend on state
 * left by MeasureOverride.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ScheduleView;
using Calendar = System.Globalization.Calendar;
using IDateSpan = Telerik.Windows.Controls.ScheduleView.IDateSpan;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A panel owned by a ScheduleViewBase; nearly every size it computes is read back from or
    /// written to that owner.
    /// </summary>
    public class AppointmentsPanel : Panel
    {
        /// <summary>
        /// Horizontal orientation stacks the bottom-level groups along Y and scrolls them with
        /// VerticalOffset, with header levels laid along X; Vertical swaps the two axes throughout
        /// the file.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(AppointmentsPanel), new FrameworkPropertyMetadata(ScheduleViewBase.DefaultOrientation));
        /// <summary>
        /// Unbounded size, used so that group headers report their natural desired size.
        /// </summary>
        private static Size infinity = new Size(double.PositiveInfinity, double.PositiveInfinity);
        /// <summary>
        /// Largest header-axis thickness of any week header; added to the summed level maxima and
        /// used to shift headers past the week header column or row.
        /// </summary>
        private double weekHeaderMaxLength;
        /// <summary>
        /// Largest header-axis thickness per group level, indexed by Level - 1; reallocated on
        /// every measure with one entry per group description, so the maxima restart from zero.
        /// </summary>
        private double[] headerMaxLengthLevels;
        /// <summary>
        /// Write cursor into IndexTree while GetCalculatedRenderLength walks the tree; reset to 0
        /// before each rebuild.
        /// </summary>
        private int treeIndex;
        /// <summary>
        /// Largest stacking-axis desired length of any leaf header, passed to level-1 headers in
        /// UpdateHeaderAvailableSize.
        /// </summary>
        private double maxBottomLevelDesiredLength;
        private Size arrangeSize;
        /// <summary>
        /// Leaf headers in depth-first order; position i here matches IndexTree slot i and the
        /// Info.Index given to the header.
        /// </summary>
        private List<GroupHeader> bottomLevelHeaders = new List<GroupHeader>();
        /// <summary>
        /// One record per calendar week of date headers, in the order they were met while building
        /// the tree.
        /// </summary>
        private List<WeekGroupHeaders> weekHeaders = new List<WeekGroupHeaders>();

        /// <summary>
        /// Turns clipping on by default, so appointments and headers scrolled past the panel edges
        /// are not painted outside it.
        /// </summary>
        static AppointmentsPanel()
        {
            ClipToBoundsProperty.OverrideMetadata(typeof(AppointmentsPanel), new PropertyMetadata(true));
        }

        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// MeasureOverride, ArrangeOverride and RecycleAll return early while this is null; the
        /// other members use it directly, so it must be set before they run.
        /// </summary>
        internal ScheduleViewBase ScheduleView { get; set; }

        /// <summary>
        /// Built in UpdateIndexTree, reallocated only when the leaf count changes, and set to null
        /// by ClearIndexTree.
        /// </summary>
        internal IndexTree IndexTree { get; private set; }

        internal List<GroupHeader> BottomLevelHeaders
        {
            get
            {
                return this.bottomLevelHeaders;
            }
        }

        /// <summary>
        /// Index of the first leaf touched by the scroll offset; set by RecycleAppointments and -1
        /// after ClearIndexTree.
        /// </summary>
        private int FirstVisibleBottomLevelIndex { get; set; }

        /// <summary>
        /// Index of the last leaf processed by the visible-leaf loop in MeasureOverride; -1 after
        /// ClearIndexTree.
        /// </summary>
        private int LastVisibleBottomLevelIndex { get; set; }

        /// <summary>
        /// False forces the next measure to rebuild the header tree, BottomLevelHeaders and the
        /// week records.
        /// </summary>
        private bool ContainersGenerated { get; set; }

        /// <summary>
        /// Kept on the owner; MeasureOverride stores the header-axis desired length minus the fixed
        /// appointment panel length, and ArrangeOverride copies it to ScheduleView.HeadersLength.
        /// </summary>
        private double HeadersLength
        {
            get
            {
                return this.ScheduleView.HeadersLengthInternal;
            }

            set
            {
                this.ScheduleView.HeadersLengthInternal = value;
            }
        }

        private bool IsGroupedByDate
        {
            get
            {
                return this.ScheduleView != null && this.ScheduleView.IsGroupedByDate;
            }
        }

        /// <summary>
        /// Drops every cached maximum and the index tree so the next measure recomputes them, but
        /// keeps the generated headers in place.
        /// </summary>
        internal void InvalidateHeadersCalculations()
        {
            this.maxBottomLevelDesiredLength = 0;
            this.weekHeaderMaxLength = 0;
            this.headerMaxLengthLevels = null;
            this.ClearIndexTree();
        }

        /// <summary>
        /// Returns every group header and week header to the owner's pool and empties both leaf
        /// lists; ContainersGenerated goes false so the next measure regenerates the tree.
        /// </summary>
        internal void RecycleAll()
        {
            if (this.ScheduleView == null)
            {
                return;
            }

            this.maxBottomLevelDesiredLength = 0;
            this.ContainersGenerated = false;
            this.InvalidateHeadersCalculations();

            this.RecycleWeekHeaders();

            // Nothing was generated, so there is nothing to recycle.
            if (this.ScheduleView.Children.Count == 0 && (this.BottomLevelHeaders == null || this.BottomLevelHeaders.Count == 0))
            {
                return;
            }

            // Roots first, then the descendants collected by GetSubGroups for each root that has
            // children, so each generated header is recycled.
            List<GroupHeader> flattenSubGroups = new List<GroupHeader>();
            var rootHeaders = this.ScheduleView.Children;
            if (rootHeaders != null)
            {
                flattenSubGroups.AddRange(rootHeaders);
                foreach (var item in rootHeaders)
                {
                    if (item.Children.Any())
                    {
                        List<GroupHeader> itemChildren = GetSubGroups(item);
                        flattenSubGroups.AddRange(itemChildren);
                    }
                }
            }

            int count = flattenSubGroups.Count;
            for (int i = 0; i < count; i++)
            {
                this.ScheduleView.RecycleGroupHeader(flattenSubGroups[i]);
            }

            // The positioning data mirrors BottomLevelHeaders, so both are emptied together.
            this.BottomLevelHeaders.Clear();
            this.ScheduleView.PositioningData.BottomLevelGroupItemInfos.Clear();
        }

        /// <summary>
        /// Finds the leaf header for a date, a group key or a set of resources, then sets the
        /// stacking-axis scroll offset only if that leaf lies at or beyond the visible edges, or if
        /// top-left alignment is asked for.
        /// </summary>
        internal void ScrollIntoView(object item, IList resources, bool alightToTopLeft)
        {
            bool isHorizontal = this.Orientation == Orientation.Horizontal;
            bool isDateTimeItem = item is DateTime;
            object itemToScrollTo = isDateTimeItem ? ((DateTime)item).Date : item;

            if (isDateTimeItem)
            {
                DateTime datetime = (DateTime)item;
                // A day column runs from DayStartTime to the same time on the next day, so with
                // DayStartTime 08:00 a time of 03:00 on the 5th belongs to the column of the 4th.
                if (datetime.TimeOfDay < this.ScheduleView.ActiveViewDefinition.DayStartTime)
                {
                    itemToScrollTo = ((DateTime)item).Date.AddDays(-1);
                }
            }

            // In month view each leaf covers GetDuration from its own date; the last leaf starting
            // strictly before the target is chosen, and if the target falls inside its span the
            // leaf's start date is used instead, e.g. a 7-day leaf from the 1st takes a target of
            // the 3rd.
            if (isDateTimeItem && this.ScheduleView.IsInMonthView)
            {
                DateTime datetime = (DateTime)itemToScrollTo;
                var closestGroupHeader = this.BottomLevelHeaders.LastOrDefault(gr => gr.GetGroupbyDate().Value < datetime);
                if (closestGroupHeader != null)
                {
                    if (datetime < closestGroupHeader.GetGroupbyDate().Value.Add(this.ScheduleView.GetDuration()))
                    {
                        itemToScrollTo = closestGroupHeader.GetGroupbyDate().Value;
                    }
                }
            }

            GroupHeader headerToScrollTo = null;
            foreach (var header in this.BottomLevelHeaders)
            {
                bool matchesOurItem;

                // With resources, a leaf matches on its resource keys with dates skipped;
                // otherwise it matches when its own group key equals the target.
                if (resources != null)
                {
                    var ourItemKeys = AppointmentsHelper.GetParentKeysAndSelf(header.Info, skipDates: true);
                    matchesOurItem = AppointmentsHelper.IsInGroup(ourItemKeys, resources, this.ScheduleView.GetGroupByResourceTypeNames());
                }
                else
                {
                    matchesOurItem = itemToScrollTo.Equals(header.GroupKey);
                }

                if (matchesOurItem)
                {
                    // When grouped by date, a resource match also needs the target date among the
                    // leaf's own and parent keys, or the search moves on to the next leaf.
                    if (this.IsGroupedByDate)
                    {
                        var parentKeys = AppointmentsHelper.GetParentKeysAndSelf(header.Info, skipDates: false);

                        if (!parentKeys.Contains(itemToScrollTo)) continue;
                        headerToScrollTo = header;
                        break;
                    }

                    headerToScrollTo = header;
                    break;
                }
            }

            if (headerToScrollTo != null)
            {
                var tickIndex = this.BottomLevelHeaders.IndexOf(headerToScrollTo);
                // A leaf strictly between the first and last visible indices is already on screen,
                // so the offset stays as it is.
                if (alightToTopLeft || tickIndex <= this.FirstVisibleBottomLevelIndex || tickIndex >= this.LastVisibleBottomLevelIndex)
                {
                    // Backward scrolling or alignment puts the leaf's leading edge at the viewport
                    // start; forward scrolling puts its trailing edge at the viewport end.
                    var shouldScrollToPrevious = tickIndex <= this.FirstVisibleBottomLevelIndex || alightToTopLeft;

                    double position;

                    if (tickIndex == 0)
                    {
                        position = 0;
                    }
                    else
                    {
                        // GetValue of the previous index is where this leaf starts: with leaves of
                        // 100 and a target index 5, backward gives GetValue(4) = 500, while
                        // forward uses GetValue(5) = 600.
                        if (shouldScrollToPrevious)
                        {
                            tickIndex--;
                        }

                        position = this.IndexTree.GetValue(tickIndex);
                    }

                    double extentLength = isHorizontal ? this.ScheduleView.ExtentHeight : this.ScheduleView.ExtentWidth;
                    double viewportLength = isHorizontal ? this.ScheduleView.ViewportHeight : this.ScheduleView.ViewportWidth;

                    // Forward case continued: 600 minus a 250 viewport gives 350, which makes the
                    // leaf's trailing edge meet the viewport end.
                    var adjustedPosition = position - (shouldScrollToPrevious ? 0 : viewportLength);
                    double offset = position;

                    // When subtracting the viewport would go below zero, the unadjusted position
                    // is kept instead of a negative offset.
                    if (adjustedPosition >= 0)
                    {
                        offset = Math.Min(extentLength, adjustedPosition);
                    }

                    // Whichever branch ran, the offset never exceeds the extent length.
                    offset = Math.Min(offset, extentLength);

                    // Horizontal orientation stacks the leaves vertically, so VerticalOffset is
                    // the one moved.
                    if (isHorizontal)
                    {
                        this.ScheduleView.VerticalOffset = offset;
                    }
                    else
                    {
                        this.ScheduleView.HorizontalOffset = offset;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stacking-axis pixel span from the leaf of the appointment's first day to the
        /// leaf of its last day, or NaN unless grouped by date with a built index tree.
        /// </summary>
        internal double GetLength(IDateSpan appointment)
        {
            // Starts before DayStartTimeCache move to the previous day; an end exactly at the day
            // start also counts as the previous day because of the strict comparison, so with day
            // start 00:00, Mon 00:00 to Wed 00:00 spans Mon and Tue.
            DateTime start = appointment.Start.TimeOfDay >= this.ScheduleView.DayStartTimeCache ? appointment.Start.Date : appointment.Start.Date.AddDays(-1);
            DateTime end = appointment.End.TimeOfDay > this.ScheduleView.DayStartTimeCache ? appointment.End.Date : appointment.End.Date.AddDays(-1);
            if (this.IsGroupedByDate && this.IndexTree != null)
            {
                var leftGroupHeader = this.BottomLevelHeaders.FirstOrDefault(gr => start.Equals(gr.GroupKey));
                var rightGroupHeader = this.BottomLevelHeaders.FirstOrDefault(gr => end.Equals(gr.GroupKey));

                bool isEndDateInCollection = false;
                // A start date without its own leaf falls back to the first leaf.
                if (leftGroupHeader == null)
                {
                    leftGroupHeader = this.BottomLevelHeaders.FirstOrDefault();
                }

                // An end date without its own leaf falls back to the last leaf, and that leaf's
                // own length is then added once more to the trailing edge.
                if (rightGroupHeader == null)
                {
                    rightGroupHeader = this.BottomLevelHeaders.LastOrDefault();
                    isEndDateInCollection = true;
                }

                if (leftGroupHeader != null && rightGroupHeader != null)
                {
                    int leftIndex = this.BottomLevelHeaders.IndexOf(leftGroupHeader);
                    int rightIndex = this.BottomLevelHeaders.IndexOf(rightGroupHeader);

                    var trailingEdge = this.IndexTree.GetValue(rightIndex);
                    if (isEndDateInCollection)
                    {
                        trailingEdge += this.IndexTree[rightIndex];
                    }

                    // The leading edge is the running total through the leaf before the start
                    // leaf; with leaves of 100, left 2 and right 4 give 500 - 200 = 300, three
                    // days.
                    if (leftIndex > 0)
                    {
                        leftIndex--;
                        var leadingEdge = this.IndexTree.GetValue(leftIndex);
                        return trailingEdge - leadingEdge;
                    }
                    else
                    {
                        return trailingEdge;
                    }
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Builds the header tree when needed, sizes headers and the index tree, measures only the
        /// appointments of visible leaves plus all-day items, and reports the size needed for
        /// headers and groups.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.ScheduleView != null)
            {
                // Runs before the readiness check, so the logical scroll is set up even when
                // measuring stops at the base panel.
                this.ScheduleView.InitializeLogicalScroll();
            }

            if (this.ScheduleView == null || this.ScheduleView.ActiveViewDefinitionInternal == null || !this.ScheduleView.IsInitialized)
            {
                return base.MeasureOverride(availableSize);
            }

            bool isHorizontal = this.Orientation == Orientation.Horizontal;
            Size oldSize = this.ScheduleView.PanelAvailableSize;

            // A change of the available stacking-axis length forces headers to be remeasured, and
            // the space is redistributed only when the view definition has StretchGroupHeaders on.
            bool forceRemeasureGroupHeaders = isHorizontal && availableSize.Height != oldSize.Height ||
                !isHorizontal && !availableSize.Width.Equals(oldSize.Width);

            bool redistributeAvailableSpace = this.ScheduleView.ActiveViewDefinitionInternal == null || !this.ScheduleView.ActiveViewDefinitionInternal.StretchGroupHeaders ? false : forceRemeasureGroupHeaders;
            this.ScheduleView.PanelAvailableSize = availableSize;

            // Finite sizes become the rounded viewport; an infinite time-axis size takes the
            // minimum time ruler extent, while an infinite stacking-axis size is handled after the
            // desired size is known.
            if (!double.IsInfinity(availableSize.Height))
            {
                this.ScheduleView.ViewportHeight = Math.Round(availableSize.Height);
            }
            else if (!isHorizontal)
            {
                this.ScheduleView.ViewportHeight = this.ScheduleView.GetMinTimerulerExtent();
            }

            if (!double.IsInfinity(availableSize.Width))
            {
                this.ScheduleView.ViewportWidth = Math.Round(availableSize.Width);
            }
            else if (isHorizontal)
            {
                this.ScheduleView.ViewportWidth = this.ScheduleView.GetMinTimerulerExtent();
            }

            List<GroupHeader> headers = this.ScheduleView.Children;
            Size desiredSize = new Size();

            // Added to the header-axis desired size here and subtracted again before HeadersLength
            // is stored, so HeadersLength holds header levels, week headers and the all-day area.
            double fixedLength = this.ScheduleView.GetAppointmentPanelLength();
            // Minimum appointment length on the stacking axis; used as the default length of every
            // IndexTree slot when a tree is allocated.
            double previousItemLength = isHorizontal ? this.ScheduleView.MinAppointmentHeight : this.ScheduleView.MinAppointmentWidth;
            // Tick panels get unbounded room along the stacking axis and the full available
            // time-axis length.
            Size tickPanelAvailableSize = isHorizontal ? new Size(availableSize.Width, double.PositiveInfinity) : new Size(double.PositiveInfinity, availableSize.Height);

            this.headerMaxLengthLevels = new double[this.ScheduleView.ActualGroupDescriptions.Count()];

            bool initialize = !this.ContainersGenerated;

            ViewDefinitionBase viewDefinition = this.ScheduleView.ActiveViewDefinition;
            bool showWeeksHeaders = viewDefinition != null && viewDefinition.GetShowWeekGroupHeaders();
            // The first measure after RecycleAll regenerates the tree; walking roots depth-first
            // makes BottomLevelHeaders come out in display order.
            if (initialize)
            {
                this.ContainersGenerated = true;
                this.BottomLevelHeaders.Clear();
                this.ScheduleView.PositioningData.BottomLevelGroupItemInfos.Clear();

                System.Globalization.Calendar calendar = viewDefinition.Calendar;
                CalendarWeekRule weekRule = viewDefinition.CalendarWeekRule;
                DayOfWeek firstDayOfWeek = this.ScheduleView.GetFirstDayOfWeek();

                foreach (GroupHeader header in headers)
                {
                    this.AddHeaders(header, isHorizontal, showWeeksHeaders, calendar, weekRule, firstDayOfWeek);
                }

                ////during initialization there are no week headers so grouping week headers by dates is required after they are added
                if (this.ScheduleView.IsGroupedByDate && !this.ScheduleView.IsInMonthView && headers.Count > 0)
                {
                    // Each week record lists its headers in insertion order, so the first and last
                    // entries are the week's edge days.
                    foreach (WeekGroupHeaders weekHeader in this.weekHeaders)
                    {
                        var first = weekHeader.GroupHeadersInWeek.FirstOrDefault();
                        if (first != null)
                        {
                            first.DataItemProxy.IsFirstDayOfWeek = true;
                        }

                        var last = weekHeader.GroupHeadersInWeek.LastOrDefault();
                        if (last != null)
                        {
                            last.DataItemProxy.IsLastDayOfWeek = true;
                        }
                    }
                }
            }

            // The stacking-axis length that leaf headers may share.
            double availableLength = isHorizontal ? availableSize.Height : availableSize.Width;
            // Headers are remeasured on a rebuild, on redistribution, or when any level-1 header
            // reports a change.
            bool remeasureGroupHeaders = this.UpdateHeaderAvailableSize(headers, availableLength, isHorizontal, initialize, redistributeAvailableSpace) || redistributeAvailableSpace;

            // Must run before the visible loop, which reads leaf lengths and running totals from
            // the tree.
            this.UpdateIndexTree(headers, isHorizontal, previousItemLength, remeasureGroupHeaders);

            if (remeasureGroupHeaders)
            {
                this.ScheduleView.CalculateAppointmentItemRenderRectangle();
            }

            // Week headers are kept only when grouped by date with week headers shown; otherwise
            // they go back to the pool and their length is reset.
            if (this.ScheduleView.IsGroupedByDate && showWeeksHeaders != false && headers.Count > 0)
            {
                foreach (var weekHeader in this.weekHeaders)
                {
                    this.UpdateWeekHeadersMaxDesiredSize(weekHeader, isHorizontal);
                }
            }
            else
            {
                this.RecycleWeekHeaders();
            }

            // Refreshes FirstVisibleBottomLevelIndex from the current offset before the visible
            // loop below reads it.
            this.RecycleAppointments();
            int bottomLevelRows = this.BottomLevelHeaders.Count;
            if (bottomLevelRows > 0)
            {
                // Horizontal example: three leaves of 120 with level maxima 40 and 30 and week
                // headers of 20 give Height 360 and Width 90, before the fixed and all-day lengths
                // are added.
                double indexTreeSum = this.IndexTree.GetValue(bottomLevelRows - 1);
                double maxLevelSum = this.headerMaxLengthLevels.Sum() + this.weekHeaderMaxLength;
                if (isHorizontal)
                {
                    desiredSize.Height = indexTreeSum;
                    desiredSize.Width = maxLevelSum;
                }
                else
                {
                    desiredSize.Height = maxLevelSum;
                    desiredSize.Width = indexTreeSum;
                }
            }
            else
            {
                // With no leaves the owner supplies appointment containers over the visible time
                // span itself, and its minimum length becomes the stacking-axis size.
                var expandSpan = this.ScheduleView.GetVisibleTimeSpan();
                var visibleAppoinemntItems = this.ScheduleView.GetAppointmentContainers(expandSpan, availableLength);
                MeasureAppointmentContainers(visibleAppoinemntItems);

                double minLength = this.ScheduleView.CalculatedMinLength;
                if (!isHorizontal)
                {
                    desiredSize.Width = minLength;
                }
                else
                {
                    desiredSize.Height = minLength;
                }
            }

            if (isHorizontal)
            {
                desiredSize.Width += fixedLength;
            }
            else
            {
                desiredSize.Height += fixedLength;
            }

            // The length budget is the available length plus how far the offset has scrolled into
            // the first visible leaf; e.g. offset 250 with GetValue(1) = 200 and first index 2
            // adds 50, so the partly hidden leaf does not use up space.
            double length = availableLength;
            if (this.BottomLevelHeaders.Count > 0)
            {
                if (this.FirstVisibleBottomLevelIndex < 0)
                {
                    this.FirstVisibleBottomLevelIndex = 0;
                }

                int startIndex = this.FirstVisibleBottomLevelIndex;
                double firstVisibleOffset = 0;
                if (startIndex > 0)
                {
                    firstVisibleOffset = this.IndexTree.GetValue(startIndex - 1);
                }

                var horizontalOffset = this.ScheduleView.HorizontalOffset;
                var verticalOffset = this.ScheduleView.VerticalOffset;

                var lastOffset = isHorizontal ? verticalOffset : horizontalOffset;
                length += lastOffset - firstVisibleOffset;

                for (int i = startIndex; i < bottomLevelRows; i++)
                {
                    // Updated on each pass, so after the loop it holds the last leaf that fit in
                    // the budget.
                    this.LastVisibleBottomLevelIndex = i;
                    GroupHeader header = this.BottomLevelHeaders[i];

                    this.UpdateTickPanel(header, isHorizontal, tickPanelAvailableSize);

                    double maxLength = this.IndexTree[i];
                    double previousMaxLength = i > 0 ? this.IndexTree.GetValue(i - 1) : 0;

                    var topLeft = new Point(horizontalOffset, verticalOffset);
                    var viewportSize = new Size();

                    if (isHorizontal)
                    {
                        // In leaf coordinates the viewport starts where the leaf is cut by the
                        // scroll (offset 250, leaf starting at 200: Y = 50) and is no longer than
                        // what remains of the leaf or of the budget.
                        topLeft.Y = Math.Max(0, verticalOffset - previousMaxLength);
                        // The time-axis size is the available width minus the header part of the
                        // desired width; adding fixedLength back cancels it out of
                        // desiredSize.Width.
                        viewportSize.Width = Math.Max(0, availableSize.Width - desiredSize.Width + fixedLength);
                        viewportSize.Height = Math.Max(0, Math.Min(maxLength - topLeft.Y - header.Padding.Bottom - header.BorderThickness.Bottom, length));
                    }
                    else
                    {
                        topLeft.X = Math.Max(0, horizontalOffset - previousMaxLength);
                        viewportSize.Width = Math.Max(0, Math.Min(maxLength - topLeft.X, length));
                        viewportSize.Height = Math.Max(0, availableSize.Height - desiredSize.Height + fixedLength);
                    }

                    var viewport = new Rect(topLeft, viewportSize);
                    var visibleDateSpan = header.GetGroupbyDate();

                    var visibleTimeSpan = this.ScheduleView.GetVisibleTimeSpan(visibleDateSpan);
                    IEnumerable<AppointmentItem> currentContainers;
                    // With custom appointment sizes, a header that is not expanded asks for
                    // month-view containers clipped to the viewport, while an expanded header
                    // recomputes its rectangles and takes every item.
                    if (this.ScheduleView.AllowCustomAppointmentSize)
                    {
                        currentContainers = new List<AppointmentItem>();

                        if (!header.IsExpanded == true)
                        {
                            currentContainers = header.GetAppointmentContainersForMonthView(visibleTimeSpan, viewport);
                        }
                        else
                        {
                            header.CalculateAppointmentItemRenderRectangle();
                            currentContainers = header.AppointmentItems.ToList();
                        }

                        MeasureAppointmentContainers(currentContainers);
                    }
                    else
                    {
                        currentContainers = header.GetAppointmentContainers(visibleTimeSpan, viewport);
                        MeasureAppointmentContainers(currentContainers);
                    }

                    // Stop once the leaves processed so far fill the available length plus the
                    // hidden part of the first leaf.
                    length -= maxLength;

                    if (DoubleUtil.LessThanOrClose(length, 0))
                    {
                        break;
                    }
                }

                // UpdateTickPanel recurses into children, so every visible header can get or lose
                // a tick panel.
                foreach (var rootHeader in headers)
                {
                    this.UpdateTickPanel(rootHeader, isHorizontal, tickPanelAvailableSize);
                }

                // Forced rebuild: a leaf with a tick panel gets the time ruler length added to its
                // slot, so lengths may have changed.
                this.UpdateIndexTree(headers, isHorizontal, previousItemLength, true);
            }

            // The all-day area has its calculated thickness on the header axis and the full
            // desired stacking length.
            var allDayAreaSize = isHorizontal ?
                new Size(this.ScheduleView.CalculatedAllDayAreaLength, desiredSize.Height) :
                new Size(desiredSize.Width, this.ScheduleView.CalculatedAllDayAreaLength);

            IDateSpan visibleRange = this.ScheduleView.VisibleRange;

            var allDayAppointments = this.GetAllDayAppointmentItems(headers, visibleRange, allDayAreaSize, isHorizontal);
            this.MeasureAppointmentContainers(allDayAppointments);

            if (isHorizontal)
            {
                desiredSize.Width += this.ScheduleView.CalculatedAllDayAreaLength;
            }
            else
            {
                desiredSize.Height += this.ScheduleView.CalculatedAllDayAreaLength;
            }

            // Stored before clamping, then reduced by fixedLength.
            if (isHorizontal)
            {
                this.HeadersLength = desiredSize.Width;
            }
            else
            {
                this.HeadersLength = desiredSize.Height;
            }

            this.HeadersLength -= fixedLength;

            // The owner receives the unclamped size; only the value returned to the layout system
            // is clamped to the available size.
            this.ScheduleView.PanelDesiredSize = desiredSize;

            this.ScheduleView.OnAppointmentsPanelMeasured();

            desiredSize.Width = Math.Min(desiredSize.Width, availableSize.Width);
            desiredSize.Height = Math.Min(desiredSize.Height, availableSize.Height);

            // With an unbounded stacking axis the viewport along it takes the desired length
            // instead.
            if (double.IsInfinity(availableSize.Height) && isHorizontal == true)
            {
                this.ScheduleView.ViewportHeight = Math.Round(desiredSize.Height);
            }
            else if (double.IsInfinity(availableSize.Width) && !isHorizontal)
            {
                this.ScheduleView.ViewportWidth = Math.Round(desiredSize.Width);
            }

            return desiredSize;
        }

        /// <summary>
        /// Positions week headers, group headers, tick panels and appointments from the lengths
        /// measured earlier, shifting along the stacking axis by the scroll offset.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            this.arrangeSize = finalSize;

            if (this.ScheduleView == null || this.ScheduleView.ActiveViewDefinitionInternal == null)
            {
                return base.ArrangeOverride(finalSize);
            }

            bool isHorizontal = this.Orientation == Orientation.Horizontal;
            List<GroupHeader> headersSource = this.ScheduleView.Children;
            this.ScheduleView.HeadersLength = this.HeadersLength;
            // A negative stacking-axis start makes the whole header block scroll with the offset.
            Point topLeft = (isHorizontal) ? new Point(0, -this.ScheduleView.VerticalOffset) : new Point(-this.ScheduleView.HorizontalOffset, 0);

            bool isGrouping = this.ScheduleView.IsGrouping;

            // when grouping, we need to arrange all the elements (with the appropriate offset)

            // when not grouping, the headers themselves are not arranged, but some of their elements are - need to arrange only the appointments
            if (isGrouping)
            {
                // Week headers stack along the stacking axis, each as long as the summed lengths
                // of its days, and the group headers then start past the widest of them.
                Point weekHeadersTopLeft = topLeft;

                if (this.ScheduleView.ActiveViewDefinitionInternal.GetShowWeekGroupHeaders())
                {
                    foreach (var weekHeader in this.weekHeaders)
                    {
                        var groupHeader = weekHeader.WeekGroupHeader;
                        Rect rect;
                        if (isHorizontal)
                        {
                            rect = new Rect(weekHeadersTopLeft, new Size(Math.Min(finalSize.Width, this.DesiredSize.Width), weekHeader.ActualCalculatedLength));
                        }
                        else
                        {
                            rect = new Rect(weekHeadersTopLeft, new Size(weekHeader.ActualCalculatedLength, Math.Min(finalSize.Height, this.DesiredSize.Height)));
                        }

                        groupHeader.CalculatedRect = rect;
                        groupHeader.Arrange(rect);

                        if (isHorizontal)
                        {
                            weekHeadersTopLeft.Y += rect.Height;
                        }
                        else
                        {
                            weekHeadersTopLeft.X += rect.Width;
                        }
                    }

                    if (isHorizontal)
                    {
                        topLeft.X += this.weekHeaderMaxLength;
                    }
                    else
                    {
                        topLeft.Y += this.weekHeaderMaxLength;
                    }
                }

                // All-day items start where the header block ends on the header axis.
                var desiredArrangeSize = this.ArrangeHeaders(headersSource, topLeft, isHorizontal);

                this.ArrangeAllDayAppointments(topLeft, desiredArrangeSize, this.ScheduleView.GetGeneratedAppointmentContainers(), isHorizontal);
            }
            else
            {
                // arrangeOverride for not grouped scheduleview is the same as for groups - when it's not grouped
                // the offset is 0
                this.ArrangeAppointments(this.ScheduleView.GetGeneratedAppointmentContainers(), topLeft, isHorizontal, false);
            }

            this.ScheduleView.OnAppointmentsPanelArranged();

            return finalSize;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // No peer when automation is disabled, the base peer in explicit mode, and the panel's
            // own peer otherwise.
            AutomationMode mode = AutomationManager.AutomationMode;
            switch (mode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Explicit:
                    return base.OnCreateAutomationPeer();
                case AutomationMode.Test:
                case AutomationMode.AutomationPeersForAll:
                default:
                    return new AppointmentsPanelAutomationPeer(this);
            }
        }

        private static Thickness CombineThickness(Thickness thickness1, Thickness thickness2)
        {
            return new Thickness(
                thickness1.Left + thickness2.Left,
                thickness1.Top + thickness2.Top,
                thickness1.Right + thickness2.Right,
                thickness1.Bottom + thickness2.Bottom);
        }

        /// <summary>
        /// Where children start inside a parent. In vertical layout: x = left margin plus left
        /// border, y = level maximum minus bottom margin; e.g. maximum 30, bottom 2, left 1, border
        /// 1 gives (2, 28). Horizontal swaps the axes.
        /// </summary>
        private static Point GetChildGroupsOffset(double maxDesiredLength, Thickness marginAndPadding, Thickness borderThickness, bool isHorizontal)
        {
            if (!isHorizontal)
            {
                return new Point(
                    x: marginAndPadding.Left + borderThickness.Left,
                    y: maxDesiredLength - marginAndPadding.Bottom);
            }
            else
            {
                return new Point(
                    x: maxDesiredLength - marginAndPadding.Right,
                    y: marginAndPadding.Top + borderThickness.Top);
            }
        }

        /// <summary>
        /// Returns item.Children itself after appending to it the descendants of each original
        /// child; count is read before the loop, so only the original children are expanded at this
        /// level and the recursion expands the deeper ones.
        /// </summary>
        private static List<GroupHeader> GetSubGroups(GroupHeader item)
        {
            var itemChildren = item.Children;
            int count = itemChildren.Count;
            for (int i = 0; i < count; i++)
            {
                var subGroup = itemChildren[i];
                itemChildren.AddRange(GetSubGroups(subGroup));
            }

            return itemChildren;
        }

        /// <summary>
        /// Combines the given headers with the same walk over each header's children, so nested
        /// levels are included as well.
        /// </summary>
        private static IEnumerable<GroupHeader> GetAllGroups(IEnumerable<GroupHeader> rootHeaders)
        {
            return rootHeaders.Append(rootHeaders.SelectMany(gh => GetAllGroups(gh.Children)));
        }

        /// <summary>
        /// Only non-leaf headers contribute here; leaf appointments are gathered per leaf in the
        /// visible loop.
        /// </summary>
        private static IEnumerable<AppointmentItem> GetAllDayAppointmentItems(IEnumerable<GroupHeader> flattenHeaders, IDateSpan visibleRangeSpan, Rect viewport)
        {
            return flattenHeaders
                .Where(gh => !gh.IsBottomLevel)
                .SelectMany(gh => gh.GetAppointmentContainers(visibleRangeSpan, viewport));
        }

        /// <summary>
        /// Collects the owner's own containers for the all-day area together with those of every
        /// non-leaf header, all sized against an all-day viewport placed at the origin.
        /// </summary>
        private IEnumerable<AppointmentItem> GetAllDayAppointmentItems(IEnumerable<GroupHeader> rootHeaders, IDateSpan visibleDateSpan, Size allDayAreaSize, bool isHorizontal)
        {
            var viewport = new Rect(new Point(), allDayAreaSize);
            var length = isHorizontal ? allDayAreaSize.Width : allDayAreaSize.Height;

            var flattenHeaders = GetAllGroups(rootHeaders).ToArray();

            var itemsFromHeaders = GetAllDayAppointmentItems(flattenHeaders, visibleDateSpan, viewport);
            var individualItems = this.ScheduleView.GetAppointmentContainers(visibleDateSpan, length);

            return individualItems.Append(itemsFromHeaders).ToArray();
        }

        /// <summary>
        /// Moves the start on the header axis to the far edge of the given block, then arranges the
        /// items as all-day ones, with no scroll shift and no clipping under the headers.
        /// </summary>
        private void ArrangeAllDayAppointments(Point topLeft, Size size, IEnumerable<AppointmentItem> allDayAppointments, bool isHorizontal)
        {
            if (isHorizontal)
            {
                topLeft.X = size.Width;
            }
            else
            {
                topLeft.Y = size.Height;
            }

            this.ArrangeAppointments(allDayAppointments, topLeft, isHorizontal, true);
        }

        /// <summary>
        /// A header that qualifies and whose first leaf is visible gets a tick panel, which is
        /// created once, added to InternalChildren and given its time ruler settings at creation.
        /// Any other header returns its panel and the check repeats for its children.
        /// </summary>
        private void UpdateTickPanel(GroupHeader header, bool isHorizontal, Size availableSize)
        {
            if (this.ShouldAddTickPanel(header) && this.ThereIsAvailableSpace(header))
            {
                var tickPanel = header.TickPanel;

                if (tickPanel == null)
                {
                    tickPanel = this.ScheduleView.GenerateTickPanel();
                    header.TickPanel = tickPanel;
                    // IsRecycled marks an element that already belongs to InternalChildren, so it
                    // is added only once.
                    if (!tickPanel.IsRecycled)
                    {
                        tickPanel.IsRecycled = true;
                        this.InternalChildren.Add(tickPanel);
                    }

                    tickPanel.TimeRulerHelper = new ScheduleViewBase.TimeRulerHelper(this.ScheduleView)
                    {
                        IsInsideGroupHeader = tickPanel.IsInsideGroupHeader,
                        TimeRulerStart = GetTimeRulerOffset(header),
                        GroupTickLengthProvider = this.ScheduleView.GetGroupTickLengthProvider(),
                        MajorTickLengthProvider = this.ScheduleView.ActiveViewDefinition.GetMajorTickLength(),
                        MinorTickLengthProvider = this.ScheduleView.ActiveViewDefinition.GetMinorTickLength(),
                    };
                }

                tickPanel.DataContext = header;

                tickPanel.Orientation = isHorizontal ? Orientation.Horizontal : Orientation.Vertical;
                // The ruler scrolls along the time axis, which is the opposite axis to the
                // stacking one.
                tickPanel.Offset = isHorizontal ? this.ScheduleView.HorizontalOffset : this.ScheduleView.VerticalOffset;
                tickPanel.InvalidateMeasure();
                tickPanel.Measure(availableSize);
            }
            else
            {
                header.RecycleTickPanel();

                foreach (var child in header.Children)
                {
                    this.UpdateTickPanel(child, isHorizontal, availableSize);
                }
            }
        }

        /// <summary>
        /// Month-view headers keyed by a date, or headers whose name is a time zone, carry a tick
        /// panel.
        /// </summary>
        private bool ShouldAddTickPanel(GroupHeader header)
        {
            return (this.ScheduleView.IsInMonthView && header.GroupKey is DateTime) ||
                    header.DataItemProxy.Name is TimeZoneInfo;
        }

        /// <summary>
        /// Follows first children down to a leaf and checks that its index lies within the visible
        /// range; a non-leaf header with no children fails.
        /// </summary>
        private bool ThereIsAvailableSpace(GroupHeader header)
        {
            while (!header.IsBottomLevel)
            {
                if (header.Children.Count > 0)
                {
                    header = header.Children[0];
                }
                else
                {
                    return false;
                }
            }

            var currentIndex = this.BottomLevelHeaders.IndexOf(header);
            return this.FirstVisibleBottomLevelIndex <= currentIndex &&
                         !(currentIndex > this.LastVisibleBottomLevelIndex);
        }

        /// <summary>
        /// A date header starts its ruler at its date. A time zone header starts at the visible
        /// range start shifted by the difference between the owner's zone and that zone, matched by
        /// DisplayName; 09:00 shown as 11:00 gives +2 hours.
        /// </summary>
        private DateTime GetTimeRulerOffset(GroupHeader header)
        {
            var timeOffset = TimeSpan.Zero;

            var timeZoneId = header.DataItemProxy.Name as TimeZoneInfo;
            if (timeZoneId != null)
            {
                var timeZones = TimeZoneGroupDescription.GetTimeZonesToGroup(this.ScheduleView.TimeZonesSource);
                var timeZone = timeZones.FirstOrDefault(time => time.DisplayName == timeZoneId.DisplayName);
                if (timeZone != null)
                {
                    var now = this.ScheduleView.VisibleRange.Start;
                    timeOffset = ScheduleViewBase.ConvertDateTimeToOneTimeZoneFromAnother(now, this.ScheduleView.TimeZone, timeZone) - now;
                }
            }

            return (header.GroupKey is DateTime) ? ((DateTime)header.GroupKey) : this.ScheduleView.VisibleRange.Start.Add(timeOffset);
        }

        /// <summary>
        /// Adds each container not yet among the panel's children, then, unless custom sizes are
        /// allowed, measures it at its precomputed rectangle clamped to the panel's available size.
        /// </summary>
        private void MeasureAppointmentContainers(IEnumerable<AppointmentItem> appContainers)
        {
            var availableSize = this.ScheduleView.PanelAvailableSize;
            foreach (var container in appContainers)
            {
                if (!container.IsRecycled)
                {
                    this.InternalChildren.Add(container);
                    container.IsRecycled = true;
                }

                if (!this.ScheduleView.AllowCustomAppointmentSize)
                {
                    var rect = container.CalculatedRect;
                    var size = new Size(
                        Math.Min(rect.Width, availableSize.Width),
                        Math.Min(rect.Height, availableSize.Height));

                    container.Measure(size);
                }
            }
        }

        /// <summary>
        /// Rebuilds when there is no tree, when the leaf count changed, or when forced, then fills
        /// the slots in leaf order by walking the roots and publishes leaf infos and the tree to
        /// the owner's positioning data.
        /// </summary>
        private void UpdateIndexTree(List<GroupHeader> containers, bool isHorizontal, double appointmentLength, bool remeasureGroupHeaders)
        {
            bool initialize = this.IndexTree == null || this.IndexTree.Count != this.BottomLevelHeaders.Count ? true : remeasureGroupHeaders;

            if (initialize)
            {
                this.InitializeIndexTree(this.BottomLevelHeaders.Count, appointmentLength);
                this.treeIndex = 0;

                foreach (var container in containers)
                {
                    this.GetCalculatedRenderLength(container, isHorizontal, true, 0, 0, 0, 0);
                }

                this.ScheduleView.PositioningData.BottomLevelGroupItemInfos = this.BottomLevelHeaders.Select(gh=>gh.Info).ToList<IGroupItemInfo>();
                this.ScheduleView.PositioningData.BottomLevelGroupsIndexTree = this.IndexTree;
            }
        }

        /// <summary>
        /// An existing tree of the right size is reused and its slots overwritten; only a change in
        /// count allocates a new one.
        /// </summary>
        private void InitializeIndexTree(int count, double appointmentLength)
        {
            if (this.IndexTree == null || this.IndexTree.Count != count)
            {
                this.IndexTree = new IndexTree(count, appointmentLength);
            }
        }

        /// <summary>
        /// Turns the stacking-axis offset into a new visible leaf range and recycles appointments
        /// of leaves that left it, and of parent groups left with no visible leaf. Unbounded space,
        /// an unchanged range, no leaves or an old first index of -1 stop it early.
        /// </summary>
        private void RecycleAppointments()
        {
            bool isHorizontal = this.Orientation == Orientation.Horizontal;
            var offset = isHorizontal ? this.ScheduleView.VerticalOffset : this.ScheduleView.HorizontalOffset;
            var headerLength = isHorizontal ? this.ScheduleView.PanelAvailableSize.Height : this.ScheduleView.PanelAvailableSize.Width;

            if (double.IsInfinity(headerLength))
            {
                return;
            }

            if (this.IndexTree != null)
            {
                var newFirstIndex = this.IndexTree.GetIndex(offset);
                var oldFirstIndex = this.FirstVisibleBottomLevelIndex;
                // The new first index is stored even when the method returns early, since
                // MeasureOverride reads it next.
                this.FirstVisibleBottomLevelIndex = newFirstIndex;

                var newLastIndex = this.IndexTree.GetIndex(offset + headerLength);
                var oldLastIndex = this.LastVisibleBottomLevelIndex;
                if ((newFirstIndex == oldFirstIndex && newLastIndex == oldLastIndex) || (this.BottomLevelHeaders.Count == 0 || oldFirstIndex == -1))
                {
                    return;
                }

                // Take counts are inclusive, so first 2 and last 5 cover four leaves.
                var newVisibleContainers = this.BottomLevelHeaders.Skip(newFirstIndex).Take(newLastIndex - newFirstIndex + 1);
                var currentVisibleContainers = this.BottomLevelHeaders.Skip(oldFirstIndex).Take(oldLastIndex - oldFirstIndex + 1);

                var newlyVisibleGrouHeaders = newVisibleContainers.Select(g => g.ParentGroup).Where(g => g != null).Distinct();
                var currentVisibleGroupHeaders = currentVisibleContainers.Select(g => g.ParentGroup).Where(g => g != null).Distinct();

                foreach (var groupHeader in currentVisibleGroupHeaders.Except(newlyVisibleGrouHeaders))
                {
                    groupHeader.RecycleAppointmentItems();
                }

                foreach (var container in currentVisibleContainers.Except(newVisibleContainers))
                {
                    container.RecycleAppointmentItems();
                    container.RecycleTickPanel();
                }
            }
        }

        /// <summary>
        /// Writes each leaf's slot length: its calculated length, plus the leading thickness of
        /// ancestors along the first-child path, plus the trailing thickness along the last-child
        /// path, plus the time ruler length outside month view when a tick panel applies. Example:
        /// parent leading 5, trailing 4, two children of 100 give slots of 105 and 104.
        /// </summary>
        private void GetCalculatedRenderLength(GroupHeader header, bool isHorizontal, bool updateIndexTree, double parentLeftMargins, double parentRightMargins, double totalLeftMargins, double totalRightMargins, bool includeTimeRuler = false)
        {
            var margin = header.Margin;
            var borderThickness = header.BorderThickness;
            var padding = header.Padding;
            // Margin, border and padding on the leading side of the stacking axis, added to the
            // first child.
            var lessThanRequiredThickness = isHorizontal ?
                margin.Top + borderThickness.Top + padding.Top :
                margin.Left + borderThickness.Left + padding.Left;
            // The same on the trailing side, added to the last child.
            var greaterThanRequiredThickness = isHorizontal ?
                margin.Bottom + borderThickness.Bottom + padding.Bottom :
                margin.Right + borderThickness.Right + padding.Right;

            if (header.IsBottomLevel)
            {
                var timeRulerPixelLength = 0.0;
                if (header.TickPanel != null || includeTimeRuler)
                {
                    timeRulerPixelLength = this.ScheduleView.TimeRulerLength;
                    header.TimeRulerPixelLength = timeRulerPixelLength;
                }

                this.IndexTree[this.treeIndex] = header.ActualCalculatedLength + totalLeftMargins + totalRightMargins + (this.ScheduleView.IsInMonthView ? 0 : timeRulerPixelLength);

                // containers could be recycled so they must be given new index
                header.Info.Index = this.treeIndex++;
            }
            else
            {
                var children = header.Children;
                int count = children.Count;
                for (int i = 0; i < count; i++)
                {
                    var child = children[i];
                    bool isFirst = i == 0;
                    bool isLast = i == count - 1;

                    // A parent's tick panel adds the ruler length, but the flag travels only to a
                    // first or only child.
                    if (header.TickPanel != null)
                    {
                        includeTimeRuler = true;
                    }

                    if (isFirst && !isLast)
                    {
                        this.GetCalculatedRenderLength(child, isHorizontal, updateIndexTree, lessThanRequiredThickness, 0, totalLeftMargins + lessThanRequiredThickness, 0, includeTimeRuler);
                    }
                    else if (isLast && !isFirst)
                    {
                        this.GetCalculatedRenderLength(child, isHorizontal, updateIndexTree, 0, greaterThanRequiredThickness, 0, totalRightMargins + greaterThanRequiredThickness);
                    }
                    else if (isLast && isFirst)
                    {
                        this.GetCalculatedRenderLength(child, isHorizontal, updateIndexTree, lessThanRequiredThickness, greaterThanRequiredThickness, totalLeftMargins + lessThanRequiredThickness, totalRightMargins + greaterThanRequiredThickness, includeTimeRuler);
                    }
                    else
                    {
                        // Middle children get no accumulated edge thickness.
                        this.GetCalculatedRenderLength(child, isHorizontal, updateIndexTree, lessThanRequiredThickness, greaterThanRequiredThickness, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the header tree depth-first: date headers join a week record, every header is
        /// added to InternalChildren once, leaves are appended to BottomLevelHeaders, and child
        /// headers are created for each displayed sub-group before the header is initialised.
        /// </summary>
        private void AddHeaders(GroupHeader header, bool isHorizontal, bool showWeekHeaders, System.Globalization.Calendar calendar, CalendarWeekRule weekRule, DayOfWeek firstDayOfWeek)
        {
            if (header.GroupKey is DateTime)
            {
                var headerDate = (DateTime)header.GroupKey;

                int weekNumber = calendar.GetWeekOfYear(headerDate, weekRule, firstDayOfWeek);
                header.DataItemProxy.WeekNumber = weekNumber;

                // The latest record with this week number is reused unless it already holds this
                // date or began in an earlier year, so a date in a later year with the same week
                // number starts a new week.
                WeekGroupHeaders currentWeek = this.weekHeaders.Where(wh => wh.WeekNumber == weekNumber).LastOrDefault();
                if (currentWeek == null || currentWeek.WeekDates.Contains(headerDate) || (currentWeek.WeekDates.Count > 0 && headerDate.Year - currentWeek.WeekDates[0].Year > 0))
                {
                    GroupHeader weekHeader = showWeekHeaders == true ?
                        this.ScheduleView.GetGroupHeader() : null;

                    if (weekHeader != null)
                    {
                        if (!weekHeader.IsRecycled)
                        {
                            // Week headers go to the front of the children and get z-index -5, so
                            // they draw beneath group headers at -3.
                            this.InternalChildren.Insert(0, weekHeader);
                            weekHeader.IsRecycled = true;
                        }

                        Panel.SetZIndex(weekHeader, -5);

                        weekHeader.DataItemProxy.WeekNumber = weekNumber;
                    }

                    currentWeek = new WeekGroupHeaders();
                    currentWeek.WeekNumber = weekNumber;
                    currentWeek.WeekGroupHeader = weekHeader;
                    this.weekHeaders.Add(currentWeek);
                }

                // currentWeek is always set at this point, whether found or just created.
                if (currentWeek != null)
                {
                    currentWeek.WeekDates.Add(headerDate);
                    currentWeek.GroupHeadersInWeek.Add(header);
                }
            }

            if (!header.IsRecycled)
            {
                this.InternalChildren.Add(header);
                header.IsRecycled = true;
            }

            Panel.SetZIndex(header, -3);
            header.UpdateOrientation(isHorizontal);

            if (header.IsBottomLevel)
            {
                this.BottomLevelHeaders.Add(header);
            }
            else
            {
                foreach (var itemInfo in header.Info.SubGroupItemInfos)
                {
                    if (itemInfo.ShouldDisplayGroup)
                    {
                        GroupHeader subHeader = this.ScheduleView.GetGroupHeader();
                        if (subHeader != null)
                        {
                            this.ScheduleView.PrepareGroupContainer(subHeader, itemInfo, header);
                            // The child is built before being added to Children, so its own leaves
                            // reach BottomLevelHeaders first and the depth-first order holds.
                            this.AddHeaders(subHeader, isHorizontal, showWeekHeaders, calendar, weekRule, firstDayOfWeek);
                            header.Children.Add(subHeader);
                        }
                    }
                }
            }

            header.Initialize();
        }

        /// <summary>
        /// Measures every header to refresh the level maxima, lets level-1 roots recalculate from
        /// the widest leaf, and sets each root's available length. Returns whether headers must be
        /// remeasured.
        /// </summary>
        private bool UpdateHeaderAvailableSize(List<GroupHeader> headers, double availableLength, bool isHorizontal, bool initialize, bool redistributeAvailableSpace)
        {
            double minLength = 0;
            // Space is shared out only when the length is finite, StretchGroupHeaders is on and
            // every root is level 1.
            bool stretch = double.IsInfinity(availableLength) || !this.ScheduleView.StretchGroupHeaders;

            this.UpdateMaxDesiredSize(headers, isHorizontal);

            bool remeasureGroupHeaders = initialize ? true : redistributeAvailableSpace;
            foreach (var header in headers)
            {
                if (header.Level == 1)
                {
                    bool remeasure = header.Recalculate(this.maxBottomLevelDesiredLength);
                    if (remeasure)
                    {
                        remeasureGroupHeaders = true;
                    }
                }
                else
                {
                    // we are in a group where childrened are visible, so disable stretching
                    stretch = false;
                }

                minLength += header.CalculatedMinLength;
            }

            if (!stretch && DoubleUtil.LessThan(minLength, availableLength))
            {
                //there is free space, so stretch the elements
                double extraLength = availableLength - minLength;

                foreach (GroupHeader groupHeader in headers)
                {
                    double tickCount = groupHeader.CalculatedMinLength;
                    // Spread in proportion to minimum length: roots of 100 and 300 in 600 share an
                    // extra 200 as 50 and 150, giving 150 and 450.
                    tickCount += (tickCount / minLength) * extraLength;
                    groupHeader.SetAvailableLength(tickCount, isHorizontal);
                }
            }
            else if (remeasureGroupHeaders)
            {
                // Without spare space each root gets exactly its minimum length.
                foreach (var groupHeader in headers)
                {
                    var tickCount = groupHeader.CalculatedMinLength;
                    groupHeader.SetAvailableLength(tickCount, isHorizontal);
                }
            }

            return remeasureGroupHeaders;
        }

        /// <summary>
        /// Visits every header in the tree, parents before children.
        /// </summary>
        private void UpdateMaxDesiredSize(List<GroupHeader> headers, bool isHorizontal)
        {
            foreach (var header in headers)
            {
                UpdateMaxDesiredSize(header, isHorizontal);

                this.UpdateMaxDesiredSize(header.Children, isHorizontal);
            }
        }

        /// <summary>
        /// Measures the header unbounded and raises its level's maximum header-axis thickness,
        /// minus the trailing border; a leaf also raises the largest stacking-axis length.
        /// </summary>
        private void UpdateMaxDesiredSize(GroupHeader header, bool isHorizontal)
        {
            header.Measure(infinity);
            var size = header.DesiredSize;

            int index = header.Level - 1;
            double maxDesiredLength = this.headerMaxLengthLevels[index];
            double currentDesiredLength = !isHorizontal ? header.DesiredSize.Height - header.BorderThickness.Bottom : header.DesiredSize.Width - header.BorderThickness.Right;

            // we ignore the margin, because the calculated length assumes the exact parent margin by subtracting the maxDesiredLength (look at GetChildGroupsOffset and SetAvailableLength)
            this.headerMaxLengthLevels[index] = Math.Max(maxDesiredLength, currentDesiredLength);

            if (header.IsBottomLevel)
            {
                currentDesiredLength = isHorizontal ? header.DesiredSize.Height - header.BorderThickness.Bottom : header.DesiredSize.Width - header.BorderThickness.Right;

                this.maxBottomLevelDesiredLength = Math.Max(this.maxBottomLevelDesiredLength, currentDesiredLength);
            }
        }

        /// <summary>
        /// Sums the lengths of the week's days, measures the week header to that stacking length
        /// with the header axis unbounded, and records its header-axis thickness in
        /// weekHeaderMaxLength.
        /// </summary>
        private void UpdateWeekHeadersMaxDesiredSize(WeekGroupHeaders weekHeaders, bool isHorizontal)
        {
            var weekHeadersLength = weekHeaders.GroupHeadersInWeek.Sum(gh => gh.ActualCalculatedLength);
            Size sizeToMeasure;
            if (isHorizontal)
            {
                sizeToMeasure = new Size(double.PositiveInfinity, weekHeadersLength);
            }
            else
            {
                sizeToMeasure = new Size(weekHeadersLength, double.PositiveInfinity);
            }

            var weekHeader = weekHeaders.WeekGroupHeader;
            weekHeaders.ActualCalculatedLength = weekHeadersLength;
            this.ScheduleView.PrepareWeekGroupContainer(weekHeader, weekHeaders.WeekDates, weekHeaders.WeekNumber);

            weekHeader.Measure(sizeToMeasure);
            var desiredSize = weekHeader.DesiredSize;
            if (isHorizontal)
            {
                weekHeadersLength = desiredSize.Width;
            }
            else
            {
                weekHeadersLength = weekHeader.DesiredSize.Height;
            }

            this.weekHeaderMaxLength = Math.Max(this.weekHeaderMaxLength, weekHeadersLength);
        }

        /// <summary>
        /// Returns 0 while the maxima are not allocated or the level is out of range; callers pass
        /// Level - 1 for a header's own level and Level for its children's level.
        /// </summary>
        private double GetMaxDesiredLength(int level)
        {
            if (this.headerMaxLengthLevels != null && level < this.headerMaxLengthLevels.Length)
            {
                return this.headerMaxLengthLevels[level];
            }

            return 0;
        }

        /// <summary>
        /// Places each header at topLeft with its calculated length on the stacking axis and the
        /// rest of the panel's desired size on the header axis. Then it places the tick panel, and
        /// after it either the leaf's appointments or the children and their all-day items. Returns
        /// the stacking length used and the largest header-axis offset reached.
        /// </summary>
        private Size ArrangeHeaders(List<GroupHeader> list, Point topLeft, bool isHorizontal)
        {
            Size desiredSize = new Size();
            foreach (var container in list)
            {
                var maxDesiredLength = this.GetMaxDesiredLength(container.Level - 1);
                var calculatedMinLength = container.ActualCalculatedLength;

                var availableSize = new Size(calculatedMinLength, calculatedMinLength);
                if (isHorizontal)
                {
                    availableSize.Width = Math.Max(0, this.DesiredSize.Width - topLeft.X);
                }
                else
                {
                    availableSize.Height = Math.Max(0, this.DesiredSize.Height - topLeft.Y);
                }

                Rect rect = new Rect(topLeft, availableSize);

                // add a whole tick for the time ruler in the group header,
                // so that its rendering happens over the resizing element as well
                if (container.TickPanel != null && !this.ScheduleView.IsInMonthView)
                {
                    if (isHorizontal)
                    {
                        rect.Height += this.ScheduleView.TimeRulerLength;
                    }
                    else
                    {
                        rect.Width += this.ScheduleView.TimeRulerLength;
                    }
                }

                container.CalculatedRect = rect;

                container.Arrange(rect);

                // Children start past this level's maximum thickness, the padding and border, and
                // the tick panel's thickness.
                Point offsetForChildren = GetChildGroupsOffset(maxDesiredLength, container.Margin, container.BorderThickness, isHorizontal);
                var load = this.ArrangeHeaderTickPanel(rect, offsetForChildren, container, isHorizontal);

                offsetForChildren = offsetForChildren.Offset(GetChildGroupsOffset(0, container.Padding, container.BorderThickness, isHorizontal))
                    .Offset(load);

                var offset = topLeft.Offset(offsetForChildren);

                if (container.IsBottomLevel)
                {
                    // Leaf appointments sit past the all-day area on the header axis.
                    var allDayAreaSize = this.GetAllDayAreaSize(isHorizontal);
                    var arrangeSize = offset.Offset(allDayAreaSize);
                    this.ArrangeAppointments(container.AppointmentItems, arrangeSize, isHorizontal, false);
                }
                else
                {
                    desiredSize = this.ArrangeHeaders(container.Children, offset, isHorizontal);
                    this.ArrangeAllDayAppointments(topLeft, desiredSize, container.AppointmentItems, isHorizontal);
                }

                if (isHorizontal)
                {
                    // The next sibling starts after this rectangle, including any added ruler
                    // length.
                    topLeft.Y += rect.Height;
                    desiredSize.Height += rect.Height;
                    desiredSize.Width = Math.Max(desiredSize.Width, offset.X);
                }
                else
                {
                    topLeft.X += rect.Width;
                    desiredSize.Width += rect.Width;
                    desiredSize.Height = Math.Max(desiredSize.Height, offset.Y);
                }
            }

            return desiredSize;
        }

        /// <summary>
        /// The all-day area takes up space on the header axis only.
        /// </summary>
        private Size GetAllDayAreaSize(bool isHorizontal)
        {
            if (isHorizontal)
            {
                return new Size(this.ScheduleView.CalculatedAllDayAreaLength, 0);
            }
            else
            {
                return new Size(0, this.ScheduleView.CalculatedAllDayAreaLength);
            }
        }

        /// <summary>
        /// Places the tick panel at the leaf position found through the first children, offset by
        /// the children start. Outside month view it is sized by its desired thickness and that
        /// thickness is returned so that children start after it; in month view zero is returned.
        /// </summary>
        private Size ArrangeHeaderTickPanel(Rect headerRect, Point childrenOffset, GroupHeader header, bool isHorizontal)
        {
            if (header.TickPanel != null)
            {
                Point tickPanelOffset = GetHeaderTickPanelOffset(header, isHorizontal);

                Point diff = tickPanelOffset.Offset(childrenOffset);
                headerRect.X += diff.X;
                headerRect.Y += diff.Y;

                if (!this.ScheduleView.IsInMonthView)
                {
                    if (isHorizontal)
                    {
                        headerRect.Height = header.TickPanel.DesiredSize.Height;
                    }
                    else
                    {
                        headerRect.Width = header.TickPanel.DesiredSize.Width;
                    }
                }

                header.TickPanel.InvalidateArrange();
                header.TickPanel.Arrange(headerRect);

                if (!this.ScheduleView.IsInMonthView)
                {
                    if (!isHorizontal)
                    {
                        return new Size(header.TickPanel.DesiredSize.Width, 0);
                    }
                    else
                    {
                        return new Size(0, header.TickPanel.DesiredSize.Height);
                    }
                }
            }

            return new Size();
        }

        /// <summary>
        /// Adds up child offsets down the first-child path, using each child level's maximum, then
        /// adds the all-day area at the leaf.
        /// </summary>
        private Point GetHeaderTickPanelOffset(GroupHeader header, bool isHorizontal)
        {
            var offset = new Point();
            if (header.Children.Any())
            {
                var maxDesiredLength = this.GetMaxDesiredLength(header.Level);
                Point childOffset = GetChildGroupsOffset(maxDesiredLength, header.Margin, header.BorderThickness, isHorizontal);
                Point currentChildOffset = this.GetHeaderTickPanelOffset(header.Children.First(), isHorizontal);
                offset = childOffset.Offset(currentChildOffset);
            }

            if (header.IsBottomLevel)
            {
                return offset.Offset(this.GetAllDayAreaSize(isHorizontal));
            }
            else
            {
                return offset;
            }
        }

        /// <summary>
        /// Arranges each container at its precomputed rectangle moved by offset. Except for all-day
        /// items, offset also carries the time-axis scroll, and any part lying under the headers is
        /// clipped off; an empty rectangle asks the owner to remeasure and stops.
        /// </summary>
        private void ArrangeAppointments(IEnumerable<AppointmentItem> list, Point offset, bool isHorizontal, bool isAllDay)
        {
            // do not use elements measure size. Use calculatedRect
            if (!isAllDay)
            {
                if (isHorizontal)
                {
                    offset.X -= this.ScheduleView.HorizontalOffset;
                }
                else
                {
                    offset.Y -= this.ScheduleView.VerticalOffset;
                }
            }

            double maxHeaderLength = this.ScheduleView.HeadersLength;

            foreach (var container in list)
            {
                var containerRect = container.CalculatedRect;
                if (containerRect.IsEmpty)
                {
                    ////Old appointment was first recycled(with rect == empty) and then passing through arrange - need to remeasure.
                    this.ScheduleView.RemeasureGroupHeaders();
                    return;
                }

                containerRect.X += offset.X;
                containerRect.Y += offset.Y;

                // Example: HeadersLength 90 and a container at X 70 give a clip starting at 20,
                // which hides the first 20 pixels under the headers.
                bool isPositionInsideHeader = (isHorizontal && containerRect.X < maxHeaderLength) || (!isHorizontal && containerRect.Y < maxHeaderLength);

                Point clipPosition = new Point();

                if (isPositionInsideHeader && !isAllDay)
                {
                    if (isHorizontal)
                    {
                        clipPosition.X = maxHeaderLength - containerRect.X;
                    }
                    else
                    {
                        clipPosition.Y = maxHeaderLength - containerRect.Y;
                    }
                }

                var clip = container.Clip as RectangleGeometry;
                if (clip == null)
                {
                    container.Clip = clip = new RectangleGeometry();
                }

                var clipRect = clip.Rect;
                // The clip is replaced only when one of its values differs.
                if (clipRect.X != clipPosition.X ||
                    clipRect.Y != clipPosition.Y ||
                    clipRect.Width != containerRect.Width ||
                    clipRect.Height != containerRect.Height)
                {
                    clip.Rect = new Rect(
                        clipPosition.X,
                        clipPosition.Y,
                        containerRect.Width,
                        containerRect.Height);
                }

                container.Arrange(containerRect);
            }
        }

        /// <summary>
        /// -1 marks that there is no visible range, so the next RecycleAppointments treats it as a
        /// first pass with nothing to recycle.
        /// </summary>
        private void ClearIndexTree()
        {
            this.IndexTree = null;
            this.FirstVisibleBottomLevelIndex = -1;
            this.LastVisibleBottomLevelIndex = -1;
        }

        /// <summary>
        /// Returns the week header elements to the pool; records built with week headers hidden
        /// have none.
        /// </summary>
        private void RecycleWeekHeaders()
        {
            this.weekHeaderMaxLength = 0;
            foreach (var item in this.weekHeaders)
            {
                if (item.WeekGroupHeader != null)
                {
                    this.ScheduleView.RecycleGroupHeader(item.WeekGroupHeader);
                }
            }

            this.weekHeaders.Clear();
        }

        /// <summary>
        /// Dates and headers of one calendar week in insertion order; WeekGroupHeader is null when
        /// week headers are hidden, and ActualCalculatedLength is the summed length of its days
        /// used when arranging.
        /// </summary>
        private class WeekGroupHeaders
        {
            private List<GroupHeader> groupHeadersInWeek = new List<GroupHeader>();
            private List<DateTime> weekDates = new List<DateTime>();

            public int WeekNumber { get; set; }

            public GroupHeader WeekGroupHeader { get; set; }

            public double ActualCalculatedLength { get; set; }

            public List<GroupHeader> GroupHeadersInWeek
            {
                get { return this.groupHeadersInWeek; }
            }

            public List<DateTime> WeekDates
            {
                get { return this.weekDates; }
            }
        }
    }
}
