/*
 * Constants for the element names inside a combo box; five of the eight values carry a PART_
 * prefix, while Content, HighlightVisual and BorderVisual do not.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class ComboBoxElementNames
    {
        public const string DropDownButtonName = "PART_DropDownButton";
        public const string PopupName = "PART_Popup";
        public const string PopupScrollViewerName = "PART_ScrollViewer";
        public const string EditableTextBoxName = "PART_EditableTextBox";
        public const string ContentPresenterElementName = "Content";
        public const string ClearButtonName = "PART_ClearButton";

        /// <summary>
        /// The only value here labelled as an automation ID rather than a name.
        /// </summary>
        public const string HighlightVisualAutomationID = "HighlightVisual";
        public const string BorderVisualName = "BorderVisual";
    }
}
