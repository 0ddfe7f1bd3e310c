/*
 * Describes a test-automation view of a spreadsheet editor control. It exposes its margin panels,
 * presenter, canvas and drawing layers as FrameworkElement handles, plus a cell editor text box.
 * Row/column-addressed actions edit and select cells, and further actions handle the clipboard and
 * the Tab and Enter keys.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	using System.Windows.Forms;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	using Button = ArtOfTest.WebAii.Silverlight.UI.Button;

	#endregion // Imports

	public interface IRadSpreadsheetEditor : IControl
	{
        /// <summary>
        /// Each FrameworkElement property exposes one visual part of the editor, so a test can
        /// inspect or act on that part directly.
        /// </summary>
        FrameworkElement LeftMarginsPanel { get; }
        
        FrameworkElement TopMarginsPanel { get; }
        
        FrameworkElement NormalWorksheetEditorPresenter { get; }

        FrameworkElement SpreadsheetCanvas { get; }

        FrameworkElement GridLinesLayer { get; }
               
        FrameworkElement CellFillLayer { get; }

        FrameworkElement CellBordersLayer { get; }
        
        FrameworkElement CellValuesLayer { get; }
       
        FrameworkElement CellInputLayer { get; }
        
        FrameworkElement ResizeDecorationLayer { get; }
        
        FrameworkElement SelectionLayer { get; }
        
        FrameworkElement ColumnHeadingMarginLayer { get; }
        
        FrameworkElement RowHeadingMarginLayer { get; }

        ITextBox CellEditor { get; }

        /// <summary>
        /// Returns the IVisualCell at the given row and column, which carries its own indices,
        /// size, center point and selection checks.
        /// </summary>
        IVisualCell GetVisualCell(int row, int column);

        bool ClearValueInCell(int row, int column);
        
        /// <summary>
        /// Text comes before the row and column here and in EnterValueInCell; like the other cell
        /// actions, both report their outcome as a bool.
        /// </summary>
        bool TypeValueInCell(string text, int row, int column);

        bool EnterValueInCell(string text, int row, int column);
        
        bool PutCellInEditMode(int row, int column);
        
        bool SelectCell(int row, int column);

        /// <summary>
        /// A region is given by its two corner cells, from (fromCellRow, fromCellColumn) to
        /// (toCellRow, toCellColumn); AddRegionToSelection takes the same four values.
        /// </summary>
        bool SelectRegion(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn);

        bool AddCellToSelection(int row, int column);

        bool AddRegionToSelection(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn);
        
        void Copy();
        
        void Cut();
        
        void Paste();
        
        void PressTab();
        
        void PressShiftAndTab();
        
        void PressEnter();

        void PressShiftAndEnter();
    }
}
