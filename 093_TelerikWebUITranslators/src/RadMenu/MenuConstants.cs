/*
 * Holds the menu and menu item keys and CSS class names, plus enums for item actions, item states,
 * and a choice between root items and all items.
 */
namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// Contains the constants that are used across the project related to the RadMenu control.
    /// </summary>
    public static class MenuConstants
    {
        #region Class Keys

        public const string MenuKey = "RadMenu";

        public const string MenuItemKey = "RadMenuItem";
        
        #endregion

        #region Css Styles

        public const string CssMenuItem = "rmItem";

        public const string CssMenuLink = "rmLink";

        public const string CssMenuText = "rmText";

        public const string CssContextMenu = "rmContextMenu";

        #endregion
    }

    public enum MenuItemActionType
    {
        Click,

        Open,

        Close,

        Focus
    }

    public enum MenuItemState
    {
        Opened,

        Enabled,

        Focused,

        Visible
    }

    /// <summary>
    /// Root is zero and is therefore the value of an unset field.
    /// </summary>
    public enum MenuItemsType
    {
        Root,

        All
    }
}
