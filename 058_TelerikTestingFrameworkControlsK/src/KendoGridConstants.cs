/*
 * Shared keys and Kendo CSS class names for the grid wrappers. KendoGridDataItem and
 * KendoGridDataCell test CssSelectedItem to decide whether a row or a cell is selected.
 */
namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoGridConstants
    {
        public const string GridKey             = "KendoGrid";
        public const string GridCellKey         = "KendoGridCell";
        public const string GridRowKey          = "KendoGridRow";
        public const string GridGroupKey        = "KendoGridGroup";
        public const string CssGrid             = "k-grid";
        public const string CssContentDiv       = "k-grid-content";
        public const string CssSelectedItem     = "k-state-selected";
        public const string CssExpandedGroup    = "k-icon k-collapse";
        public const string CssCollapsedGroup   = "k-icon k-expand";

    }
}
