namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding RadRibbonBar DOM elements on the page.
    /// </summary>
    public static class RibbonBarConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the RadRibbonBar in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBar = "RadRibbonBar";

        /// <summary>
        /// This is the main CSS class for RibbonBar 
        /// </summary>
        public const string CSSRibbonBar = "RadRibbonBar RadRibbonBar";

        /// <summary>
        /// This is the reserved metadata key used to save the tabs in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarItemKey = "RadRibbonBarItem";

        /// <summary>
        /// This is the reserved metadata key used to save the Application Menu items in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarApplicationMenuItemKey = "RibbonBarApplicationMenuItem";


        /// <summary>
        /// This is the reserved metadata key used to save the tabs in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarTabKey = "RibbonBarTab";

        /// <summary>
        /// Reserved metadata key used to save the application tab in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarApplicationTabKey = "RibbonBarApplicationTab";

        /// <summary>
        /// This is the reserved metadata key used to save the groups in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarGroupKey = "RibbonBarGroup";

        /// <summary>
        /// This is the reserved metadata key used to save the buttons in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarButtonKey = "RibbonBarButton";

        /// <summary>
        /// This is the reserved metadata key used to save the toggle buttons in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarToggleButtonKey = "RibbonBarToggleButton";

        /// <summary>
        /// This is the reserved metadata key used to save the toggle buttons in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarSplitButtonKey = "RibbonBarSplitButton";

        /// <summary>
        /// This is the reserved metadata key used to save the menu in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarMenuKey = "RibbonBarMenu";

        /// <summary>
        /// This is the reserved metadata key used to save the Application Menu in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarApplicationMenuKey = "RibbonBarApplicationMenu";


        /// <summary>
        /// This is the reserved metadata key used to save RadRibbonBar drop down menu items in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarDropDownItemKey = "RibbonBarDropDownItem";

        /// <summary>
        /// This is the reserved metadata key used to save RadRibbonBar quick access toolbar items in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarQATMenuItem = "RibbonBarQATMenuItem";

        /// <summary>
        /// This is the reserved metadata key used to save RadRibbonBar context tab groups in the Html.MetaData hashtable.
        /// </summary>
        public const string RibbonBarContextTabGroup = "RibbonBarContextTabGroup";


        /// <summary>
        /// This is the main CSS class for a RibbonBar group that is not yet selected
        /// </summary>
        public const string CssRibbonBarGroupIn = "rrbButtonGroupIn";

        /// <summary>
        /// This is the main CSS class for all RibbonBar groups
        /// </summary>
        public const string CssRibbonBarGroup = "rrbButtonGroup";

        /// <summary>
        /// This is the main CSS class for All RibbonBar's tabs
        /// </summary>
        public const string CssRibbonBarTabStrip = "rrbTabStrip";

        /// <summary>
        /// This is the main CSS class for each RibbonBar tab header
        /// </summary>
        public const string CssRibbonBarTab = "rrbTab";

        /// <summary>
        /// This is the main CSS class for each RibbonBar item
        /// </summary>
        public const string CssRibbonBarItem = "rrbItem";

        /// <summary>
        /// This is the main CSS class for a RibbonBar button
        /// </summary>
        public const string CssRibbonBarButton = "rrbButton";

        /// <summary>
        /// This is the main CSS class for the IN part of a RibbonBarButton
        /// </summary>
        public const string CssRibbonBarButtonIn = "rrbButtonIn";

        /// <summary>
        /// This is the main CSS class for the Out part of a RibbonBarButton
        /// </summary>
        public const string CssRibbonBarButtonOut = "rrbButtonOut";

        /// <summary>
        /// This is the main CSS class for the middle part of a RibbonBarButton
        /// </summary>
        public const string CssRibbonBarButtonMid = "rrbButtonMid";

        /// <summary>
        /// This is the main CSS class for the text part of a RibbonBarButton
        /// </summary>
        public const string CssRibbonBarButtonText = "rrbButtonText";

        /// <summary>
        /// This is the main CSS class for the middle part of a RibbonBarToggleButton
        /// </summary>
        public const string CssRibbonBarToggleButtonMid = "rrbButtonMid rrbToggleButton";

        /// <summary>
        /// This is the main CSS class for the middle part of a RibbonBarSplitButton
        /// </summary>
        public const string CssRibbonBarSplitButtonMid = "rrbButtonMid rrbSplitButton";

        /// <summary>
        /// This is the main CSS class for the middle part of a RibbonBarMenu Button
        /// </summary>
        public const string CssRibbonBarMenuMid = "rrbButtonMid rrbMenuButton";

        /// <summary>
        /// This is the CSS class used for static buttons
        /// </summary>
        public const string CssButtonStripAnchor = "rrbButtonStripPart";

        /// <summary>
        /// This is the CSS class defining a selected tab
        /// </summary>
        public const string CssTabSelected = "rrbSelectedTab";

        /// <summary>
        /// This is the CSS class used to style tab anchor
        /// </summary>
        public const string CssTabAnchor = "rrbTablabel";

        /// <summary>
        /// The CSS class for a menu item that has an expanded child menu
        /// </summary>
        public const string CssItemExpanded = "rrbExpanded";
        
        /// <summary>
        /// The CSS class for a RibbonBar sub menu
        /// </summary>
        public const string CssMenuDiv = "rrbMenu";

        /// <summary>
        /// The CSS class for a RibbonBar button div
        /// </summary>
        public const string CssButtonDiv = "rrbButton";

        /// <summary>
        /// The CSS class for a RibbonBar generic element
        /// </summary>
        public const string CssRibbobbarElementUniversal = "rrb";

        /// <summary>
        /// The CSS class for an ApplicationTab base element
        /// </summary>
        public const string CssRibbobbarApplicationTab = "rrbApplicationTab";

        /// <summary>
        /// The CSS class for ApplicationTab inner text element
        /// </summary>
        public const string CssRibbobbarApplicationTabText = "rrbTabText";

        /// <summary>
        /// The CSS class for a RibbonBarContent wrap element
        /// </summary>
        public const string CssRibbobbarContentWrapIn = "rrbContentWrapIn";

        /// <summary>
        /// The CSS class for quick access toolbar elements
        /// </summary>
        public const string CssQuickAccessToobar = "rrbQuickAccessToolbar";

        /// <summary>
        /// The CSS class for quick access toolbar item elements
        /// </summary>
        public const string CssQuickAccessToobarItem = "rrbQatItem";

        /// <summary>
        /// The CSS class for a RibbonBar menu item
        /// </summary>
        public const string CssMenuItem = "rrbMenuItem";

        /// <summary>
        /// The CSS class for menu item inner span
        /// </summary>
        public const string CssMIInner = "rrbMIInner";

        /// <summary>
        /// The CSS class for sliding menus
        /// </summary>
        public const string CssSlide = "rrbSlide";

        /// <summary>
        /// The CSS class for menu item containing UL element
        /// </summary>
        public const string CssMenuULElement = "rrbMenuGroup";

        /// <summary>
        /// The CSS class for a menu item with selected state
        /// </summary>
        public const string CssMenuItemChecked = "rrbMenuItemCheckboxChecked";

        /// <summary>
        /// The CSS class for the QAT button
        /// </summary>
        public const string CssCustomizeQATButton = "rrbQatButton";

        /// <summary>
        /// The CSS class for the Context menu div
        /// </summary>
        public const string CssContextualTab = "rrbContextualTab";

        /// <summary>
        /// The CSS class for a context menu handle
        /// </summary>
        public const string CssToggleHandle = "rrbToggleHandle";

        /// <summary>
        /// The CSS class for an application menu
        /// </summary>
        public const string CssApplicationMenu = "rrbMenu rrbApplicationMenu";

        /// <summary>
        /// The CSS class for a split button icon - a span element with no styles
        /// </summary>
        public const string CssSplitButtonIcon = "rrbIcon";
    }

    /// <summary>
    /// Defines the available tool types visible in the RibbonBar
    /// </summary>
    public enum RadRibbonBarItemType
    {
        /// <summary>
        /// A plain button.
        /// </summary>
        Button,
        /// <summary>
        /// A button that opens a drop-down.
        /// </summary>
        DropDownButton,
        /// <summary>
        /// A button that keeps a pressed or released state.
        /// </summary>
        ToggleButton,
        /// <summary>
        /// A menu button.
        /// </summary>
        Menu,
        /// <summary>
        /// A button with a main action and a separate drop-down part.
        /// </summary>
        SplitButton,
        /// <summary>
        /// An item in the quick access toolbar.
        /// </summary>
        QATItem
    }
}
