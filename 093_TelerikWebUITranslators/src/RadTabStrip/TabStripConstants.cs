/*
 * Holds the tab strip and tab keys and CSS class names, and an enum that chooses between root tabs
 * and all tabs.
 */
namespace Telerik.Web.UI.Translators.RadTabStrip
{
    public static class TabStripConstants
    {
        #region Class Keys

        public const string TabStripKey = "RadTabStrip";

        public const string TabKey = "Tab";

        #endregion

        #region Css Styles

        /// <summary>
        /// Holds two space-separated class tokens rather than a single class name.
        /// </summary>
        public const string CssTabStrip = "RadTabStrip RadTabStrip_";

        public const string CssTab = "rtsLI";

        public const string CssTabText = "rtsTxt";

        public const string CssTabLink = "rtsLink";

        #endregion
    }

    public enum TabsType
    {
        Root,

        All
    }
}
