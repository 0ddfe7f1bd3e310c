namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding RadOrgChart DOM elements on the page.
    /// </summary>
    public static class OrgChartConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the org chart in the Html.MetaData hashtable.
        /// </summary>
        public const string OrgChartKey = "RadOrgChart";
        /// <summary>
        /// This is the reserved metadata key used to save the org chart items in the Html.MetaData hashtable.
        /// </summary>
        public const string OrgChartItemKey = "RadOrgChartItem";
        /// <summary>
        /// This is the reserved metadata key used to save the org chart nodes in the Html.MetaData hashtable.
        /// </summary>
        public const string OrgChartNodeKey = "RadOrgChartNode";
        /// <summary>
        /// This is the reserved metadata key used to save the org chart toolbar in the Html.MetaData hashtable.
        /// </summary>
        public const string OrgChartToolBarKey = "RadOrgChartToolBar";

        /// <summary>
        /// This is the main CSS class for org chart.
        /// </summary>
        public const string CssOrgChart = "RadOrgChart RadOrgChart";

        /// <summary>
        /// This is the main CSS class for item.
        /// </summary>
        public const string CssOrgChartItem = "rocItem";

        /// <summary>
        /// This is the main CSS class for org chart item wrapper.
        /// </summary>
        public const string CssOrgChartItemWrap = "rocItemWrap";

        /// <summary>
        /// This is the main CSS class for org chart item content.
        /// </summary>
        public const string CssOrgChartItemContent = "rocItemContent";

        /// <summary>
        /// This is the main CSS class for node.
        /// </summary>
        public const string CssOrgChartNode = "rocNode";

        /// <summary>
        /// This is the main CSS class for group.
        /// </summary>
        public const string CssOrgChartGroup = "rocGroup";
        /// <summary>
        /// This is the main CSS class for org chart item text.
        /// </summary>
        public const string CssOrgChartItemText = "rocItemText";

        /// <summary>
        /// Class of the div that holds the item text. It uses the same value as
        /// CssOrgChartItemText, so both names match the same elements.
        /// </summary>
        public const string CssOrgChartItemTextDiv = "rocItemText";

        /// <summary>
        /// This is the main CSS class for org chart node expand arrow.
        /// </summary>
        public const string CssOrgChartNodeExpandArrow = "rocExpandArrow";

        /// <summary>
        /// This is the main CSS class for org chart node collapse arrow.
        /// </summary>
        public const string CssOrgChartNodeCollapseArrow = "rocCollapseArrow";

        /// <summary>
        /// This is the main CSS class for org chart group expand arrow.
        /// </summary>
        public const string CssOrgChartGroupExpandArrow = "rocExpandGroupArrow";

        /// <summary>
        /// This is the main CSS class for org chart group collapse arrow.
        /// </summary>
        public const string CssOrgChartGroupCollapseArrow = "rocCollapseGroupArrow";

        /// <summary>
        /// This is the CSS class applied for org chart node when it is collapsed.
        /// </summary>
        public const string CssOrgChartNodeCollapsed = "rocCollapsedNode";

        /// <summary>
        /// This is the CSS class applied for org chart node when it is expanded.
        /// </summary>
        public const string CssOrgChartNodeExpanded = "rocExpandedNode";

        /// <summary>
        /// This is the CSS class applied for org chart group when it is collapsed.
        /// </summary>
        public const string CssOrgChartNodeGroupCollapsed = "rocCollapsedGroup";

        /// <summary>
        /// This is the CSS class applied for org chart group when it is expanded.
        /// </summary>
        public const string CssOrgChartNodeGroupExpanded = " rocExpandedGroup";

        /// <summary>
        /// The CSS class applied for org chart's drill to here button
        /// </summary>
        public const string CssOrgChartDrillToHereButton = "rocActionDrillHere";

        /// <summary>
        /// CSS class of the toolbar action that returns the chart to its root node.
        /// </summary>
        public const string CssOrgChartGoToRootButton = "rocActionGoToRoot";

        /// <summary>
        /// CSS class of the toolbar action that moves the view up to the parent node.
        /// </summary>
        public const string CssOrgChartGoToParentButton = "rocActionGoToParent";

        /// <summary>
        /// The CSS class applied for org chart's toolbar
        /// </summary>
        public const string CssRocToolBar = "rocToolbar";

        /// <summary>
        /// The CSS class applied for org chart's toolbar when it is hidden
        /// </summary>
        public const string CssRocToolBarHidden = "rocHidden";

    }
}
