/*
 * Supplies the combo box keys, the id fragments of its parts, its CSS class names, and the ways an
 * item can be chosen.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadComboBox Constants

    public static class ComboBoxConstants
    {
        #region Keys
        public const string ComboBox = "RadComboBox";
        public const string ComboBoxItemKey = "RadComboBoxItem";
        #endregion

        #region Ids
        /// <summary>
        /// Each Id value begins with an underscore and names one part: the arrow, the input or the
        /// drop-down.
        /// </summary>
        public const string IdComboArrow = "_Arrow";
        public const string IdComboInput = "_Input";
        public const string IdComboDropDown = "_DropDown";
        #endregion

        #region Css Classes

        public const string CssComboBox = "RadComboBox RadComboBox";
        public const string CssComboBoxItem = "rcb";
        public const string CssComboBoxItemTemplate = "rcbTemplate";
        public const string CssComboBoxItemCheckBox = "rcbCheckBox";
        public const string CssComboBoxList = "rcbList";
        public const string CssComboBoxActionButton = "rcbActionButton";
        public const string CssComboBoxIcon = "rcbIcon";

        #endregion
    }

    #endregion

    /// <summary>
    /// Members take the values 0, 1 and 2 in declaration order.
    /// </summary>
    public enum ComboBoxSelectionType
    {
        ByText,
        ByValue,
        ByIndex
    }
}
