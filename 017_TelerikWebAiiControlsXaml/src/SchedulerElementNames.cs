namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// These strings are matched exactly against element names in the control templates, so a
    /// template renamed on the control side makes a lookup fail unless the value here changes too.
    /// Being const, each value is compiled into every assembly that reads it, so a change here
    /// takes effect in a calling test assembly only after that assembly is rebuilt. Several
    /// constants share one value, as AllDayAppointmentsControlName,
    /// DayPresenterAllDayAppointmentsControlName and WeekPresenterAllDayAppointmentsControlName all
    /// hold "AllDayAppointmentsControl"; a name search must therefore start from the right
    /// presenter or it may find the part of another view. Names with the PART_ prefix follow the
    /// template part convention, while plain names such as "Back", "Header" or "Body" are common
    /// enough that a search over the whole visual tree can hit an unrelated element.
    /// TimelineViewButtonName has no matching element under Silverlight, so a lookup by it is
    /// expected to come back empty there.
    /// </summary>
    public static class SchedulerElementNames
    {
		/// <summary>
        /// The inner presenter.
        /// </summary>
		public const string PresenterName = "presenter";

		/// <summary>
        /// The all day appointments control.
        /// </summary>
		public const string AllDayAppointmentsControlName = "AllDayAppointmentsControl";

		/// <summary>
        /// The year and month picker in the header.
        /// </summary>
		public const string NavigationDatePickerName = "PART_navigationDatePicker";

		/// <summary>
        /// The border surrounding the header of the RadScheduler.
        /// </summary>
		public const string HeaderBorderName = "PART_Header";

		/// <summary>
        /// The forward button in the title bar.
        /// </summary>
		public const string ForwardButtonName = "Forward";

		/// <summary>
        /// The back button in the title bar.
        /// </summary>
		public const string BackButtonName = "Back";

		/// <summary>
        /// The visual appointment subject text box, which is displayed in edit mode.
        /// </summary>
		public const string AppointmentSubjectTextBoxName = "PART_SubjectTextBox";

		/// <summary>
        /// An indicator, which shows if an appointment is recurrent.
        /// </summary>
		public const string AppointmentRecurrenceMarkName = "recurrenceMark";

		/// <summary>
        /// The left resizing thumb of the appointment.
        /// </summary>
		public const string AppointmentResizeStartName = "PART_ResizeStart";
		
		/// <summary>
        /// The right resizing thumb of the appointment.
        /// </summary>
		public const string AppointmentResizeEndName = "PART_ResizeEnd";
		
		/// <summary>
        /// The delete appointment button in the appointment.
        /// </summary>
		public const string AppointmentDeleteButtonName = "PART_DeleteButton";

		/// <summary>
        /// The the starting date time picker in the edit appointment dialog.
        /// </summary>
		public const string AppointmentDialogStartDateTimeName = "StartDateTime";

		/// <summary>
        /// The end date time picker in the edit appointment dialog.
        /// </summary>
		public const string AppointmentDialogEndDateTimeName = "EndDateTime";

		/// <summary>
        /// The all day event checkbox in the edit appointment dialog.
        /// </summary>
		public const string AppointmentDialogAllDayEventCheckBoxName = "allDayEventCheckbox";

		/// <summary>
        /// The description text box in the edit appointment dialog.
        /// </summary>
		public const string AppointmentDialogDescriptionTextBoxName = "Body";

		/// <summary>
        /// The time slot items control.
        /// </summary>
		public const string AppointmentsControlTimeSlotItemsControlName = "PART_TimeSlotItemsControl";

		/// <summary>
        /// The all day appointments control.
        /// </summary>
		public const string DayPresenterAllDayAppointmentsControlName = "AllDayAppointmentsControl";

		/// <summary>
        /// The not all day appointments control.
        /// </summary>
		public const string DayPresenterNotAllDayAppointmentsControlName = "NotAllDayAppointmentsControl";

		/// <summary>
        /// The scroll bar.
        /// </summary>
		public const string MonthPresenterScrollBarName = "PART_ScrollBar";

		/// <summary>
        /// The month view grid.
        /// </summary>
		public const string MonthPresenterMonthViewGridName = "monthViewGrid";

		/// <summary>
        /// Increases the vertical small.
        /// </summary>
		public const string MonthPresenterVerticalSmallIncreaseButtonName = "VerticalSmallIncrease";

		/// <summary>
        /// Decreases the vertical small.
        /// </summary>
		public const string MonthPresenterVerticalSmallDecreaseButtonName = "VerticalSmallDecrease";

		/// <summary>
        /// The text block showing the day name.
        /// </summary>
		public const string TimeSlotDayTextBlockName = "DayName";

		/// <summary>
        /// The text block showing the month name.
        /// </summary>
		public const string TimeSlotMonthTextBlockName = "MonthName";

		/// <summary>
        /// The PART_ShowMoreButton.
        /// </summary>
		public const string TimeSlotShowMoreButtonName = "PART_ShowMoreButton";

		/// <summary>
        /// The Header.
        /// </summary>
		public const string TimeSlotHeaderGridName = "Header";

		/// <summary>
        /// The PART_ContentHost.
        /// </summary>
		public const string TimeSlotContentHostGridName = "PART_ContentHost";

		/// <summary>
        /// The all day appointments control.
        /// </summary>
		public const string WeekPresenterAllDayAppointmentsControlName = "AllDayAppointmentsControl";

		/// <summary>
        /// The not all day appointments control.
        /// </summary>
		public const string WeekPresenterNotAllDayAppointmentsControlName = "NotAllDayAppointmentsControl";

		/// <summary>
        /// the day header list.
        /// </summary>
		public const string WeekPresenterDayHeaderName = "DayHeaderList";

		/// <summary>
		/// Day button in the header.
		/// </summary>
		public const string DayViewButtonName = "DayBtn";

		/// <summary>
		/// Week button in the header.
		/// </summary>
		public const string WeekViewButtonName = "WeekBtn";

		/// <summary>
		/// Month button in the header.
		/// </summary>
		public const string MonthViewButtonName = "MonthBtn";

		/// <summary>
		/// Timeline button in the header. Does not exists in silverlight.
		/// </summary>
		public const string TimelineViewButtonName = "TimelineBtn";
    }
}
