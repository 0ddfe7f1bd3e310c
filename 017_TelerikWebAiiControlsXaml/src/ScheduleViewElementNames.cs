namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// String keys to identify RadControls.
	/// </summary>
	public static class ScheduleViewElementNames
	{
		#region RadScheduleView

		#region AppointmentsControl

		/// <summary>
		/// ScheduleViewHeader Grid Name.
		/// </summary>
		public const string HeaderGridName = "ScheduleViewHeader";

		/// <summary>
		/// AppointmentsPanelGrid Name.
		/// </summary>
		public const string AppointmentsPanelGridName = "AppointmentsPanelGrid";

		/// <summary>
		/// AppointmentsPanel Name.
		/// </summary>
		public const string AppointmentsPanelName = "PART_ItemsHost";

		/// <summary>
		/// Calendar part name.
		/// </summary>
		public const string NavigationDatePickerName = "PART_NavigationPicker";

		/// <summary>
		/// OptionsList part name.
		/// </summary>
		public const string ViewButtonsListBox = "ViewModeSelection";

		/// <summary>
		/// The border of group header
		/// </summary>
		public const string GroupHeaderBorderName = "Border";

		/// <summary>
		/// The header of group header
		/// </summary>
		public const string GroupHeaderHeaderName = "Header";
		#endregion
		#region AppointmentsControl(MonthView)

		/// <summary>
		/// HeadersHeight Name
		/// </summary>
		public const string HeadersHeightName = "HeadersHeight";

		/// <summary>
		/// HeadersWidth Name
		/// </summary>
		public const string HeadersWidthName = "HeadersWidth";
		#endregion

		#endregion

		#region ScheduleView

		/// <summary>
		/// HorizontalScrollBar Name.
		/// </summary>
		public const string HorizontalScrollBarName = "PART_HorizontalScrollBar";

		/// <summary>
		/// VerticalScrollBar Name.
		/// </summary>
		public const string VerticalScrollBarName = "PART_VerticalScrollBar";

		/// <summary>
		/// TimeRulerPanel Name.
		/// </summary>
		public const string TimeRulerPanelName = "PART_TimeRulerPanel";

		/// <summary>
		/// PART_StartResizeGrip Name.
		/// </summary>
		public const string StartResizeGrip = "PART_StartResizeGrip";

		/// <summary>
		/// PART_EndResizeGrip Name.
		/// </summary>
		public const string EndResizeGrip = "PART_EndResizeGrip";

		/// <summary>
		/// DeleteButton Name.
		/// </summary>
		public const string AppointmentDeleteButtonName = "DeleteButton";

		/// <summary>
		/// HighlightedPanel Name.
		/// </summary>
		public const string HighlightedPanelName = "PART_HighlightPanel";

		/// <summary>
		/// StartTextBlock Name.
		/// </summary>
		public const string StartTextBlockName = "StartTextBox";

		/// <summary>
		/// EndTextBlock Name.
		/// </summary>
		public const string EndTextBlockName = "EndTextBox";

		/// <summary>
		/// TimeRulerLinesPanel Name.
		/// </summary>
		public const string TimeRulerLinesPanel = "PART_TimeRulerLinesPanel";

		/// <summary>
		/// Category Border name for MonthView.
		/// </summary>
		public const string CategoryBorderName = "PART_Category";

		/// <summary>
		/// BackgroundBorder
		/// </summary>
		public const string BackgroundBorderName = "BackgroundBorder";

		#endregion

	}
}
