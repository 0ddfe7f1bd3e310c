/*
 * Holds the window's CSS class and name, and the class names of its pin, reload, maximize,
 * minimize and close buttons.
 */
namespace Telerik.Web.UI.Translators.RadWindow
{
    public static class WindowConstants
    {
        #region Css Styles

        /// <summary>
        /// Differs from WindowName only in letter case, so it matters which of the two a lookup
        /// uses wherever matching is case-sensitive.
        /// </summary>
        public const string CssWindow = "radwindow";

        public const string WindowName = "RadWindow";

        public const string CssPinButton = "pinbutton";
        
        public const string CssReloadButton = "reloadbutton";
        
        public const string CssMaximizeButton = "maximizebutton";
        
        public const string CssMinimizeButton = "minimizebutton";
        
        public const string CssCloseButton = "closebutton";

        #endregion
    }
}
