/*
 * Handles touch, keyboard and mouse-wheel input for the scheduler and turns points on screen into
 * time slots, selections and decoration rectangles. Pinch gestures change the timeline ruler's
 * minimum extent. Touch drags pass positions, measured against the highlight panel, to the slot
 * drag helper, and semantic zoom moves to a coarser or finer view while keeping the date under the
 * point current. GetSlot maps a point to a time and then to a slot, which SelectArea and
 * TrySelectArea hand to the selection behavior along with a state built from modifier keys and the
 * selection anchor. The static IsInGroup overloads match group keys against resources and back
 * both slot-to-group checks and resource intersection, while CalculateDecorationRectangle places a
 * block inside its group and clips it through GetRectangleThatFitsScheduleview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Controls.ScheduleView.Snapping;

namespace Telerik.Windows.Controls
{
    using Telerik.Windows.Input.Touch;

    public partial class ScheduleViewBase
    {
        /// <summary>
        /// Compares the new pinch factor with the cached one and reacts only when they differ by
        /// more than 0.01. A shrinking factor lowers MinTimeRulerExtent by TimeLineZoomExtent,
        /// clamped at zero, and a growing factor raises it by the same step. For example, with a
        /// cached 1.0 and a new factor of 0.95, the extent drops one step and the cache becomes
        /// 0.95. Views other than timeline views keep the old cache but still mark the event
        /// handled.
        /// </summary>
        private void OnPinch(object sender, PinchEventArgs args)
        {
            // Without the highlight panel the gesture is left unhandled for other handlers.
            if (this.ScheduleViewHighlightPanel == null)
            {
                return;
            }

            if (Math.Abs(this.cachedZoomFactor - args.Factor) > 0.01)
            {
                TimelineViewDefinition tlvd = this.ActiveViewDefinition as TimelineViewDefinition;

                if (tlvd != null)
                {
                    if (this.cachedZoomFactor > args.Factor)
                    {
                        tlvd.MinTimeRulerExtent = Math.Max(0, this.GetMinTimerulerExtent() - ScheduleViewBase.TimeLineZoomExtent);
                    }
                    else
                    {
                        tlvd.MinTimeRulerExtent = this.GetMinTimerulerExtent() + ScheduleViewBase.TimeLineZoomExtent;
                    }

                    this.cachedZoomFactor = args.Factor;
                }
            }
            else
            {
                // Changes below the threshold still move the cache and leave the event unhandled,
                // so a pinch made only of steps of 0.01 or less never changes the extent.
                this.cachedZoomFactor = args.Factor;
                return;
            }

            args.Handled = true;
        }

        /// <summary>
        /// Highlights the slot under the finger first, then gives the drag helper the start point
        /// in highlight-panel coordinates, the same space OnDrag later uses.
        /// </summary>
        private void OnDragStarted(object sender, TouchEventArgs args)
        {
            Point positionOnScheduleView = args.GetTouchPoint(this).Position;
            this.TryHighlightSlot(positionOnScheduleView);
            this.slotDragHelper.PrepareForDrag(args.GetTouchPoint(this.highlightPanel).Position);
            args.Handled = true;
        }

        /// <summary>
        /// Each touch-drag stage marks its event handled so it stops routing to further handlers.
        /// </summary>
        private void OnDrag(object sender, TouchEventArgs args)
        {
            var position = args.GetTouchPoint(this.highlightPanel).Position;
            slotDragHelper.DoDrag(position);
            args.Handled = true;
        }

        private void OnDragFinished(object sender, TouchEventArgs args)
        {
            slotDragHelper.StopDrag();
            args.Handled = true;
        }

        /// <summary>
        /// Reads the date under the point before switching views, because the mapping depends on
        /// the current layout. Setting CurrentDate afterwards brings that date into the new view.
        /// If NextViewOut returns the current index, only the date changes.
        /// </summary>
        private void SemanticZoomOut(Point originalPoint)
        {
            var time = this.GetDateByPoint(originalPoint);
            (this as RadScheduleView).ActiveViewDefinitionIndex = this.NextViewOut();
            this.CurrentDate = time;
        }

        /// <summary>
        /// Zooming out goes from a plain day view to week, or to month if there is no week view,
        /// and from week to month. The first matching definition in the collection wins. Day views
        /// are tested with week views excluded, so a week view is not handled as a day. Any other
        /// case returns the active index, which leaves the view unchanged.
        /// </summary>
        private int NextViewOut()
        {             
            RadScheduleView scheduler = this as RadScheduleView;

            if (ActiveViewDefinition is DayViewDefinition && !(ActiveViewDefinition is WeekViewDefinition))
            {
                if (scheduler.ViewDefinitions.Any(v => v is WeekViewDefinition))
                {
                    var viewDefinitions = scheduler.ViewDefinitions.ToList();
                    return viewDefinitions.FindIndex(v => v is WeekViewDefinition);
                }
                else if (scheduler.ViewDefinitions.Any(v => v is MonthViewDefinition))
                {
                    var viewDefinitions = scheduler.ViewDefinitions.ToList();
                    return viewDefinitions.FindIndex(v => v is MonthViewDefinition);
                }

                return scheduler.ActiveViewDefinitionIndex;
            }
            if (ActiveViewDefinition is WeekViewDefinition)
            {
                if (scheduler.ViewDefinitions.Any(v => v is MonthViewDefinition))
                {
                    var viewDefinitions = scheduler.ViewDefinitions.ToList();
                    return viewDefinitions.FindIndex(v => v is MonthViewDefinition);
                }                
            }

            return scheduler.ActiveViewDefinitionIndex;
        }

        /// <summary>
        /// The reverse of NextViewOut: week goes to a plain day view, and month goes to week, or to
        /// day if there is no week view. When no target exists, the active index is returned.
        /// </summary>
        private int NextViewIn()
        {
            RadScheduleView scheduler = this as RadScheduleView;

            if (ActiveViewDefinition is WeekViewDefinition)
            {
                if (scheduler.ViewDefinitions.Any(v => v is DayViewDefinition && !(v is WeekViewDefinition)))
                {
                    var viewDefinitions = scheduler.ViewDefinitions.ToList();
                    return viewDefinitions.FindIndex(v => v is DayViewDefinition && !(v is WeekViewDefinition));
                }

                return scheduler.ActiveViewDefinitionIndex;
            }
            if (ActiveViewDefinition is MonthViewDefinition)
            {
                if (scheduler.ViewDefinitions.Any(v => v is WeekViewDefinition))
                {
                    var viewDefinitions = scheduler.ViewDefinitions.ToList();
                    return viewDefinitions.FindIndex(v => v is WeekViewDefinition);
                }
                else if (scheduler.ViewDefinitions.Any(v => v is DayViewDefinition && !(v is WeekViewDefinition)))
                {
                    var viewDefinitions = scheduler.ViewDefinitions.ToList();
                    return viewDefinitions.FindIndex(v => v is DayViewDefinition);
                }
            }

            return scheduler.ActiveViewDefinitionIndex;
        }

        private void SemanticZoomIn(Point originalPoint)
        {
            var time = this.GetDateByPoint(originalPoint);
            (this as RadScheduleView).ActiveViewDefinitionIndex = this.NextViewIn();
            this.CurrentDate = time;
        }

        /// <summary>
        /// Converts the point from this control's coordinates into the highlight panel's before
        /// asking the positioning service for a time; without the panel the origin (0,0) is used.
        /// </summary>
        private DateTime GetDateByPoint(Point originalPoint)
        {
            var positioningService = this.GetServiceProvider().GetServiceOrThrow<PositioningHelper>();
            var point = this.ScheduleViewHighlightPanel == null ? default(Point) : this.TransformToVisual(this.ScheduleViewHighlightPanel).Transform(originalPoint);
            var time = positioningService.GetTimeForPoint(point);

            return time;
        }

        /// <summary>
        /// Averages the two touch positions, for example (10,20) and (30,40) give (20,30).
        /// </summary>
        private Point CalculateMiddlePoint(TouchPoint firstPoint, TouchPoint secondPoint)
        {
            var middlePoint = new Point((firstPoint.Position.X + secondPoint.Position.X) / 2, (firstPoint.Position.Y + secondPoint.Position.Y) / 2);
            return middlePoint;
        }

        /// <summary>
        /// Navigation keys are consumed only when nothing handled them earlier and no inline edit
        /// is running, so an editor keeps its arrows and Tab. Base OnKeyDown runs in every case,
        /// after navigation.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var data = new NavigationData(this.EffectiveOrientation, this);
            if (!e.Handled && !this.IsInlineEditing)
            {
                switch (e.Key)
                {
                    case Key.Left:
                    case Key.Up:
                    case Key.Right:
                    case Key.Down:
                    case Key.Tab:
                    case Key.PageUp:
                    case Key.PageDown:
                    case Key.Home:
                    case Key.End:
                        this.NavigationBehavior.Navigate(data, this.GetDirection(e.Key));
                        e.Handled = true;
                        break;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Maps each navigation key to a direction; Tab goes backwards while Shift is held.
        /// </summary>
        private NavigationDirection GetDirection(Key key)
        {
            switch (key)
            {
                case Key.Left:
                    return NavigationDirection.Left;
                case Key.Up:
                    return NavigationDirection.Up;
                case Key.Right:
                    return NavigationDirection.Right;
                case Key.Down:
                    return NavigationDirection.Down;
                case Key.Tab:
                    return KeyboardHelper.IsShift ? NavigationDirection.Previous : NavigationDirection.Next;
                case Key.PageUp:
                    return NavigationDirection.PageUp;
                case Key.PageDown:
                    return NavigationDirection.PageDown;
                case Key.Home:
                    return NavigationDirection.First;
                case Key.End:
                    return NavigationDirection.Last;
                default:
                    return NavigationDirection.Next;
            }
        }

        /// <summary>
        /// Gives the date a slot is compared against in date grouping. In month view this is the
        /// first day of the slot's week under the control's first-day setting, for example a
        /// Wednesday slot with Monday as first day gives that Monday; otherwise it is the slot's
        /// calendar date.
        /// </summary>
        private DateTime GetDateHeader(Slot slot)
        {
            if (this.IsInMonthView)
            {
                return CalendarHelper.GetFirstDayOfWeek(slot.Start, this.GetFirstDayOfWeek());
            }
            return slot.Start.Date;
        }

        /// <summary>
        /// A slot belongs to a group when its resources match the group's key chain and, for
        /// date-grouped headers, when the header date also equals GetDateHeader for the slot.
        /// </summary>
        private bool DoesGroupIntersectsWithSlot(IGroupItemInfo info, Slot slot)
        {
            var keys = AppointmentsHelper.GetParentKeysAndSelf(info, true).ToList();

            var isInGroup = IsInGroup(keys, slot.Resources);

            if (isInGroup)
            {
                if (info.GetGroupbyDate().HasValue)
                {
                    DateTime? headerDate = info.GetGroupbyDate();
                    var date = this.GetDateHeader(slot);

                    return headerDate.HasValue && headerDate.Value == date;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Has two modes, chosen by whether the key list holds a null.
        /// </summary>
        internal static bool IsInGroup(List<object> keys, System.Collections.IList resources)
        {
            bool isInGroup = true;
            // Without null keys this is a subset test: every key must appear in resources. Empty
            // resources fail unless the key list is also empty, so keys [A] against [] gives
            // false, while keys [] against [A] gives true.
            if (!keys.Contains(null))
            {
                if (resources.Count == 0)
                {
                    isInGroup = false;
                }

                if (resources.Count == 0 && keys.Count == 0)
                {
                    isInGroup = true;
                }

                foreach (object key in keys)
                {
                    if (!resources.Contains(key))
                    {
                        isInGroup = false;
                        break;
                    }
                }
            }
            else
            {
                // With a null key the match must be exact. Nulls are removed from the caller's
                // list in place, then every remaining key must be present and the counts must be
                // equal. For example, [null, A] matches [A] but not [A, B].
                keys.RemoveAll(item => item == null);

                foreach (object key in keys)
                {
                    if (key != null && !resources.Contains(key))
                    {
                        isInGroup = false;
                        break;
                    }
                }

                if (resources.Count != keys.Count)
                {
                    isInGroup = false;
                }
            }

            return isInGroup;
        }

        /// <summary>
        /// Uses the group's parent keys plus its own key, the same chain
        /// DoesGroupIntersectsWithSlot builds.
        /// </summary>
        internal static bool IsInGroup(Slot slot, IGroupItemInfo info)
        {
            var keys = AppointmentsHelper.GetParentKeysAndSelf(info, true).ToList();

            return IsInGroup(keys, slot.Resources);
        }

        /// <summary>
        /// Keeps only resources whose ResourceType names one of the given types, then reports a
        /// match if either filtered list is a subset of the other. OfType drops nulls, so only the
        /// subset branch of IsInGroup applies. For example, [A] and [A, B] intersect, and an empty
        /// filtered side intersects any other list because IsInGroup([], [A]) is true.
        /// </summary>
        internal static bool AreResourcesCollectionIntersect(IEnumerable<IResource> resources1, IEnumerable<IResource> resources2, IEnumerable<IResourceType> resourcesTypes)
        {
            var intersectingResources1 = resources1.Where(res => resourcesTypes.Any(type => type.Name == res.ResourceType)).OfType<object>().ToList();
            var intersectingResources2 = resources2.Where(res => resourcesTypes.Any(type => type.Name == res.ResourceType)).OfType<object>().ToList();

            return IsInGroup(intersectingResources1, intersectingResources2) ||
                   IsInGroup(intersectingResources2, intersectingResources1);
        }

        /// <summary>
        /// Works out where a decoration block sits along the time axis, then moves it across into
        /// its group's band. For a date-grouped header, timing starts at the group date plus the
        /// day start time within the header's calculated length. Otherwise it starts at the visible
        /// range within the whole panel. The length is clamped at zero before positioning.
        /// </summary>
        internal Rect CalculateDecorationRectangle(IDecorationBlock decorationBlock, GroupHeader groupHeader)
        {
            var roundService = this.PositioningHelper.RoundService;
            double availableSize = this.GetAppointmentPanelLength();
            var ticksPerPixel = this.EffectiveTicksPerPixel;

            bool isHorizontal = this.IsHorizontal();

            var rounded = roundService.GetAppointmentDateSpan(decorationBlock);

            var info = decorationBlock.GroupItemInfo;
            DateTime? date = info?.GetGroupbyDate();

            var occurrenceRounded = roundService.GetAppointmentDateSpan(decorationBlock);

            double length;
            double availableLength;
            DateTime startTime;

            if (date.HasValue)
            {
                startTime = date.Value.Add(this.GetDayStartTime());
                availableLength = groupHeader.CalculatedMinLength;

                if (this.EnableSimpleReccurrenceRendering
                    && decorationBlock.Occurrence != null && decorationBlock.Occurrence.IsRecurring())
                {
                    // With simple recurrence rendering, a recurring occurrence is reduced to its
                    // time-of-day duration starting at its own start, for example 09:00 to 10:30
                    // gives 1.5 hours.
                    var occurrenceDuration = occurrenceRounded.End.TimeOfDay - occurrenceRounded.Start.TimeOfDay;

                    occurrenceRounded = roundService.GetAppointmentDateSpan(
                        new DateSpan(occurrenceRounded.Start, occurrenceRounded.Start.Add(occurrenceDuration)));
                }

                length = this.GetAppointmentLength(
                    occurrenceRounded,
                    availableSize,
                    startTime,
                    ticksPerPixel,
                    this.GetDuration());
            }
            else
            {
                startTime = this.VisibleRange.Start;
                availableLength = this.GetAppointmentPanelLength();
                length = this.GetAppointmentLength(occurrenceRounded, ticksPerPixel, this.visibleRangeCache);
            }

            length = Math.Max(0, length);

            var timeSlot = rounded;

            if (!this.IsInMonthView)
            {
                timeSlot = rounded;
            }

            var position = this.GetAppointmentTopLeft(timeSlot, startTime, availableLength, 0, ticksPerPixel, isHorizontal);

            //// compensate for grouping
            int index = info != null ? info.Index : -1;
            // Cross-axis size: height when horizontal, width when vertical.
            double totalLength = isHorizontal ? this.DesiredSize.Height : this.DesiredSize.Width;
            // Without group info (index -1) the block spans the whole desired size across the
            // axis.
            double groupLength = index == -1 ? totalLength : this.PositioningData.GetGroupLength(index);
            double groupOffset = this.PositioningData.GetGroupOffset(index);

            // Subtracting the scroll offsets turns panel coordinates into viewport coordinates
            // before the group offset is added.
            position.Y -= this.VerticalOffset;
            position.X -= this.HorizontalOffset;

            if (isHorizontal)
            {
                position.Y += groupOffset;
            }
            else
            {
                position.X += groupOffset;
            }

            if (isHorizontal)
            {
                // Skips the header's time-ruler strip so the block doesn't cover it and shortens
                // the cross length to match.
                if (groupHeader != null && groupHeader.TimeRulerPixelLength > 0)
                {
                    groupLength = Math.Max(0, groupLength - groupHeader.TimeRulerPixelLength);
                    position.Y += groupHeader.TimeRulerPixelLength;
                }
            }
            else
            {
                if (groupHeader != null && groupHeader.TimeRulerPixelLength > 0)
                {
                    groupLength = Math.Max(0, groupLength - groupHeader.TimeRulerPixelLength);
                    position.X += groupHeader.TimeRulerPixelLength;
                }

                // In vertical orientation time runs along Y, so the time length becomes the height
                // and the group length becomes the width.
                var oldLength = length;
                length = groupLength;
                groupLength = oldLength;
            }

            return this.GetRectangleThatFitsScheduleview(position.X, position.Y, length, groupLength);
        }

        /// <summary>
        /// Looks only at bottom-level headers and returns null when none carries this info.
        /// </summary>
        internal GroupHeader GetGroupHeader(IGroupItemInfo info)
        {
            return this.AppointmentsPanel.BottomLevelHeaders.FirstOrDefault(g => g.Info == info);
        }

        /// <summary>
        /// Clips a rectangle to the visible area. A negative x shrinks the width by the overhang
        /// and pins x to zero, so x = -20 with width 100 gives x = 0 and width 80; y works the same
        /// way.
        /// </summary>
        internal Rect GetRectangleThatFitsScheduleview(double x, double y, double width, double height)
        {
            if (x < 0)
            {
                width = width + x;
                x = 0;
            }

            if (y < 0)
            {
                height = height + y;
                y = 0;
            }

            // The far edges are capped by the panel's available size minus the header length on
            // whichever axis the headers occupy.
            if (this.highlightPanel != null)
            {
                double verticalHeadrsOffset = 0;
                double horizontalHeaderLength = 0;
                if (this.EffectiveOrientation == Orientation.Horizontal)
                {
                    horizontalHeaderLength = this.HeadersLengthInternal;
                }
                else
                {
                    verticalHeadrsOffset = this.HeadersLengthInternal;
                }

                width = Math.Min(this.PanelAvailableSize.Width - horizontalHeaderLength - x, width);
                height = Math.Min(this.PanelAvailableSize.Height - verticalHeadrsOffset - y, height);
            }

            // A rectangle lying entirely outside ends up with zero size instead of a negative one.
            width = Math.Max(width, 0);
            height = Math.Max(height, 0);

            return new Rect(x, y, width, height);
        }

        internal SlotSelectionState GetStateForSelection(bool forceSingleSelection)
        {
            // Shift, Control or an active slot drag all count as extending the selection.
            var isControlPressed = KeyboardHelper.IsShift || KeyboardHelper.IsControl || this.slotDragHelper.IsDragging;
            // Recurring selection takes priority over contiguous selection, and
            // forceSingleSelection turns both off. CurrentSelection falls back to the anchor when
            // no slot is selected.
            var state = new SlotSelectionState(this.GetServiceProvider())
            {
                Anchor = this.selectionAnchor,
                CurrentSelection = this.SelectedSlot ?? this.selectionAnchor,
                IsContiguousSelection = !forceSingleSelection && isControlPressed && !this.IsRecurringSelectionStarted,
                IsRecurringSelection = !forceSingleSelection && this.IsRecurringSelectionStarted
            };
            return state;
        }

         internal Slot GetSlot(Point point)
         {
            // Rounding mode builds a one-tick span at the point's time and lets the round service
            // widen it. Otherwise the slot comes from a slot set chosen by the group under the
            // point.
            var time = this.PositioningHelper.GetTimeForPoint(point);
            var slotService = this.GetServiceProvider().GetServiceOrThrow<ISlotIterationService>();
            Slot slot;


            if (this.RoundAppointmentDurationToDay)
            {
                slot = new Slot(this.PositioningHelper.RoundService.GetAppointmentDateSpan(new DateSpan(time, time.AddTicks(1))));
                slot.TimeZone = this.TimeZone;
            }
            else
            {
                var id = Telerik.Windows.Controls.ScheduleView.GroupIdentifier.CreateIdentifier(this.PositioningHelper.GetGroupInfo(point));

                // With no group at the point, all slots are used only when not grouping; otherwise
                // the result is null and GetSlot returns null. Trimming timeline mode always
                // searches all slots, date groups use their own slots, and other groups use slots
                // in the group's time zone.
                var slots = id == null
                ? (this.IsGrouping ? null : slotService.GetSlots())
                : (this.IsInTrimmingTimelineDaysMode
                    ? slotService.GetSlots()
                    : (id.GroupDate != null
                        ? slotService.GetSlotsInGroup(id)
                        : slotService.GetSlots(id.TimeZone)));

                if (slots == null)
                {
                    return null;
                }

                slot = slots.Where(s => s.Contains(time)).FirstOrDefault();

                if (slot == null)
                {
                    // When no slot contains the time, a negative coordinate picks the first slot
                    // on the same date, or else the first slot; any other coordinate picks the
                    // last slot on that date, or else the last slot.
                    slot = (point.X < 0 || point.Y < 0 ? slots.FirstOrDefault(s => s.Start.Date == time.Date) ?? slots.First() : slots.LastOrDefault(s => s.Start.Date == time.Date) ?? slots.Last());
                }
            }

            // Time zone and resources always come from the group at the point, replacing the time
            // zone set in rounding mode.
            slot.TimeZone = this.PositioningHelper.GetGroupTimeZone(point);
            slot.SetResources(this.PositioningHelper.GetGroupResources(point));

            return slot;
        }

        /// <summary>
        /// Records the slot as the last clicked read-only slot when it can't be edited and clears
        /// that record otherwise. It then selects the slot with multi-selection allowed and reads
        /// the anchor back from the state after GetSelection.
        /// </summary>
        internal void SelectArea(Point clickedPoint)
        {
            var slot = this.GetSlot(clickedPoint);

            if (slot != null)
            {
                if (!this.ReadOnlyHelper.CanEditSlot(slot))
                {
                    this.lastClickedReadOnlySlot = slot;
                }
                else
                {
                    this.lastClickedReadOnlySlot = null;
                }

                var state = this.GetStateForSelection(false);
                this.SelectedSlot = this.SlotSelectionBehavior.GetSelection(state, slot);
                this.selectionAnchor = state.Anchor;
                this.UpdateSlotsOnNewSelection(clickedPoint);
            }
        }

        /// <summary>
        /// MouseOverSlot becomes null when GetSlot finds no slot at the point.
        /// </summary>
        private void HighlightArea(Point clickedPoint)
        {
            this.MouseOverSlot = this.GetSlot(clickedPoint);
        }

        /// <summary>
        /// Forces single selection and changes SelectedSlot and the anchor only when the new
        /// selection isn't already part of the current one, judged by the grouped resource types.
        /// Returns whether anything changed.
        /// </summary>
        private bool TrySelectArea(Point clickedPoint)
        {
            var state = this.GetStateForSelection(true);
            var newSelection = this.SlotSelectionBehavior.GetSelection(state, this.GetSlot(clickedPoint));
            if (!AppointmentsHelper.IsPartOf(this.SelectedSlot, newSelection, this.GroupByResourceTypes))
            {
                this.SelectedSlot = newSelection;
                this.selectionAnchor = state.Anchor;
                return true;
            }

            return false;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (this.IsEnabled == false || e.Handled == true)
            {
                return;
            }

            // The step is the system wheel lines times VerticalSmallChange, for example 3 × 20 =
            // 60 pixels. A positive Delta scrolls up.
            var smallChange = SystemParameters.WheelScrollLines * this.VerticalSmallChange;
            if (e.Delta > 0)
            {
                smallChange = -smallChange;
            }

            double newOffset = Math.Min(this.ExtentHeight, Math.Max(0, this.VerticalOffset + smallChange));
            // Scrolls, refreshes hover slots and marks the event handled only when the clamped
            // offset actually changes and vertical scrolling isn't disabled. Otherwise the base
            // handler is not called.
            if (newOffset != this.VerticalOffset && this.verticalScrollBarVisibilityCache != ScrollBarVisibility.Disabled)
            {
                this.VerticalOffset = newOffset;
                this.UpdateSlotsOnMouseMove(e);
                base.OnMouseWheel(e);
                e.Handled = true;
            }
        }
    }
}
