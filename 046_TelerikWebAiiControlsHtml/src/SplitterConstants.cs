namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains RadSplitter related constants.
    /// </summary>
    public static class SplitterConstants
    {
        /// <summary>
        /// The string to use in RadSplitter.GetControl method to retrieve instance of RadSplitterPane
        /// </summary>
        public const string KeyPane = @"RadSplitterPane";

        /// <summary>
        /// The string to use in RadSplitter.GetControl method to retrieve instance of RadSlidingPane
        /// </summary>
        public const string KeySlidingPane = @"RadSlidingPane";

        /// <summary>
        /// The string to use in RadSplitter.GetControl method to retrieve instance of RadSlidingZone
        /// </summary>
        public const string KeySlidingZone = @"RadSlidingZone";
        
        /// <summary>
        /// The string to use in RadSplitter.GetControl method to retrieve instance of RadSplitBar
        /// </summary>
        public const string KeySplitBar = @"RadSplitBar";

        ///<summary>
        /// css for RadSplitter
        ///</summary>
        public const string CssSplitter = @"RadSplitter";

        /// <summary>
        /// The prefix used by RadSplitter for various IDs in it's markup
        /// </summary>
        public const string IdPrefix = @"RAD_SPLITTER_";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssPane = @"rspPane";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSplitBar = @"rspResizeBar";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCollapseBar = @"rspCollapseBarCollapse";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssHorizontalCollapseBar = @"rspCollapseBarHorizontalCollapse";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssExpandBar = @"rspCollapseBarExpand";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssHorizontalExpandBar = @"rspCollapseBarHorizontalExpand";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCollapseExpand = @"rspCollapseBar";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSlidingZone = @"rspSlideZone";
        
        /// <summary>
        /// css.
        /// </summary>
        public const string CssSlidingPaneChildElement = @"rspSlideContainer";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSlidingZoneTab = @"rspPaneTabContainer";

        /// <summary>
        /// id difference.
        /// </summary>
        public const string TabPaneIdDifference = @"RAD_SLIDING_PANE_TAB_";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSlidingPaneCommand1 = @"rspSlideHeader";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSlidingPaneCommand2 = @"Icon";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSlidingPane = @"rspSlidePane";
    }
}
