#region Using Directives

using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


#endregion // Using Directives

namespace Telerik.WebAii.Controls.Xaml
{
	#region IRadSpreadsheetEditor

	public interface IRadSpreadsheetEditor : ArtOfTest.WebAii.Controls.Xaml.IControl
	{
		#region Properties
        
        ArtOfTest.WebAii.Silverlight.FrameworkElement LeftMarginsPanel { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement TopMarginsPanel { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement NormalWorksheetEditorPresenter { get; }
               
        ArtOfTest.WebAii.Controls.Xaml.ITextBox CellEditor { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement SpreadsheetCanvas { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement GridLinesLayer { get; }
        
        ArtOfTest.WebAii.Silverlight.FrameworkElement CellFillLayer { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement CellBordersLayer { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement CellValuesLayer { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement CellInputLayer { get; }
        
        ArtOfTest.WebAii.Silverlight.FrameworkElement ResizeDecorationLayer { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement SelectionLayer { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement ColumnHeadingMarginLayer { get; }
        
        ArtOfTest.WebAii.Silverlight.FrameworkElement RowHeadingMarginLayer { get; }
		#endregion // Properties

		#region Methods

        /// <summary>
        /// Selects the cell in the given row and column and types Delete to clear its value.
        /// </summary>
        /// <param name="row">The row of the cell to use</param>
        /// <param name="column">The column of the cell to use</param>
        bool ClearValueInCell(int row, int column);

        /// <summary>
        /// Goes in edit mode of the cell in the given row and column and types the given text.
        /// </summary>
        /// <param name="text">The text to type.</param>
        /// <param name="row">The row of the cell to use</param>
        /// <param name="column">The column of the cell to use</param>
        bool TypeValueInCell(string text, int row, int column);

        /// <summary>
        /// Enters edit mode of the cell in the given row and column types the given text and types Enter.
        /// </summary>
        /// <param name="text">The text to type.</param>
        /// <param name="row">The row of the cell to use</param>
        /// <param name="column">The column of the cell to use</param>
        bool EnterValueInCell(string text, int row, int column);

        /// <summary>
        /// Selects the cell in the given row and column and types F2 in order to put it in edit mode.
        /// </summary>
        /// <param name="row">The row of the cell to use</param>
        /// <param name="column">The column of the cell to use</param>
        bool PutCellInEditMode(int row, int column);

        /// <summary>
        /// Selects the cell in the given row and column by clicking it.
        /// </summary>
        /// <param name="row">The row of the cell to use</param>
        /// <param name="column">The column of the cell to use</param>
        bool SelectCell(int row, int column);

        /// <summary>
        /// Selects the region starting in the fromCell and ending in the toCell.
        /// </summary>
        /// <param name="fromCellRow">The row of the start cell</param>
        /// <param name="fromCellColumn">The column of the start cell</param>
        /// <param name="toCellRow">The row of the end cell</param>
        /// <param name="toCellColumn">The column of the end cell</param>
        bool SelectRegion(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn);

        /// <summary>
        /// Adds the given cell to the already selected ones by clicking with Ctrl pressed.
        /// </summary>
        /// <param name="row">The row of the cell to use</param>
        /// <param name="column">The column of the cell to use</param>
        bool AddCellToSelection(int row, int column);

        /// <summary>
        /// Adds the the region starting in the fromCell and ending in the toCell to the already selected cells by clicking with Ctrl pressed.
        /// </summary>
        /// <param name="fromCellRow">The row of the start cell</param>
        /// <param name="fromCellColumn">The column of the start cell</param>
        /// <param name="toCellRow">The row of the end cell</param>
        /// <param name="toCellColumn">The column of the end cell</param>
        bool AddRegionToSelection(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn);

        /// <summary>
        /// Copies the selected cells by typing Ctrl + C
        /// </summary>
        void Copy();

        /// <summary>
        /// Cuts the selected cells by typing Ctrl + X
        /// </summary>
        void Cut();

        /// <summary>
        /// Pastes the cells after selecting the start cell and typing Ctrl + V
        /// </summary>
        void Paste();

        /// <summary>
        /// Types Tab
        /// </summary>
        void PressTab();

        /// <summary>
        /// Types Shift + Tab
        /// </summary>
        void PressShiftAndTab();

        /// <summary>
        /// Types Enter
        /// </summary>
        void PressEnter();

        /// <summary>
        /// Types Shift + Enter
        /// </summary>
        void PressShiftAndEnter();
        
        /// <summary>
        /// Gets the visual cell, which is a transmission between logical workbook cell and its visual representation on the screen.
        /// </summary>
        IVisualCell GetVisualCell(int row, int column);

		#endregion // Methods
	}

	#endregion // IRadSpreadsheetEditor

	/// <summary>
	/// Drives the worksheet editor through the mouse and keyboard; each cell action first finds the
	/// cell's screen center and does nothing if the cell cannot be placed.
	/// </summary>
	public class RadSpreadsheetEditor : ArtOfTest.WebAii.Silverlight.UI.Control, IRadSpreadsheetEditor
	{
        #region Methods

        /// <summary>
        /// Returns whatever VisualCell.Create gives for this cell, so the result can be null when
        /// the cell is out of range.
        /// </summary>
        public IVisualCell GetVisualCell(int row, int column)
        {
            return VisualCell.Create(row, column, this);
        }

        #endregion // Methods

        #region Properties

        /// <summary>
        /// Panel holding the row headings; row positions are measured from it.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.FrameworkElement LeftMarginsPanel
        {
            get { return this.Find.ByName("LeftMarginsPanel"); }
        }

        /// <summary>
        /// Panel holding the column headings; column positions are measured from it.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.FrameworkElement TopMarginsPanel
        {
            get { return this.Find.ByName("TopMarginsPanel"); }
        }

        /// <summary>
        /// All clicks and key presses go to this presenter, so it must be present for any action to
        /// work.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.FrameworkElement NormalWorksheetEditorPresenter
        {
            get { return this.Find.ByType("NormalWorksheetEditorPresenter"); }
        }

        /// <summary>
        /// Returns null when no cell editor is in the tree, which is the case unless a cell is
        /// being edited.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.ITextBox CellEditor
        {
            get
            {
                ArtOfTest.WebAii.Silverlight.FrameworkElement temp = this.Find.ByType("CellEditor");
                if (temp != null)
                {
                    return temp.CastAs<ArtOfTest.WebAii.Controls.Xaml.ITextBox>();
                }

                return null;
            }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement SpreadsheetCanvas
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("SpreadsheetCanvas"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement GridLinesLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("Gridlines"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement CellFillLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("CellFill"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement CellBordersLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("CellBorders"); }
        }
        
        public ArtOfTest.WebAii.Silverlight.FrameworkElement CellValuesLayer
        {
            // Unlike the other layers, this lookup is not restricted to a Canvas type.
            get { return this.Find.ByAutomationId("CellValues"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement CellInputLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("CellInput"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement ResizeDecorationLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("ResizeDecoration"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement SelectionLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("Selection"); }
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement ColumnHeadingMarginLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("ColumnHeadingMargin"); }
        }
        
        public ArtOfTest.WebAii.Silverlight.FrameworkElement RowHeadingMarginLayer
        {
            get { return this.Find.ByAutomationId<ArtOfTest.WebAii.Silverlight.UI.Canvas>("RowHeadingMargin"); }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Returns false without any input when the cell cannot be placed; otherwise true once
        /// Delete is sent, whether or not a value was there.
        /// </summary>
        public bool ClearValueInCell(int row, int column)
        {
            bool hasClearedCell = false;

            IVisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                // The click selects the cell so that Delete acts on it and not on an earlier
                // selection.
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Delete, 10);
                hasClearedCell = true;
            }

            return hasClearedCell;
        }

        /// <summary>
        /// Edit mode must be entered first so that a CellEditor exists to receive the text.
        /// </summary>
        public bool TypeValueInCell(string text, int row, int column)
        {
            bool hasEnteredValue = false;
            if (PutCellInEditMode(row, column))
            {
                // Typing goes to the cell editor rather than the presenter, because the text
                // belongs in the editor's box.
                ArtOfTest.WebAii.Controls.Xaml.ITextBox cellEditor = this.CellEditor;
                if (cellEditor != null)
                {
                    cellEditor.User.TypeText(text, 10);
                    hasEnteredValue = true;
                }
            }

            return hasEnteredValue;
        }

        /// <summary>
        /// Enter is sent only after the text has been typed, so the value is committed and not
        /// lost.
        /// </summary>
        public bool EnterValueInCell(string text, int row, int column)
        {
            bool hasEnteredValue = false;
            if (TypeValueInCell(text, row, column))
            {
                this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Enter, 10);
                hasEnteredValue = true;
            }

            return hasEnteredValue;
        }

        /// <summary>
        /// The click selects the cell and F2 then opens its editor; swapping the two would edit
        /// whichever cell was selected before.
        /// </summary>
        public bool PutCellInEditMode(int row, int column)
        {
            bool isInEditMode = false;

            IVisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.F2, 10);
                isInEditMode = true;
            }

            return isInEditMode;
        }

        public bool SelectCell(int row, int column)
        {
            bool hasSelectedCell = false;

            IVisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                hasSelectedCell = true;
            }

            return hasSelectedCell;
        }

        /// <summary>
        /// Drags from the center of the start cell to the center of the end cell; both cells must
        /// be placed, or nothing is done and false is returned.
        /// </summary>
        public bool SelectRegion(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn)
        {
            bool hasSelectedRegion = false;

            IVisualCell fromVisualCell = VisualCell.Create(fromCellRow, fromCellColumn, this);
            if (fromVisualCell != null)
            {
                IVisualCell toVisualCell = VisualCell.Create(toCellRow, toCellColumn, this);
                if (toVisualCell != null)
                {
                    // DragTo takes the end point as an offset from the start; for centers (50, 30)
                    // and (150, 70) the offset is (100, 40).
                    int toSelectionPositionOffsetX = toVisualCell.CellCenter.X - fromVisualCell.CellCenter.X;
                    int toSelectionPositionOffsetY = toVisualCell.CellCenter.Y - fromVisualCell.CellCenter.Y;
                    this.NormalWorksheetEditorPresenter.User.DragTo(toSelectionPositionOffsetX, toSelectionPositionOffsetY, fromVisualCell.CellCenter.X, fromVisualCell.CellCenter.Y, OffsetReference.TopLeftCorner);

                    hasSelectedRegion = true;
                }
            }

            return hasSelectedRegion;
        }
        
        /// <summary>
        /// Control is held only for the length of the click, so the cell is added to the selection
        /// instead of replacing it.
        /// </summary>
        public bool AddCellToSelection(int row, int column)
        {
            bool hasAddedCell = false;

            IVisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                this.NormalWorksheetEditorPresenter.User.KeyDown(Keys.Control);
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                this.NormalWorksheetEditorPresenter.User.KeyUp(Keys.Control);
                hasAddedCell = true;
            }

            return hasAddedCell;
        }
        
        /// <summary>
        /// Same drag as SelectRegion, but with Control held so the region is added to the current
        /// selection.
        /// </summary>
        public bool AddRegionToSelection(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn)
        {
            bool hasAddedRegion = false;

            IVisualCell fromVisualCell = VisualCell.Create(fromCellRow, fromCellColumn, this);
            if (fromVisualCell != null)
            {
                IVisualCell toVisualCell = VisualCell.Create(toCellRow, toCellColumn, this);
                if (toVisualCell != null)
                {
                    int toSelectionPositionOffsetX = toVisualCell.CellCenter.X - fromVisualCell.CellCenter.X;
                    int toSelectionPositionOffsetY = toVisualCell.CellCenter.Y - fromVisualCell.CellCenter.Y;
                    
                    // Control must go down before the drag starts and up only after it ends, or
                    // the new region replaces the selection.
                    this.NormalWorksheetEditorPresenter.User.KeyDown(Keys.Control);
                    this.NormalWorksheetEditorPresenter.User.DragTo(toSelectionPositionOffsetX, toSelectionPositionOffsetY, fromVisualCell.CellCenter.X, fromVisualCell.CellCenter.Y, OffsetReference.TopLeftCorner);
                    this.NormalWorksheetEditorPresenter.User.KeyUp(Keys.Control);
                    
                    hasAddedRegion = true;
                }
            }

            return hasAddedRegion;
        }

        /// <summary>
        /// Acts on whatever is currently selected; select cells first.
        /// </summary>
        public void Copy()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Control | Keys.C, 10);
        }

        public void Cut()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Control | Keys.X, 10);
        }
        
        /// <summary>
        /// Pastes at the current selection, so select the target start cell before calling this.
        /// </summary>
        public void Paste()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Control | Keys.V, 10);
        }

        public void PressTab()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Tab, 10);
        }

        public void PressShiftAndTab()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Tab | Keys.Shift, 10);
        }

        public void PressEnter()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Enter, 10);
        }

        public void PressShiftAndEnter()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Enter | Keys.Shift, 10);
        }

        #endregion // Methods
    }
}
