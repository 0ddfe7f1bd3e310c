/*
 * Holds the internal view-maintenance steps of the schedule control: scrolling between logical and
 * pixel positions, swapping the appointment source, reacting to property changes that affect
 * layout, and applying styles, templates and tool tips to generated containers. Property-change
 * and collection-change handlers send a property name to
 * UpdatePropertiesDependantOnViewDefinition, which decides which of the update, invalidate and
 * reset steps to run and in what order. The scroll methods share the updatingScroll guard and the
 * oldTimeSpan field, which ResetScrollInfo clears. Container updates walk displayed, recycled and
 * fully recycled elements, so containers reused later already carry the current settings.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Telerik.Windows.Controls.ScheduleView;
    using Telerik.Windows.Data;
    using Telerik.Windows.Input.Touch;

    /// <summary>
    /// Represents the base class of the <see cref="RadScheduleView"/>.
    /// </summary>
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
        #region Hidden Methods

        /// <summary>
        /// Chooses a reference day, works out the visible span for it with GetVisibleTimeSpan, and
        /// passes the gap between that span and the item to ScrollDuration. An item that starts
        /// before the day start time belongs to the previous day: with a day start of 08:00, an
        /// item at 06:00 on day D uses day D-1. When scroolToStart is false, a visible range of
        /// 08:00–17:00 and an item of 16:00–18:00 first scroll by +1h and skip the start check.
        /// Both checks can run in one call.
        /// </summary>
        private void ScrollIntoView(IDateSpan item, bool scroolToStart)
        {
            DateTime visibleRangeStart;
            DateTime dayStartTime = item.Start;
            DateTime date = dayStartTime.TimeOfDay < this.GetDayStartTime() ? item.Start.Date.AddDays(-1) : item.Start.Date;

            visibleRangeStart = date;
            // Timeline views measure their visible range from CurrentDate rather than from the
            // item's day.
            if (this.ActiveViewDefinition is TimelineViewDefinition)
            {
                visibleRangeStart = this.CurrentDate;
            }

            // The visible range is computed once, before any scrolling, so both differences below
            // are taken against the same starting range.
            IDateSpan visibleRange = this.GetVisibleTimeSpan(visibleRangeStart);
            if (!scroolToStart && visibleRange.End <= item.End)
            {
                this.ScrollDuration(item.End - visibleRange.End);
            }

            // When scroolToStart is true, this branch always runs and aligns the range start with
            // the item start, even when that scrolls backwards.
            if (visibleRange.Start >= item.Start || scroolToStart)
            {
                this.ScrollDuration(item.Start - visibleRange.Start);
            }
        }

        /// <summary>
        /// Resets the main time ruler panel and every tick panel known to TickPanelDisplayData,
        /// whether fully recycled or displayed, so that a reused panel does not keep stale ruler
        /// state.
        /// </summary>
        private void ResetAllTimeRulers()
        {
            if (this.TimeRulerPanel != null)
            {
                this.TimeRulerPanel.FullyResetTimeRuler();
            }

            // fully reset the time rulers for the recycled element
            foreach (TimeRulerPanel element in this.TickPanelDisplayData.GetFullyRecycledElements())
            {
                element.FullyResetTimeRuler();
            }

            // TimeRuler may be recycled in this List during the iteration, so we just created a list with everything
            List<TimeRulerPanel> displayedElements = this.TickPanelDisplayData.GetDisplayedElements().ToList();
            foreach (TimeRulerPanel element in displayedElements)
            {
                element.FullyResetTimeRuler();
            }
        }

        /// <summary>
        /// Creates an appointment in the selected slot from typed text, commits it, and opens
        /// inline editing on its container. It returns true only when inline editing starts. It
        /// returns false without creating anything when no slot is selected, inline editing is
        /// already active, or inline editing is disabled.
        /// </summary>
        private bool CreateInlineAppointment(string text)
        {
            Slot slot = this.SelectedSlot;

            if (slot != null && !this.IsInlineEditing && this.IsInlineEditingEnabled)
            {
                // Esc
                if (string.IsNullOrEmpty(text) || (text.Length > 0 && (text[0] != 27) && (text[0] != 8)))
                {
                    IAppointment newItem = this.CreateNew(slot);
                    if (newItem != null)
                    {
                        newItem.Subject = text;
                        // An appointment that the active filter would hide is cancelled, because
                        // it could never get a container to edit.
                        if (!this.FilterAppointments(newItem))
                        {
                            this.Cancel();
                            return false;
                        }

                        bool committed = this.Commit();
                        if (committed)
                        {
                            // Forces a layout pass so that the container for the newly committed
                            // appointment exists before it is looked up.
                            this.UpdateLayout();
                            EqualityComparer<IAppointment> comparer = EqualityComparer<IAppointment>.Default;
                            // Matches containers to the new item with default equality, so an
                            // appointment type that overrides Equals is matched by its own rules.
                            var item = this.DisplayData.GetDisplayedElements().FirstOrDefault(ai => comparer.Equals(ai.Appointment, newItem));
                            bool result = item != null && this.BeginInlineEditing(item);
                            if (!result)
                            {
                                // If no container was found or editing could not begin, the
                                // committed appointment is removed again instead of being left
                                // behind with only the typed subject.
                                this.Remove(newItem);
                            }
                            else
                            {
                                // Marks the editing container so that pressing Esc removes the
                                // just-created appointment rather than only ending the edit.
                                this.editingElement.SetValue(ScheduleViewBase.RemoveOnEscapeProperty, true);
                                return true;
                            }
                        }
                        else
                        {
                            this.Remove(newItem);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the logical scroll position (first visible time and group) into pixel offsets.
        /// The updatingScroll guard is shared with UpdateLogicalScroll. While either method holds
        /// the scope, the other returns at once, so setting offsets here cannot loop back into
        /// recomputing the logical values.
        /// </summary>
        private void UpdatePhysicalScroll()
        {
            if (this.updatingScroll.IsActive)
            {
                return;
            }

            using (this.updatingScroll.BeginScope())
            {
                // The time is passed relative to the day start: a first visible time of 10:00 with
                // a day start of 08:00 becomes an offset of 2h.
                Point offset = 
                    this.PositioningHelper.GetAbsolutePositionByLogicalCoordinates(
                    this.FirstVisibleTime - this.GetDayStartTime(), 
                    this.FirstVisibleGroup.Normalize(this));
                this.HorizontalOffset = offset.X;
                this.VerticalOffset = offset.Y;
            }
        }

        /// <summary>
        /// Works in the opposite direction to UpdatePhysicalScroll. It reads the time and group
        /// found at the top-left point (0,0) and adds the day start back, so an offset of 2h with a
        /// day start of 08:00 gives 10:00 as FirstVisibleTime.
        /// </summary>
        private void UpdateLogicalScroll()
        {
            if (this.updatingScroll.IsActive)
            {
                return;
            }
            using (this.updatingScroll.BeginScope())
            {
                PositioningHelper positioningHelper = this.PositioningHelper;
                Point zeroZero = new Point();
                this.FirstVisibleTime = positioningHelper.GetTimeOffset(zeroZero) + this.GetDayStartTime();

                IGroupItemInfo groupInfo = positioningHelper.GetGroupInfo(zeroZero);
                this.FirstVisibleGroup = GroupIdentifier.CreateIdentifier(groupInfo);
            }
        }

        /// <summary>
        /// A snap behavior on the active view definition takes precedence over the control's own
        /// SnapBehavior. The control's value is used when there is no active definition or the
        /// definition has none.
        /// </summary>
        private ISnapService GetCurrentSnapBehavior()
        {
            if (this.ActiveViewDefinitionInternal == null || this.ActiveViewDefinitionInternal.SnapBehavior == null)
            {
                return this.SnapBehavior;
            }

            return this.ActiveViewDefinitionInternal.SnapBehavior;
        }

        /// <summary>
        /// Rebuilds the data connection for a new appointment source. Editing is ended and the
        /// selection is cleared inside a single selection-change scope. The old source's events are
        /// unwired before the data source is replaced, so it cannot notify the control during or
        /// after the switch.
        /// </summary>
        private void UpdateScheduleViewOnAppointmentSourceChanged(
            IEnumerable oldValue,
            IEnumerable newValue)
        {
            // The scroll position survives only when one non-null source replaces another. Setting
            // or clearing the source resets scrolling to the start.
            if (this.RetainScrollPosition && oldValue != null && newValue != null)
            {
                this.oldTimeSpan = this.FirstVisibleTime;
            }
            else
            {
                this.ResetScrollInfo();
            }

            using (this.AppointmentSelectionHelper.BeginChangeSelection())
            {
                this.EnsureNotEditing();
                this.SelectedAppointments.Clear();

                this.DataConnection.UnWireEvents();
                this.DataConnection.ClearDataProperties();
                this.DataConnection.SetGroupingAndFiltering(Enumerable.Empty<GroupDescription>());
                this.DataConnection.DataSource = null;
                this.CurrentAppointment = null;
                if (newValue != null)
                {
                    // A source that is already an ICollectionView is used as it is. Any other
                    // enumerable is wrapped in a view created by ScheduleViewDataConnection.
                    ICollectionView view = newValue as ICollectionView;
                    if (view != null)
                    {
                        this.DataConnection.DataSource = newValue;
                    }
                    else
                    {
                        this.DataConnection.DataSource = ScheduleViewDataConnection.CreateView(newValue);
                    }
                }

                this.OnAppointmentSourceChanged(oldValue, newValue);

                // Events are wired only when a data source exists, and only after
                // OnAppointmentSourceChanged has run for the new source.
                if (this.DataConnection.DataSource != null)
                {
                    this.DataConnection.WireEvents();
                }

                // Brings the current-appointment state in line with the new connection's current
                // item, which may be null when no source is set.
                this.UpdateStateOnCurrentChanged(this.DataConnection.CurrentItem);
            }

            // Panels are invalidated after the selection scope has closed, so they are remeasured
            // against the final data and selection.
            this.InvalidatePanels();
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Updates slot highlighting for a point in highlightPanel coordinates. A point outside the
        /// panel clears MouseOverSlot; the right and bottom edges are exclusive, so a point with X
        /// equal to ActualWidth counts as outside.
        /// </summary>
        private void UpdateSlotsOnNewSelection(Point clickedPoint)
        {
            if (this.highlightPanel != null && this.ActiveViewDefinitionInternal != null)
            {
                if (clickedPoint.X < 0 || clickedPoint.X >= this.highlightPanel.ActualWidth || clickedPoint.Y >= this.highlightPanel.ActualHeight || clickedPoint.Y < 0)
                {
                    this.MouseOverSlot = null;
                    return;
                }

                // While a slot drag is in progress, hover highlighting is left untouched so that
                // it does not compete with the drag selection.
                if (!this.slotDragHelper.IsDragging)
                {
                    this.HighlightArea(clickedPoint);
                }
            }
        }

        private void UpdateSlotsOnMouseMove(MouseEventArgs e)
        {
            if (this.highlightPanel != null && this.ActiveViewDefinitionInternal != null)
            {
                this.UpdateSlotsOnNewSelection(e.GetPosition(this.highlightPanel));
            }
        }

        /// <summary>
        /// Detaches the previous helper before attaching the new one, so at most one helper is
        /// attached to this control at a time. Passing null detaches the current helper and leaves
        /// none attached.
        /// </summary>
        private void SetAppointmentSelectionHelper(IAppointmentSelectionHelper helper)
        {
            if (this.AppointmentSelectionHelper != null)
            {
                this.AppointmentSelectionHelper.Detach();
            }

            this.AppointmentSelectionHelper = helper;
            if (this.AppointmentSelectionHelper != null)
            {
                this.AppointmentSelectionHelper.Attach(this);
            }
        }

        /// <summary>
        /// Clears the hover slot during a drag so that only the dragged area stays highlighted,
        /// then extends the selection to the mouse position.
        /// </summary>
        private void OnSlotDragDelta(Point mousePosition)
        {
            this.MouseOverSlot = null;
            this.SelectArea(mousePosition);
        }

        /// <summary>
        /// Caches the new range before recomputing the cached day start and end times and the time
        /// ruler items.
        /// </summary>
        private void UpdatePropertiesOfTheViewThatDependOnVisibleRange(IDateSpan newValue)
        {
            this.visibleRangeCache = newValue;
            this.UpdateCachedDayTimeValues();
            this.RecreateTimeRulerItems();
        }

        /// <summary>
        /// Returns the active view definition's appointment filter, or an accept-all predicate when
        /// there is none, so callers never need to check for null.
        /// </summary>
        private Predicate<IAppointment> GetAppointmentFilter()
        {
            if (this.activeViewDefinitionCached != null && this.activeViewDefinitionCached.AppointmentFilter != null)
            {
                return this.activeViewDefinitionCached.AppointmentFilter;
            }

            return a => true;
        }

        /// <summary>
        /// Same fallback as GetAppointmentFilter, applied to occurrences.
        /// </summary>
        private Predicate<IOccurrence> GetOccurrenceFilter()
        {
            if (this.activeViewDefinitionCached != null && this.activeViewDefinitionCached.OccurrenceFilter != null)
            {
                return this.activeViewDefinitionCached.OccurrenceFilter;
            }

            return a => true;
        }

        private void ScrollIntoView(DateTime date, bool alignToTopLeft, IList resources)
        {
            // The cast to object is needed. Without it, overload resolution would pick this same
            // DateTime overload and the method would call itself without end.
            this.ScrollIntoView((object)date, alignToTopLeft, resources);
        }

        /// <summary>
        /// A null command is ignored. A RoutedCommand is executed with this control as its target,
        /// so routing starts here. Any other command is executed directly with the parameter.
        /// </summary>
        private void ExecuteCommand(ICommand command, object parameter)
        {
            if (command != null)
            {
                var routedCommand = command as RoutedCommand;

                if (routedCommand == null)
                {
                    command.Execute(parameter);
                }
                else
                {
                    routedCommand.Execute(parameter, this);
                }
            }
        }

        /// <summary>
        /// Applies the current tool tip template and style to displayed, recycled and fully
        /// recycled appointment containers, so a recycled container that is shown again does not
        /// keep outdated settings.
        /// </summary>
        private void UpdateToolTipSettings()
        {
            DataTemplate toolTipTemplate = this.ToolTipTemplate;
            Style toolTipStyle = this.ToolTipStyle;
            foreach (AppointmentItem item in this.DisplayData.GetDisplayedElements())
            {
                this.SetToolTipSettings(toolTipTemplate, toolTipStyle, item);
            }

            foreach (AppointmentItem item in this.DisplayData.GetRecycledElements())
            {
                this.SetToolTipSettings(toolTipTemplate, toolTipStyle, item);
            }

            foreach (AppointmentItem item in this.DisplayData.GetFullyRecycledElements())
            {
                this.SetToolTipSettings(toolTipTemplate, toolTipStyle, item);
            }
        }

        /// <summary>
        /// When neither a template nor a style is set, the tool tip is removed from the item
        /// entirely. Otherwise an existing ToolTip is reused, or a new one is created whose content
        /// follows the item's DataContext.
        /// </summary>
        private void SetToolTipSettings(DataTemplate toolTipTemplate, Style toolTipStyle, AppointmentItem item)
        {
            if (toolTipTemplate == null && toolTipStyle == null)
            {
                item.ClearValue(ToolTipService.ToolTipProperty);
                return;
            }

            ToolTip toolTip = ToolTipService.GetToolTip(item) as ToolTip;
            if (toolTip == null)
            {
                toolTip = new ToolTip();
                toolTip.SetBinding(ContentControl.ContentProperty, new Binding("DataContext") { Source = item });
            }

            // Style and template are assigned only when non-null, so a value set earlier on a
            // reused ToolTip stays in place when only the other setting is provided.
            if (toolTipStyle != null)
            {
                toolTip.Style = toolTipStyle;
            }

            if (toolTipTemplate != null)
            {
                toolTip.ContentTemplate = toolTipTemplate;
            }

            ToolTipService.SetToolTip(item, toolTip);
        }

        /// <summary>
        /// Runs the updates needed after a layout-related property changes, chosen by the property
        /// name. isInitialized is set to false while the steps run and restored afterwards. Group
        /// headers are regenerated at the end only if the control was initialized before the call.
        /// durationIsInitialized is reset on every call.
        /// </summary>
        private void UpdatePropertiesDependantOnViewDefinition(string propertyName)
        {
            this.durationIsInitialized = false;

            bool initialized = this.isInitialized;
            this.isInitialized = false;

            if (propertyName == "ActiveViewDefinition"
                || propertyName == "DayStartTime"
                || propertyName == "DayEndTime"
                || propertyName == "ApplyStartEndTimeToEachDay")
            {
                this.UpdateIsInTrimmingTimelineDaysMode();
            }

            // With RetainScrollPosition on, the first visible time is remembered before the view
            // is rebuilt, but no earlier than the day start. A first visible time of 06:00 with a
            // day start of 08:00 stores 08:00.
            if (this.RetainScrollPosition)
            {
                if (propertyName == "MinTimeRulerExtent" ||
                    propertyName == "MaxTimeRulerExtent" ||
                    propertyName == "MajorTickLength" ||
                    propertyName == "MinorTickLength" ||
                    propertyName == "Orientation" ||
                    propertyName == "DayEndTime" ||
                    propertyName == "DayStartTime" ||
                    propertyName == "VisibleDays")
                {
                    this.oldTimeSpan = TimeSpanExtensions.Max(this.FirstVisibleTime, this.GetDayStartTime());
                }
            }

            // Changing the view definition always resets scrolling, and it also clears the
            // oldTimeSpan stored above. The other properties listed reset scrolling only when
            // RetainScrollPosition is off.
            if (propertyName == "ActiveViewDefinition" ||
                (!this.RetainScrollPosition &&
                 (propertyName == "EnableSimpleReccurrenceRendering" ||
                  propertyName == "GroupDescriptionsSource" ||
                  propertyName == "ResourceTypesSource" ||
                  propertyName == "CurrentDate" ||
                  propertyName == "FirstDayOfWeek")))
            {
                this.ResetScrollInfo();
            }

            if (propertyName == "ActiveViewDefinition" ||
                propertyName == "Orientation" ||
                propertyName == "MinorTickLength" ||
                propertyName == "MajorTickLength" ||
                propertyName ==  "GroupTickLength")
            {
                this.UpdateOrientation();
                this.InvalidateCalculations();
                this.InvalidatePanels();
            }

            // Tick length changes run after the orientation step above, and they also trigger
            // UpdateTicks. ApplyStartEndTimeToEachDay reaches this branch without the orientation
            // update.
            if (propertyName == "MinorTickLength" ||
                propertyName == "MajorTickLength" ||
                propertyName == "GroupTickLength" ||
                propertyName == "ApplyStartEndTimeToEachDay")
            {
                this.UpdateTicks();
                this.InvalidateCalculations();
                this.InvalidatePanels();
            }

            if (propertyName == "ActiveViewDefinition" ||
                propertyName == "StretchGroupHeaders")
            {
                this.UpdateStretchGroupHeaders();
            }

            if (propertyName == "StretchAppointments")
            {
                this.InvalidateCalculations();
            }

            if (propertyName == "ActiveViewDefinition" ||
                propertyName == "DayEndTime" ||
                propertyName == "DayStartTime" ||
                propertyName == "FirstDayOfWeek" ||
                propertyName == "VisibleDays" ||
                propertyName == "CurrentDate")
            {
                this.UpdateVisibleRange();
            }

            if (propertyName == "ActiveViewDefinition" ||
                propertyName == "MinTimeRulerExtent" ||
                propertyName == "MaxTimeRulerExtent" ||
                propertyName == "DayStartTime" ||
                propertyName == "DayEndTime" ||
                propertyName == "VisibleDays" ||
                propertyName == "ApplyStartEndTimeToEachDay")
            {
                this.UpdatePixelLength();
            }

            this.isInitialized = initialized;

            // Headers are regenerated only when the control was initialized on entry, so changes
            // made during startup do not rebuild them before the first load.
            if (initialized)
            {
                if (propertyName == "ActiveViewDefinition" || 
                    propertyName == "EnableSimpleReccurrenceRendering" ||
                    propertyName == "GroupFilter" ||
                    propertyName == "SubGroupsFilter" ||
                    propertyName == "AppointmentFilter" ||
                    propertyName == "OccurrenceFilter" ||
                    propertyName == "GroupDescriptions" ||
                    propertyName == "GroupDescriptionsSource" ||
                    propertyName == "ResourceTypesSource" ||
                    propertyName == "ResourcesTypes" ||
                    propertyName == "VisibleDays" ||
                    propertyName == "CurrentDate" ||
                    propertyName == "FirstDayOfWeek" ||
                    propertyName == "DayStartTime" ||
                    propertyName == "DayEndTime" ||
                    propertyName == "ShowWeekGroupHeaders" ||
                    propertyName == "WeekGroupHeaderStringFormat" ||
                    propertyName == "CalendarWeekRule" ||
                    propertyName == "ShowAllDayArea" ||
                    propertyName == "EnableSmallAppointmentRendering" || 
                    propertyName == "Orientation" || 
                    propertyName == "ApplyStartEndTimeToEachDay")
                {
                    this.RegenerateGroupHeaders();
                }
            }

            if (propertyName == "FirstDayOfWeek" ||
                propertyName == "ApplyStartEndTimeToEachDay")
            {
                this.RecreateTimeRulerItems();
            }
        }

        /// <summary>
        /// Turns on trimming mode only for a timeline view with ApplyStartEndTimeToEachDay set and
        /// a day shorter than 24 hours that does not end at 24:00. For example, 08:00–17:00 gives
        /// 9h and turns it on. 08:00–24:00 turns it off, and so does an end time at or before the
        /// start time.
        /// </summary>
        private void UpdateIsInTrimmingTimelineDaysMode()
        {
            var timelineView = this.ActiveViewDefinitionInternal as TimelineViewDefinition;
            if (timelineView != null && timelineView.ApplyStartEndTimeToEachDay)
            {
                TimeSpan realDayLength = timelineView.DayEndTime - timelineView.DayStartTime;
                if (realDayLength > TimeSpan.Zero && realDayLength < TimeSpan.FromHours(24) && timelineView.DayEndTime != TimeSpan.FromHours(24))
                {
                    this.IsInTrimmingTimelineDaysMode = true;
                    return;
                }
            }

            this.IsInTrimmingTimelineDaysMode = false;
        }

        /// <summary>
        /// Caches the day start and end times so that later layout work can read the stored values
        /// instead of calling GetDayStartTime and GetDayEndTime again.
        /// </summary>
        private void UpdateCachedDayTimeValues()
        {
            this.dayStartTimeCache = this.GetDayStartTime();
            this.dayEndTimeCache = this.GetDayEndTime();
        }

        /// <summary>
        /// Minimum height affects the layout only in horizontal orientation, so other orientations
        /// skip recalculation.
        /// </summary>
        private void OnMinAppointmentHeightChanged(double oldHeight, double newHeight)
        {
            if (this.IsHorizontal())
	        {
                this.InvalidateCalculations();
	        }
        }

        /// <summary>
        /// Minimum width affects the layout only when the orientation is not horizontal.
        /// </summary>
        private void OnMinAppointmentWidthChanged(double oldWidth, double newWidth)
        {
            if (!this.IsHorizontal())
            {
                this.InvalidateCalculations();
            }
        }

        /// <summary>
        /// Forgets any remembered first visible time and moves both offsets and any existing scroll
        /// bars back to zero.
        /// </summary>
        private void ResetScrollInfo()
        {
            this.oldTimeSpan = null;
            this.HorizontalOffset = 0;
            this.VerticalOffset = 0;
            
            if (this.verticalScrollBar != null)
            {
                this.verticalScrollBar.Value = 0;
            }

            if (this.horizontalScrollBar != null)
            {
                this.horizontalScrollBar.Value = 0;
            }
        }

        private void Resources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.InvalidateMeasure();
            }
        }

        private bool IsHorizontal()
        {
            return this.GetOrientation() == Orientation.Horizontal;
        }

        /// <summary>
        /// Touch input, a missing view definition or an event that is already handled leave the
        /// press untouched. Otherwise the slot under the pointer is focused and selected, in
        /// highlightPanel coordinates, before the drag helper starts, and the event is marked
        /// handled.
        /// </summary>
        private void ScheduleViewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as UIElement;
            if (TouchManager.IsTouchInput(e.StylusDevice, element, e.OriginalSource as UIElement) 
                || !this.HasViewDefinition
                || e.Handled)
            {
                return;
            }

            this.TryFocusAndSelectSlot(e.GetPosition(this.highlightPanel));
            this.slotDragHelper.OnMouseLeftButtonDown(e);
            e.Handled = true;
        }

        private void ScheduleViewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as UIElement;
            if (TouchManager.IsTouchInput(e.StylusDevice, element, e.OriginalSource as UIElement))
            {
                return;
            }

            // This has to be before the selection part as some handlers inside the application may change the property and thus have an influence on the other checks.
            bool allowSelection = this.IsSelectionAllowed(e.Handled, e.OriginalSource, e.GetPosition(this));

            if (allowSelection && this.HasViewDefinition)
            {
                var p = e.GetPosition(this.highlightPanel);
                this.TrySelectArea(p);
            }
        }

        /// <summary>
        /// Commits any inline edit before deciding, unless the event is already handled. Selection
        /// is allowed only when the event is unhandled, the commit succeeded, and the click hit the
        /// time ruler lines panel, either as the event's source or through a hit test at the point.
        /// The commit runs even when the click turns out not to be on that panel.
        /// </summary>
        private bool IsSelectionAllowed(bool isHandled, object originalSource, Point clickedPoint)
        {
            bool isCommited = true;
            if (!isHandled && this.inlineEditedAppointmentItem != null)
            {
                isCommited = this.Commit();
            }

            return !isHandled
                && isCommited
                && (originalSource is TimeRulerLinesPanel || GetElementsInHostCoordinates<TimeRulerLinesPanel>(this, clickedPoint).Any());
        }

        /// <summary>
        /// On the first load, marks the control initialized and builds the group headers. Every
        /// load raises the visible range command and starts the current time indicator timer when
        /// it is shown. Touch handling is cleaned up before it is set up again, so repeated loads
        /// start from a fresh setup.
        /// </summary>
        private void OnScheduleViewLoaded(object sender, RoutedEventArgs e)
        {
            if (!this.isInitialized)
            {
                this.isInitialized = true;
                this.RegenerateGroupHeaders();
            }

            this.ExecuteCommand(this.VisibleRangeChangedCommand, this.VisibleRangeChangedCommandParameter);

            if (this.ShowCurrentTimeIndicator)
            {
                this.timer.Start();
            }

            this.CleanupTouch();
            this.InitializeTouch();
        }

        /// <summary>
        /// Stops the current time indicator timer while the control is out of the tree; it is
        /// started again on the next load if the indicator is shown.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.timer.Stop();
        }

        /// <summary>
        /// Remeasures the highlight panel and moves weak property-change listeners from removed
        /// slots to added ones. The empty property name subscribes to changes of any property on
        /// the slot.
        /// </summary>
        private void HighlightedSlotsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.highlightPanel != null)
            {
                this.highlightPanel.InvalidateMeasure();
            }

            if (e.OldItems != null)
            {
                foreach (object oldItem in e.OldItems)
                {
                    PropertyChangedEventManager.RemoveListener(oldItem as Slot, this, string.Empty);
                }
            }

            if (e.NewItems != null)
            {
                foreach (object newItem in e.NewItems)
                {
                    PropertyChangedEventManager.AddListener(newItem as Slot, this, string.Empty);
                }
            }
        }

        /// <summary>
        /// Special slots affect both the time ruler lines and the appointment layout, so both
        /// panels are remeasured. Listeners are updated the same way as for highlighted slots.
        /// </summary>
        private void SpecialSlotsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.InvalidateMeasure();
            }

            if (this.appointmentsPanel != null)
            {
                this.appointmentsPanel.InvalidateMeasure();
            }

            if (e.OldItems != null)
            {
                foreach (object oldItem in e.OldItems)
                {
                    PropertyChangedEventManager.RemoveListener(oldItem as Slot, this, string.Empty);
                }
            }

            if (e.NewItems != null)
            {
                foreach (object newItem in e.NewItems)
                {
                    PropertyChangedEventManager.AddListener(newItem as Slot, this, string.Empty);
                }
            }
        }

        /// <summary>
        /// Walks the group header tree depth first and applies the selector's style to each header.
        /// A missing selector passes null to EnsureElementStyle. Only headers that are not at the
        /// bottom level have their children visited.
        /// </summary>
        private void UpdateGroupHeadersStlye(IList<GroupHeader> children)
        {
            ViewDefinitionBase activeView = this.ActiveViewDefinitionInternal;
            IEnumerator enumerator = children.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GroupHeader groupHeader = enumerator.Current as GroupHeader;

                if (groupHeader != null)
                {
                    Style newStyle = this.GroupHeaderStyleSelector != null ? this.GroupHeaderStyleSelector.SelectStyle(groupHeader.Info.Group, groupHeader, activeView) : null;
                    EnsureElementStyle(groupHeader, newStyle);

                    if (!groupHeader.IsBottomLevel)
                    {
                        this.UpdateGroupHeadersStlye(groupHeader.Children);
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies the style selector's result to each appointment container currently in the
        /// panel, skipping children of other types. A missing selector passes null to
        /// EnsureElementStyle.
        /// </summary>
        private void UpdateAppointmentsStlye()
        {
            if (this.appointmentsPanel != null)
            {
                ViewDefinitionBase activeView = this.ActiveViewDefinitionInternal;
                IEnumerator enumerator = this.appointmentsPanel.Children.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    AppointmentItem appointment = enumerator.Current as AppointmentItem;

                    if (appointment != null)
                    {
                        Style newStyle = null;
                        if (this.AppointmentStyleSelector != null)
                        {
                            newStyle = this.AppointmentStyleSelector.SelectStyle(appointment.Appointment, appointment, activeView);
                        }

                        EnsureElementStyle(appointment, newStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Each container goes through UpdateAppointmentItemContentTemplateOverride, so any
        /// per-item template handling defined there is applied.
        /// </summary>
        private void UpdateAppointmentItemContentTemplates(List<AppointmentItem> appointmentItems)
        {
            foreach (AppointmentItem appointmentItem in appointmentItems)
            {
                this.UpdateAppointmentItemContentTemplateOverride(appointmentItem);
            }
        }

        /// <summary>
        /// When no template is found, the local ContentTemplate value is cleared rather than set to
        /// null, so a value from a style or the default can apply again.
        /// </summary>
        private void UpdateAppointmentItemContentTemplate(AppointmentItem appointmentItem)
        {
            DataTemplate appointmentTemplate = this.GetAppointmentItemContentTemplate(appointmentItem);

            if (appointmentTemplate != null)
            {
                appointmentItem.ContentTemplate = appointmentTemplate;
            }
            else
            {
                appointmentItem.ClearValue(ContentControl.ContentTemplateProperty);
            }
        }

        /// <summary>
        /// A fixed template always wins over the selector. The selector receives the container's
        /// occurrence and the active view definition.
        /// </summary>
        private DataTemplate GetAppointmentItemContentTemplate(AppointmentItem appointmentItem)
        {
            if (this.AppointmentItemContentTemplate != null)
            {
                return this.AppointmentItemContentTemplate;
            }
            
            if (this.AppointmentItemContentTemplateSelector != null)
            {
                return this.AppointmentItemContentTemplateSelector.SelectTemplate(appointmentItem.OccurrenceInfo.Occurrence, appointmentItem, this.ActiveViewDefinitionInternal);
            }
            
            return null;
        }

        /// <summary>
        /// Recurses through Children, so headers at every level of the tree get their template
        /// updated.
        /// </summary>
        private void UpdateGroupHeaderContentTemplates(List<GroupHeader> groupHeaders)
        {
            foreach (GroupHeader groupHeader in groupHeaders)
            {
                this.UpdateGroupHeaderContentTemplate(groupHeader);
                this.UpdateGroupHeaderContentTemplates(groupHeader.Children);
            }
        }

        private void UpdateTimeRulerItemTemplates(List<TimeRulerItem> timeRulerItems)
        {
            foreach (TimeRulerItem timeRulerItem in timeRulerItems)
            {
                this.UpdateTimeRulerItemTemplate(timeRulerItem);
            }
        }

        private void UpdateGroupHeaderContentTemplate(GroupHeader groupHeader)
        {
            DataTemplate groupHeaderTemplate = this.GetGroupHeaderContentTemplate(groupHeader);

            if (groupHeaderTemplate != null)
            {
                groupHeader.ContentTemplate = groupHeaderTemplate;
            }
            else
            {
                groupHeader.ClearValue(ContentControl.ContentTemplateProperty);
            }
        }

        /// <summary>
        /// The selector receives the header's group when group info exists, and otherwise the name
        /// of its data item proxy.
        /// </summary>
        private DataTemplate GetGroupHeaderContentTemplate(GroupHeader groupHeader)
        {
            if (this.GroupHeaderContentTemplate != null)
            {
                return this.GroupHeaderContentTemplate;
            }
            
            if (this.GroupHeaderContentTemplateSelector != null)
            {
                object item = groupHeader.Info != null ? groupHeader.Info.Group : groupHeader.DataItemProxy.Name;
                return this.GroupHeaderContentTemplateSelector.SelectTemplate(item, groupHeader, this.ActiveViewDefinitionInternal);
            }
            
            return null;
        }

        /// <summary>
        /// Uses the same precedence as the other template lookups: the fixed template first, then
        /// the selector applied to the item's Data, then null.
        /// </summary>
        private DataTemplate GetTimeRulerItemTemplate(TimeRulerItemBase timeRulerItem)
        {
            if (this.TimeRulerItemTemplate != null)
            {
                return this.TimeRulerItemTemplate;
            }
            
            if (this.TimeRulerItemTemplateSelector != null)
            {
                return this.TimeRulerItemTemplateSelector.SelectTemplate(timeRulerItem.Data, timeRulerItem, this.ActiveViewDefinitionInternal);
            }
            
            return null;
        }

        /// <summary>
        /// Marks every displayed container of the given occurrences as selected. Items that are not
        /// IOccurrence are skipped. SelectedSlot is cleared only when at least one container is
        /// found.
        /// </summary>
        private void SelectedAppointmentContainers(IList items)
        {
            IEnumerable<AppointmentItem> appointments = items.OfType<IOccurrence>().SelectMany<IOccurrence, AppointmentItem>(this.GetDisplayedAppointmentItems);

            foreach (AppointmentItem appointment in appointments)
            {
                appointment.IsSelected = true;
                this.SelectedSlot = null;
            }
        }

        /// <summary>
        /// Occurrence items are resolved to their containers by occurrence. Every other item is
        /// cast to IAppointment, so any other type throws InvalidCastException.
        /// </summary>
        private void UnSelectedAppointmentContainers(IList items)
        {
            foreach (object item in items)
            {
                IEnumerable<AppointmentItem> appointments;
                if (item is Occurrence)
                {
                    appointments = this.GetDisplayedAppointmentItemsForOccurrence((Occurrence)item);
                }
                else
                {
                    appointments = this.GetDisplayedAppointmentItemsForAppointment((IAppointment)item);
                }

                foreach (AppointmentItem appointment in appointments)
                {
                    appointment.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Only displayed containers are cleared; recycled containers are not visited here.
        /// </summary>
        private void UnSelectedAllAppointmentContainers()
        {
            List<AppointmentItem> containers = this.DisplayData.GetDisplayedElements();
            foreach (AppointmentItem item in containers)
            {
                item.IsSelected = false;
            }
        }

        private void OnResourcesTypesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Sends a change in the resource types collection through the same path as a change of
            // the ResourcesTypes property.
            this.UpdatePropertiesDependantOnViewDefinition("ResourcesTypes");
        }

        private void ViewDefinitionGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RegenerateGroupHeaders();
        }

        /// <summary>
        /// Ignores changes before initialization, because until then the full update runs when the
        /// control first loads.
        /// </summary>
        private void OnGroupDescriptionsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.isInitialized)
            {
                this.UpdatePropertiesDependantOnViewDefinition("GroupDescriptions");
            }
        }

        /// <summary>
        /// Replaces a neutral default culture with a specific one built from its IETF tag; "en",
        /// for example, becomes a specific English culture. Then, if the control's culture differs
        /// from the default read on entry, adopts the LocalizationManager default. Returns true
        /// when the culture was assigned. Language is always synchronized with Culture.
        /// </summary>
        private bool SetUpCulture()
        {
            bool cultureSetUp = false;
            CultureInfo DefaultCulture = LocalizationManager.DefaultCulture;
            if (DefaultCulture != null && DefaultCulture.IsNeutralCulture)
            {
                LocalizationManager.DefaultCulture = CultureInfo.CreateSpecificCulture(DefaultCulture.IetfLanguageTag);
            }

            if (DefaultCulture != null && Culture != DefaultCulture)
            {
                this.Culture = LocalizationManager.DefaultCulture;
                cultureSetUp = true;
            }

            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(this.Culture.IetfLanguageTag);
            return cultureSetUp;
        }

        /// <summary>
        /// Remeasures each panel that exists, then calls InvalidatePanelsOverride so that any
        /// further panels handled there are invalidated too.
        /// </summary>
        private void InvalidatePanels()
        {
            if (this.appointmentsPanel != null)
            {
                this.appointmentsPanel.InvalidateMeasure();
            }

            if (this.TimeRulerPanel != null)
            {
                this.TimeRulerPanel.InvalidateMeasure();
            }

            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.InvalidateMeasure();
            }
            
            if (this.highlightPanel != null)
            {
                this.highlightPanel.InvalidateMeasure();
            }

            this.InvalidatePanelsOverride();
        }
        #endregion
    }
}
