/*
 * Collects the names, find expressions and CSS classes that the Angular grid wrappers use to match
 * their elements. The grid, row, group and cell classes turn the string arrays into
 * HtmlFindExpression objects in InitializeMatchExpression, and each entry is one condition on a
 * tag or attribute. Data rows and group rows both require the tr tag and a kendogridlogicalrow
 * condition. They differ only in the k-grouping-row class, which DataItemFindExpression excludes
 * with =! and GroupItemFindExpression requires.
 */
namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Grid
{
    public class KendoAngularGridConstants
    {
        public const string Name = "KendoAngularGrid";
        public const string GroupName = "KendoAngularGridGroup";
        public const string DataItemName = "KendoAngularGridDataItem";
        public const string DataCellName = "KendoAngularGridDataCell";

        public const string ElementFindExpression = "tagname=kendo-grid";

        /// <summary>
        /// KendoAngularGrid.IsGroupable looks for this tag among the grid's direct children.
        /// </summary>
        public const string KendoGridGroupPanelTag = "kendo-grid-group-panel";

        /// <summary>
        /// This row attribute marks data rows for KendoAngularGrid.DataItems and supplies
        /// KendoAngularGridDataItem.ItemIndex.
        /// </summary>
        public const string GridItemIndexAttribute = "data-kendo-grid-item-index";

        /// <summary>
        /// KendoAngularGridDataCell uses these conditions to match td cells with a kendogridcell
        /// condition.
        /// </summary>
        public static string[] DataCellFindExpression = new[]
                                                          {
                                                              "tagname=td",
                                                              "kendogridcell=+"
                                                          };

        // Data item
        public static string[] DataItemFindExpression = new[]
                                                          {
                                                              "class=!k-grouping-row",
                                                              "kendogridlogicalrow=+",
                                                              "tagname=tr"
                                                          };

        // Group Item
        public static string[] GroupItemFindExpression = new[]
                                                          {
                                                              "tagname=tr",
                                                              "class=k-grouping-row",
                                                              "kendogridlogicalrow=+"
                                                          };

        /// <summary>
        /// Used in a hierarchy constraint so that data rows and group rows are matched only in
        /// relation to a tbody with a kendogridtablebody condition.
        /// </summary>
        public static string[] DataItemConstraintFindExpression = new[]
                                                          {
                                                              "tagname=tbody",
                                                              "kendogridtablebody=+"
                                                          };

        public static string[] TableConstraintFindExpression = new[]
                                                          {
                                                              "tagname=table",
                                                              "class=k-grid-table"
                                                          };

        public static string[] DataCellParentRowNotHeaderFindExpression = new[]
                                                          {
                                                              "tagname=tr",
                                                              "class=!k-grouping-row"
                                                          };

        public static int MaxAncestorDepth = 10;

        /// <summary>
        /// KendoAngularGridDataItem.IsSelected, KendoAngularGridDataCell.Selected and
        /// KendoAngularGrid.SelectedItemsCount check for this class.
        /// </summary>
        public const string CssSelectedItem = "k-state-selected";

        /// <summary>
        /// This is the same class name that the Groups script searches for inside the group panel.
        /// </summary>
        public const string CssGroupingItems = "k-indicator-container";
    }
}
