/*
 * Holds the scheduler translator keys, id suffixes and CSS class names. These cover day
 * navigation, view headers, inline and advanced forms, appointments, time slots and the modal
 * dialog. An enum lists the four views. Every value is a plain constant string, and no state is
 * shared.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public static class SchedulerConstants
    {
        #region Class Keys

        public const string AppointmentKey = "Appointment";

        public const string AdvancedFormKey = "AdvancedForm";

        #endregion

        #region Ids

        /// <summary>
        /// The advanced form ids share the _Form_ stem, while the inline subject box id does not.
        /// The inline and advanced subject fields therefore need different ids.
        /// </summary>
        public const string IdSchedulerAdvancedFormText = "_Form_Subject";

        public const string IdSchedulerInlineFormText = "_SubjectTextBox";

        public const string IdSchedulerAdvancedFormAllDayCheckBox = "_Form_AllDayEvent";

        public const string IdSchedulerAdvancedFormRecurrenceCheckBox = "_Form_RecurrentAppointment";

        public const string IdSchedulerAdvancedFormRecurrencePanel = "_Form_RecurrencePanel";

        public const string IdSchedulerAdvancedFormMoreControlsPanel = "_Form_AdvancedControlsPanel";

        /// <summary>
        /// The two option ids differ only in their last character: 0 for option 1 and 1 for option
        /// 2. This is a zero-based count beside the one-based constant names.
        /// </summary>
        public const string IdModalDialogOption1 = "choiceOccurrenceSpan_0";

        public const string IdModalDialogOption2 = "choiceOccurrenceSpan_1";

        #endregion

        #region Css Styles

        public const string CssSchedulerPreviousDay = "rsPrevDay";

        public const string CssSchedulerNextDay = "rsNextDay";

        public const string CssSchedulerToday = "rsToday";

        public const string CssSchedulerDatePicker = "rsDatePickerActivator";

        /// <summary>
        /// The four view header classes follow the same order as ViewNavigationType: day, week,
        /// month, timeline.
        /// </summary>
        public const string CssSchedulerDayView = "rsHeaderDay";

        public const string CssSchedulerWeekView = "rsHeaderWeek";

        public const string CssSchedulerMonthView = "rsHeaderMonth";

        public const string CssSchedulerTimelineView = "rsHeaderTimeline";

        public const string CssSchedulerInlineForm = "rsAptEditSizingWrapper";

        public const string CssSchedulerAdvancedForm = "rsAdvancedEdit";

        public const string CssSchedulerHoursLink = "rsFullTime";

        public const string CssSchedulerModalDialog = "rsModalDialog";

        public const string CssSchedulerModalDialogTitle = "rsModalTitle";

        public const string CssSchedulerPickerWrapper = "rsDatePickerWrapper";

        /// <summary>
        /// Used to find the <code>Inline Form</code>. This css is called "wrapper" because when you click on an 
        /// appointment a wrapper is created that contains the form.
        /// </summary>
        public const string CssAppointmentWrapper = "rsWrap";

        public const string CssAppointmentDelete = "rsAptDelete";

        /// <summary>
        /// Several classes here begin with rsApt, including the delete, time slot and inline form
        /// classes. A lookup that matches on a prefix instead of a whole class name could therefore
        /// hit more than one of them.
        /// </summary>
        public const string CssAppointment = "rsApt";

        public const string CssTimeslot = "rsAptCreate";

        public const string CssInlineFormConfirm = "rsAptEditConfirm";

        public const string CssInlineFormCancel = "rsAptEditCancel";

        public const string CssInlineFormMore = "rsAptEditMore";

        public const string CssModalDialogConfirm = "rsModalConfirm";

        public const string CssModalDialogClose = "rsModalClose";

        public const string CssAdvancedFormSave = "rsAdvEditSave";

        public const string CssAdvancedFormCancel = "rsAdvEditCancel";
        #endregion
    }

    /// <summary>
    /// DayView is zero and is therefore the value of an unset field.
    /// </summary>
    public enum ViewNavigationType
    {
        DayView,

        WeekView,

        MonthView,

        TimelineView

    }
}
