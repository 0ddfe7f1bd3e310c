/*
 * Holds the string keys, element ids and CSS class names for the calendar and picker translators,
 * plus enums for navigation, selection, picker actions, popup actions and the picker kind. Nothing
 * here holds state. Each enum numbers its members from zero in declaration order, so the first
 * member of each is the value of an unset field.
 */
namespace Telerik.Web.UI.Translators.RadCalendar
{
    public static class CalendarConstants
    {
        #region Class Keys

        public const string CalendarKey = "RadCalendar";

        public const string DatePickerKey = "RadDatePicker";

        public const string TimePickerKey = "RadTimePicker";

        public const string DateTimePickerKey = "RadDateTimePicker";

        public const string PickerKey = "RadPicker";
       
        public const string FastNavigationKey = "CalendarFastNavigation";

        public const string TimeViewKey = "TimeView";

        #endregion

        #region Ids

        #region Fast Navigation

        /// <summary>
        /// FastNavigationPopupHtmlControl finds its Today, Cancel and OK buttons with literal
        /// strings equal to these ids, and its popup div with a literal equal to
        /// CssFastNavigationPopup. A change here therefore does not reach that control, and both
        /// places must be edited together.
        /// </summary>
        public const string FastNavigationOkButtonId = "rcMView_OK";

        public const string FastNavigationCancelButtonId = "rcMView_Cancel";

        public const string FastNavigationTodayButtonId = "rcMView_Today";

        /// <summary>
        /// The popup control reaches its previous and next year links by node index path, not by
        /// these two ids.
        /// </summary>
        public const string FastNavigationPreviousButtonId = "rcMView_PrevY";

        public const string FastNavigationNextButtonId = "rcMView_NextY";

        #endregion

        #endregion

        #region Css Styles

        public const string CssFastNavigationPopup = "RadCalendarFastNavPopup";

        public const string CssNextButton = "rcNext";

        public const string CssPreviousButton = "rcPrev";

        public const string CssFastNextButton = "rcFastNext";

        public const string CssFastPreviousButton = "rcFastPrev";

        public const string CssTitleCell = "rcTitle";

        #region Calendar Table Ids

        public const string RowHeaderCellId = "_Top_rs_";

        public const string ColumnHeaderCellId = "_Top_cs_";

        public const string NextButtonId = "_NN";

        public const string FastNextButtonId = "_FNN";

        public const string PreviousButtonId = "_NP";

        public const string FastPreviousButtonId = "_FNP";

        public const string CssTitleBar = "rcTitlebar";

        public const string CssRadCalendar = "RadCalendar_";
        
        #endregion

        #region Picker Css Styles

        public const string CssDatePopupButton = "rcCalPopup";

        public const string CssTimePopupButton = "rcTimePopup";
        
        #endregion

        #endregion
    }

    public enum CalendarNavigationType
    {
        Next,

        FastNext,

        Previous,

        FastPrevious,

        OpenFastNavigation
    }

    public enum CalendarSelectionType
    {
        SelectDate,

        RowHeaderClick,

        ColumnHeaderClick
    }

    public enum PickerActionType
    {
        OpenCalendar,

        OpenTimeView
    }

    public enum PopupNavigationType
    {
        ClickOk,

        ClickCancel,

        ClickToday,

        NextYears,

        PreviousYears,

        SelectMonth,

        SelectYear,

        /// <summary>
        /// These last two members name checks rather than clicks, so one value of this enum can
        /// stand for an action or for a verification.
        /// </summary>
        VerifyFastNavigationIsOpen,

        VerifyYearIsSelected
    }

    public enum RadPickerControlType
    {
        DatePicker,

        TimePicker,

        DateTimePicker
    }
}
