namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Calendar constants
	/// </summary>
	public static class CalendarConstants
	{
    	#region AJAXKeys
    	/// <summary>
    	/// The WebAii key that identifies RadCalendar.
    	/// </summary>
    	public const string CalendarKey = "RadCalendar";

    	/// <summary>
    	/// The WebAii key that identifies a date picker.
    	/// </summary>
    	public const string DatePickerKey = "RadDatePicker";

    	/// <summary>
    	/// The WebAii key that identifies a time picker.
    	/// </summary>
    	public const string TimePickerKey = "RadTimePicker";

    	/// <summary>
    	/// The WebAii key that identifies a time date time picker.
    	/// </summary>
    	public const string DateTimePickerKey = "RadDateTimePicker";

    	/// <summary>
    	/// The WebAii key that identifies RadMonthYearPicker.
    	/// </summary>
    	public const string MonthYearPickerKey = "RadMonthYearPicker";

    	/// <summary>
    	/// The WebAii key that identifies RadPicker.
    	/// </summary>
    	public const string PickerKey = "RadPicker";

    	/// <summary>
    	/// The WebAii key that identifies Fast Navigation.
    	/// </summary>
    	public const string FastNavigationKey = "CalendarFastNavigation";

    	/// <summary>
    	/// The WebAii key that identifies Time View.
    	/// </summary>
    	public const string TimeViewKey = "TimeView";

    	/// <summary>
    	/// Identifies the OK ButtonId
    	/// </summary>
    	public const string FastNavigationOkButtonId = "rcMView_OK";

    	/// <summary>
    	/// Identifies the Cancel ButtonId
    	/// </summary>
    	public const string FastNavigationCancelButtonId = "rcMView_Cancel";

    	/// <summary>
    	/// Identifies the Today ButtonId
    	/// </summary>
    	public const string FastNavigationTodayButtonId = "rcMView_Today";

    	/// <summary>
    	/// Identifies the FastBack ButtonId
    	/// </summary>
    	public const string FastNavigationPreviousButtonId = "rcMView_PrevY";

    	/// <summary>
    	/// Identifies the FastForward ButtonId
    	/// </summary>
    	public const string FastNavigationNextButtonId = "rcMView_NextY";

    	/// <summary>
    	/// Fast Navigation Css Class
    	/// </summary>
    	public const string CssFastNavigationPopup = "RadCalendarFastNavPopup";
    	#endregion

    	/// <summary>
    	/// Next button css class
    	/// </summary>
    	public const string CssNextButton = "rcNext";

    	/// <summary>
    	/// Previous button css class
    	/// </summary>
    	public const string CssPreviousButton = "rcPrev";

    	/// <summary>
    	/// Next Fast button css class
    	/// </summary>
    	public const string CssFastNextButton = "rcFastNext";

    	/// <summary>
    	/// Previous Fast button css class
    	/// </summary>
    	public const string CssFastPreviousButton = "rcFastPrev";

    	/// <summary>
    	/// Gets the title cell css class
    	/// </summary>
    	public const string CssTitleCell = "rcTitle";

    	/// <summary>
    	/// Identifies the Header Row that holds the Week Cells
    	/// </summary>
    	public const string RowHeaderCellId = "_rs_";

    	/// <summary>
    	/// Identifies the Header Column cells
    	/// </summary>
    	public const string ColumnHeaderCellId = "_cs_";

    	/// <summary>
    	/// Next Button Id
    	/// </summary>
    	public const string NextButtonId = "_NN";

    	/// <summary>
    	/// FastNext Button Id
    	/// </summary>
    	public const string FastNextButtonId = "_FNN";

    	/// <summary>
    	/// Previous Button Id
    	/// </summary>
    	public const string PreviousButtonId = "_NP";

    	/// <summary>
    	/// Fast Previous Button Id
    	/// </summary>
    	public const string FastPreviousButtonId = "_FNP";

    	/// <summary>
    	/// Gets the title bar part css class
    	/// </summary>
    	public const string CssTitleBar = "rcTitlebar";

    	/// <summary>
    	/// Gets the CSS class for the root element of the calendar control
    	/// </summary>
    	public const string CssRadCalendar = "RadCalendar_";

    	/// <summary>
    	/// Gets the DatePopup button css class
    	/// </summary>
    	public const string CssDatePopupButton = "rcCalPopup";

    	/// <summary>
    	/// Gets the Timepopup button css class
    	/// </summary>
    	public const string CssTimePopupButton = "rcTimePopup";

    	/// <summary>
    	/// Gets the domain view selector css class
    	/// </summary>
    	public const string CssViewSelector = "rcViewSel";

    	/// <summary>
    	/// Disabled date css style
    	/// </summary>
        public const string CssDisabled = "rcDisabled";

        /// <summary>
    	/// Out of range date css style
    	/// </summary>
        public const string CssOutOfRange = "rcOutOfRange";

        /// <summary>
        /// A 34px wide table that is always rendered and holds the arrow navigation when
        /// the views are loaded.
        /// </summary>
        public const string CssNavigationTable = "RadCalendarMonthView";

        /// <summary>
        /// The main holder table that is always rendered.
        /// </summary>
        public const string CssMainTable = "rcMainTable";
	}
}
