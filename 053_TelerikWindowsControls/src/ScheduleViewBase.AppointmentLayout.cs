/*
 * Computes where each appointment is drawn and manages the pooled visual containers and selection
 * state that go with that layout. CalculateAppointmentItemRenderRectangle walks the cached slot
 * groups and splits them into side-by-side columns. It then stores a rectangle per occurrence from
 * GetArrangeRect for the timed area or GetAllDayArrangeRect for the all-day area. Time and pixels
 * are converted through EffectiveTicksPerPixel together with GetDuration, which is computed once
 * and then served from a cache. Appointment items, group headers and tick panels are taken from
 * recycled pools when available, and OnAppointmentsPanelMeasured fully recycles pooled elements
 * after each measure. Selection helpers map occurrences to their master appointments so that
 * selection follows collection changes and current-item changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public partial class ScheduleViewBase : Control,
                                    ISupportInitialize,
                                    IReadOnlySettings,
                                    IGroupingConfigurationSettings,
                                    IDataSourceProvider,
                                    IDragDropSettings,
                                    IWeakEventListener,
                                    IObjectEditor<IAppointment>,
                                    IObjectEditor<Occurrence>,
                                    IObjectGenerator<IAppointment>,
                                    IDialogProvider,
                                    IOccurrenceIterationProvider,
                                    ISelectionAndCurrency,
                                    IScrollingSettings,
                                    IScrollingInfo,
                                    IServiceProviderHost,
                                    IScrollingServiceCore
    {
        /// <summary>
        /// Fills CalculatedRect for occurrences in the cached groups. With neither date grouping
        /// nor grouping, it uses the timed-area round service and GetArrangeRect with no group
        /// date. Otherwise it only computes rectangles when the all-day area is shown, using the
        /// all-day round service. When grouping without an all-day area, nothing is computed here.
        /// </summary>
        internal void CalculateAppointmentItemRenderRectangle()
        {
            // Groups are null until they have been built, so there is nothing to position yet.
            if (this.groups == null)
            {
                return;
            }

            if (!this.IsGroupedByDate && !this.IsGrouping)
            {
                foreach (AppointmentsHelper.AppointmentSlotGroupInfo groupInfo in this.groups)
                {
                    // Each inner list is one column of slots. Its position in the outer list is
                    // the column index passed on, which places the slot beside slots in other
                    // columns.
                    List<List<AppointmentsHelper.AppointmentSlotInfo>> slotsByColumns = AppointmentsHelper.SplitToColumns(groupInfo, this.PositioningHelper.RoundService);
                    for (int column = 0; column < slotsByColumns.Count; column++)
                    {
                        List<AppointmentsHelper.AppointmentSlotInfo> slots = slotsByColumns[column];
                        foreach (AppointmentsHelper.AppointmentSlotInfo appSlotInfo in slots)
                        {
                            // CalculatedMinLength is the cross-axis length that GetArrangeRect
                            // divides evenly among groupInfo.Columns.
                            Rect appRect = this.GetArrangeRect(appSlotInfo, null, column, this.CalculatedMinLength, groupInfo.Columns);

                            // Matches by occurrence. A slot without a matching OccurrenceInfo is
                            // skipped, and no rectangle is stored for it.
                            AppointmentsHelper.OccurrenceInfo occurrenceInfo = groupInfo.Occurrences.FirstOrDefault(o => o.Occurrence == appSlotInfo.Occurrence);
                            if (occurrenceInfo != null)
                            {
                                occurrenceInfo.CalculatedRect = appRect;
                            }
                        }
                    }
                }
            }
            else if (this.PositioningHelper.ShowAllDayArea)
            {
                foreach (AppointmentsHelper.AppointmentSlotGroupInfo groupInfo in this.groups)
                {
                    // All-day slots are rounded by their own round service, and their rectangles
                    // are measured against the bottom-level date group items rather than a time
                    // origin.
                    List<List<AppointmentsHelper.AppointmentSlotInfo>> slotsByColumns = AppointmentsHelper.SplitToColumns(groupInfo, this.PositioningHelper.AllDayAreaRoundService);
                    for (int column = 0; column < slotsByColumns.Count; column++)
                    {
                        List<AppointmentsHelper.AppointmentSlotInfo> slots = slotsByColumns[column];
                        foreach (AppointmentsHelper.AppointmentSlotInfo appSlotInfo in slots)
                        {
                            Rect appRect = this.GetAllDayArrangeRect(appSlotInfo, column, this.CalculatedMinLength, groupInfo.Columns, this.PositioningData.BottomLevelGroupItemInfos);

                            AppointmentsHelper.OccurrenceInfo occurrenceInfo = groupInfo.Occurrences.FirstOrDefault(o => o.Occurrence == appSlotInfo.Occurrence);
                            if (occurrenceInfo != null)
                            {
                                occurrenceInfo.CalculatedRect = appRect;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only ResourceGroupDescription entries contribute names, so date group descriptions are
        /// ignored. The result is empty when there are no group descriptions at all.
        /// </summary>
        internal IEnumerable<string> GetGroupByResourceTypeNames()
        {
            if (this.DataConnection.GroupDescriptions != null)
            {
                return from d in this.DataConnection.GroupDescriptions.OfType<ResourceGroupDescription>()
                       select d.ResourceType;
            }

            return Enumerable.Empty<string>();
        }

        internal IEnumerable<IResourceType> GetGroupByResourceTypes()
        {
            if (this.ResourceTypesSource != null)
            {
                // The names are materialized once, so the deferred query below checks membership
                // against a fixed array instead of re-reading the group descriptions for every
                // resource type.
                string[] resourceTypeNames = this.GetGroupByResourceTypeNames().ToArray();
                return from rt in this.ResourceTypesSource.Cast<IResourceType>()
                       where resourceTypeNames.Contains(rt.Name)
                       select rt;
            }

            return Enumerable.Empty<IResourceType>();
        }

        internal IEnumerable<IOccurrence> GetSelectedOccurrences()
        {
            return this.SelectedAppointments;
        }

        /// <summary>
        /// The generated containers are materialized into appointmentItems.
        /// GetGeneratedAppointmentContainers, GetAllAppointmentContainers and
        /// RecycleAppointmentItems then work on this same list until the next generation.
        /// </summary>
        internal IList<AppointmentItem> GetAppointmentContainers(IDateSpan visibleDateSpan, double availableLength)
        {
            this.appointmentItems = this.GenerateAppointmentContainers(visibleDateSpan, availableLength).ToList();
            return this.appointmentItems;
        }

        internal IList<AppointmentItem> GetGeneratedAppointmentContainers()
        {
            return this.appointmentItems;
        }

        /// <summary>
        /// Also includes the items owned by the panel's bottom-level group headers. The ToArray
        /// snapshot does not change if appointmentItems is later cleared or refilled.
        /// </summary>
        internal IEnumerable<AppointmentItem> GetAllAppointmentContainers()
        {
            IEnumerable<AppointmentItem> allItems = this.appointmentItems;
            if (this.appointmentsPanel != null)
            {
                allItems = allItems.Append(this.appointmentsPanel.BottomLevelHeaders.SelectMany(h => h.AppointmentItems));
            }

            return allItems.ToArray();
        }

        /// <summary>
        /// Each item goes through RecycleAppointmentItem, which can cancel an inline edit and
        /// return the item to the pool. The list is cleared only afterwards.
        /// </summary>
        internal void RecycleAppointmentItems()
        {
            foreach (AppointmentItem item in this.appointmentItems)
            {
                this.RecycleAppointmentItem(item);
            }

            this.appointmentItems.Clear();
        }

        internal void OnAppointmentsPanelArranged()
        {
            this.UpdateScrollProperties();
        }

        /// <summary>
        /// Reads the current Shift and Ctrl state from KeyboardHelper and delegates to the overload
        /// that takes those states explicitly.
        /// </summary>
        internal bool UpdateSelectionOnMouseButton(Occurrence occurrence, IDateSpan range, bool left, bool down)
        {
            return this.UpdateSelectionOnMouseButton(occurrence, range, KeyboardHelper.IsShift, KeyboardHelper.IsControl, left, down);
        }

        internal bool UpdateSelectionOnMouseButton(Occurrence occurrence, IDateSpan range, bool shift, bool ctrl, bool left, bool down)
        {
            IOccurrence o = occurrence;
            // A plain non-recurring appointment is selected as the master appointment, and so is
            // every occurrence when simple recurrence rendering is on. An exception or an
            // occurrence of a recurring series stays selected as the individual occurrence.
            if ((occurrence.State != RecurrenceState.Exception && !occurrence.Appointment.IsRecurring()) || this.EnableSimpleReccurrenceRendering)
            {
                o = occurrence.Appointment;
            }

            // Returns true only when the helper decided this mouse action extends the selection
            // and the extension was applied.
            if (this.AppointmentSelectionHelper.ShouldExtendSelectionWithMouse(o, shift, ctrl, left, down))
            {
                this.AppointmentSelectionHelper.ExtendSelectionOver(o, range, shift, ctrl);

                return true;
            }
            else
            {
                return false;
            }
        }

        internal void UpdateStateOnCurrentChanged(IAppointment app)
        {
            // Short-circuit order matters. Commit is called only when the appointment actually
            // changes and an inline edit is open. If Commit returns false, the current appointment
            // stays as it was.
            if (this.CurrentAppointment == app || this.inlineEditedAppointmentItem == null || this.Commit())
            {
                this.CurrentAppointment = app;
                // Selection is not resynchronized while a data edit is being committed or while
                // groups are being prepared.
                if (!this.DataConnection.CommittingEdit && !this.preparingGroups.IsActive)
                {
                    this.AppointmentSelectionHelper.UpdateSelectionOnCurrentChanged();
                }
            }
        }

        internal void UpdateSelection(IList oldItems, IList newItems)
        {
            // A null list is treated as empty, so both sides of a change notification can be
            // handled uniformly.
            IEnumerable<IAppointment> removedItems = oldItems != null ? oldItems.OfType<IAppointment>() : Enumerable.Empty<IAppointment>();
            IEnumerable<IAppointment> addedItems = newItems != null ? newItems.OfType<IAppointment>() : Enumerable.Empty<IAppointment>();

            // Both sets are computed from the selection as it is before any change, and both are
            // copied with ToArray so SelectedAppointments is not modified while being enumerated.
            // An appointment present in both old and new items is removed and then added back.
            var toRemoveSelection = this.SelectedAppointments.Where(i => removedItems.Contains(i.GetMaster())).ToArray();
            var toAddSelection = this.SelectedAppointments.Where(i => addedItems.Contains(i.GetMaster())).ToArray();

            // All removals and additions are made inside one change-selection scope.
            using (this.AppointmentSelectionHelper.BeginChangeSelection())
            {
                foreach (var item in toRemoveSelection)
                {
                    this.SelectedAppointments.Remove(item);
                }

                foreach (var item in toAddSelection)
                {
                    this.SelectedAppointments.Add(item);
                }
            }
        }

        /// <summary>
        /// Rebuilds the layout state first, then invalidates the group headers so they measure
        /// against it.
        /// </summary>
        internal void UpdateAppointmentColumns()
        {
            this.Initialize();
            this.RemeasureGroupHeaders();
        }

        internal void UpdateTimeRulerItemTemplate(TimeRulerItemBase timeRulerItem)
        {
            // A null template clears the local ContentTemplate value instead of assigning null, so
            // the value falls back to lower-precedence sources such as a style.
            DataTemplate timeRulerItemTemplate = this.GetTimeRulerItemTemplate(timeRulerItem);
            if (timeRulerItemTemplate != null)
            {
                timeRulerItem.ContentTemplate = timeRulerItemTemplate;
            }
            else
            {
                timeRulerItem.ClearValue(ContentControl.ContentTemplateProperty);
            }
        }

        internal void RecycleTickPanel(TimeRulerPanel tickPanel)
        {
            if (tickPanel != null)
            {
                this.TickPanelDisplayData.Recycle(tickPanel);
            }
        }

        internal TimeRulerPanel GenerateTickPanel()
        {
            // A recycled panel keeps the ScheduleView and IsInsideGroupHeader values it already
            // had. Only a newly created panel gets them assigned.
            var tickPanel = this.TickPanelDisplayData.GetRecycledElement();
            if (tickPanel == null)
            {
                tickPanel = new TimeRulerPanel();
                tickPanel.ScheduleView = this;
                tickPanel.IsInsideGroupHeader = true;
            }

            // Both reused and new panels are registered as displayed.
            this.TickPanelDisplayData.DisplayedElement(tickPanel);
            return tickPanel;
        }

        /// <summary>
        /// Returns the date span currently visible in the viewport. The start is the group date
        /// plus the cached day start time, or the visible range start when no group date is given.
        /// It is then moved by the scroll offset converted to ticks. Example: offset 120 px at
        /// 300,000,000 ticks per pixel (30 s) moves the start by 36,000,000,000 ticks, which is one
        /// hour.
        /// </summary>
        internal IDateSpan GetVisibleTimeSpan(DateTime? groupDate = null)
        {
            bool isHorizontal = this.IsHorizontal();

            DateTime dateSpanStart;
            if (groupDate.HasValue)
            {
                dateSpanStart = groupDate.Value + dayStartTimeCache;
            }
            else
            {
                dateSpanStart = visibleRangeCache.Start;
            }

            // Fractional scroll offsets are truncated to whole pixels before conversion.
            long visibleTicksOffset = isHorizontal ? (long)this.HorizontalOffset : (long)this.VerticalOffset;
            dateSpanStart = dateSpanStart.AddTicks(visibleTicksOffset * this.EffectiveTicksPerPixel);
            DateTime dateSpanEnd;

            // An infinite available size along the time axis means the viewport cannot bound the
            // span. The end is then one group duration after the start, or the end of the visible
            // range.
            if ((isHorizontal && double.IsInfinity(this.PanelAvailableSize.Width)) ||
                (!isHorizontal && double.IsInfinity(this.PanelAvailableSize.Height)))
            {
                if (groupDate.HasValue)
                {
                    dateSpanEnd = dateSpanStart.Add(this.GetDuration());
                }
                else
                {
                    dateSpanEnd = visibleRangeCache.End;
                }
            }
            else
            {
                // Viewport length minus the headers, clamped at zero so that headers longer than
                // the viewport produce an empty span rather than a negative one.
                double length = Math.Max(0, (isHorizontal ? this.PanelAvailableSize.Width : this.PanelAvailableSize.Height) - this.HeadersLengthInternal);

                dateSpanEnd = dateSpanStart.AddTicks((long)(length * this.EffectiveTicksPerPixel));

                // In trimming mode, the hidden hours between days make pixel offsets nonlinear in
                // time. The offset from the visible range start is therefore converted back to
                // real dates by the time ruler helper for both ends.
                if (this.IsInTrimmingTimelineDaysMode)
                {
                    long overFlowTicks = (dateSpanStart - visibleRangeCache.Start).Ticks;
                    dateSpanStart = this.timeRulerHelper.GetTimelineDateFromOffset(visibleRangeCache.Start, overFlowTicks);
                    dateSpanEnd = this.timeRulerHelper.GetTimelineDateFromOffset(dateSpanStart, (long)(length * this.EffectiveTicksPerPixel));
                }

                // The span never extends past one group duration after its start.
                dateSpanEnd = DateTimeExtensions.Min(dateSpanEnd, dateSpanStart + this.GetDuration());
            }

            return new DateSpan(dateSpanStart, dateSpanEnd);
        }

        internal void UpdateHighlightedSlots(IEnumerable<Slot> slots)
        {
            this.HighlightedSlots.Clear();
            // The collection is cleared and refilled with new Slot instances built from the given
            // slots.
            this.HighlightedSlots.AddRange(slots.Select(s => new Slot(s)));
        }

        internal void ApplyTickItemStyle(FrameworkElement container, object item)
        {
            Style tickItemStyle = null;
            // Without a selector, the style stays null and EnsureElementStyle receives null.
            if (this.TimeRulerItemStyleSelector != null)
            {
                tickItemStyle = this.TimeRulerItemStyleSelector.SelectStyle(item, container, this.ActiveViewDefinitionInternal);
            }

            EnsureElementStyle(container, tickItemStyle);
        }

        internal Func<object, bool> GetGroupFilter()
        {
            if (this.ActiveViewDefinitionInternal != null)
            {
                return this.ActiveViewDefinitionInternal.GroupFilter;
            }

            return null;
        }

        internal Func<IGroupInfo, bool> GetSubGroupsFilter()
        {
            if (this.ActiveViewDefinitionInternal != null)
            {
                return this.ActiveViewDefinitionInternal.SubGroupsFilter;
            }

            return null;
        }

        internal IEnumerable<AppointmentItem> GetDisplayedAppointmentItems(IOccurrence occurrence)
        {
            // An IAppointment is matched by appointment reference. Anything else is treated as an
            // Occurrence and matched with Equals on each displayed item's occurrence.
            var appointment = occurrence as IAppointment;
            if (appointment == null)
            {
                return this.GetDisplayedAppointmentItemsForOccurrence(occurrence as Occurrence);
            }

            return this.GetDisplayedAppointmentItemsForAppointment(appointment);
        }

        internal IEnumerable<AppointmentItem> GetDisplayedAppointmentItemsForAppointment(IAppointment appointment)
        {
            return this.DisplayData.GetDisplayedElements().Where(item => item.Appointment == appointment);
        }

        internal IEnumerable<AppointmentItem> GetDisplayedAppointmentItemsForOccurrence(Occurrence occurrence)
        {
            return this.DisplayData.GetDisplayedElements().Where(item => item.OccurrenceInfo.Occurrence.Equals(occurrence));
        }

        internal IValuesContainer GetAppointmentPanelIndexTree()
        {
            return this.appointmentsPanel.IndexTree;
        }

        /// <summary>
        /// Invalidates the appointments panel and the group headers of Children along the effective
        /// orientation. With simple recurrence rendering, a second invalidation is queued on the
        /// dispatcher so the panel measures once more after the current layout pass.
        /// </summary>
        internal void RemeasureGroupHeaders()
        {
            if (this.appointmentsPanel != null)
            {
                this.appointmentsPanel.InvalidateMeasure();

                if (this.EnableSimpleReccurrenceRendering)
                {
                    //Invalidate the measurement after the layout is being updated.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.appointmentsPanel.InvalidateMeasure();
                    }));
                }
            }

            this.InvalidateGroupHeaderMeasure(this.Children, this.EffectiveOrientation);
        }

        internal IEnumerable<AppointmentsHelper.AppointmentSlotGroupInfo> GetCurrentAppointmentSlotGroupInfos()
        {
            // While grouping, the slot groups come from each bottom-level header of the panel.
            // Otherwise the cached groups are used, or an empty sequence if they have not been
            // built.
            if (this.IsGrouping && this.appointmentsPanel != null && this.appointmentsPanel.BottomLevelHeaders != null)
            {
                return this.appointmentsPanel.BottomLevelHeaders.SelectMany(gh => gh.GetCurrentAppointmentSlotGroupInfos());
            }

            return this.groups ?? Enumerable.Empty<AppointmentsHelper.AppointmentSlotGroupInfo>();
        }

        internal GroupHeader GetGroupHeader()
        {
            // A pooled header is reused when available; otherwise a new container is created.
            var container = this.GroupHeaderDisplayData.GetRecycledElement();
            if (container == null)
            {
                container = this.GetGroupContainer();
            }
            return container;
        }

        internal AppointmentItem GetAppointmentItem()
        {
            // A pooled appointment item is reused when available; otherwise a new container is
            // created.
            var container = this.DisplayData.GetRecycledElement();

            if (container == null)
            {
                container = this.GetItemContainer();
            }
            return container;
        }

        internal TimeSpan GetDuration()
        {
            // The result is computed on the first call, and later calls return the cached value
            // while durationIsInitialized stays true.
            if (!this.durationIsInitialized)
            {
                this.durationIsInitialized = true;
                // Without a date group description, the duration is the whole visible range.
                DateGroupDescription description = this.ActualGroupDescriptions.OfType<DateGroupDescription>().FirstOrDefault();
                if (description != null)
                {
                    if (this.ActiveViewDefinitionInternal != null && !(this.ActiveViewDefinitionInternal is MonthViewDefinition))
                    {
                        // An end at or before the start means the visible day wraps past midnight,
                        // so one group length is added. Example: start 22:00, end 06:00, group
                        // length one day gives 06:00 + 24h − 22:00 = 8h. Equal times such as 00:00
                        // and 00:00 give 24h.
                        if (this.ActiveViewDefinitionInternal.DayEndTime <= this.ActiveViewDefinitionInternal.DayStartTime)
                        {
                            this.duration = (this.ActiveViewDefinitionInternal.DayEndTime.Add(description.GroupLength) - this.ActiveViewDefinitionInternal.DayStartTime);
                        }
                        else
                        {
                            this.duration = this.ActiveViewDefinitionInternal.DayEndTime - this.ActiveViewDefinitionInternal.DayStartTime;
                        }
                    }
                    else
                    {
                        // Month view, or having no active view definition, uses the whole group
                        // length.
                        this.duration = description.GroupLength;
                    }
                }
                else
                {
                    this.duration = this.VisibleRange.End - this.VisibleRange.Start;
                }
            }

            return this.duration;
        }

        /// <summary>
        /// Visible hours per day multiplied by the number of visible days. Example: 08:00–17:00
        /// over 5 days gives 9h × 5 = 45h.
        /// </summary>
        internal TimeSpan GetAllTrimmedDaysDuration()
        {
            TimeSpan timeSpan = this.DayEndTimeCache - this.DayStartTimeCache;

            return TimeSpan.FromTicks(this.ActiveViewDefinitionInternal.VisibleDays * timeSpan.Ticks);
        }

        /// <summary>
        /// Converts the relevant duration to a pixel length. A zero group duration falls back to
        /// the visible range, and trimming mode replaces it with the total trimmed duration. Both
        /// operands are long, so the division yields whole pixels. Example: 9h is 324,000,000,000
        /// ticks, and at 300,000,000 ticks per pixel that gives 1080 px.
        /// </summary>
        internal double GetAppointmentPanelLength()
        {
            TimeSpan timeSpan = this.GetDuration();
            if (timeSpan == TimeSpan.Zero)
            {
                timeSpan = this.visibleRangeCache.Duration();
            }

            if (this.IsInTrimmingTimelineDaysMode)
            {
                timeSpan = this.GetAllTrimmedDaysDuration();
            }

            return timeSpan.Ticks / this.EffectiveTicksPerPixel;
        }

        internal void RecycleAppointmentItem(AppointmentItem appointmentItem)
        {
            // The override is cleared and any inline edit on this item is cancelled before the
            // item goes back to the pool. OccurrenceInfo is detached last, after the item has left
            // the special set.
            this.ClearAppointmentItemOverride(appointmentItem);

            if (this.inlineEditedAppointmentItem == appointmentItem)
            {
                this.Cancel();
            }

            special.Remove(appointmentItem.Appointment);
            this.DisplayData.Recycle(appointmentItem);
            appointmentItem.OccurrenceInfo = null;
        }

        internal void RecycleGroupHeader(GroupHeader group)
        {
            // The header resets its own state before it is returned to the pool.
            group.Recycle();
            this.GroupHeaderDisplayData.Recycle(group);
        }

        internal void OnAppointmentsPanelMeasured()
        {
            // Pooled elements that were not reused during this measure pass are fully recycled,
            // and the time ruler lines are remeasured afterwards.
            this.DisplayData.FullyRecycleElements();
            this.GroupHeaderDisplayData.FullyRecycleElements();
            this.TickPanelDisplayData.FullyRecycleElements();

            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Rectangle of one appointment in the timed area. The cross-axis size is availableLength
        /// divided among the columns, or all of it in a single column at index 0 when appointments
        /// overlap. Example: 300 px over 3 columns gives 100 px each.
        /// </summary>
        internal Rect GetArrangeRect(AppointmentsHelper.AppointmentSlotInfo slotInfo, DateTime? groupByDate, int index, double availableLength, int columnsCount)
        {
            bool isHorizontal = this.IsHorizontal();

            bool overlapping = this.AppointmentOverlappingActualValue;
            int columns = overlapping ? 1 : columnsCount;
            double width = availableLength / columns;

            bool stretchAppointments = this.StretchAppointments && !this.IsInMonthView;
            // Without stretching, and always in month view, the cross-axis size is the fixed
            // minimum appointment height or width instead of a column share.
            if (!stretchAppointments)
            {
                width = isHorizontal ? this.MinAppointmentHeight : this.MinAppointmentWidth;
            }

            double panelLength = this.GetAppointmentPanelLength();
            long ticksPerPixel = this.EffectiveTicksPerPixel;

            if (groupByDate != null)
            {
                // With a group date, the time origin becomes that date plus the day start time.
                // Otherwise the visible range start is the origin.
                groupByDate = groupByDate.Value + this.GetDayStartTime();
            }

            Size size = this.GetArrangeSize(slotInfo, groupByDate, width, panelLength, ticksPerPixel, isHorizontal, overlapping, this.EnableSimpleReccurrenceRendering);

            int currentColumnIndex = overlapping ? 0 : index;
            Point topLeft;
            IDateSpan span = this.PositioningHelper.RoundService.GetAppointmentDateSpan(slotInfo.Occurrence);
            if (groupByDate != null)
            {
                topLeft = this.GetAppointmentTopLeft(span, groupByDate.Value, width, currentColumnIndex, ticksPerPixel, isHorizontal);
            }
            else
            {
                topLeft = this.GetAppointmentTopLeft(span, this.VisibleRange.Start, width, currentColumnIndex, ticksPerPixel, isHorizontal);
            }

            return new Rect(topLeft, size);
        }

        /// <summary>
        /// Rectangle of one all-day appointment. Its thickness is the fixed minimum size, stacked
        /// by column index. Its length covers whole date groups: the span is clipped to the visible
        /// range and rounded up to days. Example: starting 2 days before the visible start and
        /// lasting 3.5 days gives 1.5 days after clipping, which rounds up to 2 groups.
        /// </summary>
        internal Rect GetAllDayArrangeRect(AppointmentsHelper.AppointmentSlotInfo slotInfo, int index, double availableLength, int columnsCount, IList<IGroupItemInfo> dateGroups)
        {
            bool isHorizontal = this.IsHorizontal();
            double width = isHorizontal ? this.MinAppointmentWidth : this.MinAppointmentHeight;
            double itemTopLeftParentOffset = index * width;

            var span = this.PositioningHelper.AllDayAreaRoundService.GetAppointmentDateSpan(slotInfo.Occurrence);

            TimeSpan trimmedDuration = span.Duration();
            if (span.Start < this.visibleRangeCache.Start)
            {
                trimmedDuration -= this.visibleRangeCache.Start - span.Start;
            }

            if (span.End > this.visibleRangeCache.End)
            {
                trimmedDuration += this.visibleRangeCache.End - span.End;
            }

            int daysSpan = (int)Math.Ceiling(trimmedDuration.TotalDays);

            if (dateGroups.Any())
            {
                // The starting group is the last date group on or before the span's start date,
                // falling back to the first group when the span starts earlier than all of them.
                IGroupItemInfo firstVisibleGroup = dateGroups.LastOrDefault(info => info.GetGroupbyDate().Value <= span.Start.Date) ?? dateGroups.FirstOrDefault();

                int startDateIndex = firstVisibleGroup == null ? 0 : firstVisibleGroup.Index;
                int firstGroupIndex = dateGroups.First().Index;

                double firstGroupOffset = this.PositioningData.GetGroupOffset(firstGroupIndex);
                // Offsets are taken relative to the first group, and the length is the offset
                // difference between the start group and the group daysSpan further on.
                double startGroupOffset = this.PositioningData.GetGroupOffset(startDateIndex) - firstGroupOffset;
                double length = this.PositioningData.GetGroupOffset(startDateIndex + daysSpan) - startGroupOffset - firstGroupOffset;

                // In vertical orientation, the axes are swapped so that dates run along the other
                // axis. Math.Abs keeps the size non-negative.
                if (!isHorizontal)
                {
                    var temp = startGroupOffset;
                    startGroupOffset = itemTopLeftParentOffset;
                    itemTopLeftParentOffset = temp;

                    temp = length;
                    length = width;
                    width = temp;
                }

                return new Rect(itemTopLeftParentOffset, startGroupOffset, Math.Abs(width), Math.Abs(length));
            }

            // Without date groups, there is nothing to measure against, so an empty rectangle is
            // returned.
            return new Rect();
        }

        internal void ResetAppointmentsInGroups()
        {
            // Ignored while groups are being prepared. Otherwise the selection is cleared inside
            // one change scope before the group headers are regenerated.
            if (this.preparingGroups.IsActive)
            {
                return;
            }

            using (this.AppointmentSelectionHelper.BeginChangeSelection())
            {
                this.SelectedAppointments.Clear();
            }

            this.RegenerateGroupHeaders();
        }

        /// <summary>
        /// Read-only subset of the special slots. It is empty when no SpecialSlotsSource is set.
        /// </summary>
        internal IEnumerable<Slot> GetReadOnlySlots()
        {
            return this.GetSpecialSlots().Where(sl => sl.IsReadOnly);
        }

        internal IEnumerable<Slot> GetSpecialSlots()
        {
            if (this.SpecialSlotsSource != null)
            {
                return this.SpecialSlotsSource;
            }

            return Enumerable.Empty<Slot>();
        }
    }
}
