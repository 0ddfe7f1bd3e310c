/*
 * Groups string constants for Kendo UI widgets, one static class per widget, plus an enum for menu
 * orientation. Key constants are plain identifiers, while Css constants hold class names as
 * written in a class attribute, often several classes separated by spaces in a fixed order.
 * Several widgets carry paired entries, marked Old, New, Alternative or prefixed R12022, that give
 * two spellings of the same arrow, icon or state side by side.
 */
namespace Telerik.TestingFramework.Controls.KendoUI
{
    #region Calendar

    /// <summary>
    /// Stores constants for the Kendo UI calendar.
    /// </summary>
    public static class KendoCalendarConstants
    {
        public const string CalendarKey = "KendoCalendar";
        /// <summary>
        /// Holds two classes, so a match on the whole string needs both, in this order.
        /// </summary>
        public const string CssCalendar = "k-widget k-calendar";
        public const string CssBackArrow = "k-icon k-i-arrow-w";
        /// <summary>
        /// Older spelling of the back arrow; CssFwArrowOld pairs with CssFwArrow the same way.
        /// </summary>
        public const string CssBackArrowOld = "k-icon k-arrow-prev";
        public const string CssFwArrow = "k-icon k-i-arrow-e";
        public const string CssFwArrowOld = "k-icon k-arrow-next";
        public const string CssFooter = "k-footer";
        public const string CssUpperView = "k-link k-nav-fast";
        /// <summary>
        /// Starts with CssMonthView's single class, so a match on CssMonthView alone may also hit
        /// this element.
        /// </summary>
        public const string CssNavigateDown = "k-content k-meta-view";
        public const string CssMonthView = "k-content";
    }
    #endregion

    #region FilterMenu

    public static class KendoFilterMenuConstants
    {
        public const string KeyFilterMenu = "FilterMenu";
        public const string KeyFilterMenuButton = "FilterMenuButton";

        /// <summary>
        /// Two icon spellings side by side: this one and CssFilterIconNew differ only in the second
        /// class.
        /// </summary>
        public const string CssFilterIcon = @"k-icon k-filter";
        public const string CssFilterIconNew = @"k-icon k-i-filter";
        public const string CssFilterableHeader = @"k-filterable";
        public const string CssFilterInput = @"k-textbox";
        public const string CssFilterButton = @"k-button";
        public const string CssFilterForm = @"k-filter-menu";
    }

    #endregion

    #region ListView

    public static class KendoListViewConstants
    {
        public const string KeyListView = "ListView";
        public const string KeyListViewItem = "ListViewItem";
        /// <summary>
        /// Unlike the Key entries, this is a CSS state class, not an identifier.
        /// </summary>
        public const string ListViewItemSelected = @"k-state-selected";
    }

    #endregion

    #region Menu

    /// <summary>
    /// This enum represents the orientation of the a kendo menu.
    /// </summary>    
    public enum MenuOrientationType
    {
        /// <summary>
        /// Values are fixed explicitly, and the lowercase member names are what ToString returns.
        /// </summary>
        horizontal = 0,
        vertical = 1
    }

    /// <summary>
    /// Stores constants for the Kendo UI Menu.
    /// </summary>
    public static class KendoMenuConstants
    {
        public const string MenuKey = "KendoMenu";
        /// <summary>
        /// Four classes in one string; the PanelBar string shares its first three and differs only
        /// in the last.
        /// </summary>
        public const string CssMenu = "k-widget k-reset k-header k-menu";
        /// <summary>
        /// Same class as CssExpandedPanel and CssActiveTab, so the three widgets share it for their
        /// active state.
        /// </summary>
        public const string CssOpenedItem = "k-state-active";
        public const string CssDisabledItem = "k-state-disabled";
        public const string CssMenuItemLinkSpan = "k-link";
        public const string CssMenuItem = "k-item";
        public const string CssArrowSpan = @"k-i-arrow";
        /// <summary>
        /// Older arrow class paired with CssArrowSpan; PanelBar declares the same pair.
        /// </summary>
        public const string CssArrowSpanOld = "k-arrow";
    }

    #endregion

    #region Pager

    /// <summary>
    /// Stores constants for the Kendo UI Pager.
    /// </summary>
    public static class KendoPagerConstants
    {
        public const string PagerKey = "KendoPager";
        public const string CssPager = "k-pager";
        public const string CssPageLink = "k-link";
    }

    #endregion

    #region PanelBar

    /// <summary>
    /// Stores constants for the Kendo UI PanelBar.
    /// </summary>
    public static class KendoPanelBarConstants
    {
        public const string PanelBarKey = "KendoPanelBar";
        public const string PanelKey = "KendoPanel";
        public const string CssPanelBar = "k-widget k-reset k-header k-panelbar";
        /// <summary>
        /// Highlighted and expanded are separate classes here: a panel can be highlighted without
        /// k-state-active.
        /// </summary>
        public const string CssActivePanel = "k-state-highlighted";
        public const string CssDisabledPanel = "k-state-disabled";
        public const string CssDefaultPanel = "k-state-default";
        public const string CssExpandedPanel = "k-state-active";
        public const string CssPanelItem = "k-item";
        public const string CssPanelLinkSpan = "k-link";
        public const string CssArrowSpan = @"k-i-arrow";
        public const string CssArrowSpanOld = @"k-arrow";
    }

    #endregion

    #region TabStrip

    /// <summary>
    /// Stores constants for the Kendo UI TabStrip.
    /// </summary>
    public static class KendoTabStripConstants
    {
        public const string KeyTabStrip = "KendoTabStrip";
        public const string KeyTab = "KendoTab";
        public const string CssTabStrip = "k-widget k-header k-tabstrip";
        public const string CssActiveTab = "k-state-active";
        public const string CssDisabledTab = "k-state-disabled";
        public const string CssTabLink = "k-link";
        public const string CssTabItem = "k-item";
    }

    #endregion

    #region TreeView

    /// <summary>
    /// Stores constants for the Kendo UI TreeView.
    /// </summary>
    public static class KendoTreeViewConstants
    {
        public const string TreeViewKey = "KendoTreeView";
        public const string TreeNodeKey = "KendoTreeNode";
        public const string CssTreeView = "k-treeview";
        
        /// <summary>
        /// Newer single-word state classes; the R12022 entries below hold the k-state- forms of the
        /// same two states.
        /// </summary>
        public const string CssDisabledNode = "k-disabled";
        public const string CssSelectedNode = "k-selected";

        /// <summary>
        /// The bare icon class is also the first class of all four expanded and collapsed strings
        /// below.
        /// </summary>
        public const string CssArrowSpan = @"k-icon";
        public const string CssNodeSpan = @"k-in";
        public const string CssNode = @"k-item";
        
        /// <summary>
        /// Expanded and collapsed each have two spellings, one per icon naming scheme.
        /// </summary>
        public const string CssExpandedNode = @"k-icon k-minus";
        public const string CssExpandedNodeAlternative = @"k-icon k-i-collapse";
        public const string CssCollapsedNode = @"k-icon k-plus";
        public const string CssCollapsedNodeAlternative = @"k-icon k-i-expand";

        public const string R12022CssDisabledNode = @"k-state-disabled";
        public const string R12022CssSelectedNode = @"k-state-selected";
    }

    #endregion

    #region Window

    /// <summary>
    /// Stores constants for the Kendo UI Window.
    /// </summary>
    public static class KendoWindowConstants
    {
        public const string KeyWindow = "KendoWindow";
        /// <summary>
        /// Same value as CssKendoWindowWrapperDiv below.
        /// </summary>
        public const string CssWindow = "k-widget k-window";
        public const string CssCloseButton = @"k-icon k-i-close";
        public const string CssMaximizeButton = @"k-icon k-i-window-maximize";
        public const string CssMinimizeButton = @"k-icon k-i-window-minimize";
        public const string CssRestoreButton = @"k-icon k-i-window-restore";
        public const string CssReloadButton = "k-icon k-refresh";
        /// <summary>
        /// Border1 and Border2 add the n and s direction classes to the shared handle class.
        /// </summary>
        public const string CssResizeBorder1 = "k-resize-handle k-resize-n";
        public const string CssResizeBorder2 = "k-resize-handle k-resize-s";
        /// <summary>
        /// Only the common handle class, so it also covers the n and s handles.
        /// </summary>
        public const string CssResizeBorder3 = "k-resize-handle";
        public const string CssContentWindow = "k-window-content";
        public const string CssKendoWindowWrapperDiv = "k-widget k-window";
        public const string CssKendoWindowStateSpan = "k-restore";
        public const string CssKendoWindowMinimizeButton = "k-minimize";
        /// <summary>
        /// Same value as CssOverlayDiv.
        /// </summary>
        public const string CssKendoWindowModalDiv = "k-overlay";
        public const string CssOverlayDiv = "k-overlay";
    }

    #endregion
}
