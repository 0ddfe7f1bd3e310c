/*
 * Names spreadsheet editor layers and panels as const strings. The class has no access modifier,
 * so it is internal to its assembly.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    static class SpreadsheetLayersNames
    {
        public const string RadWorksheetEditor = "RadWorksheetEditor";
        public const string LeftMarginsPanel = "LeftMarginsPanel";
        public const string TopMarginsPanel = "TopMarginsPanel";
        public const string NormalWorksheetEditorPresenter = "NormalWorksheetEditorPresenter";
        public const string CellEditor = "CellEditor";
        /// <summary>
        /// Canvas layers: gridlines, cell fill, borders, values, input, resize decoration and
        /// selection.
        /// </summary>
        public const string SpreadsheetCanvas = "SpreadsheetCanvas";
        public const string Gridlines = "Gridlines";
        public const string CellFill = "CellFill";
        public const string CellBorders = "CellBorders";
        public const string CellValues = "CellValues";
        public const string CellInput = "CellInput";
        public const string ResizeDecoration = "ResizeDecoration";
        public const string Selection = "Selection";
        /// <summary>
        /// Margin names for the column and row headings.
        /// </summary>
        public const string ColumnHeadingMargin = "ColumnHeadingMargin";
        public const string RowHeadingMargin = "RowHeadingMargin";
    }
}
