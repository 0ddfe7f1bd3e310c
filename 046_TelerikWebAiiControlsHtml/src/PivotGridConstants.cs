using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding RadPivotGrid DOM elements on the page.
    /// </summary>
    public static class PivotGridConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid in the Html.MetaData hashtable.
        /// </summary>
        public const string PivotGridKey = "RadPivotGrid";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid in the Html.MetaData hashtable.
        /// </summary>
        public const string TableKey = "RadPivotGridDataTable";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid field in the Html.MetaData hashtable.
        /// </summary>
        public const string FieldKey = "RadPivotField";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid column or row header in the Html.MetaData hashtable.
        /// </summary>
        public const string HeaderKey = "RadPivotGridHeader";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid column header in the Html.MetaData hashtable.
        /// </summary>
        public const string ColumnHeaderKey = "RadPivotGridColumnHeader";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid row header in the Html.MetaData hashtable.
        /// </summary>
        public const string RowHeaderKey = "RadPivotGridRowHeader";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid data cell in the Html.MetaData hashtable.
        /// </summary>
        public const string DataCellKey = "RadPivotGridDataCell";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid column header zone in the Html.MetaData hashtable.
        /// </summary>
        public const string ColumnHeaderZoneKey = "RadPivotGridColumnHeaderZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid row header zone in the Html.MetaData hashtable.
        /// </summary>
        public const string RowHeaderZoneKey = "RadPivotGridRowHeaderZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid data zone in the Html.MetaData hashtable.
        /// </summary>
        public const string AggregatesZoneKey = "RadPivotGridAggregatesZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid columns zone in the Html.MetaData hashtable.
        /// </summary>
        public const string ColumnsZoneKey = "RadPivotGridColumnsZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid rows zone in the Html.MetaData hashtable.
        /// </summary>
        public const string RowsZoneKey = "RadPivotGridRowsZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid filter zone in the Html.MetaData hashtable.
        /// </summary>
        public const string FilterZoneKey = "RadPivotGridFilterZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid pager in the Html.MetaData hashtable.
        /// </summary>
        public const string PagerKey = "RadPivotGridPager";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid zone in the Html.MetaData hashtable.
        /// </summary>
        public const string ZoneKey = "RadPivotGridZone";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid configuration panel in the Html.MetaData hashtable.
        /// </summary>
        public const string ConfigurationPanelKey = "RadPivotGridConfigurationPanel";

        /// <summary>
        /// This is the reserved metadata key used to save the pivot grid configuration panel fields in the Html.MetaData hashtable.
        /// </summary>
        public const string ConfigurationPanelFieldsContainerKey = "ConfigurationPanelFieldsContainer";

        /// <summary>
        /// The suffix of the pivot grid data table element.
        /// </summary>
        public const string DataTableId = "_DT";

        /// <summary>
        /// The suffix of the pivot grid column header table element.
        /// </summary>
        public const string ColumnHeaderTableId = "_CHT";

        /// <summary>
        /// The suffix of the pivot grid row header table element.
        /// </summary>
        public const string RowHeaderTableId = "_RHT";

        /// <summary>
        /// The suffix of the pivot grid outer table element.
        /// </summary>
        public const string OuterTableId = "_OT";

        /// <summary>
        /// The suffix of the pivot grid column header table element.
        /// </summary>
        public const string ColumnHeaderZoneId = "_ColumnHeaderZone";

        /// <summary>
        /// The suffix of the pivot grid row header table element.
        /// </summary>
        public const string RowHeaderZoneId = "_RowHeaderZoneDiv";

        /// <summary>
        /// The suffix of the pivot grid content zone element.
        /// </summary>
        public const string ContentZoneId = "_ContentZoneDiv";

        /// <summary>
        /// The suffix of the pivot grid empty rows zone element.
        /// </summary>
        public const string EmptyRowsZoneId = "_DropFieldHereCell";

        /// <summary>
        /// The suffix of the pivot grid horizontal scroll element.
        /// </summary>
        public const string HorizontalScrollId = "_HzSD";

        /// <summary>
        /// The suffix of the pivot grid vertical scroll element.
        /// </summary>
        public const string VerticalScrollId = "_Vertical";

        /// <summary>
        /// The suffix of the pivot grid go to page link button element.
        /// </summary>
        public const string IdGoToPage = "_GoToPageLinkButton";

        /// <summary>
        /// The suffix of the pivot grid change page size link button element.
        /// </summary>
        public const string IdChangePageSize = "_ChangePageSizeLinkButton";

        /// <summary>
        /// This is the main CSS class for pivot grid.
        /// </summary>
        public const string CssDiv = "RadPivotGrid RadPivotGrid_";

        /// <summary>
        /// This is the main CSS class for pivot grid table.
        /// </summary>
        public const string CssTable = "rpgTable";

        /// <summary>
        /// This is the main CSS class for pivot grid aggregates zone.
        /// </summary>
        public const string CssAggregatesZone = "rpgDataZone";

        /// <summary>
        /// This is the main CSS class for pivot grid columns zone.
        /// </summary>
        public const string CssColumnsZone = "rpgColumnsZone";

        /// <summary>
        /// This is the main CSS class for pivot grid rows zone.
        /// </summary>
        public const string CssRowsZone = "rpgRowsZone";

        /// <summary>
        /// This is the main CSS class for pivot grid filter zone.
        /// </summary>
        public const string CssFilterZone = "rpgFilterZone";

        /// <summary>
        /// This is the main CSS class for pivot grid filter button.
        /// </summary>
        public const string CssFilterButton = "rpgFilter";

        /// <summary>
        /// This is the main CSS class for pivot grid filter item.
        /// </summary>
        public const string CssFilterItem = "rpgFilterItem";

        /// <summary>
        /// This is the main CSS class for pivot grid item field.
        /// </summary>
        public const string CssField = "rpgFieldItem";

        /// <summary>
        /// This is the main CSS class for pivot grid column header.
        /// </summary>
        public const string CssColumnHeader = "rpgColumnHeader";

        /// <summary>
        /// This is the main CSS class for pivot grid row header.
        /// </summary>
        public const string CssRowHeader = "rpgRowHeader";

        /// <summary>
        /// This is the main CSS class for pivot grid collapsed header cell.
        /// </summary>
        public const string CssCollapsedHeaderCell = "rpgExpand";

        /// <summary>
        /// This is the main CSS class for pivot grid expanded header cell.
        /// </summary>
        public const string CssExpandedHeaderCell = "rpgCollapse";

        /// <summary>
        /// This is the main CSS class for pivot grid data cell.
        /// </summary>
        public const string CssDataCell = "rpgDataCell";


        /// <summary>
        /// This is the main CSS class for pivot grid row total data cell.
        /// </summary>
        public const string CssRowTotal = "rpgRowTotalDataCell";

        /// <summary>
        /// This is the main CSS class for pivot grid row grand total data cell.
        /// </summary>
        public const string CssRowGrandTotal = "rpgRowGrandTotalDataCell";

        /// <summary>
        /// This is the main CSS class for pivot grid column total data cell.
        /// </summary>
        public const string CssColumnTotal = "rpgColumnTotalDataCell";

        /// <summary>
        /// This is the main CSS class for pivot grid column grand total data cell.
        /// </summary>
        public const string CssColumnGrandTotal = "rpgColumnGrandTotalDataCell";

        /// <summary>
        /// This is the main CSS class for pivot grid row header total cell.
        /// </summary>
        public const string CssRowHeaderTotal = "rpgRowHeaderTotal";

        /// <summary>
        /// This is the main CSS class for pivot grid row header totals visible in row total data cells.
        /// </summary>
        public const string CssRowHeaderGrandTotal = "rpgRowHeaderGrandTotal";

        /// <summary>
        /// This is the main CSS class for pivot grid column header total cell.
        /// </summary>
        public const string CssColumnHeaderTotal = "rpgColumnHeaderTotal";

        /// <summary>
        /// This is the main CSS class for pivot grid column header totals visible in column total data cells.
        /// </summary>
        public const string CssColumnHeaderGrandTotal = "rpgColumnHeaderGrandTotal";

        /// <summary>
        /// The suffix of the pivot grid sort link button element.
        /// </summary>
        public const string SortButtonId = "_SortIconButton";

        /// <summary>
        /// This is the main CSS class for pivot grid sort.
        /// </summary>
        public const string CssSort = "rpgSort";

        /// <summary>
        /// This is the main CSS class for pivot grid sort ascending.
        /// </summary>
        public const string CssSortAscending = "rpgSortAsc";

        /// <summary>
        /// This is the main CSS class for pivot grid sort descending.
        /// </summary>
        public const string CssSortDescending = "rpgSortDesc";

        /// <summary>
        /// This is the main CSS class for pivot grid context menu.
        /// </summary>
        public const string CssContextMenu = "PivotGridContextMenu PivotGridContextMenu";

        /// <summary>
        /// This is the main CSS class for pivot grid pager.
        /// </summary>
        public const string CssPager = "rpgPager";

        /// <summary>
        /// This is the main CSS class for pivot grid pager cell.
        /// </summary>
        public const string CssPagerCell = "rpgPagerCell";

        /// <summary>
        /// This is the main CSS class for pivot grid first page button.
        /// </summary>
        public const string CssPageFirst = "rpgPageFirst";

        /// <summary>
        /// This is the main CSS class for pivot grid previous page button.
        /// </summary>
        public const string CssPagePrevious = "rpgPagePrev";

        /// <summary>
        /// This is the main CSS class for pivot grid next page button.
        /// </summary>
        public const string CssPageNext = "rpgPageNext";

        /// <summary>
        /// This is the main CSS class for pivot grid last page button.
        /// </summary>
        public const string CssPageLast = "rpgPageLast";

        /// <summary>
        /// This is the main CSS class for pivot grid pager wrapper.
        /// </summary>
        public const string CssWrap = "rpgWrap";

        /// <summary>
        /// This is the main CSS class for pivot grid pager number part.
        /// </summary>
        public const string CssNumberPart = "rpgNumPart";

        /// <summary>
        /// This is the main CSS class for pivot grid pager array wrapper.
        /// </summary>
        public const string CssArrayPart = "rpgArrPart";

        /// <summary>
        /// This is the main CSS class for pivot grid pager advanced wrapper.
        /// </summary>
        public const string CssAdvancedPart = "rpgAdvPart";

        /// <summary>
        /// This is the main CSS class for pivot grid vertical scroll div.
        /// </summary>
        public const string CssVerticalScroll = "rpgVerticalScrollDiv";

        /// <summary>
        /// This is the main CSS class for pivot grid fields container.
        /// </summary>
        public const string CssFieldsContainer = "rpgFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid Compact layout.
        /// </summary>
        public const string CssCompactLayout = "rpgCompact";

        /// <summary>
        /// This is the main CSS class for pivot grid Outline layout.
        /// </summary>
        public const string CssOutlineLayout = "rpgOutline";

        /// <summary>
        /// This is the main CSS class for pivot grid Tabular layout.
        /// </summary>
        public const string CssTabularLayout = "rpgTabular";

        /// <summary>
        /// This is the main CSS class for pivot grid drag and drop pointer.
        /// </summary>
        public const string CssDragDropPointer = "PivotGridReorderTop";

        /// <summary>
        /// This is the main CSS class for pivot grid configuration panel.
        /// </summary>
        public const string CssConfigurationPanel = "rpgConfigurationPanel";

        /// <summary>
        /// This is the main CSS class for pivot grid change layout element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelChangeLayout = "rpgChangeLayout";

        /// <summary>
        /// This is the main CSS class for pivot grid fields container element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelFieldsContainer = "rpgFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid all fields container element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelAllFieldsContainer = "rpgAllFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid filter fields container element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelFilterFieldsContainer = "rpgFilterFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid rows fields container element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelRowsFieldsContainer = "rpgRowFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid column fields container element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelColumnFieldsContainer = "rpgColumnFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid aggregate fields container element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelAggregateFieldsContainer = "rpgAggregateFieldsContainer";

        /// <summary>
        /// This is the main CSS class for pivot grid update button element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelUpdateButton = "rpgUpdateButton";

        /// <summary>
        /// This is the main CSS class for pivot grid field element in the configuration panel.
        /// </summary>
        public const string CssConfigPanelFieldContextMenu = "rpgItemContextMenu";

        /// <summary>
        /// The suffix of the pivot grid item field element in the configuration panel.
        /// </summary>
        public const string ConfigPanelId = "_ConfigurationPanel";

        /// <summary>
        /// The suffix of the pivot grid change layout element in the configuration panel.
        /// </summary>
        public const string ConfigPanelChangeLayoutId = "_ChangeLayoutButton";

        /// <summary>
        /// The suffix of the pivot grid deffer layout check box element in the configuration panel.
        /// </summary>
        public const string ConfigPanelDeferCheckBoxId = "_DeferLayoutUpdateCheckBox";

        /// <summary>
        /// The suffix of the pivot grid field element in the configuration panel.
        /// </summary>
        public const string ConfigPanelFieldContextMenuId = "_ContextMenuButton";
    }

    /// <summary>
    /// The available types of PivotGridDataCellType
    /// </summary>
    public enum PivotGridDataCellType
    {
        /// <summary>
        /// Single cell type
        /// </summary>
        DataCell,
        /// <summary>
        /// Row total cell type
        /// </summary>
        RowTotalDataCell,
        /// <summary>
        /// Column total cell type
        /// </summary>
        ColumnTotalDataCell,
        /// <summary>
        /// Total cell type (row and column)
        /// </summary>
        TotalDataCell,
        /// <summary>
        /// Row grand total type
        /// </summary>
        RowGrandTotalDataCell,
        /// <summary>
        /// Column grand total type
        /// </summary>
        ColumnGrandTotalDataCell,
        /// <summary>
        /// Grand total cell type (row and column)
        /// </summary>
        GrandTotalDataCell
    }

    /// <summary>
    /// The available types of PivotGridFieldSortOrderType
    /// </summary>
    public enum PivotGridFieldSortOrderType
    {
        /// <summary>
        /// No sorting
        /// </summary>
        None,
        /// <summary>
        /// Sort ascending
        /// </summary>
        Ascending,
        /// <summary>
        /// Sort descending
        /// </summary>
        Descending,
    }

    /// <summary>
    /// The available types of PivotGridFieldZoneType
    /// </summary>
    public enum PivotGridFieldZoneType
    {
        /// <summary>
        /// Filter zone type
        /// </summary>
        Filter = 0x01,
        /// <summary>
        /// Aggregate zone type
        /// </summary>
        Aggregate = 0x02,
        /// <summary>
        /// Column zone type
        /// </summary>
        Column = 0x04,
        /// <summary>
        /// Row zone type
        /// </summary>
        Row = 0x08,
    }

    /// <summary>
    /// The available types of HeaderCellType
    /// </summary>
    public enum PivotGridHeaderCellType
    {
        /// <summary>
        /// Row header type
        /// </summary>
        RowHeaderCell,
        /// <summary>
        /// Column header type
        /// </summary>
        ColumnHeaderCell,
        /// <summary>
        /// Row header total type
        /// </summary>
        RowHeaderTotalCell,
        /// <summary>
        /// Column header total type
        /// </summary>
        ColumnHeaderTotalCell,
        /// <summary>
        /// Row header grand total type
        /// </summary>
        RowHeaderGrandTotalCell,
        /// <summary>
        /// Column header total type
        /// </summary>
        ColumnHeaderGrandTotalCell
    }

    /// <summary>
    /// The available types of Header Expand State
    /// </summary>
    public enum PivotGridHeaderExpandStateType
    {
        /// <summary>
        /// To expand
        /// </summary>
        Expand,
        /// <summary>
        /// To collapse
        /// </summary>
        Collapse
    }

    /// <summary>
    /// The available types of PivotGridLayout
    /// </summary>
    public enum PivotGridLayout
    {
        /// <summary>
        /// Tabular layout, matched by the rpgTabular CSS class.
        /// </summary>
        Tabular,
        
        /// <summary>
        /// Compact layout, matched by the rpgCompact CSS class.
        /// </summary>
        Compact,
        
        /// <summary>
        /// Outline layout, matched by the rpgOutline CSS class.
        /// </summary>
        Outline
    }

    /// <summary>
    /// The available types of PivotGridPagerItemLocation
    /// </summary>
    public enum PivotGridPagerItemLocation
    {
        /// <summary>
        /// The pager is rendered above the grid.
        /// </summary>
        Top,
        
        /// <summary>
        /// The pager is rendered below the grid.
        /// </summary>
        Bottom
    }

    /// <summary>
    /// The available types of PivotGridPagingActionType
    /// </summary>
    public enum PivotGridPagingActionType
    {
        /// <summary>
        /// Goes to the first page
        /// </summary>
        FirstPage,
        
        /// <summary>
        /// Goes to some of the previous pages (if any)
        /// </summary>
        PreviousPages,
        
        /// <summary>
        /// Goes to the previous page
        /// </summary>
        PreviousPage,
        
        /// <summary>
        /// Goes to the next page
        /// </summary>
        NextPage,
        
        /// <summary>
        /// Goes to some of the next pages (if any)
        /// </summary>
        NextPages,
        
        /// <summary>
        /// Goes to the last page
        /// </summary>
        LastPage,
        
        /// <summary>
        /// Goes to the specified page number
        /// </summary>
        PageNumber,

        /// <summary>
        /// No specific action type
        /// </summary>
        None
    }

    /// <summary>
    /// The available types of PivotGridAdvancedPagerActionType
    /// </summary>
    public enum PivotGridAdvancedPagerActionType
    {
        /// <summary>
        /// Uses the advanced pager's go to page button, found through the _GoToPageLinkButton
        /// suffix.
        /// </summary>
        GoToPage,
        
        /// <summary>
        /// Uses the advanced pager's change page size button, found through the
        /// _ChangePageSizeLinkButton suffix.
        /// </summary>
        ChangePageSize
    }


    /// <summary>
    /// The available types of PivotGridConfigurationPanelLayoutType
    /// </summary>
    public enum PivotGridConfigurationPanelLayoutType
    {
        /// <summary>
        /// Values are distinct powers of two, 1, 2, 4 and 8, so each layout has its own bit, as in
        /// PivotGridFieldZoneType. The type has no Flags attribute, so combined values are not
        /// named.
        /// </summary>
        Stacked = 1,
        SideBySide = 2,
        TwoByTwo = 4,
        OneByFour = 8
    }

    /// <summary>
    /// The available types of PivotGridConfigurationPanelCommands
    /// </summary>
    public enum PivotGridConfigurationPanelCommands
    {
        /// <summary>
        /// Shows the change layout context menu
        /// </summary>
        ShowChangeLayoutContextMenu,

        /// <summary>
        /// The update button click
        /// </summary>
        UpdateButtonClick,

        /// <summary>
        /// Toggles the defer layout update check box, found through the _DeferLayoutUpdateCheckBox
        /// suffix.
        /// </summary>
        DeferLayoutCheck
    }
}
