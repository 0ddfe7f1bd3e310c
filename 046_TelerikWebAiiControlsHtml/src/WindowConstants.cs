namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all RadWindow specific constants
    /// </summary>
    public static class WindowConstants
    {
        /// <summary>
        /// The string to use in RadWindow.GetControl method to retrieve instance of RadWindow
        /// </summary>
        public const string KeyWindow = @"RadWindow";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssWindow = @"RadWindow RadWindow_";
    
        /// <summary>
        /// css.
        /// </summary>
        public const string CssPinButton = @"rwPinButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssReloadButton = @"rwReloadButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssMaximizeButton = @"rwMaximizeButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssMinimizeButton = @"rwMinimizeButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCloseButton = @"rwCloseButton";

        /// <summary>
        /// The prefix used by RadWindow for various IDs in it's markup
        /// </summary>
        public const string IdPrefix = @"RadWindowWrapper_";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssStatusBar = @"rwStatusbar";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssResizeBorder1 = @"rwTopResize";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssResizeBorder2 = @"rwFooterCenter";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssResizeBorder3 = @"rwCorner rw";
    }
}
