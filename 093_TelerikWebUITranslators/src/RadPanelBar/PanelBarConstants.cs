/*
 * Holds the panel bar and item keys and CSS class names, with enums for item actions, item states,
 * and a choice between root items and all items.
 */
namespace Telerik.Web.UI.Translators.RadPanelBar
{
    /// <summary>
    /// Contains the constants that are used across the project related to the RadPanelBar control.
    /// </summary>
    public static class PanelBarConstants
    {
        #region Class Keys

        public const string PanelBarKey = "RadPanelBar";

        public const string PanelBarItemKey = "RadPanelBarItem";

        #endregion

        #region Css Styles

        /// <summary>
        /// Holds two space-separated class tokens rather than a single class name.
        /// </summary>
        public const string CssPanelBar = "RadPanelBar RadPanelBar";

        public const string CssPanelBarItem = "rpItem";

        public const string CssPanelBarItemText = "rpText";

        public const string CssPanelBarItemLink = "rpLink";
        
        #endregion
    }

    public enum PanelBarItemActionType
    {
        Expand,

        Collapse,

        Select,

        Focus
    }

    public enum PanelBarItemState
    {
        Expanded,

        Enabled,

        Focused,

        Selected,

        Visible
    }

    /// <summary>
    /// Root is zero and is therefore the value of an unset field.
    /// </summary>
    public enum PanelItemType
    {
        Root,

        All
    }
}
