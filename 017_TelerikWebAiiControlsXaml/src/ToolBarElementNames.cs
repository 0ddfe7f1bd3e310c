/*
 * Names toolbar parts: the band panel, the strip panel, and the overflow drop-down button, popup
 * and panel. Every value carries the PART_ prefix.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class ToolBarElementNames
    {
        public const string TrayBandPanelName = "PART_BandPanel";
        public const string ItemsStipPanelName = "PART_StripPanel";
        public const string OverflowDropDownButtonName = "PART_DropdownButton";
        public const string OverflowPopupName = "PART_Overflow";
        public const string OverflowPanelName = "PART_OverflowPanel";
    }
}
