/*
 * Keeps the combo box key strings, the arrow id suffix and the CSS class names, along with enums
 * for item states and for opening or closing the drop-down.
 */
namespace Telerik.Web.UI.Translators.RadComboBox
{
    public static class ComboBoxConstants
    {
        public const string ComboBox = "RadComboBox";
        
        public const string ComboBoxItemKey = "RadComboBoxItem";

        /// <summary>
        /// The control Id has to be extended with a "_Arrow"
        /// </summary>
        public const string IdComboArrow = "_Arrow";

        /// <summary>
        /// Holds two space-separated class tokens rather than a single class name.
        /// </summary>
        public const string CssComboBox = "RadComboBox RadComboBox";

        public const string CssComboBoxItem = "rcb";
    }

    public enum ComboBoxItemState
    {
        Selected,

        Highlighted,

        Enabled,

        Visible
    }

    public enum DropDownToggleActionType
    {
        Open,

        Close
    }
}
