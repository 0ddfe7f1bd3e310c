/*
 * Wires the schedule view's routed commands to class-level command bindings that are registered
 * once in the static constructor, so every ScheduleViewBase instance and subclass handles them.
 * Each command has a query handler that sets CanExecute and an executed handler; both cast the
 * sender to the schedule view and resolve their target from the command parameter, falling back to
 * the current selection. GetOccurrenceToEdit and GetOccurrencesToDelete unwrap an AppointmentItem,
 * an IOccurrence or a collection for them. The remaining members cover month view state,
 * decoration blocks per slot, snapping a time of day to a start date, and detecting whether an
 * element is hosted in a presentation source.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.ScheduleView;
    using MenuItem = System.Windows.Controls.MenuItem;
    using Size = System.Windows.Size;

    /// <summary>
    /// Base view
    /// </summary>
    public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings, 
                                    IWeakEventListener, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, IObjectGenerator<IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings,
                                    IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        /// <summary>
        /// Static constructors run once per type before first use, so the class bindings exist
        /// before any instance can route a command.
        /// </summary>
        static ScheduleViewBase()
        {
            RegisterCommands();
        }

        /// <summary>
        /// Each call pairs a command with its executed and can-execute handlers. CreateAppointment
        /// and CreateAppointmentWithDialog both end up in CreateAppointmentWithDialog, but only
        /// CreateAppointment has a restrictive can-execute check.
        /// </summary>
        private static void RegisterCommands()
        {
            RegisterCommand(RadScheduleViewCommands.CreateAppointment, OnCreateAppointmentExecuted, OnQueryCreateAppointmentCanExecuted);
            RegisterCommand(RadScheduleViewCommands.EditAppointment, OnEditAppointmentExecuted, OnQueryEditAppointmentCanExecuted);
            RegisterCommand(RadScheduleViewCommands.DeleteAppointment, OnDeleteAppointmentExecuted, OnQueryDeleteAppointmentCanExecuted);
            RegisterCommand(RadScheduleViewCommands.CommitEditAppointment, OnCommitEditAppointmentExecuted, OnQueryCommitEditAppointmentCanExecuted);
            RegisterCommand(RadScheduleViewCommands.CancelEditAppointment, OnCancelEditAppointmentExecuted, OnQueryCancelEditAppointmentCanExecuted);
            RegisterCommand(RadScheduleViewCommands.BeginEditAppointment, OnBeginEditAppointmentExecuted, OnQueryBeginEditAppointmentCanExecuted);

            RegisterCommand(RadScheduleViewCommands.BeginInlineEditing, OnBeginInlineEditingExecuted, OnQueryBeginInlinrEditingCanExecuted);

            RegisterCommand(RadScheduleViewCommands.SetDayViewMode, OnSetDayViewExecuted, OnSetDayViewCanExecute);
            RegisterCommand(RadScheduleViewCommands.SetWeekViewMode, OnSetWeekViewModeExecuted, OnSetWeekViewModeCanExecuted);
            RegisterCommand(RadScheduleViewCommands.SetMonthViewMode, OnSetMonthViewModeExecuted, OnQuerySetMonthViewModeCanExecuted);
            RegisterCommand(RadScheduleViewCommands.SetTimelineViewMode, OnSetTimelineViewModeExecuted, OnQuerySetTimelineViewModeCanExecuted);

            RegisterCommand(RadScheduleViewCommands.DecreaseVisibleDateLarge, OnDecreaseVisibleDateLargeExecuted, OnQueryDecreaseVisibleDateLargeCanExecuted);
            RegisterCommand(RadScheduleViewCommands.IncreaseVisibleDateLarge, OnIncreaseVisibleDateLargeExecuted, OnQueryIncreaseVisibleDateLargeCanExecuted);
            RegisterCommand(RadScheduleViewCommands.GoToNextAppointment, OnGoToNextAppointmentExecuted, OnQueryGoToNextAppointmentCanExecuted);
            RegisterCommand(RadScheduleViewCommands.GoToPreviousAppointment, OnGoToPreviousAppointmentExecuted, OnQueryGoToPreviousAppointmentCanExecuted);

            RegisterCommand(RadScheduleViewCommands.CreateInlineAppointment, OnCreateInlineAppointmentExecuted, OnQueryCreateInlineAppointmentCanExecuted);

            RegisterCommand(RadScheduleViewCommands.CreateAppointmentWithDialog, OnCreateAppointmentWithDialogExecuted, OnQueryCreateAppointmentWithDialogCanExecuted);
            RegisterCommand(RadScheduleViewCommands.EditRecurrenceRule, OnEditRecurrenceRuleExecuted, OnQueryEditRecurrenceRuleCanExecuted);
        }

        /// <summary>
        /// Enabled only when there is a selected appointment and at least one AppointmentItem
        /// currently displays it; the executed handler relies on that to take the first item.
        /// </summary>
        private static void OnQueryBeginInlinrEditingCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            e.CanExecute = scheduleView != null
                && scheduleView.SelectedAppointment != null
                && scheduleView.GetDisplayedAppointmentItems(scheduleView.SelectedAppointment).Any();
        }

        private static void OnBeginInlineEditingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                // When several items display the same appointment, inline editing starts on the
                // first one only.
                scheduleView.BeginInlineEditing(scheduleView.GetDisplayedAppointmentItems(scheduleView.SelectedAppointment).First());
            }
        }

        /// <summary>
        /// Returns null for a null item or one without OccurrenceInfo, so callers can chain further
        /// fallbacks with ??.
        /// </summary>
        private static IOccurrence GetOccurrenceToEdit(AppointmentItem item)
        {
            if (item == null || item.OccurrenceInfo == null)
                return null;

            return item.OccurrenceInfo.Occurrence;
        }

        /// <summary>
        /// Resolution order is the AppointmentItem's occurrence, then the parameter itself as an
        /// IOccurrence, then SelectedAppointment. For example, a null parameter yields the selected
        /// appointment, and with no selection the result is null, which disables the edit commands.
        /// </summary>
        private static IOccurrence GetOccurrenceToEdit(object commandParameter, ScheduleViewBase scheduleView)
        {
            if (scheduleView == null)
                return null;

            return GetOccurrenceToEdit(commandParameter as AppointmentItem) 
                ?? commandParameter as IOccurrence 
                ?? scheduleView.SelectedAppointment;
        }

        /// <summary>
        /// Unlike the edit resolver, this one can return many targets: a single item wins first,
        /// then typed collections, and only when nothing matches does it fall back to all
        /// SelectedAppointments. A null view gives null.
        /// </summary>
        private static IEnumerable<IOccurrence> GetOccurrencesToDelete(object commandParameter, ScheduleViewBase scheduleView)
        {
            if (scheduleView == null)
                return null;

            var item = GetOccurrenceToEdit(commandParameter as AppointmentItem) ?? commandParameter as IOccurrence;
            if (item != null)
            {
                return new[] { item };
            }
            if (commandParameter is IEnumerable<IOccurrence>)
            {
                return (IEnumerable<IOccurrence>)commandParameter;
            }
            if (commandParameter is IEnumerable<Occurrence>)
            {
                // Cast is deferred, so elements are converted to IOccurrence only when the
                // sequence is enumerated.
                return ((IEnumerable<Occurrence>)commandParameter).Cast<IOccurrence>();
            }
            if (commandParameter is IEnumerable<IAppointment>)
            {
                return ((IEnumerable<IAppointment>)commandParameter).Cast<IOccurrence>();
            }
        
            return scheduleView.SelectedAppointments;
        }

        #region BeginEditAppointment

        private static void OnQueryBeginEditAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Enabled exactly when the resolver finds a target, so with a selected appointment it
            // is enabled even without a parameter.
            e.CanExecute = scheduleView != null && GetOccurrenceToEdit(e.Parameter, scheduleView) != null;
        }

        private static void OnBeginEditAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                var appointmentToEdit = GetOccurrenceToEdit(e.Parameter, scheduleView);
                var occurrence = appointmentToEdit as Occurrence;
                var appointment = appointmentToEdit as IAppointment;

                // Occurrence is tested first so occurrences go to the Occurrence overload of
                // BeginEdit; other IAppointment targets use the appointment overload, and any
                // other type is ignored.
                if (occurrence != null)
                {
                    scheduleView.BeginEdit(occurrence);
                }
                else if (appointment != null)
                {
                    scheduleView.BeginEdit(appointment);
                }
            }
        }

        #endregion BeginEditAppointment

        #region CommitEditAppointment

        private static void OnQueryCommitEditAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Commit is only offered while an edit is in progress, that is while EditedAppointment
            // is set.
            e.CanExecute = scheduleView != null && scheduleView.EditedAppointment != null;
        }

        private static void OnCommitEditAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.Commit();
            }
        }

        #endregion CommitEditAppointment

        #region CancelEditAppointment

        private static void OnQueryCancelEditAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Same rule as commit: cancelling needs an appointment currently being edited.
            e.CanExecute = scheduleView != null && scheduleView.EditedAppointment != null;
        }

        private static void OnCancelEditAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.Cancel();
            }
        }

        #endregion CancelEditAppointment

        #region CreateAppointment

        private static void OnQueryCreateAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                // The command is blocked when it originates from an element in this view's own
                // template while the mouse is over the slot recorded in lastClickedReadOnlySlot.
                var element = e.OriginalSource as FrameworkElement;
                var wasTemplaredParentDoubleClk = element != null &&
                                           element.GetTemplatedParent() == scheduleView &&
                                           scheduleView.MouseOverSlot != null &&
                                           scheduleView.MouseOverSlot.Equals(scheduleView.lastClickedReadOnlySlot);

                // Otherwise a slot must come from the parameter, the selected slot, or the
                // selected appointment's slot, in that order of checks; the || short-circuits at
                // the first non-null.
                e.CanExecute = !wasTemplaredParentDoubleClk && (scheduleView.GetSlot(e.Parameter) != null
                               || (scheduleView.SelectedSlot) != null
                               || scheduleView.GetSlot(scheduleView.SelectedAppointment) != null);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private static void OnQueryCreateAppointmentWithDialogCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so the dialog path skips the slot and read-only slot checks applied
            // to CreateAppointment.
            e.CanExecute = true;
        }

        private static void OnCreateAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                // The parameter is passed through unchanged; CreateAppointmentWithDialog decides
                // how to interpret it.
                scheduleView.CreateAppointmentWithDialog(e.Parameter);
            }
        }

        private static void OnCreateAppointmentWithDialogExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.CreateAppointmentWithDialog(e.Parameter);
            }
        }

        #endregion CreateAppointment

        #region DeleteAppointment

        private static void OnQueryDeleteAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Needs a data connection that allows removal and at least one resolved occurrence
            // that ReadOnlyHelper lets be deleted. For example, with three selected appointments
            // of which two are refused, the command stays enabled and deletes only the remaining
            // one.
            e.CanExecute = scheduleView != null
                && scheduleView.DataConnection.CanRemove
                && GetOccurrencesToDelete(e.Parameter, scheduleView).Where(scheduleView.ReadOnlyHelper.CanDeleteAppointment).Any();
        }

        private static void OnDeleteAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                // ToArray runs the resolver and the read-only filter once, so the two OfType
                // queries below work on the same fixed set.
                var occurrences = GetOccurrencesToDelete(e.Parameter, scheduleView).Where(scheduleView.ReadOnlyHelper.CanDeleteAppointment).ToArray();
                var exceptions = occurrences.OfType<Occurrence>();
                var appointments = occurrences.OfType<IAppointment>();

                if (exceptions.Any())
                {
                    // Occurrence items are removed one at a time, while plain appointments are
                    // handed over together in one call below.
                    exceptions.ForEach(occ => scheduleView.RemoveAppointmentWithUI(occ));
                }

                // Called even when no IAppointment items remain, with an empty sequence.
                scheduleView.RemoveAppointmentsWithUI(appointments);
            }
        }

        #endregion DeleteAppointment

        #region EditAppointment

        private static void OnQueryEditAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Same condition as BeginEditAppointment: the resolver must find a target.
            e.CanExecute = scheduleView != null && GetOccurrenceToEdit(e.Parameter, scheduleView) != null;
        }

        private static void OnQueryEditRecurrenceRuleCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Enabled for any schedule view; whether something is actually edited is decided when
            // executing.
            e.CanExecute = scheduleView != null;
        }

        private static void OnEditAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                var appointmentToEdit = GetOccurrenceToEdit(e.Parameter, scheduleView);
                if (appointmentToEdit != null)
                {
                    // The resolver already falls back to SelectedAppointment, so the else branch
                    // is reached only when neither the parameter nor the selection gives a target.
                    scheduleView.EditWithDialog(appointmentToEdit);
                }
                else
                {
                    var temp = e.OriginalSource as FrameworkElement;
                    // The fallback looks for the AppointmentItem whose template contains the
                    // element that raised the command.
                    var item = temp.GetTemplatedParent() as AppointmentItem;
                    if (item != null)
                    {
                        scheduleView.EditWithDialog(item.OccurrenceInfo.Occurrence);
                    }
                }
            }
        }

        private static void OnEditRecurrenceRuleExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Resolves like EditAppointment, then falls back to the AppointmentItem templating
                // the command's original source.
                var appointmentToEdit = GetOccurrenceToEdit(e.Parameter, scheduleView) ?? GetOccurrenceToEdit((e.OriginalSource as FrameworkElement).GetTemplatedParent() as AppointmentItem);
                // Editing targets the master appointment. If BeginEdit on the master returns
                // false, or nothing was resolved, the dialog opens in ReadOnly mode.
                var viewMode = appointmentToEdit != null && scheduleView.BeginEdit(appointmentToEdit.GetMaster()) ? AppointmentViewMode.Edit : AppointmentViewMode.ReadOnly;

                // In ReadOnly mode the commit callback does nothing; in Edit mode it commits the
                // edit begun on the master, so closing the dialog finishes that edit.
                Action commit = viewMode == AppointmentViewMode.ReadOnly ? (Action)(() => { }) : (() => scheduleView.Commit());

                if (appointmentToEdit != null)
                {
                    scheduleView.EditAppointmentRecurrence(appointmentToEdit, commit, viewMode);
                }
            }
        }

        #endregion EditAppointment

        #region SetDayViewMode

        private static void OnSetDayViewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // View mode commands cast the sender to RadScheduleView and hand the parameter to the
            // selection methods; day view has its own methods, while the others use the generic
            // SelectView with the definition type.
            RadScheduleView scheduleView = sender as RadScheduleView;
            scheduleView.SelectDayView(e.Parameter);
        }

        private static void OnSetDayViewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadScheduleView scheduleView = sender as RadScheduleView;
            e.CanExecute = scheduleView.CanSelectDayView(e.Parameter);
        }

        #endregion SetDayViewMode

        #region SetWeekViewMode

        private static void OnSetWeekViewModeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as RadScheduleView;
            // The same parameter reaches both CanSelectView and SelectView for a given command, so
            // the query and the action agree on the target definition.
            scheduleView.SelectView<WeekViewDefinition>(e.Parameter);
        }

        private static void OnSetWeekViewModeCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as RadScheduleView;
            e.CanExecute = scheduleView.CanSelectView<WeekViewDefinition>(e.Parameter);
        }
        #endregion SetWeekViewMode

        #region SetMonthViewMode

        private static void OnSetMonthViewModeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as RadScheduleView;
            scheduleView.SelectView<MonthViewDefinition>(e.Parameter);
        }

        private static void OnQuerySetMonthViewModeCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as RadScheduleView;
            e.CanExecute = scheduleView.CanSelectView<MonthViewDefinition>(e.Parameter);
        }
        #endregion SetMonthViewMode

        #region SetTimeLine
        private static void OnSetTimelineViewModeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as RadScheduleView;
            scheduleView.SelectView<TimelineViewDefinition>(e.Parameter);
        }

        private static void OnQuerySetTimelineViewModeCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as RadScheduleView;
            e.CanExecute = scheduleView.CanSelectView<TimelineViewDefinition>(e.Parameter);
        }
        #endregion SetTimeLine

        #region DecreaseVisibleDateLarge

        private static void OnDecreaseVisibleDateLargeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Moves the visible date back by a large step; the matching query is always enabled.
            scheduleView.DecreaseVisibleDateLarge();
        }

        private static void OnQueryDecreaseVisibleDateLargeCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion DecreaseVisibleDateLarge

        #region IncreaseVisibleDateLarge

        private static void OnIncreaseVisibleDateLargeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // Moves the visible date forward by a large step; its query, declared further down, is
            // always enabled.
            scheduleView.IncreaseVisibleDateLarge();
        }

        #endregion IncreaseVisibleDateLarge

        #region GoToNextAppointment

        private static void OnGoToNextAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // The query for this command only enables it when appointments exist after the visible
            // range.
            scheduleView.GoToNextAppointment();
        }

        #endregion GoToNextAppointment

        #region GoToPreviousAppointment

        private static void OnGoToPreviousAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            // The query for this command only enables it when appointments exist before the
            // visible range.
            scheduleView.GoToPreviousAppointment();
        }

        #endregion GoToPreviousAppointment

        #region CreateInlineAppointment

        private static void OnCreateInlineAppointmentExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;
            if (scheduleView != null)
            {
                // Always passes an empty string, whatever the command parameter is.
                scheduleView.CreateInlineAppointment(string.Empty);
            }
        }

        private static void OnQueryIncreaseVisibleDateLargeCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private static void OnQueryGoToPreviousAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;

            // Searches from the earliest possible date up to the start of the visible range.
            var range = new DateSpan(DateTime.MinValue, scheduleView.VisibleRange.Start);
            // Without an active view definition the command is disabled; otherwise the search uses
            // the definition's LargeChangeInterval, and the third argument is false here but true
            // for the next-appointment query.
            e.CanExecute = scheduleView.ActiveViewDefinition != null ? scheduleView.HasAppointmentsInRange(range, true, false, scheduleView.ActiveViewDefinition.LargeChangeInterval) : false;
        }

        private static void OnQueryCreateInlineAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private static void OnQueryGoToNextAppointmentCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            var scheduleView = sender as ScheduleViewBase;

            // Mirrors the previous query, searching from the end of the visible range to the
            // latest possible date.
            var range = new DateSpan(scheduleView.VisibleRange.End, DateTime.MaxValue);
            e.CanExecute = scheduleView.ActiveViewDefinition != null ? scheduleView.HasAppointmentsInRange(range, true, true, scheduleView.ActiveViewDefinition.LargeChangeInterval) : false;
        }

        #endregion CreateInlineAppointment

        private static void RegisterCommand(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
        {
            // A class binding on ScheduleViewBase applies to every instance and to derived
            // controls such as RadScheduleView.
            CommandManager.RegisterClassCommandBinding(typeof(ScheduleViewBase), new CommandBinding(command, executed, canExecute));
        }

        /// <summary>
        /// Starts from SelectedAppointments; a collection parameter replaces it, and a single
        /// IOccurrence parameter replaces both. The filter is deferred, so CanDeleteAppointment
        /// runs when the result is enumerated.
        /// </summary>
        private IEnumerable<IOccurrence> GetAppointmentsToDelete(object parameter)
        {
            IEnumerable<IOccurrence> items = this.SelectedAppointments;

            var editAppointment = parameter as IEnumerable<IOccurrence>;
            if (editAppointment != null)
            {
                items = editAppointment;
            }

            var appointment = parameter as IOccurrence;
            if (appointment != null)
            {
                items = new[] { appointment };
            }

            return items.Where(item => this.ReadOnlyHelper.CanDeleteAppointment(item));
        }

        internal bool IsInMonthView
        {
            get
            {
                // True for MonthViewDefinition and any type deriving from it.
                return this.ActiveViewDefinitionInternal as MonthViewDefinition != null;
            }
        }

        internal bool AllowCustomAppointmentSize
        {
            get
            {
                // Outside month view this is always false, regardless of any setting on other
                // definitions.
                return this.IsInMonthView && (this.ActiveViewDefinitionInternal as MonthViewDefinition).AllowCustomAppointmentSize;
            }
        }

        /// <summary>
        /// Without grouping, blocks are computed for the whole slot with a null group. With
        /// grouping, results are cached in slot.Infos and reused while InvalidatingOnMouseOver is
        /// set.
        /// </summary>
        internal IEnumerable<IDecorationBlock> GetDecorationBlocksForSlot(Slot slot)
        {
            if (this.IsGrouping)
            {
                if (this.InvalidatingOnMouseOver && slot.Infos != null)
                {
                    return slot.Infos;
                }
                // A group counts only if it contains the slot and its time zone has the same
                // DisplayName as the slot's; a slot whose time zone differs from its group's gets
                // no blocks.
                IEnumerable<IGroupItemInfo> groups = this.PositioningData.BottomLevelGroupItemInfos.Where(info => IsInGroup(slot, info) && this.PositioningHelper.GetGroupTimeZone(info).DisplayName == slot.TimeZone.DisplayName);

                if (groups.Any())
                {
                    // ToList materialises the blocks so the cached list is not recomputed on every
                    // later read.
                    slot.Infos = groups.SelectMany(info => this.GetOccurrenceIntersectedWithGroup(slot, info)).ToList();
                    return slot.Infos;
                }

                // No matching group returns an empty sequence and leaves slot.Infos unchanged.
                return Enumerable.Empty<IDecorationBlock>();
            }

            return this.GetOccurrenceIntersectedWithGroup(slot, null);
        }

        /// <summary>
        /// Finds the recurrence exception of the occurrence's master whose Appointment is app, and
        /// while an occurrence is being edited replaces EditedOccurrence with app's occurrence
        /// starting at that exception's start.
        /// </summary>
        private void UpdateEditedException(Occurrence occurrence, IAppointment app)
        {
            var oldOccurrence = occurrence.Master.RecurrenceRule.Exceptions.Where(o => o.Appointment == app).SingleOrDefault();

            if (this.EditedOccurrence != null) 
            {
                var exceptions = app.GetOccurrences(oldOccurrence.Appointment.Start, oldOccurrence.Appointment.End);
                this.EditedOccurrence = exceptions.SingleOrDefault(ex => ex.Start == oldOccurrence.Appointment.Start);
            }
        }

        /// <summary>
        /// Keeps the time of day but moves it onto start's date; times before the configured day
        /// start go to the following day. For example, with a day start of 08:00, 06:30 maps to
        /// 06:30 on the next day and 10:15 to 10:15 on start's own day.
        /// </summary>
        private DateTime GetTimeFromStart(DateTime timeTosnap, DateTime start)
        {
            if (timeTosnap.TimeOfDay < this.GetDayStartTime())
            {
                timeTosnap = start.Date.AddDays(1).Add(timeTosnap.TimeOfDay);
            }
            else
            {
                timeTosnap = start.Date.Add(timeTosnap.TimeOfDay);
            }

            return timeTosnap;
        }

        internal static bool IsInElementHost(DependencyObject element)
        {
            // True only outside the designer, when not hosted in a browser, and when the element
            // is connected to a PresentationSource.
            return !DesignerProperties.GetIsInDesignMode(element) && !BrowserInteropHelper.IsBrowserHosted && PresentationSource.FromVisual(element as Visual) != null;
        }

        internal static ScheduleView.Slot CreateSlotForAppointment(IOccurrence item, SlotFactory.SlotType slotType)
        {
            // Delegates to SlotFactory, which builds a slot of the given type around the
            // occurrence.
            return SlotFactory.CreateSlot(item, slotType);
        }
    }
}
