using System;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Nested: each group is a row that holds its items; Flat: group headers, items and footers
    /// are rows of one list.
    /// </summary>
    public enum GroupRenderMode
    {
        Nested,
        Flat
    }

    /// <summary>
    /// What the grid does with an edited row when it loses focus.
    /// </summary>
    public enum ActionOnLostFocus
    {
        CommitEdit,
        CancelEdit,
        None
    }

    /// <summary>
    /// Where a group header shows the column aggregates (visual state names of the group header).
    /// </summary>
    public enum ColumnAggregatesAlignment
    {
        NoAlignment,
        NextToGroupKey,
        BelowGroupKey
    }

    public enum ColumnCollectionChangedAction
    {
        Add,
        Remove,
        Replace,
        Move,
        Reset
    }

    public enum ColumnReorderOptions
    {
        None,
        Default
    }

    public enum DataLoadMode
    {
        Synchronous,
        Asynchronous
    }

    public enum DropMarkAlignment
    {
        Near,
        Far
    }

    public enum FilteringMode
    {
        Popup,
        FilterRow
    }

    public enum GridLinesVisibility
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>
    /// Combined with HasFlag: what a copy puts on the clipboard.
    /// </summary>
    [Flags]
    public enum GridViewClipboardCopyMode
    {
        None = 0,
        Cells = 1,
        Header = 2,
        SkipEmptyRows = 4,
        SkipEmptyColumns = 8
    }

    /// <summary>
    /// Combined with HasFlag: where pasted values go.
    /// </summary>
    [Flags]
    public enum GridViewClipboardPasteMode
    {
        None = 0,
        Cells = 1,
        InsertNewRows = 2,
        AllSelectedCells = 4,
        AllSelectedRows = 8
    }

    public enum GridViewEditAction
    {
        Commit,
        Cancel
    }

    public enum GridViewEditOperationType
    {
        Edit,
        Insert
    }

    /// <summary>
    /// Combined flags of the user actions that start editing; Default is a click on the current
    /// cell, F2 and typing.
    /// </summary>
    [Flags]
    public enum GridViewEditTriggers
    {
        None = 0,
        CellClick = 1,
        CurrentCellClick = 2,
        F2 = 4,
        TextInput = 8,
        Default = CurrentCellClick | F2 | TextInput
    }

    public enum GridViewEditingUnit
    {
        Cell,
        Row
    }

    public enum GridViewNewRowPosition
    {
        None,
        Top,
        Bottom
    }

    public enum GridViewPinnedRowsPosition
    {
        None,
        Top,
        Bottom
    }

    public enum GridViewRowDetailsVisibilityMode
    {
        Collapsed,
        Visible,
        VisibleWhenSelected
    }

    /// <summary>
    /// Tested with bitwise and: Mixed selects both rows and cells.
    /// </summary>
    [Flags]
    public enum GridViewSelectionUnit
    {
        FullRow = 1,
        Cell = 2,
        Mixed = FullRow | Cell
    }

    /// <summary>
    /// Combined flags: when validation results are shown. Default validates in both modes.
    /// </summary>
    [Flags]
    public enum GridViewValidationMode
    {
        None = 0,
        InViewMode = 1,
        InEditMode = 2,
        Default = InViewMode | InEditMode
    }

    /// <summary>
    /// Combined flags: which validation sources the grid consults.
    /// </summary>
    [Flags]
    public enum GridViewValidationType
    {
        None = 0,
        IDataErrorInfo = 1,
        INotifyDataErrorInfo = 2,
        DataAnnotations = 4,
        All = IDataErrorInfo | INotifyDataErrorInfo | DataAnnotations,
        Default = All
    }

    public enum GroupingEventAction
    {
        Place,
        Move,
        Remove,
        Sort
    }

    /// <summary>
    /// None (and DoNotMerge) turn cell merging off.
    /// </summary>
    public enum MergedCellsDirection
    {
        None,
        DoNotMerge = None,
        Horizontal,
        Vertical
    }

    public enum ScrollUpdateMode
    {
        RealTime,
        Deferred
    }

    /// <summary>
    /// Combined flags: the parts of the grid that a property change must reach.
    /// </summary>
    [Flags]
    public enum UpdateTarget
    {
        None = 0,
        Cells = 1,
        CellsPresenter = 2,
        ColumnCollection = 4,
        ColumnHeaders = 8,
        ColumnHeadersPresenter = 16,
        Columns = 32,
        RowHeaders = 64,
        Rows = 128
    }
}

namespace Telerik.Windows.Controls
{
    public enum ExportFormat
    {
        Html,
        ExcelML,
        Text,
        Csv
    }

    /// <summary>
    /// The parts of the grid an export writer visits.
    /// </summary>
    public enum ExportElement
    {
        Table,
        HeaderRow,
        HeaderCell,
        CommonColumnHeadersRow,
        CommonColumnHeader,
        Row,
        Cell,
        GroupHeaderRow,
        GroupHeaderCell,
        GroupIndentCell,
        GroupFooterRow,
        GroupFooterCell,
        FooterRow,
        FooterCell
    }

    /// <summary>
    /// The ss:Type of an exported ExcelML cell.
    /// </summary>
    public enum ExcelMLDataType
    {
        String,
        Number,
        Boolean,
        DateTime
    }

    public enum GridViewToggleButtonPresentationMode
    {
        Arrow,
        PlusMinus
    }
}

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    /// <summary>
    /// The operator a search term starts with.
    /// </summary>
    internal enum TokenType
    {
        Plus,
        Minus,
        Quote,
        Colon
    }

    /// <summary>
    /// Whether a term must match (Positive) or must not (Negative, a leading minus).
    /// </summary>
    internal enum FilterOpeatorType
    {
        Positive,
        Negative
    }
}
