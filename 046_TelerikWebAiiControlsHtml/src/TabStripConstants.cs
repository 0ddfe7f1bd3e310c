namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains TabStrip specific constants
    /// </summary>
    public static class TabStripConstants
    {
        /// <summary>
        /// The string to use in RadTabStrip.GetControl method to retrieve instance of TabStrip
        /// </summary>
        public const string TabStripKey = @"RadTabStrip";

        /// <summary>
        /// The string to use in RadTabStrip.GetControl method to retrieve instance of Tab
        /// </summary>
        public const string TabKey = @"Tab";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTabStrip = @"RadTabStrip";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTab = @"rtsLI";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTabText = @"rtsTxt";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTabLink = @"rtsLink";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLevel = @"rtsLevel rtsLevel";
    }
}
