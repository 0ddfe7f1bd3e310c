namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides helping methods for dealing with the RadScheduler and its elements
    /// </summary>
    public static class SchedulerConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the RadScheduler in the Html.MetaData hashtable.
        /// </summary>
        public const string SchedulerKey = "RadScheduler";

        /// <summary>
        /// This is the reserved metadata key used to save the RadScheduler's appointments in the Html.MetaData hashtable.
        /// </summary>
        public const string AppointmentKey = "Appointment";

        /// <summary>
        /// Reserved metadata key used to save the advanced form in the Html.MetaData hashtable.
        /// </summary>
        public const string AdvancedFormKey = "AdvancedForm";

        /// <summary>
        /// Id suffix of the subject input in the advanced form. It keeps the leading underscore,
        /// unlike the other Form_ ids below.
        /// </summary>
        public const string IdSchedulerAdvancedFormText = "_Form_Subject";

        /// <summary>
        /// Id suffix of the subject text box in the inline form.
        /// </summary>
        public const string IdSchedulerInlineFormText = "_SubjectTextBox";

        /// <summary>
        /// Id fragment of the all-day check box in the advanced form. It has no leading underscore,
        /// so it is matched as part of a longer id.
        /// </summary>
        public const string IdSchedulerAdvancedFormAllDayCheckBox = "Form_AllDayEvent";

        /// <summary>
        /// Id fragment of the check box that makes an appointment recurring.
        /// </summary>
        public const string IdSchedulerAdvancedFormRecurrenceCheckBox = "Form_RecurrentAppointment";

        /// <summary>
        /// Id fragment of the panel that holds the recurrence settings.
        /// </summary>
        public const string IdSchedulerAdvancedFormRecurrencePanel = "Form_RecurrencePanel";

        /// <summary>
        /// Id fragment of the panel that holds the extra advanced controls.
        /// </summary>
        public const string IdSchedulerAdvancedFormMoreControlsPanel = "Form_AdvancedControlsPanel";


        /// <summary>
        /// Id fragment of the insert button in the advanced form.
        /// </summary>
        public const string IdSchedulerAdvancedFormInsertButton = "Form_InsertButton";

        /// <summary>
        /// This is a CSS class, not an id, and it has the same text as CssAdvancedFormSave.
        /// </summary>
        public const string SchedulerAdvancedFormUpdateButton = "rsAdvEditSave";

        /// <summary>
        /// Id fragment of the cancel button in the advanced form.
        /// </summary>
        public const string IdSchedulerAdvancedFormCancelButton = "Form_CancelButton";

        /// <summary>
        /// Id fragment of the first choice in the recurring appointment dialog. The _0 suffix is
        /// the option's index.
        /// </summary>
        public const string IdModalDialogOption1 = "choiceOccurrenceSpan_0";

        /// <summary>
        /// Id fragment of the second choice in the recurring appointment dialog, index _1.
        /// </summary>
        public const string IdModalDialogOption2 = "choiceOccurrenceSpan_1";

        /// <summary>
        /// This is the main CSS class for scheduler.
        /// </summary>
        public const string CssScheduler = "RadScheduler RadScheduler";

        /// <summary>
        /// This is the main CSS class for scheduler header.
        /// </summary>
        public const string CssSchedulerHeader = "rsHeader";

        /// <summary>
        /// This is the main CSS class for scheduler previous day link
        /// </summary>
        public const string CssSchedulerPreviousDay = "rsPrevDay";

        /// <summary>
        /// This is the main CSS class for scheduler next day link
        /// </summary>
        public const string CssSchedulerNextDay = "rsNextDay";

        /// <summary>
        /// This is the main CSS class for scheduler 'today' button link
        /// </summary>
        public const string CssSchedulerToday = "rsToday";

        /// <summary>
        /// This is the main CSS class for scheduler 'date picker' button link
        /// </summary>
        public const string CssSchedulerDatePicker = "rsDatePickerActivator";

        /// <summary>
        /// This is the main CSS class for the day view link
        /// </summary>
        public const string CssSchedulerDayView = "rsHeaderDay";

        /// <summary>
        /// This is the main CSS class for the week view link
        /// </summary>
        public const string CssSchedulerWeekView = "rsHeaderWeek";

        /// <summary>
        /// This is the main CSS class for the month view link
        /// </summary>
        public const string CssSchedulerMonthView = "rsHeaderMonth";

        /// <summary>
        /// This is the main CSS class for the timeline view link
        /// </summary>
        public const string CssSchedulerTimelineView = "rsHeaderTimeline";

        /// <summary>
        /// This is the main CSS class for the multiday view link
        /// </summary>
        public const string CssSchedulerMultiDayView = "rsHeaderMultiDay";

        /// <summary>
        /// This is the main CSS class for the inline form
        /// </summary>
        public const string CssSchedulerInlineForm = "rsAptEditSizingWrapper";

        /// <summary>
        /// This is the main CSS class for the advanced form
        /// </summary>
        public const string CssSchedulerAdvancedForm = "rsAdvancedEdit";

        /// <summary>
        /// This is the main CSS class for the advanced modal form
        /// </summary>
        public const string CssSchedulerAdvancedFormModal = "rsAdvancedEdit rsAdvancedModal";

        /// <summary>
        /// This is the main CSS class for the automatically generated insert wrapper div
        /// </summary>
        public const string CssSchedulerAdvancedInsertWrapper = "rsAdvancedInsertWrapper";

        /// <summary>
        /// This is the main CSS class for the automatically generated edit wrapper div
        /// </summary>
        public const string CssSchedulerAdvancedEditWrapper = "rsAdvancedEditWrapper";

        /// <summary>
        /// This is the main CSS class for the hidden advanced form wrapper
        /// </summary>
        public const string CssSchedulerAdvancedFormHidden = "rsHiddenAdvancedForm";

        /// <summary>
        /// This is the main CSS class for the 24-hour link
        /// </summary>
        public const string CssSchedulerHoursLink = "rsFullTime";

        /// <summary>
        /// This is the main CSS class for the modal dialog
        /// </summary>
        public const string CssSchedulerModalDialog = "rsModalDialog";

        /// <summary>
        /// This is the main CSS class for the modal dialog when it has a title bar
        /// </summary>
        public const string CssSchedulerModalDialogTitle = "rsModalTitle";

        /// <summary>
        /// This is the main CSS class for the wrapper of an active datepicker
        /// </summary>
        public const string CssSchedulerPickerWrapper = "rsDatePickerWrapper";

        /// <summary>
        /// This is the main CSS class for appointments
        /// </summary>
        public const string CssAppointment = "rsApt";

        /// <summary>
        /// This is the main CSS class for the appointment wrapper
        /// </summary>
        public const string CssAppointmentWrapper = "rsWrap";

        /// <summary>
        /// This is the main CSS class for the appointment outside changed or moved to next/prev period content
        /// </summary>
        public const string CssAppointmentAptOut = "rsAptOut";

        /// <summary>
        /// This is the main CSS class for the delete button of an appointment
        /// </summary>
        public const string CssAppointmentDelete = "rsAptDelete";

        /// <summary>
        /// This is the main CSS class for specific time slots
        /// </summary>
        public const string CssTimeslot = "rsAptCreate";

        /// <summary>
        /// This is the main CSS class for the confirm button of the inline quick form
        /// </summary>
        public const string CssInlineFormConfirm = "rsAptEditConfirm";

        /// <summary>
        /// This is the main CSS class for the cancel button of the inline quick form
        /// </summary>
        public const string CssInlineFormCancel = "rsAptEditCancel";

        /// <summary>
        /// This is the main CSS class for the advanced (more) button of the inline quick form
        /// </summary>
        public const string CssInlineFormMore = "rsAptEditMore";

        /// <summary>
        /// The CSS class for the confirmation button of the modal dialog when recurring appointment is about to be modified/deleted.
        /// </summary>
        public const string CssModalDialogConfirm = "rsModalConfirm";

        /// <summary>
        /// The CSS class for the cancel button of the modal dialog when recurring appointment is about to be modified/deleted.
        /// </summary>
        public const string CssModalDialogClose = "rsModalClose";

        /// <summary>
        /// The CSS class for the save button of the advanced form.
        /// </summary>
        public const string CssAdvancedFormSave = "rsAdvEditSave";

        /// <summary>
        /// The CSS class for the cancel button of the advanced form.
        /// </summary>
        public const string CssAdvancedFormCancel = "rsAdvEditCancel";

        /// <summary>
        /// The CSS class for a table which container the content of the active views.
        /// </summary>
        public const string CssContentTable = "rsContentTable";

        /// <summary>
        /// The CSS class for the table which shows the all-day part of the content.
        /// </summary>
        public const string CssAllDayTable = "rsAllDayTable";

        /// <summary>
        /// The CSS class for the Reminder Dialog 
        /// </summary>
        public const string CssSchedulerReminderDialog = "ReminderDialog ReminderDialog";

        /// <summary>
        /// The CSS class for the reminders list 
        /// </summary>
        public const string CssSchedulerRemindersList = "ReminderDialog_RemindersList";

        /// <summary>
        /// The CSS class for the reminders dialog close button
        /// </summary>
        public const string CssSchedulerReminderDialogCloseBtn = "rsRemTitleBarCloseBtn";

        /// <summary>
        /// The CSS class for the reminders dialog show button
        /// </summary>
        public const string CssSchedulerReminderDialogSnoozeBtn = "rsRemSnoozeBtn";

        /// <summary>
        /// The CSS class for the reminders dialog dismiss button
        /// </summary>
        public const string CssSchedulerReminderDialogDismissBtn = "rsRemDismissBtn";

        /// <summary>
        /// The CSS class for the reminders dialog dismiss all button
        /// </summary>
        public const string CssSchedulerReminderDialogDismissAllBtn = "rsRemDismissAllBtn";

        /// <summary>
        /// The CSS class for the reminders dialog title bar text
        /// </summary>
        public const string CssSchedulerReminderDialogTitleBarText = "rsRemTitleBarText";

        /// <summary>
        /// The CSS class for the appointments content
        /// </summary>
        public const string CssAppointmentContent = "rsAptContent";
    }

    /// <summary>
    /// Specifies the types of views that the RadScheduler can show.
    /// </summary>
    public enum SchedulerViewNavigationType
    {
        /// <summary>
        /// Day view.
        /// </summary>
        DayView,
        /// <summary>
        /// Week view.
        /// </summary>
        WeekView,
        /// <summary>
        /// Month view.
        /// </summary>
        MonthView,
        /// <summary>
        /// Timeline view
        /// </summary>
        TimelineView,
        /// <summary>
        /// MultiDay view
        /// </summary>
        MultiDayView
    }
}
