/*
 * Runs the add, edit and remove cycle for appointments and recurring occurrences, and the dialogs
 * that drive it. Every entry point (CreateNew, BeginEdit, Remove) first calls EnsureNotEditing,
 * which commits or cancels any pending edit. Each then asks DataConnection and the cancellable
 * Appointment* event hooks, and records the result in EditedAppointment, EditedOccurrence and
 * IsAdding. Commit and Cancel choose their path from that state, and ClearEditState resets it.
 * Editing one occurrence of a series creates or reopens an exception on the master's
 * RecurrenceRule. Dialog methods build a view model and host and raise ShowDialog; if a handler
 * cancels, DefaultDialogResult is applied directly instead of showing the modal host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;

namespace Telerik.Windows.Controls
{
    public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings, IWeakEventListener
    ,IObjectEditor<IAppointment>
    ,IObjectEditor<Occurrence>
    ,IObjectGenerator<IAppointment>
    ,IDialogProvider
    ,IOccurrenceIterationProvider
    ,ISelectionAndCurrency
    ,IScrollingSettings
    ,IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        internal TimeSpan DayStartTimeCache
        {
            get
            {
                return this.dayStartTimeCache;
            }
        }
        internal TimeSpan DayEndTimeCache
        {
            get
            {
                return this.dayEndTimeCache;
            }
        }

        internal bool HasAppointmentsSource
        {
            get
            {
                return this.AppointmentsSource != null;
            }
        }

        internal bool HasViewDefinition
        {
            get
            {
                return this.ActiveViewDefinitionInternal != null;
            }
        }

        internal bool IsInitialized
        {
            get
            {
                return this.isInitialized;
            }
        }

        /// <summary>
        /// Backing data layer for every add, edit and remove here; its CommittingEdit and
        /// IsEditingItem flags also feed IsEditing and IsEditingException.
        /// </summary>
        internal ScheduleViewDataConnection DataConnection { get; private set; }

        internal IAppointmentSelectionHelper AppointmentSelectionHelper { get; private set; }

#pragma warning disable 1591 // Xml comments
        internal int MaxIntersectedAppointmentsCount { get; set; }
#pragma warning restore 1591

        internal bool EnableSmallAppointmentRendering
        {
            get
            {
                return this.enableSmallAppointmentRendering;
            }
        }

        /// <summary>
        /// True only when every bit of RecurringSelectionModifier is held: with Control|Shift
        /// configured, pressing Control alone gives Control, which is not equal to Control|Shift,
        /// so the result is false. A modifier of None always yields true.
        /// </summary>
        private bool IsRecurringSelectionStarted
        {
            get
            {
                return ((Keyboard.Modifiers & this.RecurringSelectionModifier) == this.RecurringSelectionModifier);
            }
        }

        /// <summary>
        /// Installs ScheduleViewLocalizationManager when no manager exists or when the current one
        /// shows no sign of customisation, and leaves any customised manager in place.
        /// </summary>
        internal static void SetLocalizationManager()
        {
            // The null test must stay first: IsCustomLocalizationManagerUsed dereferences Manager,
            // and short-circuiting keeps it from running on null.
            if (LocalizationManager.Manager == null || !IsCustomLocalizationManagerUsed())
            {
                LocalizationManager.Manager = new ScheduleViewLocalizationManager();
            }
        }

        /// <summary>
        /// Counts a manager as custom if any one holds: its type derives from LocalizationManager,
        /// or it has a ResourceManager, or it has a Culture. A plain LocalizationManager with
        /// neither set counts as default.
        /// </summary>
        private static bool IsCustomLocalizationManagerUsed()
        {
            bool isCustomLocManagerUsed = LocalizationManager.Manager.GetType().IsSubclassOf(typeof(LocalizationManager))
                || LocalizationManager.Manager.ResourceManager != null
                || LocalizationManager.Manager.Culture != null;

            return isCustomLocManagerUsed;
        }

        /// <summary>
        ///     Gets an <see cref="IAppointment"/> that represents the edited appointment; or null if nothing is in edit state.
        /// </summary>
        public IAppointment EditedAppointment
        {
            get
            {
                return (IAppointment)this.GetValue(EditedAppointmentProperty);
            }
            private set
            {
                // Written through the property key, so only this class can set the value; other
                // code reads it through EditedAppointmentProperty.
                this.SetValue(EditedAppointmentPropertyKey, value);
            }
        }

        /// <summary>
        ///     Gets an <see cref="IAppointment"/> that represents the edited appointment; or null if nothing is in edit state.
        /// </summary>
        public Occurrence EditedOccurrence
        {
            get
            {
                return (Occurrence)this.GetValue(EditedOccurrenceProperty);
            }
            private set
            {
                // Set only by BeginEdit(Occurrence) and cleared by ClearEditState; when it is
                // non-null, the edit targets one occurrence of a series rather than the whole
                // appointment.
                this.SetValue(EditedOccurrencePropertyKey, value);
            }
        }

        /// <summary>
        ///     Gets an <see cref="IAppointment"/> that represents the edited appointment; or null if nothing is in edit state.
        /// </summary>
        IAppointment IObjectEditor<IAppointment>.EditedItem
        {
            get
            {
                return this.EditedAppointment;
            }
        }

        /// <summary>
        ///     Gets an <see cref="Occurrence"/> that represents the edited appointment; or null if nothing is in edit state.
        /// </summary>
        Occurrence IObjectEditor<Occurrence>.EditedItem
        {
            get
            {
                return this.EditedOccurrence;
            }
        }

        /// <summary>
        /// Indicates whether the control is in edit state.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                // Reports false while the data connection is in the middle of committing, even
                // though EditedAppointment is still set. Commit and EnsureNotEditing test this
                // flag, so calls that arrive during a commit do nothing.
                return this.EditedAppointment != null && !this.DataConnection.CommittingEdit;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control is in adding state.
        /// </summary>
        public bool IsAdding
        {
            // Set by both CreateNew overloads once the creating hook accepts the new item, and
            // reset by ClearEditState. Commit and Cancel check it before any other state.
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the control is in state of edit an exception.
        /// </summary>
        private bool IsEditingException
        {
            get
            {
                // Picks out the case where BeginEdit(Occurrence) reopened an existing exception
                // through BeginEditException instead of DataConnection.BeginEdit. There an
                // occurrence is tracked but the data connection holds no item in edit, so Cancel
                // and CommitEdit must end the exception's own edit.
                return !this.DataConnection.IsEditingItem && this.EditedOccurrence != null;
            }
        }

        /// <summary>
        /// Prepares new appointment with the scheduler to be edited or committed.
        /// </summary>
        /// <returns>The created appointment or <c>null</c> if the scheduler can't be prepared to accept new or edited data.</returns>
        public IAppointment CreateNew()
        {
            // The cast is needed because a bare null would match both the IAppointment and the
            // Slot overload.
            return this.CreateNew((IAppointment)null);
        }

        /// <summary>
        /// Copies data from appointment to new appointment, prepares it with the scheduler to be edited or committed.
        /// </summary>
        /// <returns>The created appointment or <c>null</c> if the scheduler can't be prepared to accept new or edited data.</returns>
        public IAppointment CreateNew(IAppointment appointment)
        {
            // Only one appointment is edited at a time, so any pending edit is committed, or
            // cancelled if the commit is refused, before a new item is added.
            this.EnsureNotEditing();
            // AddNew may yield null. In that case nothing is copied, CancelNew rolls back and the
            // method returns null.
            var newAppointment = this.DataConnection.AddNew();
            if (appointment != null && newAppointment != null)
            {
                newAppointment.CopyFrom(appointment);
            }

            // A creating handler that refuses the item sends it to the same rollback as a failed
            // AddNew. Only an accepted item becomes the edited appointment, in adding mode.
            if (newAppointment != null && this.OnAppointmentCreating(newAppointment))
            {
                this.IsAdding = true;
                this.EditedAppointment = newAppointment;
                return newAppointment;
            }

            this.DataConnection.CancelNew();
            return null;
        }

        /// <summary>
        ///     Prepares the currently selected appointment to be edited.
        /// </summary>
        /// <returns>
        ///     <c>True</c> if the control could prepare the <see cref="CurrentAppointment"/> for editing; otherwise <c>false</c>.
        /// </returns>
        public bool BeginEdit()
        {
            return this.BeginEdit(this.CurrentAppointment);
        }

        /// <summary>
        /// Prepares the appointment to be edited.
        /// </summary>
        /// <param name="appointment">The appointment to edit.</param>
        /// <returns><c>True</c> if the control could prepare the <paramref name="appointment"/> for editing; otherwise <c>false</c>.</returns>
        public bool BeginEdit(IAppointment appointment)
        {
            return this.BeginEdit(appointment, null, false);
        }

        /// <summary>
        /// Prepares the occurrence of the recurrence series to be edited.
        /// </summary>
        /// <param name="occurrence">
        /// The occurrence to edit if the appointment is recurring, otherwise
        /// it is treated as a master occurrence of a non-recurring appointment.
        /// </param>
        /// <returns><c>True</c> if the control could prepare the <paramref name="occurrence"/> for editing; otherwise <c>false</c>.</returns>
        public bool BeginEdit(Occurrence occurrence)
        {
            // There are three paths. A non-recurring master goes through the plain appointment
            // BeginEdit. An existing exception is reopened on the master without DataConnection.
            // Any other occurrence gets a new exception appointment, and the master is put into
            // edit through DataConnection.
            this.EnsureNotEditing();
            IAppointment appointment = occurrence.Master;
            
            if (!appointment.IsRecurring())
            {
                return this.BeginEdit(appointment);
            }

            // Here the exception appointment is put into edit through the master's
            // BeginEditException after the editing hook approves. DataConnection is not involved,
            // which is the state IsEditingException later detects.
            if (occurrence.State == RecurrenceState.Exception)
            {
                if (this.OnAppointmentEditing(appointment, occurrence, false) && appointment.BeginEditException(occurrence.Appointment))
                {
                    this.EditedAppointment = appointment;
                    this.EditedOccurrence = occurrence;
                    return true;
                }
            }
            else
            {
                // The new exception copies the occurrence's start and end. CreateException keys it
                // by the occurrence's original start so the rule can match it to the series slot
                // it replaces.
                var exception = appointment.RecurrenceRule.CreateExceptionAppointment(appointment);
                exception.Start = occurrence.Start;
                exception.End = occurrence.End;
                var newOccurrence = Occurrence.CreateException(appointment, exception, occurrence.Start);

                if (this.OnAppointmentEditing(appointment, newOccurrence, false) && this.DataConnection.BeginEdit(appointment))
                {
                    // The exception is registered in the rule only after both the hook and
                    // DataConnection.BeginEdit accept, so a refused edit leaves the rule
                    // unchanged.
                    appointment.RecurrenceRule.AddException(newOccurrence.Start, newOccurrence.Appointment);
                    this.EditedOccurrence = newOccurrence;
                    this.EditedAppointment = appointment;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the specified appointment/occurrence from the data source. 
        /// </summary>
        /// <param name="item">The item to be removed. It can be an <see cref="IAppointment"/> or a <see cref="Occurrence"/></param>
        /// <returns>Whether the appointment was removed.</returns>
        public bool Remove(IDateSpan item)
        {
            // Dispatches on the runtime type. Appointments are tested first; an Occurrence goes to
            // its overload, and null or any other IDateSpan returns false.
            if (item is IAppointment)
            {
                return this.Remove(item as IAppointment);
            }

            return item is Occurrence && this.Remove(item as Occurrence);
        }

        /// <summary>
        /// Removes the specified appointment from the data source. 
        /// </summary>
        /// <param name="appointment">The appointment to be removed.</param>
        /// <returns>Whether the appointment was removed.</returns>
        public bool Remove(IAppointment appointment)
        {
            this.EnsureNotEditing();
            // Removal needs both the connection's CanRemove and the deleting hook's approval.
            // AppointmentDeleted is raised only after the item is gone from the source.
            if (this.DataConnection.CanRemove && this.OnAppointmentDeleting(appointment))
            {
                this.DataConnection.Remove(appointment);
                this.OnAppointmentDeleted(new AppointmentDeletedEventArgs(AppointmentDeletedEvent, appointment));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the specified occurrence from the data source. 
        /// </summary>
        /// <param name="occurrence">The occurrence to be removed.</param>
        /// <returns>Whether the appointment's occurrence was removed.</returns>
        public bool Remove(Occurrence occurrence)
        {
            // A single occurrence of a series is removed by editing the master's rule and
            // committing. A non-recurring master is removed outright.
            this.EnsureNotEditing();
            IAppointment appointment = occurrence.Master;
            
            if (!appointment.IsRecurring())
            {
                return this.Remove(appointment);
            }

            // Passing true for isDeleted tells the editing hook this edit is a deletion. If the
            // hook or the data connection refuses, nothing changes.
            if (!this.BeginEdit(appointment, occurrence, true))
            {
                return false;
            }

            if (occurrence.State == RecurrenceState.Exception)
            {
                // An exception already stands in this slot, so its exception appointment is
                // dropped from the rule instead of a new entry being added.
                appointment.RecurrenceRule.RemoveException(occurrence.Appointment);
            }
            else
            {
                // Registers an exception at the occurrence's start with no replacement
                // appointment; this is how a regular occurrence is taken out of the series.
                appointment.RecurrenceRule.AddException(occurrence.Start);
            }

            // The rule change lives only in the open edit. If the commit is refused, Cancel ends
            // that edit and the method reports failure.
            if (!this.Commit())
            {
                this.Cancel();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Confirms the changes made to the prepared appointment.
        /// </summary>
        /// <returns><c>True</c> if the appointment is saved successfully; otherwise <c>false</c>.</returns>
        public bool Commit()
        {
            if (this.IsEditing)
            {
                // && binds tighter than ||, so these are three exclusive branches chosen by the
                // flags. Adding calls CommitNew. Inline editing first ends the inline editor with
                // commit (keeping focus if the control holds it), then calls CommitEdit. Anything
                // else calls CommitEdit alone. If the chosen branch fails, the other two are false
                // by their flags, so state is kept and false is returned.
                if (!this.IsAdding && !this.IsInlineEditing && this.CommitEdit(this.EditedAppointment) ||
                    this.IsAdding && this.CommitNew(this.EditedAppointment) ||
                    this.IsInlineEditing && this.EndInlineEdit(commit: true, keepFocus: this.ContainsFocus) && this.CommitEdit(this.EditedAppointment))
                {
                    // State is cleared only after a successful commit, so a refused commit leaves
                    // the item in edit for the caller to retry or cancel.
                    this.ClearEditState();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Cancels the edit or new appointment operation.
        /// </summary>
        /// <returns><c>True</c> if the operation was cancelled successfully; otherwise <c>false</c>.</returns>
        public bool Cancel()
        {
            bool result = false;

            if (this.IsEditing)
            {
                // Adding is checked first because a new item was never put into edit by
                // DataConnection.BeginEdit; CancelNew discards it instead.
                if (this.IsAdding)
                {
                    this.DataConnection.CancelNew();
                    result = true;
                }
                else if (this.IsInlineEditing)
                {
                    this.EndInlineEdit(commit: false, keepFocus: this.ContainsFocus);
                    result = this.DataConnection.CancelEdit(this.EditedAppointment);
                }
                else if (this.IsEditingException)
                {
                    // An exception reopened through BeginEditException is cancelled on the
                    // exception appointment itself, since DataConnection holds no edit for it.
                    this.EditedOccurrence.Appointment.CancelEdit();
                    result = true;
                }
                else
                {
                    result = this.DataConnection.CancelEdit(this.EditedAppointment);
                }
            }

            // Runs even when nothing was being edited or the cancel failed, so the edit state is
            // always reset. The return value is false when there was no edit.
            this.ClearEditState();
            return result;
        }

        IOccurrence IObjectEditor<Occurrence>.GetItemToEdit(Occurrence occurrence)
        {
            // The whole series is edited instead of the occurrence when the master is not
            // recurring or when simple recurrence rendering is on. IAppointment converts to
            // IOccurrence (see the other GetItemToEdit), so the as-cast does not produce null for
            // a non-null master.
            if (!occurrence.Master.IsRecurring() || this.EnableSimpleReccurrenceRendering)
            {
                var master = occurrence.Master as IOccurrence;
                return master;
            }

            return occurrence;
        }

        IOccurrence IObjectEditor<IAppointment>.GetItemToEdit(IAppointment item)
        {
            return item;
        }

        /// <summary>
        ///     If there is started adding/editing an appointment then this method finishes the started operation.
        /// </summary>
        internal void EnsureNotEditing()
        {
            // A commit refused by the saving hook falls back to Cancel, so the pending changes are
            // discarded and the control always leaves this call out of edit state.
            if (this.IsEditing && !this.Commit())
            {
                this.Cancel();
            }
        }

        /// <summary>
        /// Same flow as the public CreateNew, except the new item is filled from the slot before
        /// the creating hook sees it. The rollback path also covers a null result from AddNew.
        /// </summary>
        private IAppointment CreateNew(Slot slot)
        {
            this.EnsureNotEditing();
            var newAppointment = this.DataConnection.AddNew();
            if (newAppointment != null)
            {
                this.CopyAppointmentDataFromSlot(newAppointment, slot);
                if (this.OnAppointmentCreating(newAppointment))
                {
                    this.IsAdding = true;
                    this.EditedAppointment = newAppointment;
                    return newAppointment;
                }
            }

            this.DataConnection.CancelNew();
            return null;
        }

        /// <summary>
        /// Cleans state properties: EditedAppointment and IsAdding.
        /// </summary>
        private void ClearEditState()
        {
            // All three fields are reset together; leaving EditedOccurrence set would keep
            // IsEditingException true for the next edit.
            this.EditedAppointment = null;
            this.EditedOccurrence = null;
            this.IsAdding = false;
        }

        private bool CommitNew(IAppointment appointment)
        {
            // The saving hook can veto. Only after it accepts is the new item committed to the
            // source and AppointmentCreated raised.
            if (this.TryToSaveAppointment(appointment))
            {
                this.DataConnection.CommitNew();
                this.OnAppointmentCreated(new AppointmentCreatedEventArgs(AppointmentCreatedEvent, appointment));
                return true;
            }

            return false;
        }

        private bool CommitEdit(IAppointment appointment)
        {
            // The commit runs inside the scope returned by BeginChangeSelection, which is disposed
            // when the method exits on every path, including a vetoed save.
            using (this.AppointmentSelectionHelper.BeginChangeSelection())
            {
                if (this.TryToSaveAppointment(appointment))
                {
                    // An exception edit was never opened on DataConnection. Its own edit is ended
                    // here, then the master is put into edit so DataConnection.CommitEdit below
                    // has an item to commit.
                    if (this.IsEditingException)
                    {
                        this.EditedOccurrence.Appointment.EndEdit();
                        this.DataConnection.BeginEdit(appointment);
                    }

                    // The data connection's result is what Commit receives; AppointmentEdited is
                    // raised once the save hook has accepted.
                    var result = this.DataConnection.CommitEdit(appointment);
                    this.OnAppointmentEdited(new AppointmentEditedEventArgs(AppointmentEditedEvent, appointment));
                    return result;
                }
            }

            return false;
        }

        private bool TryToSaveAppointment(IAppointment appointment)
        {
            // Returns the saving hook's verdict unchanged; false blocks both CommitNew and
            // CommitEdit.
            if (!this.OnAppointmentSaving(appointment))
            {
                return false;
            }

            return true;
        }

        private bool BeginEdit(IAppointment appointment, Occurrence occurrence, bool isDeleted)
        {
            this.EnsureNotEditing();
            // Unlike BeginEdit(Occurrence), this sets only EditedAppointment and leaves
            // EditedOccurrence null. A whole-appointment edit therefore never looks like an
            // exception edit.
            if (this.OnAppointmentEditing(appointment, occurrence, isDeleted) && this.DataConnection.BeginEdit(appointment))
            {
                this.EditedAppointment = appointment;
                return true;
            }

            return false;
        }

        public void ShowRecurrenceChoiceDialogWindow(Occurrence occurrence, RecurrenceChoiceDialogMode mode)
        {
            // Supplies a no-op callback, so this path never hands a null callback to the full
            // overload.
            this.ShowRecurrenceChoiceDialogWindow(occurrence, mode, vm => { });
        }

        public void ShowRecurrenceChoiceDialogWindow(Occurrence occurrence, RecurrenceChoiceDialogMode mode, Action<RecurrenceChoiceDialogViewModel> confirmedCallback)
        {
            // A null occurrence shows no dialog and has no effect.
            if (occurrence == null)
            {
                return;
            }

            // Starts from the opening style, so any mode not listed in the switch keeps
            // RecurrenceChoiceDialogStyle.
            Style dialogStyle = this.RecurrenceChoiceDialogStyle;
            switch (mode)
            {
                case RecurrenceChoiceDialogMode.Opening:
                    dialogStyle = this.RecurrenceChoiceDialogStyle;
                    break;
                case RecurrenceChoiceDialogMode.Deleting:
                    dialogStyle = this.RecurrenceChoiceDeleteDialogStyle;
                    break;
                case RecurrenceChoiceDialogMode.Resizing:
                    dialogStyle = this.RecurrenceChoiceResizeDialogStyle;
                    break;
                case RecurrenceChoiceDialogMode.Dragging:
                    dialogStyle = this.RecurrenceChoiceDragDropDialogStyle;
                    break;
            }

            // CreateDialogHost returns null when no SchedulerDialogHostFactory is set, and that
            // null host is passed on to the view model.
            IScheduleViewDialogHost dialogHost = this.CreateDialogHost(dialogStyle, DialogType.RecurrenceChoiceDialog);
            RecurrenceChoiceDialogViewModel viewModel = null;
            // Only the dragging dialog receives the culture from cultureSettigns; the other modes
            // use the shorter constructor.
            if (mode == RecurrenceChoiceDialogMode.Dragging)
            {
                viewModel = new RecurrenceChoiceDialogViewModel(dialogHost, occurrence, mode, this.ConfirmDialogClose, this.cultureSettigns.Culture);
            }
            else
            {
                viewModel = new RecurrenceChoiceDialogViewModel(dialogHost, occurrence, mode, this.ConfirmDialogClose);
            }

            // Adapts the caller's typed callback to the view model's callback property by casting
            // the view model back.
            viewModel.ConfirmedCallback = (vm) => { confirmedCallback(vm as RecurrenceChoiceDialogViewModel); };

            var args = new ShowDialogEventArgs(ShowDialogEvent, viewModel);
            this.OnShowDialog(args);

            // A ShowDialog handler that cancels can still decide the outcome. With
            // DefaultDialogResult true, the confirm logic and the callback run at once; false or
            // no value just returns without showing anything.
            if (args.Cancel)
            {
                if (args.DefaultDialogResult.HasValue)
                {
                    if (args.DefaultDialogResult.Value)
                    {
                        this.OnRecurrenceChoiceDialogConfirmed(viewModel);
                        // Callers of this public overload may pass a null callback; the mode-only
                        // overload never does.
                        if (confirmedCallback != null)
                        {
                            confirmedCallback(viewModel);
                        }
                    }
                }

                return;
            }

            // Handlers are attached just before the modal show. The cancel handler detaches both,
            // so they do not pile up on the view model.
            AddHandlersToViewModel(viewModel, this.OnRecurrenceChoiceDialogConfirmed, this.OnRecurrenceChoiceDialogCancelled);
            dialogHost.DataContext = viewModel;
            dialogHost.Show(isModal: true);
        }

        internal void CreateAppointmentWithDialog()
        {
            this.CreateAppointmentWithDialog(null);
        }

        internal void CreateAppointmentWithDialog(object parameter)
        {
            // Picks the slot in order: the slot for the parameter, the selected slot, the slot of
            // the selected appointment, and finally the first slot from ISlotIterationService.
            // First() throws if that service yields no slots.
            Slot slot = this.GetSlot(parameter) ?? this.SelectedSlot ?? this.GetSlot(this.SelectedAppointment) ?? this.GetServiceProvider().GetServiceOrThrow<ISlotIterationService>().GetSlots().First();
            // Read-only slots get no new appointment.
            if (slot != null && ReadOnlyHelper.CanEditSlot(slot))
            {
                IAppointment appoinment = this.CreateNew(slot);
                if (appoinment != null)
                {
                    // The new item is not recurring yet, so it is wrapped as a master occurrence.
                    // The dialog opens in Add mode and relies on IsAdding, set by CreateNew, when
                    // it commits or cancels.
                    var occurrence = Occurrence.CreateMaster(appoinment);

                    this.OpenAppointmentDialog(occurrence, AppointmentViewMode.Add);
                }
            }
        }

        internal void EditWithDialog()
        {
            this.EditWithDialog((Occurrence)null);
        }

        internal void EditWithDialog(IOccurrence occ)
        {
            // Dispatches on runtime type; an input that is neither an Occurrence nor an
            // IAppointment is ignored.
            var occurrence = occ as Occurrence;
            var appointment = occ as IAppointment;
            
            if (occurrence != null)
            {
                this.EditWithDialog(occurrence);
            }
            else if (appointment != null)
            {
                this.EditWithDialog(appointment);
            }
        }

        internal void EditWithDialog(Occurrence occurrence)
        {
            if (occurrence != null)
            {
                // A master occurrence opens the series dialog directly, editable only if BeginEdit
                // succeeded. Any other occurrence first asks whether to open that occurrence or
                // the whole series.
                if (occurrence.State == RecurrenceState.Master)
                {
                    this.OpenEditDialog(Occurrence.CreateMaster(occurrence.Master), this.BeginEdit(occurrence.Master));
                }
                else
                {
                    this.ShowRecurrenceChoiceDialogWindow(occurrence, RecurrenceChoiceDialogMode.Opening);
                }
            }
            else
            {
                // With no occurrence given, falls back to CurrentAppointment.
                this.EditWithDialog(this.CurrentAppointment);
            }
        }

        internal void EditWithDialog(IAppointment appointment)
        {
            // The BeginEdit result decides whether the dialog opens in Edit or ReadOnly mode.
            this.OpenEditDialog(Occurrence.CreateMaster(appointment), this.BeginEdit(appointment));
        }

        internal void RemoveAppointmentWithUI(IAppointment appointment)
        {
            this.RemoveAppointmentsWithUI(new IOccurrence[] { appointment });
        }

        internal void RemoveAppointmentsWithUI(IEnumerable<IOccurrence> appointments)
        {
            // An empty set shows no confirmation dialog at all.
            if (appointments.Any())
            {
                this.ShowConfirmDeleteAppointmentsDialog(appointments);
            }
        }

        internal void RemoveAppointmentWithUI(Occurrence occurrence)
        {
            // A master deletes the whole appointment after the plain confirmation; an occurrence
            // of a series first asks whether to delete that one occurrence or the series.
            if (occurrence.State == RecurrenceState.Master)
            {
                this.RemoveAppointmentWithUI(occurrence.Master);
            }
            else
            {
                this.ShowRecurrenceChoiceDialogWindow(occurrence, RecurrenceChoiceDialogMode.Deleting);
            }
        }

        internal Dictionary<IAppointment, RecurrenceMode> GetSelectedModesToDrag()
        {
            return this.selectedModesToDrag;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "It is null by design")]
        protected bool ConfirmDialogClose(SchedulerDialogViewModel viewModel, bool? dialogResult)
        {
            // Passed to every dialog view model built here as its close check. The dialog closes
            // unless a DialogClosing handler sets Cancel.
            var args = new CloseDialogEventArgs(DialogClosingEvent, viewModel, dialogResult);
            this.OnDialogClosing(args);
            return !args.Cancel;
        }

        /// <summary>
        /// Removal works because delegates made from the same method group on the same target
        /// compare equal. The pair must match what AddHandlersToViewModel attached.
        /// </summary>
        private static void CleanViewModelHandlers(SchedulerDialogViewModel viewModel, EventHandler confirmed, EventHandler cancelled)
        {
            viewModel.Cancelled -= cancelled;
            viewModel.Confirmed -= confirmed;
        }

        private static void AddHandlersToViewModel(SchedulerDialogViewModel viewModel, EventHandler confirmed, EventHandler cancelled)
        {
            viewModel.Cancelled += cancelled;
            viewModel.Confirmed += confirmed;
        }

        private static IEnumerable<T> GetItemsOfType<T>(IEnumerable source)
        {
            // A null source yields an empty sequence, so unset resource, marker or category
            // sources reach the dialog as empty lists.
            if (source == null)
            {
                return Enumerable.Empty<T>();
            }

            return source.OfType<T>();
        }

        private AppointmentDialogViewModel CreateAppointmentDialogViewModel(Occurrence occurrence, AppointmentViewMode viewMode)
        {
            IScheduleViewDialogHost dialogHost = this.CreateDialogHost(this.EditAppointmentDialogStyle, DialogType.AppointmentDialog);

            // Grouping counts here only when some group description is a TimeZoneGroupDescription.
            var isGrouping = this.IsGrouping && this.GetGroupDescriptions().OfType<TimeZoneGroupDescription>().Any();

            var appointmentTimeZone = occurrence.Appointment.TimeZone;
            // The appointment's own time zone is used only when grouped by time zone and the
            // appointment has one. For example, a grouped view with an appointment in another zone
            // shows that zone, while an ungrouped view always uses the control's TimeZone, which
            // is also passed as the second zone.
            var actualTimeZone = isGrouping && appointmentTimeZone != null ? appointmentTimeZone : this.TimeZone;

            var dialogViewModel = new AppointmentDialogViewModel(
                occurrence,
                viewMode,
                dialogHost,
                GetItemsOfType<IResourceType>(this.ResourceTypesSource),
                GetItemsOfType<ITimeMarker>(this.TimeMarkersSource),
                GetItemsOfType<ICategory>(this.CategoriesSource),
                actualTimeZone,
                this.TimeZone,
                this.ConfirmDialogClose);

            // These three events connect the dialog's recurrence, parent-series and restore
            // actions back to the handlers at the end of this class.
            dialogViewModel.RecurrenceRuleEdited += this.OnReccurrenceRuleEdited;
            dialogViewModel.EditParentAppointment += this.OnEditParentAppointment;
            dialogViewModel.RestoreExceptionOccurrence += this.OnRestoreExceptionOccurrence;
            AddHandlersToViewModel(dialogViewModel, this.OnAppointmentEditConfirmed, this.OnAppointmentEditCancelled);
            // The data context is set here, but the host is shown by OpenAppointmentDialog only if
            // no ShowDialog handler cancels.
            dialogHost.DataContext = dialogViewModel;
            return dialogViewModel;
        }

        private IScheduleViewDialogHost CreateDialogHost(Style dialogStyle, DialogType type)
        {
            // Without a factory, no host is created and null is returned.
            if (this.SchedulerDialogHostFactory != null)
            {
                var dialogHost = this.SchedulerDialogHostFactory.CreateNew(this, type);
                if (this.SchedulerDialogHostStyle != null)
                {
                    // The host style is applied only when one is set, so the host's own style is
                    // otherwise kept.
                    dialogHost.Style = this.SchedulerDialogHostStyle;
                }

                var control = dialogHost.Content as Control;
                if (control != null)
                {
                    // The dialog-specific style goes to the host's content, and only when that
                    // content is a Control.
                    control.Style = dialogStyle;
                }

                return dialogHost;
            }

            return null;
        }

        private void ShowConfirmDeleteAppointmentsDialog(IEnumerable<IOccurrence> appointmentsToDelete)
        {
            var dialogHost = this.CreateDialogHost(this.DeleteAppointmentConfirmDialogStyle, DialogType.ConfirmationDialog);
            var viewModel = new ConfirmDialogViewModel(dialogHost, appointmentsToDelete, this.ConfirmDialogClose);
            var args = new ShowDialogEventArgs(ShowDialogEvent, viewModel);
            this.OnShowDialog(args);

            // A handler that cancels with DefaultDialogResult true deletes at once; false returns.
            // Cancel with no default value falls through to the check below, which is then false,
            // so nothing happens.
            if (args.Cancel)
            {
                if (args.DefaultDialogResult.HasValue)
                {
                    if (args.DefaultDialogResult.Value)
                    {
                        this.DeleteAppointments(viewModel.Appointments);
                    }

                    return;
                }
            }

            if (!args.Cancel)
            {
                // The confirm handler detaches itself when it fires, so each shown dialog deletes
                // at most once.
                viewModel.Confirmed += this.OnDeletedAppointmentsDialogConfirmed;
                dialogHost.DataContext = viewModel;
                dialogHost.Show(isModal: true);
            }
        }

        private void OnRecurrenceChoiceDialogConfirmed(RecurrenceChoiceDialogViewModel viewModel)
        {
            // Works on the occurrence the dialog returns, which may differ from the one it was
            // opened with.
            Occurrence original = viewModel.GetUpdatedOccurrence();

            switch (viewModel.RecurrenceChoiceDialogMode)
            {
                case RecurrenceChoiceDialogMode.Deleting:
                    // RecurrenceMode.Occurrence removes just that occurrence through the rule; any
                    // other choice removes the whole master appointment.
                    if (viewModel.SelectedRecurrenceMode == RecurrenceMode.Occurrence)
                    {
                        this.Remove(original);
                    }
                    else
                    {
                        this.Remove(original.Master);
                    }

                    break;
                case RecurrenceChoiceDialogMode.Opening:
                    if (viewModel.SelectedRecurrenceMode == RecurrenceMode.Occurrence)
                    {
                        // On success EditedOccurrence holds the occurrence actually in edit, which
                        // for a regular occurrence is the newly created exception. On failure the
                        // original opens read-only.
                        if (this.BeginEdit(original))
                        {
                            this.OpenEditDialog(this.EditedOccurrence, true);
                        }
                        else
                        {
                            this.OpenEditDialog(original, false);
                        }
                    }
                    else
                    {
                        // Any other choice edits the series through its master, editable only if
                        // BeginEdit on the master succeeds.
                        this.OpenEditDialog(Occurrence.CreateMaster(original), this.BeginEdit(original.Master));
                    }

                    // Resizing and Dragging have no branch here, so only the callback given to
                    // ShowRecurrenceChoiceDialogWindow acts on them.
                    break;
            }
        }

        private void OpenEditDialog(Occurrence occurrence, bool isEditable)
        {
            // Edit mode needs both a successful BeginEdit and ReadOnlyHelper's approval; otherwise
            // the dialog is read-only.
            AppointmentViewMode mode = (isEditable && ReadOnlyHelper.CanEditAppointment(occurrence) ? AppointmentViewMode.Edit : AppointmentViewMode.ReadOnly);
            this.OpenAppointmentDialog(occurrence, mode);
        }

        private void OpenAppointmentDialog(Occurrence occurrence, AppointmentViewMode viewMode)
        {
            var dialogViewModel = this.CreateAppointmentDialogViewModel(occurrence, viewMode);
            var args = new ShowDialogEventArgs(ShowDialogEvent, dialogViewModel);

            this.OnShowDialog(args);
            if (args.Cancel)
            {
                // When a handler cancels the dialog, a default result on an editable dialog
                // commits (true) or cancels (false). With no default, or in read-only mode, Cancel
                // runs so an edit opened by BeginEdit is not left pending.
                if (args.DefaultDialogResult.HasValue && viewMode != AppointmentViewMode.ReadOnly)
                {
                    if (args.DefaultDialogResult.Value)
                    {
                        this.Commit();
                    }
                    else
                    {
                        this.Cancel();
                    }
                }
                else
                {
                    this.Cancel();
                }
            }
            else
            {
                // The host comes from the view model; its DataContext was already set when the
                // view model was built.
                IScheduleViewDialogHost dialogHost = dialogViewModel.DialogHost;
                dialogHost.Show(isModal: true);
            }
        }

        private void EditAppointmentRecurrence(IOccurrence occurrence, Action confirmCallback, AppointmentViewMode viewMode)
        {
            IScheduleViewDialogHost dialogHost = this.CreateDialogHost(this.EditRecurrenceDialogStyle, DialogType.RecurrenceDialog);
            // The recurrence dialog always works on the master, even when an occurrence was
            // passed.
            var master = occurrence.GetMaster();
            var dialogViewModel = new RecurrenceDialogViewModel(master, viewMode, dialogHost, this.Culture, this.ConfirmDialogClose);

            var args = new ShowDialogEventArgs(ShowDialogEvent, dialogViewModel);
            this.OnShowDialog(args);
            if (args.Cancel)
            {
                // A handler that cancels with DefaultDialogResult true runs confirmCallback
                // directly; any other cancel outcome does nothing.
                if (args.DefaultDialogResult.HasValue)
                {
                    if (args.DefaultDialogResult.Value)
                    {
                        confirmCallback();
                    }

                    return;
                }
            }
            else
            {
                // The callback ignores the view model it gets, since confirmCallback takes no
                // arguments.
                dialogViewModel.ConfirmedCallback = (vm) => { confirmCallback(); };
                dialogHost.DataContext = dialogViewModel;
                dialogHost.Show(true);
            }
        }

        private void OnReccurrenceRuleEdited(object sender, EventArgs e)
        {
            AppointmentDialogViewModel viewModel = sender as AppointmentDialogViewModel;
            if (viewModel != null)
            {
                // Passing NotifyRecurrenceRuleSaved as the callback lets the appointment dialog
                // learn when the recurrence dialog is confirmed.
                this.EditAppointmentRecurrence(viewModel.Occurrence, viewModel.NotifyRecurrenceRuleSaved, viewModel.ViewMode);
            }
        }

        private void OnDeletedAppointmentsDialogConfirmed(object sender, EventArgs e)
        {
            ConfirmDialogViewModel viewModel = sender as ConfirmDialogViewModel;
            // Detaches first, so a dialog instance triggers deletion at most once.
            viewModel.Confirmed -= this.OnDeletedAppointmentsDialogConfirmed;

            this.DeleteAppointments(viewModel.Appointments);
        }

        private void DeleteAppointments(IEnumerable<IOccurrence> appointments)
        {
            foreach (var appointment in appointments)
            {
                // The static type IOccurrence binds to Remove(IDateSpan), which dispatches on
                // runtime type. Each call runs EnsureNotEditing, and items that are neither type
                // are skipped.
                this.Remove(appointment);
            }
        }

        private void OnRecurrenceChoiceDialogCancelled(object sender, EventArgs e)
        {
            RecurrenceChoiceDialogViewModel viewModel = sender as RecurrenceChoiceDialogViewModel;
            // Detaches both handlers that ShowRecurrenceChoiceDialogWindow attached.
            CleanViewModelHandlers(viewModel, this.OnRecurrenceChoiceDialogConfirmed, this.OnRecurrenceChoiceDialogCancelled);
        }

        private void OnRecurrenceChoiceDialogConfirmed(object sender, EventArgs e)
        {
            this.OnRecurrenceChoiceDialogConfirmed(sender as RecurrenceChoiceDialogViewModel);
        }

        private void OnEditParentAppointment(object sender, EventArgs e)
        {
            AppointmentDialogViewModel dialogViewModel = (AppointmentDialogViewModel)sender;
            // The master occurrence is built before the dialog is cancelled. EditWithDialog then
            // calls BeginEdit, whose EnsureNotEditing settles any edit still pending.
            var occurrence = Occurrence.CreateMaster(dialogViewModel.Occurrence.Master);
            dialogViewModel.Cancel();
            this.EditWithDialog(occurrence);
        }

        private void OnRestoreExceptionOccurrence(object sender, EventArgs e)
        {
            AppointmentDialogViewModel dialogViewModel = (AppointmentDialogViewModel)sender;
            // Restores the series slot by the occurrence's original start, then confirms the
            // dialog instead of cancelling it.
            dialogViewModel.Occurrence.Master.RecurrenceRule.RestoreException(dialogViewModel.Occurrence.OriginalStart);
            dialogViewModel.Confirm();
        }
    }
}
