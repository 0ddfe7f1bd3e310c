/*
 * Holds the names, CSS classes, attribute names and find-expression arrays shared by the grid,
 * row, cell and group wrappers. The arrays use the framework's find syntax, where "=~" is a
 * partial match on the class and "=!" excludes a class. The arrays are static fields rather than
 * constants, so their contents can be reassigned at run time.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;


namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Grid
{
    public class TelerikBlazorGridConstants
    {
        public const string Name = "TelerikBlazorGrid";
        public const string DataItemName = "TelerikBlazorGridDataItem";
        public const string DataCellName = "TelerikBlazorGridDataCell";
        public const string GroupName = "TelerikBlazorGridGroup";

        public const string BlazorGridGroupingHeaderClass = "k-grouping-header";

        public const string CssGroupingItems = "k-indicator-container";
        /// <summary>
        /// The wrappers pick k-selected for releases before R22022 and k-state-selected from R22022
        /// on.
        /// </summary>
        public const string CssSelectedItem  = "k-selected";
        public const string R22022CssSelectedItem = "k-state-selected";
        public const string CssHeaderCell = "k-header";
        /// <summary>
        /// An attribute name, not a CSS class; header cells carry the ascending or descending value
        /// in it.
        /// </summary>
        public const string CssSortingItems = "aria-sort";
        public const string SortedAscending  = "ascending";
        public const string SortedDescending = "descending";

        /// <summary>
        /// Rows that carry this attribute count as data rows; ItemIndex reads it and subtracts one.
        /// </summary>
        public const string GridItemIndexAttribute = "data-render-row-index";
        public const string GridDataGroupIndexAttribute = "data-group-index";

        /// <summary>
        /// Excluding k-grid-pager keeps elements with that class from matching as a grid.
        /// </summary>
        public static string[] GridFindExpression = new string[] 
        { 
            "class=~k-grid", 
            "class=~telerik-blazor",
            "class=!k-grid-pager"
        };
        /// <summary>
        /// Grouping rows are excluded so group headers are not wrapped as data rows.
        /// </summary>
        public static string[] DataItemFindExpression = new string[]
        { 
            "class=!k-grouping-row", 
            "class=~k-master-row", 
            "role=row" 
        };
        public static string[] DataCellFindExpression = new string[]
        { 
            "role=gridcell", 
            "class=!k-group-cell" 
        };
        public static string[] GroupItemFindExpression = new string[]
        {
            "class=k-grouping-row"
        };
        public static string[] GroupToggleButtonFindExpression = new[]
        {
            "class=~k-icon"
        };

        public static int MaxAncestorDepth = 10;
    }
}
