/*
 * Holds the element names used to reach the spreadsheet's worksheet editor, its margin panels and
 * its drawing layers. Each value is the same string as its member name, so a new entry should keep
 * that pattern. The class is internal, so only code in this assembly can use these names.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
	/// The <c>SpreadsheetLayersNames</c> class contains default names for the parts and layers of the Spreadsheet control.
	/// </summary>
	internal static class SpreadsheetLayersNames
	{
        public const string RadWorksheetEditor = "RadWorksheetEditor";
        public const string LeftMarginsPanel = "LeftMarginsPanel";
        public const string TopMarginsPanel = "TopMarginsPanel";
        public const string NormalWorksheetEditorPresenter = "NormalWorksheetEditorPresenter";
        public const string CellEditor = "CellEditor";
        public const string SpreadsheetCanvas = "SpreadsheetCanvas";
        public const string Gridlines = "Gridlines";
        public const string CellFill = "CellFill";
        public const string CellBorders = "CellBorders";
        public const string CellValues = "CellValues";
        public const string CellInput = "CellInput";
        public const string ResizeDecoration = "ResizeDecoration";
        public const string Selection = "Selection";
        /// <summary>
        /// The two heading margins come after the layer names; like every other entry, each value
        /// repeats its member name.
        /// </summary>
        public const string ColumnHeadingMargin = "ColumnHeadingMargin";
        public const string RowHeadingMargin = "RowHeadingMargin";
	}
}
