/*
 * Gathers the element ID strings of the scheduler's appointment, recurrence and choice windows in
 * one static class. Every value is const, so it is compiled into callers, and a change needs those
 * callers rebuilt.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class SchedulerWindowElementIds
    {
        /// <summary>
        /// Button IDs for editing the recurrence and for editing the parent appointment.
        /// </summary>
        public const string EditRecurrenceButtonID = "EditRecurrenceButton";
        public const string EditParentAppointmentButtonID = "EditParentAppointmentButton";
        /// <summary>
        /// Template parts for time markers and categories; these are the only two IDs here with a
        /// PART_ prefix.
        /// </summary>
        public const string TimeMarkersID = "PART_TimeMarkers";
        public const string CategoriesID = "PART_Categories";
        public const string HighImportaceButtonID = "HighImportaceButton";
        public const string LowImportaceButtonID = "LowImportaceButton";
        /// <summary>
        /// Core appointment fields: subject, description, start and end date-time pickers, the
        /// all-day check box, and the dialog's OK and Cancel buttons.
        /// </summary>
        public const string SubjectTextBoxID = "SubjectTextBox";
        public const string DescriptionTextBoxID = "DescriptionTextBox";
        public const string StartTimeDateTimePickerID = "StartTimeDateTimePicker";
        public const string EndTimeDateTimePickerID = "EndTimeDateTimePicker";
        public const string AllDayEventCheckboxID = "AllDayEventCheckbox";
        public const string OKButtonID = "OKButton";
        public const string CancelButtonID = "CancelButton";
        /// <summary>
        /// Time and duration pickers, kept separate from the date-time pickers above.
        /// </summary>
        public const string StartTimePickerID = "StartTimePicker";
        public const string EndTimePickerID = "EndTimePicker";
        public const string DurationPickerID = "DurationPicker";
        /// <summary>
        /// Daily recurrence controls: the pattern choice, two radio buttons and one up-down.
        /// </summary>
        public const string RepeatDailyID = "RepeatDaily";
        public const string DailyRBID = "DailyRB";
        public const string DailyDetailsUpDownID = "DailyDetailsUpDown";
        public const string WorkdaysRBID = "WorkdaysRB";
        /// <summary>
        /// Weekly recurrence controls: the pattern choice, the week up-down and one ID per weekday,
        /// starting with Sunday.
        /// </summary>
        public const string RepeatWeeklyID = "RepeatWeekly";
        public const string EveryWeekUpDownID = "EveryWeekUpDown";
        public const string SundayID = "Sunday";
        public const string MondayID = "Monday";
        public const string TuesdayID = "Tuesday";
        public const string WednesdayID = "Wednesday";
        public const string ThursdayID = "Thursday";
        public const string FridayID = "Friday";
        public const string SaturdayID = "Saturday";
        /// <summary>
        /// Monthly recurrence controls: the pattern choice, two radio buttons, three numbered
        /// up-downs and two combo boxes.
        /// </summary>
        public const string RepeatMonthlyID = "RepeatMonthly";
        public const string MonthlyRBID = "MonthlyRB";
        public const string MonthlyDetailsUpDown1ID = "MonthlyDetailsUpDown1";
        public const string MonthlyDetailsUpDown2ID = "MonthlyDetailsUpDown2";
        public const string MonthlyNthRBID = "MonthlyNthRB";
        public const string IntervalComboBoxID = "IntervalComboBox";
        public const string DayIntervalComboBoxID = "DayIntervalComboBox";
        public const string MonthlyDetailsUpDown3ID = "MonthlyDetailsUpDown3";
        /// <summary>
        /// Yearly recurrence controls: the pattern choice, two radio buttons and numbered detail
        /// inputs. YearlyDetailsUpDown3 is the only up-down among them.
        /// </summary>
        public const string RepeatYearlyID = "RepeatYearly";
        public const string YearlyRBID = "YearlyRB";
        public const string YearlyDetails12ID = "YearlyDetails12";
        public const string YearlyDetailsUpDown3ID = "YearlyDetailsUpDown3";
        public const string YearlyNthRBID = "YearlyNthRB";
        public const string YearlyDetails21ID = "YearlyDetails21";
        public const string YearlyDetails22ID = "YearlyDetails22";
        public const string YearlyDetails23ID = "YearlyDetails23";
        /// <summary>
        /// Recurrence range: a start date and three end options, plus the occurrence count up-down
        /// and the end-by date picker.
        /// </summary>
        public const string StartDateID = "StartDate";
        public const string NoEndDateID = "NoEndDate";
        public const string EndAfterID = "EndAfter";
        public const string OccurencesUpDownID = "OccurencesUpDown";
        public const string EndByID = "EndBy";
        public const string EndByDatePickerID = "EndByDatePicker";
        public const string RemoveRecurrenceBtnID = "RemoveRecurrenceBtn";
        /// <summary>
        /// Text blocks and occurrence-or-series radio pairs for opening and for deleting a
        /// recurring appointment.
        /// </summary>
        public const string DeleteAppointmentTextBlockID = "DeleteAppointmentTextBlock";
        public const string SubjectTextBlockID = "SubjectTextBlock";
        public const string OpenOccurrenceRBID = "OpenOccurrenceRB";
        public const string OpenSeriesRBID = "OpenSeriesRB";
        public const string DeleteOccurrenceRBID = "DeleteOccurrenceRB";
        public const string DeleteSeriesRBID = "DeleteSeriesRB";
        /// <summary>
        /// Resize choice: its text block and its occurrence-or-series radio pair.
        /// </summary>
        public const string ResizeubjectTextBlockID = "RecurrenceChoiceSubjectTextBlock";
        public const string ResizeOccurrenceRBID = "ResizeOccurrenceRB";
        public const string ResizeSeriesRBID = "ResizeSeriesRB";
        /// <summary>
        /// Drag-drop choice: a text block and a radio pair. Only the series ID uses a RadioButton
        /// suffix instead of RB.
        /// </summary>
        public const string DragDropTextBlockID = "DragDropOccurrenceTextBlock";
        public const string DragDropOccurrenceRBID = "DragDropOccurrenceRB";
        public const string DragDropSeriesRadioButtonID = "DragDropSeriesRadioButton";
        public const string WarningTextBlockID = "WarningTextBlock";
    }
}
