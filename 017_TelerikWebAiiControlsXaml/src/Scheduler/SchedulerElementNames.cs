/*
 * Gathers the element name strings for parts of a scheduler: presenters, navigation, appointments
 * and their dialog, time slots and the view switch buttons. Each value is const, so it is copied
 * into calling code when that code compiles, and changing one means rebuilding the callers too.
 */
namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    public static class SchedulerElementNames
    {
        public const string PresenterName = "presenter";
        /// <summary>
        /// DayPresenterAllDayAppointmentsControlName and WeekPresenterAllDayAppointmentsControlName
        /// hold this same string, so changing only one of the three constants makes them differ.
        /// </summary>
        public const string AllDayAppointmentsControlName = "AllDayAppointmentsControl";
        public const string NavigationDatePickerName = "PART_navigationDatePicker";
        public const string HeaderBorderName = "PART_Header";
        public const string ForwardButtonName = "Forward";
        public const string BackButtonName = "Back";
        public const string AppointmentSubjectTextBoxName = "PART_SubjectTextBox";
        public const string AppointmentRecurrenceMarkName = "recurrenceMark";
        public const string AppointmentResizeStartName = "PART_ResizeStart";
        public const string AppointmentResizeEndName = "PART_ResizeEnd";
        public const string AppointmentDeleteButtonName = "PART_DeleteButton";
        public const string AppointmentDialogStartDateTimeName = "StartDateTime";
        public const string AppointmentDialogEndDateTimeName = "EndDateTime";
        public const string AppointmentDialogAllDayEventCheckBoxName = "allDayEventCheckbox";
        public const string AppointmentDialogDescriptionTextBoxName = "Body";
        public const string AppointmentsControlTimeSlotItemsControlName = "PART_TimeSlotItemsControl";
        public const string DayPresenterAllDayAppointmentsControlName = "AllDayAppointmentsControl";
        /// <summary>
        /// Holds the same string as WeekPresenterNotAllDayAppointmentsControlName, so the day and
        /// week presenters share both appointments control names.
        /// </summary>
        public const string DayPresenterNotAllDayAppointmentsControlName = "NotAllDayAppointmentsControl";
        /// <summary>
        /// The month presenter names cover its scroll bar, its grid and the two small step buttons
        /// of the vertical scroll.
        /// </summary>
        public const string MonthPresenterScrollBarName = "PART_ScrollBar";
        public const string MonthPresenterMonthViewGridName = "monthViewGrid";
        public const string MonthPresenterVerticalSmallIncreaseButtonName = "VerticalSmallIncrease";
        public const string MonthPresenterVerticalSmallDecreaseButtonName = "VerticalSmallDecrease";
        /// <summary>
        /// The time slot names cover the day and month text, the show-more button, and the header
        /// and content host grids.
        /// </summary>
        public const string TimeSlotDayTextBlockName = "DayName";
        public const string TimeSlotMonthTextBlockName = "MonthName";
        public const string TimeSlotShowMoreButtonName = "PART_ShowMoreButton";
        public const string TimeSlotHeaderGridName = "Header";
        public const string TimeSlotContentHostGridName = "PART_ContentHost";
        public const string WeekPresenterAllDayAppointmentsControlName = "AllDayAppointmentsControl";
        public const string WeekPresenterNotAllDayAppointmentsControlName = "NotAllDayAppointmentsControl";
        public const string WeekPresenterDayHeaderName = "DayHeaderList";
        /// <summary>
        /// There is one button name per SchedulerViewType member, in the same order: day, week,
        /// month, timeline.
        /// </summary>
        public const string DayViewButtonName = "DayBtn";
        public const string WeekViewButtonName = "WeekBtn";
        public const string MonthViewButtonName = "MonthBtn";
        public const string TimelineViewButtonName = "TimelineBtn";
    }
}
