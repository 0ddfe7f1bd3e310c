/*
 * Names the time picker's popup, input box and toggle button; only the popup name carries PART_.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class TimePickerElementNames
    {
        public const string PopupName = "PART_Popup";
        public const string InputBoxName = "InputBox";
        public const string ToggleButtonName = "ToggleButtonElement";
    }
}
