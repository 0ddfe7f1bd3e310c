/*
 * Names the four parts of a split button as const strings: the button part, the drop-down part,
 * its indicator and its popup.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class SplitButtonElementNames
    {
        public const string ButtonPartName = "ButtonPart";
        public const string DropDownPartName = "DropDownPart";
        public const string DropDownIndicatorName = "DropDownIndicator";
        public const string DropDownPopupName = "DropDownPopup";
    }
}
