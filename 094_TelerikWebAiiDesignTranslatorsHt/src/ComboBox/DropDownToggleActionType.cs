/*
 * Declares the two drop-down toggle directions, Open (0) and Close (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ComboBox
{
    public enum DropDownToggleActionType
    {
        Open,
        Close
    }
}
