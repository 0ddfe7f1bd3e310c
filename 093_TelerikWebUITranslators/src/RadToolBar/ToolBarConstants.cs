/*
 * Holds the toolbar and item keys and CSS class names, with enums for item actions, item states,
 * and a choice between root items and all items.
 */
namespace Telerik.Web.UI.Translators.RadToolBar
{
    /// <summary>
    /// Contains the constants that are used across the project related to the RadToolBar control.
    /// </summary>
    public static class ToolBarConstants
    {
        #region Class Keys

        public const string ToolBar = "RadToolBar";

        public const string ToolBarItemKey = "RadToolBarItem";

        #endregion

        #region Css Styles

        /// <summary>
        /// Holds two space-separated class tokens rather than a single class name.
        /// </summary>
        public const string CssToolBar = "RadToolBar RadToolBar_";

        public const string CssToolBarItem = "rtbItem";

        public const string CssToolBarSeparator = "rtbSeparator";

        /// <summary>
        /// Shares its value with PanelBarConstants.CssPanelBarItemText; editing one does not change
        /// the other.
        /// </summary>
        public const string CssToolBarItemText = "rpText";

        public const string CssToolBarItemWrap = "rtbWrap";

        #endregion
    }

    public enum ToolBarItemActionType
    {
        Click,

        Focus
    }

    public enum ToolBarItemState
    {
        Enabled,

        Focused,

        Visible
    }

    public enum ToolBarItemsType
    {
        Root,

        All
    }
}
