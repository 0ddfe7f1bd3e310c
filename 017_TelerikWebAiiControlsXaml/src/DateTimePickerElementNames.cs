/*
 * Element names of a date-time picker's popup, input box, toggle button, today and close buttons;
 * its popup is DropDownPopup, unlike the PART_Popup of the combo box and color picker names.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class DateTimePickerElementNames
    {
        public const string PopupName = "DropDownPopup";
        public const string InputBoxName = "PART_DateTimeInput";
        public const string ToggleButtonName = "PART_DropDownButton";
        public const string TodayButtonName = "TodayButton";
        public const string CloseButtonName = "PART_Close";
        public const string CloseButtonContainerName = "CloseButtonContainer";
    }
}
