namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains ToolTip constants.
    /// </summary>
    public static class ToolTipConstants
    {
        /// <summary>
        /// The string to use in RadToolTip.GetControl method to retrieve instance of ToolTip
        /// </summary>
        public const string KeyToolTip=@"RadToolTip";

        /// <summary>
        /// The prefix used by RadToolTip for various IDs in it's markup.
        /// </summary>
        public const string ToolTipIdPrefix = @"RadToolTipWrapper_";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssToolTip = @"rtWrapper";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssToolTipLightweight = @"rtRelativeWrapper";

        /// <summary>
        /// Class for the close button
        /// </summary>
        public const string CssCloseButton = @"rtCloseButton";

    }
}
