namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using Telerik.Windows.Controls.ScheduleView;

    /// <summary>
    /// View model for the RadScheduleView's AppointmentDialog and its derivatives.
    /// </summary>
    [Browsable(false)]
    public class AppointmentDialogViewModel : SchedulerDialogViewModel, IDataErrorInfo
    {
        private Occurrence occurrence;
        private IEnumerable<ICategory> categories;
        private IEnumerable<ITimeMarker> timeMarkers;
        private bool isAllDayEditable;
        private DateTime actualStart;
        private DateTime actualEnd;
        private TimeZoneInfo timeZone;
        private TimeZoneInfo scheduleViewTimeZone;

        /// <summary>
        /// These bindings add the recurrence-related commands on top of the ones registered by the
        /// base type's static constructor, which runs first.
        /// </summary>
        static AppointmentDialogViewModel()
        {
            RegisterCommand(RadScheduleViewCommands.EditParentAppointment, OnEditParentAppointmentCommand, OnQueryEditParentAppointmentCommand);
            RegisterCommand(RadScheduleViewCommands.EditRecurrenceRule, OnEditRecurrenceRuleCommand, OnQueryEditRecurrenceRuleCommand);
            RegisterCommand(RadScheduleViewCommands.RestoreOriginalOccurrence, OnRestoreOriginalOccurrence, OnQueryRestoreOriginalOccurrence);
        }

        /// <summary>
        /// Initializes a new instance of the AppointmentDialogViewModel class.
        /// </summary>
        /// <param name="occurrence">The occurrence associated with the current dialog.</param>
        /// <param name="viewMode">Specifies the view mode of appointment dialog.</param>
        /// <param name="dialogHost">Hosting window.</param>
        /// <param name="resourceTypes">Available resource types.</param>
        /// <param name="timeMarkers">Available time markers.</param>
        /// <param name="categories">Available categories.</param>
        /// <param name="appointmentTimeZone">TimeZone of the displayed appointment.</param>
        /// <param name="confirmDialogClose">The delegate to be called where dialog is closed.</param>
        [Browsable(false)]
        public AppointmentDialogViewModel(Occurrence occurrence, AppointmentViewMode viewMode, IScheduleViewDialogHost dialogHost, IEnumerable<IResourceType> resourceTypes, IEnumerable<ITimeMarker> timeMarkers, IEnumerable<ICategory> categories, TimeZoneInfo appointmentTimeZone, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
            : this(occurrence, viewMode, dialogHost, resourceTypes, timeMarkers, categories, appointmentTimeZone, null, confirmDialogClose)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AppointmentDialogViewModel class.
        /// </summary>
        /// <param name="occurrence">The occurrence associated with the current dialog.</param>
        /// <param name="viewMode">Specifies the view mode of appointment dialog.</param>
        /// <param name="dialogHost">Hosting window.</param>
        /// <param name="resourceTypes">Available resource types.</param>
        /// <param name="timeMarkers">Available time markers.</param>
        /// <param name="categories">Available categories.</param>
        /// <param name="appointmentTimeZone">TimeZone of the displayed appointment.</param>
        /// <param name="scheduleViewTimeZone">TimeZone of the current RadScheduleView.</param>
        /// <param name="confirmDialogClose">The delegate to be called where dialog is closed.</param>
        [Browsable(false)]
        public AppointmentDialogViewModel(Occurrence occurrence, AppointmentViewMode viewMode, IScheduleViewDialogHost dialogHost, IEnumerable<IResourceType> resourceTypes, IEnumerable<ITimeMarker> timeMarkers, IEnumerable<ICategory> categories, TimeZoneInfo appointmentTimeZone, TimeZoneInfo scheduleViewTimeZone, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
            : base(dialogHost, confirmDialogClose)
        {
            // Occurrence must be set before UpdateStartAndEnd and UpdateResources, both of which
            // read its appointment.
            this.Occurrence = occurrence;

            this.ViewMode = viewMode;
            this.IsReadOnly = viewMode == AppointmentViewMode.ReadOnly;
            this.IsAllDayEditable = true;

            this.TimeMarkers = timeMarkers;
            this.Categories = categories;

            // A null zone on either side falls back to the local zone, so when both are null the
            // conversions leave the times in local time.
            this.timeZone = appointmentTimeZone ?? TimeZoneInfo.Local;
            this.scheduleViewTimeZone = scheduleViewTimeZone ?? TimeZoneInfo.Local;

            // Writes the backing fields directly, so no change notifications or appointment writes
            // happen during construction.
            this.UpdateStartAndEnd();

            this.UpdateResources(resourceTypes);
        }

        /// <summary>
        /// Occurs when the dialog is canceled and the exception occurence should be restored.
        /// </summary>
        public event EventHandler RestoreExceptionOccurrence;

        /// <summary>
        /// Occurs when RecurrenceRule is edited.
        /// </summary>
        public event EventHandler RecurrenceRuleEdited;

        /// <summary>
        /// Occurs when editing appointment should be replaced with the Master's appointment.
        /// </summary>
        public event EventHandler EditParentAppointment;

        /// <summary>
        /// Gets whether the current occurrence's parent (master) is not null.
        /// </summary>
        public bool CanEditParentAppointment
        {
            get
            {
                // True for any non-master state, including a non-recurring occurrence, despite the
                // wording of the summary.
                return this.Occurrence != null && this.Occurrence.State != RecurrenceState.Master;
            }
        }

        /// <summary>
        /// Gets whether the current occurrence can produce the its original date for changing to its original.
        /// </summary>
        public bool CanRestoreToOriginalOccurrence
        {
            get
            {
                // Requires a master with a rule that records an exception whose date equals this
                // occurrence's original start; a missing master or rule on an exception would
                // throw here.
                return this.Occurrence != null && this.Occurrence.State == RecurrenceState.Exception && this.Occurrence.Master.RecurrenceRule.Exceptions.Count(ex => ex.ExceptionDate == this.Occurrence.OriginalStart) > 0;
            }
        }

        /// <summary>
        /// Gets the content of the 'Clear selection' button in the AppointmentDialog.
        /// </summary>
        public string ClearSelectionButtonContent
        {
            get
            {
                return LocalizationManager.GetString("Clear");
            }
        }

        /// <summary>
        /// Gets the text to be displayed in the empty part of the time markers combo box in AppointmentDialog.
        /// </summary>
        public string TimeMarkersEmptyText
        {
            get
            {
                return LocalizationManager.GetString("TimeMarkers");
            }
        }

        /// <summary>
        /// Gets the text to be displayed in the empty part of the categories combo box in AppointmentDialog.
        /// </summary>
        public string CategoriesEmptyText
        {
            get
            {
                return LocalizationManager.GetString("Categorize");
            }
        }

        /// <summary>
        /// Gets or sets the time zone of the currently displayed appointment.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get
            {
                return this.timeZone;
            }

            set
            {
                if (this.timeZone != value)
                {
                    this.timeZone = value;
                    this.OnPropertyChanged(() => this.TimeZone);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current occurrence.
        /// </summary>
        public Occurrence Occurrence
        {
            get
            {
                return this.occurrence;
            }

            set
            {
                if (this.occurrence != value)
                {
                    this.occurrence = value;
                    this.OnPropertyChanged(() => this.Occurrence);
                    this.OnPropertyChanged(() => this.CanEditParentAppointment);
                    this.OnPropertyChanged(() => this.CanRestoreToOriginalOccurrence);
                }
            }
        }

        /// <summary>
        /// Gets or sets the actual start of the appointment.
        /// </summary>
        public DateTime ActualStart
        {
            get
            {
                return this.actualStart;
            }

            set
            {
                if (this.actualStart != value)
                {
                    // The old duration is captured before the start changes so it can be kept when
                    // the end has to move.
                    var timeSpan = this.actualEnd - this.actualStart;

                    this.actualStart = value;
                    // The displayed value is in the schedule view's zone, while the appointment
                    // keeps its own zone, so the conversion runs in the opposite direction from
                    // UpdateStartAndEnd.
                    this.Occurrence.Appointment.Start = ScheduleViewBase.ConvertDateTimeToOneTimeZoneFromAnother(value, this.scheduleViewTimeZone, this.timeZone);

                    // Moving the start past the end shifts the end to keep the old duration; for
                    // example a 10:00 to 11:00 appointment moved to start at 12:00 ends at 13:00.
                    // A start moved earlier leaves the end in place.
                    if (this.actualEnd < this.actualStart)
                    {
                        // Goes through the property setter so the appointment's End is updated and
                        // change notification is raised.
                        this.ActualEnd = this.actualStart.Add(timeSpan);
                    }

                    this.OnPropertyChanged(() => this.ActualStart);
                }
            }
        }

        /// <summary>
        /// Gets or sets the actual end of the appointment.
        /// </summary>
        public DateTime ActualEnd
        {
            get
            {
                return this.actualEnd;
            }

            set
            {
                if (this.actualEnd != value)
                {
                    this.actualEnd = value;
                    // No check against the start is made here; an end before the start is reported
                    // by ValidateDates instead.
                    this.Occurrence.Appointment.End = ScheduleViewBase.ConvertDateTimeToOneTimeZoneFromAnother(value, this.scheduleViewTimeZone, this.timeZone);
                    this.OnPropertyChanged(() => this.ActualEnd);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether appointment is of high importance.
        /// </summary>
        public bool IsHighImportance
        {
            get
            {
                var extendedAppointment = this.Occurrence.Appointment as IExtendedAppointment;
                return extendedAppointment != null && extendedAppointment.Importance == Importance.High;
            }

            set
            {
                var extendedAppointment = this.Occurrence.Appointment as IExtendedAppointment;

                if (extendedAppointment != null)
                {
                    // Setting true overwrites any other importance, while setting false clears
                    // only High, so turning off high importance does not disturb Low.
                    if (value)
                    {
                        extendedAppointment.Importance = Importance.High;
                    }
                    else if (extendedAppointment.Importance == Importance.High)
                    {
                        extendedAppointment.Importance = Importance.None;
                    }

                    // Both flags are raised because the two properties share one Importance value
                    // and changing one can change the other.
                    this.OnPropertyChanged(() => this.IsHighImportance);
                    this.OnPropertyChanged(() => this.IsLowImportance);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether appointment is of low importance.
        /// </summary>
        public bool IsLowImportance
        {
            get
            {
                var extendedAppointment = this.Occurrence.Appointment as IExtendedAppointment;
                return extendedAppointment != null && extendedAppointment.Importance == Importance.Low;
            }
            set
            {
                var extendedAppointment = this.Occurrence.Appointment as IExtendedAppointment;

                if (extendedAppointment != null)
                {
                    // Same rule as IsHighImportance: false resets to None only when the current
                    // value is Low.
                    if (value)
                    {
                        extendedAppointment.Importance = Importance.Low;
                    }
                    else if (extendedAppointment.Importance == Importance.Low)
                    {
                        extendedAppointment.Importance = Importance.None;
                    }

                    this.OnPropertyChanged(() => this.IsHighImportance);
                    this.OnPropertyChanged(() => this.IsLowImportance);
                }
            }
        }

        /// <summary>
        /// Gets the view-mode of the dialog.
        /// </summary>
        public AppointmentViewMode ViewMode { get; private set; }

        /// <summary>
        /// Gets a value indicating whether dialog is readonly.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Gets or sets whether the IsAllDayEvent property can be modified within the dialog.
        /// </summary>
        public bool IsAllDayEditable
        {
            get
            {
                return this.isAllDayEditable;
            }

            set
            {
                if (this.isAllDayEditable != value)
                {
                    this.isAllDayEditable = value;
                    this.OnPropertyChanged(() => this.IsAllDayEditable);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the current appointment is of All-day event type.
        /// </summary>
        public bool IsAllDayEvent
        {
            get
            {
                return this.Occurrence.Appointment.IsAllDayEvent;
            }

            set
            {
                if (this.Occurrence.Appointment.IsAllDayEvent != value)
                {
                    this.Occurrence.Appointment.IsAllDayEvent = value;
                    this.OnPropertyChanged(() => this.IsAllDayEvent);
                }
            }
        }

        /// <summary>
        /// Gets the definitions of available categories.
        /// </summary>
        public IEnumerable<ICategory> Categories
        {
            get
            {
                return this.categories;
            }

            private set
            {
                this.categories = value;
                this.OnPropertyChanged(() => this.Categories);
            }
        }

        /// <summary>
        /// Gets the definitions of available time markers.
        /// </summary>
        public IEnumerable<ITimeMarker> TimeMarkers
        {
            get
            {
                return this.timeMarkers;
            }

            private set
            {
                this.timeMarkers = value;
                this.OnPropertyChanged(() => this.TimeMarkers);
            }
        }

        /// <summary>
        /// Gets the definitions of available resources.
        /// </summary>
        public IEnumerable<ResourceTypeViewModel> ResourceTypes { get; private set; }

        /// <summary>
        /// Gets indicator for whether resources are presented.
        /// </summary>
        public Visibility ResourceTypesVisibility { get; private set; }

        /// <summary>
        /// Gets whether the appointment occurrence is not recurring.
        /// </summary>
        public bool IsNotRecurrent
        {
            get
            {
                return !this.Occurrence.Appointment.IsRecurring();
            }
        }

        #region IDataErrorInfo implementation

        /// <summary>
        /// Gets an error message indicating what is wrong with AppointmentDialog.
        /// </summary>
        public string Error
        {
            get
            {
                return this.ValidateDialog();
            }
        }

        /// <summary>
        /// Gets the error message for the AppointmentDialog.
        /// </summary>
        /// <param name="columnName">The name of the AppointmentDialog for which to perform validation.</param>
        /// <returns>Message, explaining whether and to what extent is the AppointmentDialog valid.</returns>
        public string this[string columnName]
        {
            get
            {
                return this.ValidateDialog(columnName);
            }
        }

        /// <summary>
        /// When overridden by deriving classes it allows to validate a specific property of AppointmentDialog.
        /// </summary>
        /// <param name="propertyName">The property to be validated.</param>
        /// <returns>Message, explaining whether and to what extent is the AppointmentDialog valid.</returns>
        public virtual string ValidateDialog(string propertyName)
        {
            // Only the two date properties are validated per property; all other names return
            // null, meaning no error.
            switch (propertyName)
            {
                case "ActualStart":
                case "ActualEnd":
                    return this.ValidateDates();

                default:
                    break;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Triggers EditParentAppointment event.
        /// </summary>
        public void BeginEditParentAppointment()
        {
            this.OnEditParentAppointment(EventArgs.Empty);
        }

        /// <summary>
        /// Triggers RecurrenceRuleEdited event.
        /// </summary>
        public void EditRecurrenceRule()
        {
            this.OnRecurrenceRuleEdited(EventArgs.Empty);
        }

        /// <summary>
        /// Triggers RestoreExceptionOccurrence event.
        /// </summary>
        public void BeginRestoreExceptionOccurrence()
        {
            this.OnRestoreExceptionOccurrence(EventArgs.Empty);
        }

        /// <summary>
        /// Returns current dates validity message.
        /// </summary>
        /// <returns>The validity message.</returns>
        public string ValidateDates()
        {
            // Equal start and end pass; only a start after the end is rejected.
            if (this.ActualStart > this.ActualEnd)
            {
                return LocalizationManager.GetString("AppointmentValidationError");
            }

            return null;
        }

        /// <summary>
        /// Validates the properties of the view-model.
        /// </summary>
        /// <returns>The validation results.</returns>
        public virtual string ValidateDialog()
        {
            return this.ValidateDates();
        }

        internal void NotifyRecurrenceRuleSaved()
        {
            // The recurrence editor can change the appointment's times, so the converted values
            // are recalculated and the bindings refreshed.
            this.UpdateStartAndEnd();
            this.OnPropertyChanged(() => this.ActualStart);
            this.OnPropertyChanged(() => this.ActualEnd);
            this.OnPropertyChanged(() => this.Occurrence);
            this.OnPropertyChanged(() => this.IsNotRecurrent);
        }

        /// <summary>
        /// Raises the RestoreExceptionOccurrence event.
        /// </summary>
        /// <param name="eventArgs">Event data.</param>
        protected virtual void OnRestoreExceptionOccurrence(EventArgs eventArgs)
        {
            if (this.RestoreExceptionOccurrence != null)
            {
                this.RestoreExceptionOccurrence(this, eventArgs);
            }
        }

        /// <summary>
        /// Raises the RecurrenceRuleEdited event.
        /// </summary>
        /// <param name="eventArgs">Event data.</param>
        protected virtual void OnRecurrenceRuleEdited(EventArgs eventArgs)
        {
            if (this.RecurrenceRuleEdited != null)
            {
                this.RecurrenceRuleEdited(this, eventArgs);
            }
        }

        /// <summary>
        /// Raises the EditParentAppointment event.
        /// </summary>
        /// <param name="eventArgs">Event data.</param>
        protected virtual void OnEditParentAppointment(EventArgs eventArgs)
        {
            if (this.EditParentAppointment != null)
            {
                this.EditParentAppointment(this, eventArgs);
            }
        }

        /// <summary>
        /// When overridden by derived classes, it returns whether the dialog can be confirmed.
        /// </summary>
        /// <returns><c>True</c> when confirm is allowed; otherwise — <c>false</c>.</returns>
        protected override bool CanConfirm()
        {
            // Read-only mode, a date error or an error reported by the appointment itself each
            // block confirmation.
            return !this.IsReadOnly && base.CanConfirm() && string.IsNullOrEmpty(this.Error) && this.IsAppointmentValid();
        }

        private void UpdateStartAndEnd()
        {
            // Converts from the appointment's zone into the schedule view's zone for display; the
            // setters convert back.
            this.actualStart = ScheduleViewBase.ConvertDateTimeToOneTimeZoneFromAnother(this.occurrence.Appointment.Start, this.timeZone, this.scheduleViewTimeZone);
            this.actualEnd = ScheduleViewBase.ConvertDateTimeToOneTimeZoneFromAnother(this.occurrence.Appointment.End, this.timeZone, this.scheduleViewTimeZone);
        }

        private void UpdateResources(IEnumerable<IResourceType> resourceTypes)
        {
            if (resourceTypes != null)
            {
                // Each resource type wraps the current appointment, so Occurrence must already be
                // assigned.
                this.ResourceTypes = new System.Collections.ObjectModel.ObservableCollection<ResourceTypeViewModel>(
                    resourceTypes.Select(rt => new ResourceTypeViewModel(rt, this.Occurrence.Appointment)));
                this.ResourceTypesVisibility = Visibility.Visible;
            }
            else
            {
                // With no resource types, ResourceTypes stays null and only visibility is set.
                this.ResourceTypesVisibility = Visibility.Collapsed;
            }
        }

        private static void OnEditParentAppointmentCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoWithViewModel<AppointmentDialogViewModel>(sender, vm => vm.BeginEditParentAppointment());
        }

        private static void OnQueryEditParentAppointmentCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always allowed, even when CanEditParentAppointment is false; the handler raises the
            // event regardless.
            e.CanExecute = true;
        }

        private static void OnEditRecurrenceRuleCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoWithViewModel<AppointmentDialogViewModel>(sender, vm => vm.EditRecurrenceRule());
        }

        private static void OnQueryEditRecurrenceRuleCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private static void OnQueryRestoreOriginalOccurrence(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always allowed, even when CanRestoreToOriginalOccurrence is false.
            e.CanExecute = true;
        }

        private static void OnRestoreOriginalOccurrence(object sender, ExecutedRoutedEventArgs e)
        {
            DoWithViewModel<AppointmentDialogViewModel>(sender, vm => vm.BeginRestoreExceptionOccurrence());
        }

        private bool IsAppointmentValid()
        {
            var dataError = this.Occurrence.Appointment as IDataErrorInfo;
            // Appointments that do not implement IDataErrorInfo are always treated as valid.
            return dataError == null || (dataError != null && string.IsNullOrEmpty(dataError.Error));
        }
    }
}
