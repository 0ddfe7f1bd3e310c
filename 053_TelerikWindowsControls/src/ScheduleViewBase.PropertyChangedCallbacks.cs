/*
 * Dependency-property callbacks for the schedule view, plus private helpers that gather
 * appointment occurrences, size appointments and refresh the current-time indicator. Each static
 * callback casts the changed object to ScheduleViewBase and passes the change to instance state.
 * Depending on the property, it caches the value in a field, moves weak collection or property
 * listeners from the old value to the new one, remeasures a time ruler or appointments panel, or
 * rebuilds group headers, templates and styles. Scroll offsets go through ProcessHorizontalScroll
 * or ProcessVerticalScroll and are then copied into the matching scroll bar. Some callbacks do
 * nothing until the view is initialized, loaded or finished switching views. The occurrence
 * helpers split recurring appointments into bounded and unbounded patterns, so that unbounded ones
 * can be searched window by window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings, IWeakEventListener, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, IObjectGenerator<IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        #region Properties

        #region Property changed handlers

        /// <summary>
        /// Moves the view's weak listeners from the old special-slots collection, and each slot in
        /// it, to the new collection and its slots. Both collection changes and edits to any single
        /// slot then reach the view through IWeakEventListener. The value is used both as
        /// INotifyCollectionChanged and as IEnumerable&lt;Slot&gt;.
        /// </summary>
        private static void OnSpecialSlotsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                var oldValue = e.OldValue as INotifyCollectionChanged;
                if (oldValue != null)
                {
                    // Passing string.Empty to PropertyChangedEventManager listens for changes to
                    // every property of the slot, not one named property. The same key must be
                    // used here as in AddListener so that the listener is actually removed.
                    foreach (Slot slot in oldValue as IEnumerable<Slot>)
                    {
                        PropertyChangedEventManager.RemoveListener(slot, scheduleView, string.Empty);
                    }

                    CollectionChangedEventManager.RemoveListener(oldValue, scheduleView);
                }

                var newValue = e.NewValue as INotifyCollectionChanged;
                if (newValue != null)
                {
                    // Only slots present right now get property listeners here. Later additions
                    // are reported through the collection-changed notification that is registered
                    // first.
                    CollectionChangedEventManager.AddListener(newValue, scheduleView);
                    foreach (Slot slot in newValue as IEnumerable<Slot>)
                    {
                        PropertyChangedEventManager.AddListener(slot, scheduleView, string.Empty);
                    }
                }

                // The lines panel field can be null, in which case nothing is redrawn. Otherwise
                // it is remeasured so the new set of special slots is laid out.
                if (scheduleView.timeRulerLinesPanel != null)
                {
                    scheduleView.timeRulerLinesPanel.InvalidateMeasure();
                }
            }
        }

        private static void OnDragVisualCueTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Mirrors the cue template into DragVisualTemplate; a value that is not a
                // DataTemplate becomes null.
                scheduleView.DragVisualTemplate = e.NewValue as DataTemplate;
            }
        }

        /// <summary>
        /// Moves the weak collection listener from the old group descriptions source to the new
        /// one. It then rebuilds the group headers once, even when neither value is observable.
        /// </summary>
        private static void OnGroupDescriptionsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                var oldValue = e.OldValue as INotifyCollectionChanged;
                if (oldValue != null)
                {
                    CollectionChangedEventManager.RemoveListener(oldValue, scheduleView);
                }

                var newValue = e.NewValue as INotifyCollectionChanged;
                if (newValue != null)
                {
                    CollectionChangedEventManager.AddListener(newValue, scheduleView);
                }

                scheduleView.RegenerateGroupHeaders();
            }
        }

        /// <summary>
        /// Every change rebuilds the group headers; the old and new values are not compared.
        /// </summary>
        private static void OnAllowAppointmentOverlappingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.RegenerateGroupHeaders();
            }
        }

        private static void OnHorizontalScrollBarVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Keeps a plain field in step with the property. The cast assumes the value is a
                // ScrollBarVisibility. The appointments panel is remeasured, when it exists, so
                // the new visibility applies on its next layout pass.
                scheduleView.horizontalScrollBarVisibilityCache = (ScrollBarVisibility)e.NewValue;
                if (scheduleView.appointmentsPanel != null)
                {
                    scheduleView.appointmentsPanel.InvalidateMeasure();
                }
            }
        }

        private static void OnVerticalScrollBarVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Same as the horizontal case: cache the value, then remeasure the appointments
                // panel if there is one.
                scheduleView.verticalScrollBarVisibilityCache = (ScrollBarVisibility)e.NewValue;
                if (scheduleView.appointmentsPanel != null)
                {
                    scheduleView.appointmentsPanel.InvalidateMeasure();
                }
            }
        }

        private static void OnHorizontalOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // The scroll is processed before the bar is moved. A programmatic offset change
                // therefore updates the panels first and then the scroll bar thumb.
                scheduleView.ProcessHorizontalScroll();
                if (scheduleView.horizontalScrollBar != null)
                {
                    scheduleView.horizontalScrollBar.Value = (double)e.NewValue;
                }
            }
        }

        private static void OnVerticalOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Vertical counterpart of the horizontal offset callback, with the same order:
                // process the scroll, then sync the vertical bar's value.
                scheduleView.ProcessVerticalScroll();
                if (scheduleView.verticalScrollBar != null)
                {
                    scheduleView.verticalScrollBar.Value = (double)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Clamps scroll offsets to zero or more. For example, -15 becomes 0 and 30 stays 30. NaN
        /// fails the &gt; 0 test and also becomes 0. The cast assumes the base value is a double.
        /// </summary>
        private static object OnScrollOffsetCoerceValue(DependencyObject d, object baseValue)
        {
            if ((double)baseValue > 0d)
            {
                return baseValue;
            }

            return 0d;
        }

        private static void OnLogicalScrollPositionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // Logical position changes are ignored until the view is initialized.
            // InvalidatingOnMouseOver is cleared before the physical scroll is recomputed from the
            // logical position.
            if (scheduleView != null && scheduleView.isInitialized)
            {
                scheduleView.InvalidatingOnMouseOver = false;
                scheduleView.UpdatePhysicalScroll();
            }
        }

        private static void OnMinAppointmentHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Unboxes the old and new double values and hands both to the instance method.
                scheduleView.OnMinAppointmentHeightChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        private static void OnMinAppointmentWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Same forwarding as for the minimum height, for the minimum width.
                scheduleView.OnMinAppointmentWidthChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        private static void OnLargeScaleModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // Remeasures the time ruler panel when it exists, so the new scale mode affects its
            // layout.
            if (scheduleView.TimeRulerPanel != null)
            {
                scheduleView.TimeRulerPanel.InvalidateMeasure();
            }
        }

        private static void OnMinTimeRulerExtentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Any change to the minimum extent recomputes the pixel length through
                // UpdatePixelLength.
                scheduleView.UpdatePixelLength();
            }
        }

        private static void OnMaxTimeRulerExtentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // The maximum extent shares the same recalculation as the minimum extent.
                scheduleView.UpdatePixelLength();
            }
        }
        #endregion

        #region Appointments Generating

        /// <summary>
        /// Without overlapping, the height covers every spanned unit, so a length of 20 with span 3
        /// gives 60. With overlapping allowed, the span is ignored and 20 is returned.
        /// </summary>
        private static double GetAppointmentHeight(double appointmentLength, bool allowAppointmentOverlapping, int span)
        {
            if (!allowAppointmentOverlapping)
            {
                return (appointmentLength * span);
            }

            return appointmentLength;
        }

        /// <summary>
        /// Keeps non-recurring appointments and recurring ones bounded by an occurrence count or an
        /// end date. Each is expanded into its occurrences inside range, without exceptions.
        /// Unbounded recurrences are the exact complement and are handled by
        /// GetFirstPartOfOccurrencesWithNoEndDates. The query is lazy and runs each time it is
        /// enumerated.
        /// </summary>
        private static IEnumerable<Occurrence> GetAllOccurencesForRegularAppointments(IDateSpan range,
            IEnumerable<IAppointment> source)
        {
            var regularAppointments = source.Where(app =>
            {
                if (app.IsRecurring())
                {
                    return (app.RecurrenceRule.Pattern.MaxOccurrences != null) ||
                           (app.RecurrenceRule.Pattern.RecursUntil != null);
                }
                return true;
            });
            return regularAppointments.SelectMany(
                a => a.GetOccurrencesWithoutExceptionsFromDateTimeRange(range.Start, range.End));
        }

        /// <summary>
        /// Collects the exception appointments of every recurring appointment and expands them
        /// within range. OfType drops null Appointment entries before they are expanded.
        /// </summary>
        private static IEnumerable<Occurrence> GetExceptionsForReccurringAppointments(IDateSpan range, IEnumerable<IAppointment> source)
        {
            IEnumerable<IAppointment> exceptions =
               source.Where(app => app.IsRecurring()).
                   SelectMany(occ => occ.RecurrenceRule.Exceptions).Select(ex => ex.Appointment);

            return exceptions.OfType<IAppointment>().
                    SelectMany(a => a.GetOccurrencesWithoutExceptionsFromDateTimeRange(range.Start, range.End));
        }

        /// <summary>
        /// Handles recurrences with neither an occurrence limit nor an end date. Starting from
        /// range.Start (forward) or range.End (backward), it moves one interval-sized window at a
        /// time and returns only the occurrences of the first window that has any. For example,
        /// with Jan 1 to Jan 31 and a one-week interval, the forward windows are Jan 1–8, then Jan
        /// 8–15, and so on.
        /// </summary>
        private static IEnumerable<Occurrence> GetFirstPartOfOccurrencesWithNoEndDates(IDateSpan range, IEnumerable<IAppointment> source, bool moveForward, DateTimeInterval interval)
        {
            // Stays empty if no unbounded recurrence exists or no window yields an occurrence.
            IEnumerable<Occurrence> result = Enumerable.Empty<Occurrence>();

            IEnumerable<IAppointment> appointments = source.Where(app =>
            {
                if (app.IsRecurring())
                {
                    return (app.RecurrenceRule.Pattern.MaxOccurrences == null) &&
                           (app.RecurrenceRule.Pattern.RecursUntil == null);
                }

                return false;
            });

            if (moveForward)
            {
                if (appointments.Any())
                {
                    DateTime rangeEnd = range.Start;
                    DateTime rangeStart = range.Start;
                    // The lambda below captures rangeStart and rangeEnd, so the lazy result is
                    // evaluated with their current values, both by Any() here and by the caller
                    // later. The loop stops right after a window that produced occurrences, so the
                    // variables keep that window's bounds.
                    while (!result.Any() && rangeEnd < range.End)
                    {
                        rangeStart = rangeEnd;

                        try
                        {
                            // If stepping forward throws ArgumentOutOfRangeException, the window
                            // is closed at range.End. The loop condition then fails, so this is
                            // the last window tried.
                            rangeEnd = rangeStart.AddInterval(interval);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            rangeEnd = range.End;
                        }

                        result = appointments.SelectMany(
                            a => a.GetOccurrencesWithoutExceptionsFromDateTimeRange(rangeStart, rangeEnd));
                    }
                }
            }
            else
            {
                // Backward search ignores appointments that start after range.End.
                appointments = appointments.Where(app => app.Start <= range.End);

                if (appointments.Any())
                {
                    DateTime rangeEnd = range.End;
                    DateTime rangeStart = range.End;
                    // Mirror of the forward walk: each new window ends where the previous one
                    // started, until a window yields occurrences or range.Start is reached.
                    while (!result.Any() && rangeStart > range.Start)
                    {
                        rangeEnd = rangeStart;

                        try
                        {
                            // A step back that throws ArgumentOutOfRangeException is clamped to
                            // range.Start, which ends the loop after this window.
                            rangeStart = rangeEnd.SubtractInterval(interval);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            rangeStart = range.Start;
                        }

                        result = appointments.SelectMany(
                            a => a.GetOccurrencesWithoutExceptionsFromDateTimeRange(rangeStart, rangeEnd));
                    }
                }
            }

            return result;
        }
        #endregion

        #region Appointment positioning

        /// <summary>
        /// Gives the pixel length of the part of an appointment that lies inside visibleRange. Both
        /// spans are first ordered so start is not after end. For example, an appointment from
        /// 10:00 to 12:00 in a visible range from 11:00 to 18:00 is clipped to 11:00–12:00 before
        /// GetOffset converts it using effectiveTicksPerPixel.
        /// </summary>
        private double GetAppointmentLength(IDateSpan appointment, long effectiveTicksPerPixel, IDateSpan visibleRange)
        {
            DateTime appStartDate;
            DateTime appEndDate;

            if(appointment.Start < appointment.End)
            {
                appStartDate = appointment.Start;
                appEndDate = appointment.End;
            }
            else
            {
                appStartDate = appointment.End;
                appEndDate = appointment.Start;
            }
            DateTime visibleRangeStart;
            DateTime visibleRangeEnd;

            if (visibleRange.Start < visibleRange.End)
            {
                visibleRangeStart = visibleRange.Start;
                visibleRangeEnd = visibleRange.End;
            }
            else
            {
                visibleRangeStart = visibleRange.End;
                visibleRangeEnd = visibleRange.Start;
            }

            // actual visible range
            DateTime actualStart = appStartDate < visibleRangeStart ? visibleRangeStart : appStartDate;
            DateTime actualEnd = appEndDate > visibleRangeEnd ? visibleRangeEnd : appEndDate;

            // In trimming mode, the clipped bounds are moved out of the hidden hours before and
            // after the view's day start and end times.
            if (IsInTrimmingTimelineDaysMode)
            {
                actualStart = this.GetVisibleStart(actualStart);
                actualEnd = this.GetVisibleEnd(actualEnd);
            }

            // The end can fall before the start when the appointment lies wholly outside the
            // visible range, or wholly in hidden hours. With a day from 08:00 to 18:00, an
            // appointment from 20:00 to 22:00 gets a start of 08:00 the next day and an end of
            // 18:00 that day. Collapsing the end onto the start gives a length of zero.
            if (actualEnd < actualStart)
            {
                actualEnd = actualStart;
            }

            return GetOffset(actualEnd, actualStart, effectiveTicksPerPixel);
        }
      
        /// <summary>
        /// Moves a start in hidden hours to the next visible moment. With a day from 08:00 to
        /// 18:00, 06:30 becomes 08:00 the same day and 19:00 becomes 08:00 the next day. Times
        /// within the day are returned unchanged.
        /// </summary>
        private DateTime GetVisibleStart(DateTime actualStart)
        {
            if (actualStart.TimeOfDay < this.ActiveViewDefinitionInternal.DayStartTime)
            {
                actualStart = actualStart.Date.AddTicks(this.ActiveViewDefinitionInternal.DayStartTime.Ticks); 
            }
            else if (actualStart.TimeOfDay > this.ActiveViewDefinitionInternal.DayEndTime)
            {
                actualStart = actualStart.Date.AddDays(1).AddTicks(this.ActiveViewDefinitionInternal.DayStartTime.Ticks);
            }

            return actualStart;
        }

        /// <summary>
        /// Moves an end in hidden hours back to the previous visible moment. With a day from 08:00
        /// to 18:00, 20:00 becomes 18:00 the same day and 07:00 becomes 18:00 the day before. An
        /// end at exactly midnight is therefore moved back to the previous day's end time.
        /// </summary>
        private DateTime GetVisibleEnd(DateTime actualEnd)
        {
            if (actualEnd.TimeOfDay > this.ActiveViewDefinitionInternal.DayEndTime)
            {
                actualEnd = actualEnd.Date.AddTicks(this.ActiveViewDefinitionInternal.DayEndTime.Ticks);
            }
            else if (actualEnd.TimeOfDay < this.ActiveViewDefinitionInternal.DayStartTime)
            {
                actualEnd = actualEnd.Date.AddDays(-1).AddTicks(this.ActiveViewDefinitionInternal.DayEndTime.Ticks);
            }

            return actualEnd;
        }
        #endregion
        
        #region Current time indicator

        private void TimerCallback(object sender, EventArgs e)
        {
            // Turns DateTime.Now into a pixel offset on the time ruler, then passes that one value
            // to both panels so their indicators line up. Either panel is skipped if it is null.
            double timeOfDay = this.timeRulerHelper.ConvertOffsetToPixels(this.timeRulerHelper.GetStartOffset(PositioningHelper.GetTimeToCompareWithIndexTree(DateTime.Now)));

            if (this.TimeRulerPanel != null)
            {
                this.TimeRulerPanel.RefreshCurrentTimeIndicator(timeOfDay);
            }

            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.RefreshCurrentTimeIndicator(timeOfDay);
            }
        }

        #endregion

        #endregion

        #region Scrolling
        
        /// <summary>
        /// The panels are invalidated before the logical scroll is updated, the reverse of
        /// ProcessHorizontalScroll. Both skip the logical update until the view is initialized.
        /// </summary>
        private void ProcessVerticalScroll()
        {
            this.InvalidatePanels();

            if (this.isInitialized)
            {
                this.UpdateLogicalScroll();
            }
        }
        
        private void ProcessHorizontalScroll()
        {
            // The logical scroll is updated before the panels are invalidated; before
            // initialization only the invalidation happens.
            if (this.isInitialized)
            {
                this.UpdateLogicalScroll();
            }

            this.InvalidatePanels();
        }

        private void ScrollIntoView(IDateSpan item)
        {
            // Overload that passes false as the second argument of ScrollIntoView.
            this.ScrollIntoView(item, false);
        }
        #endregion

        #region MouseOver & SelectedSlot

        private static void OnSelectedSlotChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Moves the slot listeners first. Then, when a non-null slot is selected, the selected
            // appointment is cleared. Setting the slot to null leaves the selected appointment as
            // it is.
            UpdateSelectedSlot(d, e);

            var newSlot = e.NewValue as Slot;
            var scheduleView = d as ScheduleViewBase;
            if (newSlot != null && scheduleView != null)
            {
                scheduleView.SelectedAppointment = null;
            }
        }

        private static void OnMouseOverSlotChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Mouse-over and selected slots share the same listener handling, so the view also
            // observes the slot under the mouse.
            UpdateSelectedSlot(d, e);
        }

        /// <summary>
        /// Detaches the view from the old slot, refreshes the mouse-over and selection decorations,
        /// then attaches to the new slot. Property changes use the weak
        /// PropertyChangedEventManager. The Resources collection uses a strong += handler, so the
        /// slot keeps a reference to the view until the -= here removes it, and each += must be
        /// matched by this removal.
        /// </summary>
        private static void UpdateSelectedSlot(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                var oldSlot = e.OldValue as Slot;
                var newSlot = e.NewValue as Slot;

                if (oldSlot != null)
                {
                    PropertyChangedEventManager.RemoveListener(oldSlot, scheduleView, string.Empty);
                    oldSlot.Resources.CollectionChanged -= scheduleView.Resources_CollectionChanged;
                }
                if (scheduleView.timeRulerLinesPanel != null)
                {
                    scheduleView.timeRulerLinesPanel.RefreshMouseOverAndSelectionDecorations();
                }

               

                if (newSlot != null)
                {
                    PropertyChangedEventManager.AddListener(newSlot, scheduleView, string.Empty);
                    newSlot.Resources.CollectionChanged += scheduleView.Resources_CollectionChanged;
                }
            }
        }
        #endregion

        #region DesignData

        private static void OnCurrentDatePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // Skipped while changingViews is active, so a CurrentDate change made during a view
            // switch does not trigger its own update. The property name tells the update which
            // property changed.
            if (scheduleView != null && !scheduleView.changingViews.IsActive)
            {
                scheduleView.UpdatePropertiesDependantOnViewDefinition("CurrentDate");
            }
        }

        private static void OnFirstDayOfWeekChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var scheduleView = d as ScheduleViewBase;
            // Ignored until the view is initialized; after that, dependent view properties are
            // updated with the property name.
            if (scheduleView != null && scheduleView.isInitialized)
            {
                scheduleView.UpdatePropertiesDependantOnViewDefinition("FirstDayOfWeek");
            }
        }

     

        /// <summary>
        /// Moves the weak collection listener from the old resource types source to the new one,
        /// then rebuilds the group headers regardless of whether either value is observable.
        /// </summary>
        private static void OnResourceTypesSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                var oldValue = e.OldValue as INotifyCollectionChanged;
                if (oldValue != null)
                {
                    CollectionChangedEventManager.RemoveListener(oldValue, scheduleView);
                }

                var newValue = e.NewValue as INotifyCollectionChanged;
                if (newValue != null)
                {
                    CollectionChangedEventManager.AddListener(newValue, scheduleView);
                }

                scheduleView.RegenerateGroupHeaders();
            }
        }
        #endregion

        #region AppointmentsSource

        private static void OnAppointmentsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Both values are passed as IEnumerable; a value that is not enumerable arrives as
                // null.
                scheduleView.UpdateScheduleViewOnAppointmentSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
            }
        }
        #endregion

        #region Templates

        private static void OnAppointmentItemContentTemplatePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Reapplies the content template to every element currently displayed.
                scheduleView.UpdateAppointmentItemContentTemplates(scheduleView.DisplayData.GetDisplayedElements());
            }
        }

        private static void OnAppointmentItemContentTemplateSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // The selector only applies while no explicit AppointmentItemContentTemplate is set; a
            // set template takes precedence and the selector change is ignored.
            if (scheduleView != null && scheduleView.AppointmentItemContentTemplate == null)
            {
                scheduleView.UpdateAppointmentItemContentTemplates(scheduleView.DisplayData.GetDisplayedElements());
            }
        }

        private static void OnGroupHeaderContentTemplatePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Reapplies the group header content template to all child elements.
                scheduleView.UpdateGroupHeaderContentTemplates(scheduleView.Children);
            }
        }

        private static void OnGroupHeaderContentTemplateSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // As with appointment templates, an explicit GroupHeaderContentTemplate overrides the
            // selector, so the selector change is ignored while a template is set.
            if (scheduleView != null && scheduleView.GroupHeaderContentTemplate == null)
            {
                scheduleView.UpdateGroupHeaderContentTemplates(scheduleView.Children);
            }
        }
        private static void OnTimeRulerItemTemplateSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            // A new template selector rebuilds all time ruler items rather than restyling the
            // existing ones.
            scheduleViewBase.RecreateTimeRulerItems();
        }

        private static void OnTimeRulerItemTemplatePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            // Changing the item template also rebuilds the time ruler items.
            scheduleViewBase.RecreateTimeRulerItems();
        }

        #endregion

        #region Styles

        private static void OnAppointmentStyleSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Reapplies appointment styles through UpdateAppointmentsStlye.
                scheduleView.UpdateAppointmentsStlye();
            }
        }

        private static void OnTimeRulerItemStyleSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            // The style selector shares the rebuild path with the template properties: all time
            // ruler items are recreated.
            scheduleViewBase.RecreateTimeRulerItems();
        }

        private static void OnSpecialSlotStyleSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // Special slots are drawn by the lines panel, so a new style selector remeasures that
            // panel if it exists.
            if (scheduleView.timeRulerLinesPanel != null)
            {
                scheduleView.timeRulerLinesPanel.InvalidateMeasure();
            }
        }

        private static void OnGroupHeaderStyleSelectorPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // Reapplies group header styles to all child elements.
            scheduleView.UpdateGroupHeadersStlye(scheduleView.Children);
        }

        #endregion       

        #region ReadOnlyBehavior

        private static void OnReadOnlyBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            // Passes the behavior to ReadOnlyHelper; a value that does not implement
            // IReadOnlyBehavior becomes null.
            scheduleView.ReadOnlyHelper.ReadOnlyBehavior = e.NewValue as IReadOnlyBehavior;
        }

        #endregion

        #region Current Time Indicator

        private static void OnShowCurrentTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            // The timer that drives TimerCallback is started or stopped only when the view is
            // loaded. The time ruler panel is remeasured in either case so the indicator is shown
            // or hidden.
            if (scheduleViewBase.IsLoaded)
            {
                if ((bool)e.NewValue)
                {
                    scheduleViewBase.timer.Start();
                }
                else
                {
                    scheduleViewBase.timer.Stop();
                }
            }

            if (scheduleViewBase.TimeRulerPanel != null)
            {
                scheduleViewBase.TimeRulerPanel.InvalidateMeasure();
            }
        }

        private static void OnCurrentTimeIndicatorLocationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // When the location changes, both the time ruler panel and the lines panel are
            // remeasured, since the indicator is drawn in each.
            if (e.NewValue != e.OldValue)
            {
                var scheduleViewBase = d as ScheduleViewBase;
                if (scheduleViewBase.TimeRulerPanel != null)
                {
                    scheduleViewBase.TimeRulerPanel.InvalidateMeasure();
                }

                if (scheduleViewBase.ScheduleViewTimeRulerLinesPanel != null)
                {
                    scheduleViewBase.ScheduleViewTimeRulerLinesPanel.InvalidateMeasure();
                }
            }
        }

        #endregion

        #region VisibleRange

        private static void OnVisibleRangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            var newValue = e.NewValue as IDateSpan;
            // Acts only when the new range differs from visibleRangeCache in start or end. The
            // dependent properties are updated before VisibleRangeChanged is raised, so handlers
            // see them already updated. The navigation button visibility is refreshed afterwards.
            if (scheduleViewBase != null && (scheduleViewBase.visibleRangeCache.Start != newValue.Start || scheduleViewBase.visibleRangeCache.End != newValue.End))
            {
                scheduleViewBase.UpdatePropertiesOfTheViewThatDependOnVisibleRange(newValue);

                scheduleViewBase.OnVisibleRangeChanged(EventArgs.Empty);

                scheduleViewBase.UpdateAppointmentNavigationButtonVisibility();
            }
        }
      
        #endregion

        #region Time zone

        private static void OnTimeZonePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            if (scheduleViewBase != null)
            {
                // A time zone change rebuilds the group headers.
                scheduleViewBase.RegenerateGroupHeaders();
            }
        }
        #endregion

        #region Command routing

        private static void OnVisibleRangeChangedCommandChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnVisibleRangeChangedCommandParameterChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region ActiveViewDefinition
        private static void OnActiveViewDefinitionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleViewBase = d as ScheduleViewBase;
            if (scheduleViewBase != null)
            {
                var oldValue = e.OldValue as ViewDefinitionBase;
                var newValue = e.NewValue as ViewDefinitionBase;
                // The definitions are compared by reference. The cached field is set before the
                // instance handler runs, so anything that reads activeViewDefinitionCached during
                // that call sees the new definition.
                if (oldValue != newValue)
                {
                    scheduleViewBase.activeViewDefinitionCached = newValue;
                    scheduleViewBase.OnActiveViewDefinitionChanged(oldValue, newValue);
                }
            }
        }
        #endregion
    }
}
