/*
 * Drives dragging, dropping and resizing of scheduler appointments. Read-only checks decide what
 * may start moving and which slots accept it. Drop pairs each dragged item with the destination
 * slot at the same index, then either copies it through the object generator or moves it through
 * an object editor in the order BeginEdit, apply slot settings, TryCommitEdit. Recurring
 * occurrences that are not exceptions go through the recurrence choice dialog, whose callback
 * drags or resizes one occurrence or the whole series. DragDropCompleted later removes regular
 * appointments from a different source list. Every service is looked up in state.ServiceProvider,
 * and a missing read-only helper permits everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls.Helpers;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// Represents an action that is triggered by ondrop and executes logic to update an item after dragging it within the root container.
    /// </summary>
    public class ScheduleViewDragDropBehavior : DragDropBehavior<DragDropState, IOccurrence> {

        /// <summary>
        /// Gets or sets the resize cursor when hovering slots, so appoitments can be resized.
        /// </summary>
        /// <value>The resize cursor.</value>
        public Cursor ResizeCursor { get; set; }

        /// <summary>
        /// Gets or sets whether cache the converted drag data.
        /// </summary>
        /// <value>If set to true, the DragDropManager will cache the converted items from the drop object</value>
        public bool CacheConvertedDragData { get; set; }

        /// <exclude/>		
        public override IEnumerable<IOccurrence> CoerceDraggedItems(DragDropState state) {
            // With no read-only helper, every dragged appointment passes. Otherwise the Where
            // below is lazy, so CanDragAppointment runs only when the result is enumerated.
            ReadOnlyHelper readOnlyHelper = state.ServiceProvider.GetService<ReadOnlyHelper>();
            if (readOnlyHelper == null) {
                return state.DraggedAppointments;
            }

            IEnumerable<IOccurrence> availableDraggedItems = state.DraggedAppointments.Where(item => readOnlyHelper.CanDragAppointment(item));

            return availableDraggedItems;
        }

        /// <exclude/>		
        public override bool CanStartDrag(DragDropState state) {
            // Only the appointment under the pointer (state.Appointment) is checked here, not the
            // whole dragged set.
            ReadOnlyHelper readOnlyProvider = state.ServiceProvider.GetService<ReadOnlyHelper>();
            return readOnlyProvider == null || readOnlyProvider.CanDragAppointment(state.Appointment);
        }

        /// <exclude/>		
        public override bool CanDrop(DragDropState state) {
            ReadOnlyHelper readOnlyProvider = state.ServiceProvider.GetService<ReadOnlyHelper>();
            // The Any check is needed because All on an empty sequence is true. Without it, a drop
            // with no slots would pass when a helper exists.
            bool result = state.DestinationSlots != null && state.DestinationSlots.Any();
            if (readOnlyProvider != null) {
                return result && state.DestinationSlots.All(item => readOnlyProvider.CanEditSlot(item));
            }

            return result;
        }

        /// <exclude/>		
        public override void Drop(DragDropState state) {
            // Both lists are materialized so items and slots can be paired by index. A count
            // mismatch, for example 2 appointments and 3 slots, leaves everything unchanged.
            List<IOccurrence> draggedAppointments = state.DraggedAppointments.ToList();
            List<Slot> targetSlots = state.DestinationSlots.ToList();

            if (draggedAppointments.Count != targetSlots.Count) {
                return;
            }

            // Holding Control, or dragging from a control with no appointment source, copies
            // instead of moving, so the original stays where it was. A drop into another source
            // copies too; DragDropCompleted then removes the original.
            bool copies = state.IsControlPressed || state.SourceAppointmentsSource == null || state.SourceAppointmentsSource != state.DestinationAppointmentsSource;

            for (int i = 0; i < targetSlots.Count; i++) {
                IOccurrence draggedAppointment = draggedAppointments[i];
                Slot targetSlot = targetSlots[i];

                // The IAppointment test comes first. Exception occurrences are copied or moved at
                // once. Any other occurrence opens the recurrence dialog, and DragOccurrence in
                // its callback decides copy versus move on its own from the sources and the
                // Control key.
                IAppointment appointmentRegular = draggedAppointment as IAppointment;
                Occurrence appointmentOccurrence = draggedAppointment as Occurrence;
                if (appointmentRegular != null) {
                    if (copies) {
                        this.CopyAppointment(state, targetSlot, appointmentRegular);
                    } else {
                        this.DragAppointment(state, targetSlot, appointmentRegular);
                    }
                } else if (appointmentOccurrence != null) {
                    if (appointmentOccurrence.State == RecurrenceState.Exception) {
                        if (copies) {
                            this.CopyAppointment(state, targetSlot, appointmentOccurrence);
                        } else {
                            this.DragAppointment(state, targetSlot, appointmentOccurrence);
                        }
                    } else {
                        this.ShowRecurrenceChoiceDialogWindow(state, appointmentOccurrence, RecurrenceChoiceDialogMode.Dragging, targetSlot);
                    }
                }
            }
        }

        /// <exclude/>		
        public override void DragDropCanceled(DragDropState state) {
        }

        /// <exclude/>
        public override void DragDropCompleted(DragDropState state) {
            // Only regular appointments are removed here, and only when the sources differ,
            // Control is not held and the source is an IList. Occurrences moved as a whole series
            // are removed inside DragOccurrence instead.
            List<IOccurrence> draggedAppointments = state.DraggedAppointments.ToList();
            List<Slot> targetSlots = state.DestinationSlots.ToList();

            for (int i = 0; i < draggedAppointments.Count; i++) {
                IOccurrence appointmentOccurrence = draggedAppointments[i];
                IAppointment appointmentRegular = appointmentOccurrence as IAppointment;
                if (state.SourceAppointmentsSource != state.DestinationAppointmentsSource) {
                    if (appointmentRegular != null) {
                        IList sourceList = state.SourceAppointmentsSource as IList;
                        
                        if (!state.IsControlPressed) {
                            if (sourceList != null) {
                                sourceList.Remove(appointmentRegular);
                            }
                        }
                    }
                }
            }
        }

        /// <exclude/>
        public virtual bool CanStartResize(DragDropState state) {
            // As with CanStartDrag, only state.Appointment is checked.
            ReadOnlyHelper readOnlyProvider = state.ServiceProvider.GetService<ReadOnlyHelper>();
            return readOnlyProvider == null || readOnlyProvider.CanResizeAppointment(state.Appointment);
        }

        /// <exclude/>
        public virtual bool CanResize(DragDropState state) {
            // Unlike CanDrop, there is no emptiness check, so an empty slot set passes when a
            // helper exists.
            ReadOnlyHelper readOnlyProvider = state.ServiceProvider.GetService<ReadOnlyHelper>();
            return readOnlyProvider == null || state.DestinationSlots.All(item => readOnlyProvider.CanEditSlot(item));
        }

        /// <exclude/>
        public virtual void Resize(DragDropState state) {
            // Only the first destination slot is used; FirstOrDefault gives null when there are
            // none. A regular appointment is resized directly. An occurrence whose master recurs
            // asks via the dialog first. Other occurrences are resized as single occurrences.
            Occurrence appointmentOccurrence = state.Appointment as Occurrence;
            IAppointment appointmentRegular = state.Appointment as IAppointment;
            Slot targetSlot = state.DestinationSlots.FirstOrDefault();
            if (appointmentRegular != null) {
                this.ResizeAppointment(state, targetSlot, appointmentRegular);
            } else if (appointmentOccurrence != null) {
                if (appointmentOccurrence.Appointment.IsRecurring()) {
                    this.ShowRecurrenceChoiceDialogWindow(state, appointmentOccurrence, RecurrenceChoiceDialogMode.Resizing, targetSlot);
                } else {
                    this.ResizeAppointment(state, targetSlot, appointmentOccurrence);
                }
            }
        }

        /// <exclude/>
        public virtual void ResizeCanceled(DragDropState state) {
        }

        /// <exclude/>
        public override IEnumerable<IOccurrence> ConvertDraggedData(object data) {
            // A payload's string data becomes the subject of one new appointment, defaulting to
            // "New appointment" when absent. Data in any other form yields an empty sequence.
            IPayload appointmentPayload = data as IPayload;

            if (appointmentPayload != null) {
                string text = appointmentPayload.GetData(typeof(string).FullName, true) as string ?? "New appointment";

                return new Appointment[] { new Appointment() { Subject = text } };
            } else if ((data is IDataObject) && DragDropManager.IsFullTrust) {

                return this.ConvertDraggedDataFullTrust(data as IDataObject);
            }

            return Enumerable.Empty<IOccurrence>();
        }

        /// <exclude/>
        protected static void CopySlotSettingsToAppointment(IAppointment appointment, Slot slot, DragDropState state) {
            // Resources whose type is not a grouping type survive the move. Grouped resources are
            // replaced by the slot's resources. Example: grouped by Room, the appointment holds
            // Room A and Speaker X, and the slot holds Room B. resourcesToBeAdded is Speaker X,
            // commonResources is empty, RemoveAll drops Room A and AddRange adds Room B, which
            // gives Speaker X and Room B.
            IGroupingConfigurationSettings groupingSettings = state.ServiceProvider.GetService<IGroupingConfigurationSettings>();
            IEnumerable<IResourceType> resourceTypes = groupingSettings == null ? Enumerable.Empty<IResourceType>() : groupingSettings.GroupByResourceTypes;

            IEnumerable<IResource> resourcesToBeAdded = appointment.Resources.OfType<IResource>().Where(res => resourceTypes.All(r => r.Name != res.ResourceType));

            appointment.TimeZone = slot.TimeZone;
            appointment.Start = slot.Start;
            appointment.End = slot.End;

            // This runs after Start is set and copies the slot's start time onto each exception
            // date.
            SetExceptionDate(appointment, slot);

            IEnumerable<object> commonResources = slot.Resources.Where(res => appointment.Resources.Contains(res));
            appointment.Resources.RemoveAll(res => !resourcesToBeAdded.Contains(res) && !commonResources.Contains(res));
            appointment.Resources.AddRange(slot.Resources.Except(commonResources));
        }

        /// <exclude/>
        protected void ShowRecurrenceChoiceDialogWindow(DragDropState state, Occurrence occurrence, RecurrenceChoiceDialogMode recurrenceChoiceDialogMode, Slot slot) {
            // Without a dialog provider nothing happens, so the drag or resize is dropped. The
            // callback reads the occurrence and the chosen mode from the view model; Resizing
            // leads to ResizeOccurrence and any other mode to DragOccurrence.
            IDialogProvider dialogProvider = state.ServiceProvider.GetService<IDialogProvider>();
            if (dialogProvider != null) {
                Action<RecurrenceChoiceDialogViewModel> composeAppointment = recurrenceChoiceDialogMode != RecurrenceChoiceDialogMode.Resizing ?
                    (Action<RecurrenceChoiceDialogViewModel>)
                    (viewModel => this.DragOccurrence(state, slot, viewModel.Occurrence, viewModel.SelectedRecurrenceMode)) :
                    (viewModel => this.ResizeOccurrence(state, slot, viewModel.Occurrence, viewModel.SelectedRecurrenceMode));

                dialogProvider.ShowRecurrenceChoiceDialogWindow(occurrence, recurrenceChoiceDialogMode, composeAppointment);
            }
        }

        /// <exclude/>
        protected void TryCommitEdit(DragDropState state) {
            // A failed commit is cancelled so the editor does not stay in edit mode. With no
            // editor this does nothing.
            var objectEditor = state.ServiceProvider.GetService<IObjectEditor<IAppointment>>();
            if (objectEditor != null && !objectEditor.Commit()) {
                objectEditor.Cancel();
            }
        }

        /// <exclude/>
        protected bool BeginEdit(DragDropState state, IOccurrence appointment) {
            // An item that is IAppointment but whose edit is refused still falls through to the
            // Occurrence test.
            if (appointment is IAppointment && this.BeginEdit(state, (IAppointment)appointment)) {
                return true;
            } else if (appointment is Occurrence && this.BeginEdit(state, (Occurrence)appointment)) {
                return true;
            } else {
                return false;
            }
        }

        /// <exclude/>
        protected Occurrence GetEditedOccurrence(DragDropState state) {
            // Returns null when no occurrence editor is registered.
            var objectEditor = state.ServiceProvider.GetService<IObjectEditor<Occurrence>>();
            if (objectEditor == null) {
                return null;
            }

            return objectEditor.EditedItem;
        }

        /// <exclude/>
        protected IAppointment GetEditedAppointment(DragDropState state) {
            var objectEditor = state.ServiceProvider.GetService<IObjectEditor<IAppointment>>();
            if (objectEditor == null) {
                return null;
            }

            return objectEditor.EditedItem;
        }

        /// <summary>
        /// Returns the first appointment in the source whose recurrence rule lists this appointment
        /// among its exceptions, or null if none does.
        /// </summary>
        private static IAppointment FindMasterOfExceptionAppointment(IEnumerable<IAppointment> source, IAppointment appointment) {
            return source
              .FirstOrDefault(a =>
                a.RecurrenceRule != null &&
                a.RecurrenceRule.Exceptions.Any(e => e.Appointment == appointment));
        }

        /// <summary>
        /// First throws when no exception matches. The only caller reaches it after
        /// FindMasterOfExceptionAppointment found this master.
        /// </summary>
        private static DateTime FindExeptionDate(IAppointment master, IAppointment appointment) {
            var exception = master.RecurrenceRule.Exceptions.First(e => e.Appointment == appointment);
            return exception.ExceptionDate;
        }

        /// <summary>
        /// Shifts a new Slot built from the given one by the offset. Example: the series starts
        /// Monday 9:00 and the dragged occurrence Wednesday 9:00, giving an offset of minus two
        /// days. A Thursday 10:00 target then moves the master to Tuesday 10:00.
        /// </summary>
        private static Slot OffsetSlot(Slot slot, TimeSpan offset) {
            slot = new Slot(slot);

            slot.Start += offset;
            slot.End += offset;

            return slot;
        }

        /// <summary>
        /// Each exception keeps its day but takes the slot start's time of day. For example, an
        /// exception at 9:00 becomes 14:30 on the same day when the slot starts at 14:30.
        /// </summary>
        private static void SetExceptionDate(IAppointment appointment, Slot slot) {
            if (appointment.RecurrenceRule != null) {
                foreach (var exception in appointment.RecurrenceRule.Exceptions) {
                    var d = exception.ExceptionDate;
                    exception.ExceptionDate = new DateTime(d.Year, d.Month, d.Day, slot.Start.Hour, slot.Start.Minute, slot.Start.Second, slot.Start.Millisecond);
                }
            }
        }

        /// <summary>
        /// Within one source, Control copies and otherwise moves, either the single occurrence or
        /// the whole master shifted by OffsetSlot. Across sources it always copies. In series mode
        /// without Control, it also removes the master from the source list here.
        /// </summary>
        private void DragOccurrence(DragDropState state, Slot targetSlot, Occurrence occurrence, RecurrenceMode mode) {
            if (state.SourceAppointmentsSource == state.DestinationAppointmentsSource) {
                if (mode == RecurrenceMode.Occurrence) {
                    if (state.IsControlPressed) {
                        this.CopyAppointment(state, targetSlot, occurrence);
                    } else {
                        this.DragAppointment(state, targetSlot, occurrence);
                    }
                } else {
                    TimeSpan offset = occurrence.Appointment.Start - occurrence.Start;
                    targetSlot = OffsetSlot(targetSlot, offset);
                    if (state.IsControlPressed) {
                        this.CopyAppointment(state, targetSlot, occurrence.Master);
                    } else {
                        this.DragAppointment(state, targetSlot, occurrence.Master);
                    }
                }
            } else {
                if (mode == RecurrenceMode.Occurrence) {
                    this.CopyAppointment(state, targetSlot, occurrence);
                } else {
                    TimeSpan offset = occurrence.Appointment.Start - occurrence.Start;
                    targetSlot = OffsetSlot(targetSlot, offset);
                    this.CopyAppointment(state, targetSlot, occurrence.Master);
                    IList sourceList = state.SourceAppointmentsSource as IList;
                    if (!state.IsControlPressed && sourceList != null) {
                        sourceList.Remove(occurrence.Master);
                    }
                }
            }
        }

        /// <summary>
        /// In series mode the master is resized into a slot shifted by the same offset used for
        /// dragging, so the series keeps its position relative to the chosen occurrence.
        /// </summary>
        private void ResizeOccurrence(DragDropState state, Slot targetSlot, Occurrence occurrence, RecurrenceMode mode) {
            if (mode == RecurrenceMode.Occurrence) {
                this.ResizeAppointment(state, targetSlot, occurrence);
            } else {
                TimeSpan offset = occurrence.Appointment.Start - occurrence.Start;
                targetSlot = OffsetSlot(targetSlot, offset);
                this.ResizeAppointment(state, targetSlot, occurrence.Master);
            }
        }

        /// <summary>
        /// Nothing happens when there is no generator or CreateNew returns null. The new object,
        /// not the original, gets the slot settings and is committed.
        /// </summary>
        private void CopyAppointment(DragDropState state, Slot targetSlot, IAppointment appointment) {
            var objectGenerator = state.ServiceProvider.GetService<IObjectGenerator<IAppointment>>();
            if (objectGenerator != null) {
                appointment = objectGenerator.CreateNew(appointment);
                if (appointment != null) {
                    CopySlotSettingsToAppointment(appointment, targetSlot, state);
                    this.TryCommitEdit(state);
                }
            }
        }

        /// <summary>
        /// The copy is generated from the occurrence's appointment. Its recurrence rule is then
        /// cleared, so the result is a standalone appointment at the target slot.
        /// </summary>
        private void CopyAppointment(DragDropState state, Slot targetSlot, Occurrence occurrence) {
            var objectGenerator = state.ServiceProvider.GetService<IObjectGenerator<IAppointment>>();
            if (objectGenerator != null) {
                IAppointment appointment = objectGenerator.CreateNew(occurrence.Appointment);
                if (appointment != null) {
                    CopySlotSettingsToAppointment(appointment, targetSlot, state);
                    appointment.RecurrenceRule = null;
                    this.TryCommitEdit(state);
                }
            }
        }

        /// <summary>
        /// The times are written into the occurrence returned by the editor after BeginEdit, not
        /// into the argument.
        /// </summary>
        private void ResizeAppointment(DragDropState state, Slot targetSlot, Occurrence appointment) {
            if (this.BeginEdit(state, appointment)) {
                var editedAppointment = this.GetEditedOccurrence(state);
                editedAppointment.Appointment.Start = targetSlot.Start;
                editedAppointment.Appointment.End = targetSlot.End;
                SetExceptionDate(editedAppointment.Appointment, targetSlot);
                this.TryCommitEdit(state);
            }
        }

        /// <summary>
        /// The passed appointment is edited in place between BeginEdit and TryCommitEdit.
        /// </summary>
        private void ResizeAppointment(DragDropState state, Slot targetSlot, IAppointment appointment) {
            if (this.BeginEdit(state, appointment)) {
                appointment.Start = targetSlot.Start;
                appointment.End = targetSlot.End;
                SetExceptionDate(appointment, targetSlot);
                this.TryCommitEdit(state);
            }
        }

        /// <summary>
        /// Slot settings go to the Appointment of the occurrence currently held by the editor.
        /// </summary>
        private void DragAppointment(DragDropState state, Slot targetSlot, Occurrence occurrence) {
            if (this.BeginEdit(state, occurrence)) {
                var appointment = this.GetEditedOccurrence(state);
                CopySlotSettingsToAppointment(appointment.Appointment, targetSlot, state);
                this.TryCommitEdit(state);
            }
        }

        /// <summary>
        /// Moves by applying the slot's time, time zone and resources, then committing.
        /// </summary>
        private void DragAppointment(DragDropState state, Slot targetSlot, IAppointment appointment) {
            if (this.BeginEdit(state, appointment)) {
                CopySlotSettingsToAppointment(appointment, targetSlot, state);
                this.TryCommitEdit(state);
            }
        }

        /// <summary>
        /// A missing occurrence editor counts as a successful start of editing.
        /// </summary>
        private bool BeginEdit(DragDropState state, Occurrence occurrence) {
            var objectEditor = state.ServiceProvider.GetService<IObjectEditor<Occurrence>>();
            return objectEditor == null || objectEditor.BeginEdit(occurrence);
        }

        /// <summary>
        /// The appointment must be in the destination source. If it is not, but it is an exception
        /// of a master there, editing goes through an exception Occurrence built from that master
        /// and its exception date. Otherwise editing fails.
        /// </summary>
        private bool BeginEdit(DragDropState state, IAppointment appointment) {

            var source = state.DestinationAppointmentsSource.OfType<IAppointment>();

            if (!source.Contains(appointment)) {
                var master = FindMasterOfExceptionAppointment(source, appointment);
                if (master != null) {
                    DateTime exceptionDate = FindExeptionDate(master, appointment);
                    var occurrence = Occurrence.CreateException(master, appointment, exceptionDate);
                    return this.BeginEdit(state, occurrence);
                }
                return false;
            }

            var objectEditor = state.ServiceProvider.GetService<IObjectEditor<IAppointment>>();
            return objectEditor == null || objectEditor.BeginEdit(appointment);
        }

        /// <summary>
        /// Reads string data from the data object. When there is none, the single new appointment's
        /// subject defaults to "New appointment".
        /// </summary>
        private IEnumerable<IOccurrence> ConvertDraggedDataFullTrust(IDataObject dataObject) {
            string text = dataObject.GetData(typeof(String)) as string ?? "New appointment";
            return new Appointment[] { new Appointment() { Subject = text } };
        }
    }

}
