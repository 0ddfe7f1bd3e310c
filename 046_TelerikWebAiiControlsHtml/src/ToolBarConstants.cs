namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all ToolBar related constants
    /// </summary>
    public static class ToolBarConstants
    {
        /// <summary>
        /// The string to use in RadToolBar.GetControl method to retrieve instance of ToolBar
        /// </summary>
        public const string ToolBar = @"RadToolBar";

        /// <summary>
        /// The string to use in RadToolBar.GetControl method to retrieve instance of ToolBarItem
        /// </summary>
        public const string ToolBarItemKey = @"RadToolBarItem";

        /// <summary>
        /// The string to use in RadToolBar.GetControl method to retrieve instance of ToolBarButton
        /// </summary>
        public const string ToolBarButtonKey = @"RadToolBarButton";

        /// <summary>
        /// The string to use in RadToolBar.GetControl method to retrieve instance of ToolBarButton of type DropDownButton
        /// </summary>
        public const string DropDownButtonKey = @"RadToolBarDropDown";

        /// <summary>
        /// The string to use in RadToolBar.GetControl method to retrieve instance of ToolBarButton of type SplitButton
        /// </summary>
        public const string SplitButtonKey = @"RadToolBarSplitButton";

        #region Css values
        
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBar = @"RadToolBar RadToolBar_";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarItem = @"rtbItem";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarButton = @"rtbBtn";
        /// <summary>
        /// css
        /// </summary>
        public const string CssLightToolBarButton = @"rtbButton";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarDropDownButton = @"rtbDropDown";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarMenuButton = @"rtbMenuButton";
        /// <summary>
        /// css
        /// </summary>
        public const string CssLightToolBarMenuButton = @"rtbButton rtbMenuButton";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarSplitButton = @"rtbSplBtn";
        /// <summary>
        /// css
        /// </summary>
        public const string CssLightToolBarSplitButton = @"rtbButton rtbSplitButton";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarSeparator = @"rtbSeparator";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarItemText = @"rtbText";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarItemWrap = @"rtbWrap";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarButtonChoiceArrow = @"rtbChoiceArrow";
        /// <summary>
        /// css
        /// </summary>
        public const string CssLightToolBarButtonArrow = @"rtbArrow";
        /// <summary>
        /// css
        /// </summary>
        public const string CssLightToolBarArrowIcon = @"radIcon";
        /// <summary>
        /// css
        /// </summary>
        public const string CssToolBarDropDownExpanded = @"rtbDropDownExpanded";
        /// <summary>
        /// css
        /// </summary>
        public const string CssLightToolBarExpanded = @"rtbExpanded";
        #endregion
    }
}
