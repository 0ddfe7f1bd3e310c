/*
 * Defines where list box buttons can sit, along with the list box keys and class names. The
 * classes cover items, check boxes, images, button text, and the transfer, move, delete and icon
 * buttons.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region Enums

    public enum ListBoxButtonPosition
    {
        Top,
        Bottom,
        Left,
        Right,
        /// <summary>
        /// NotSet comes last, so its value is 4, not 0; a default ListBoxButtonPosition is Top.
        /// </summary>
        NotSet 
    }

    #endregion

    #region RadListBox Constants

    public static class ListBoxConstants
    {
        public const string ListBoxKey = "RadListBox";
        public const string ListBoxItemKey = "RadListBoxItem";
        public const string CssListBox = "RadListBox RadListBox";
        public const string CssListBoxItemCheckBox = "rlbCheck";
        public const string CssListBoxItem = "rlbItem";
        public const string CssListBoxItemText = "rlbText";
        public const string CssListBoxItemImage = "rlbImage";
        /// <summary>
        /// There are separate classes for buttons with text and without it.
        /// </summary>
        public const string CssListBoxButtonText = "rlbButtonText";
        public const string CssListBoxNoButtonText = "rlbNoButtonText";
        /// <summary>
        /// The transfer classes come in two directions, From and To, each for a single item or for
        /// all items.
        /// </summary>
        public const string CssListBoxLinkButtonTransferFrom = "rlbTransferFrom";
        public const string CssListBoxLinkButtonTransferTo = "rlbTransferTo";
        public const string CssListBoxLinkButtonTransferAllFrom = "rlbTransferAllFrom";
        public const string CssListBoxLinkButtonTransferAllTo = "rlbTransferAllTo";
        public const string CssListBoxLinkButtonMoveDown = "rlbMoveDown";
        public const string CssListBoxLinkButtonMoveUp = "rlbMoveUp";
        public const string CssListBoxLinkButtonDelete = "rlbDelete";
        public const string CssListBoxLButtonIcon = "rlbButtonIcon";
    }

    #endregion
}
