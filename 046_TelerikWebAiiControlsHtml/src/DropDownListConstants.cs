/*
 * Holds the drop-down list keys, id fragment and CSS class names, and an enum of ways to select an
 * item.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class DropDownListConstants
    {
        /// <summary>
        /// Has the same value as ComboBoxConstants.IdComboDropDown.
        /// </summary>
        public const string IdDropDownList = "_DropDown";
        public const string DropDownList = "RadDropDownList";
        public const string DropDownListItemKey = "RadDropDownListItem";

        public const string CssDropDownList = "RadDropDownList RadDropDownList";
        public const string CssDropDownListItem = "rddl";
        public const string CssDropDownListIcon = "rddlIcon";
        public const string CssDropDownListSelect = "rddlSelect";
        public const string CssDropDownListInput = "rddlFakeInput";
    }

    /// <summary>
    /// Matches ComboBoxSelectionType member for member, with values 0 to 2.
    /// </summary>
    public enum DropDownListSelectionType
    {
        ByText,
        ByValue,
        ByIndex
    }
}
