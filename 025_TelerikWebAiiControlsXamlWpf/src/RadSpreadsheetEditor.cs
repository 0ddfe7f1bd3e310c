/*
 * Automates a spreadsheet worksheet editor by turning row and column indices into mouse clicks,
 * drags and key presses. Each cell operation first asks VisualCell.Create for the cell. A null
 * result makes the method return false without sending any input; otherwise the action goes to the
 * worksheet presenter at the cell's center. Typing builds on edit mode: TypeValueInCell calls
 * PutCellInEditMode and then types into the cell editor, and EnterValueInCell adds Enter after
 * that. The named panels and canvas layers are looked up afresh on every access.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using Keys = System.Windows.Forms.Keys;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadSpreadsheetEditor : Control, IRadSpreadsheetEditor
    {
        /// <summary>
        /// Returns whatever VisualCell.Create gives; the methods below check that result for null
        /// before acting.
        /// </summary>
        public IVisualCell GetVisualCell(int row, int column)
        {
            return VisualCell.Create(row, column, this);
        }

        public FrameworkElement LeftMarginsPanel
        {
            get
            {
                return this.Find.ByName("LeftMarginsPanel");
            }
        }

        public FrameworkElement TopMarginsPanel
        {
            get
            {
                return this.Find.ByName("TopMarginsPanel");
            }
        }

        public FrameworkElement NormalWorksheetEditorPresenter
        {
            get
            {
                // Every click and key press in this class targets this presenter, so selection and
                // editing input goes to the worksheet area rather than to the editor as a whole.
                return this.Find.ByType("NormalWorksheetEditorPresenter");
            }
        }

        public ITextBox CellEditor
        {
            get
            {
                // Searched by type on each read; when none is found the property returns null
                // instead of casting, and TypeValueInCell relies on that to report failure.
                FrameworkElement cellEditor = this.Find.ByType("CellEditor");
                if (cellEditor != null)
                {
                    return cellEditor.CastAs<ITextBox>(); 
                }
                return null;
            }
        }

        public FrameworkElement SpreadsheetCanvas
        {
            get
            {
                // The layer properties search descendants by automation id, and all but CellValues
                // also restrict the match to the Canvas type.
                return this.Find.ByAutomationId<Canvas>("SpreadsheetCanvas");
            }
        }

        public FrameworkElement GridLinesLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("Gridlines");
            }
        }

        public FrameworkElement CellFillLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("CellFill");
            }
        }

        public FrameworkElement CellBordersLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("CellBorders");
            }
        }

        public FrameworkElement CellValuesLayer
        {
            get
            {
                return this.Find.ByAutomationId("CellValues");
            }
        }

        public FrameworkElement CellInputLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("CellInput");
            }
        }

        public FrameworkElement ResizeDecorationLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("ResizeDecoration");
            }
        }

        public FrameworkElement SelectionLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("Selection");
            }
        }

        public FrameworkElement ColumnHeadingMarginLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("ColumnHeadingMargin");
            }
        }

        public FrameworkElement RowHeadingMarginLayer
        {
            get
            {
                return this.Find.ByAutomationId<Canvas>("RowHeadingMargin");
            }
        }

        public bool ClearValueInCell(int row, int column)
        {
            // Clears by selecting the cell with a click and then pressing Delete; the click comes
            // first so the key acts on this cell rather than the previous selection.
            bool cleared = false;
            VisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Delete);
                cleared = true;
            }
            return cleared;
        }

        public bool TypeValueInCell(string text, int row, int column)
        {
            bool typed = false;
            // PutCellInEditMode must succeed first, and the cell editor must then be found;
            // otherwise nothing is typed and false is returned.
            if (this.PutCellInEditMode(row, column))
            {
                ITextBox cellEditor = this.CellEditor;
                if (cellEditor != null)
                {
                    // Text goes to the cell editor itself, not to the presenter, so it lands in
                    // the open edit box.
                    cellEditor.User.TypeText(text);
                    typed = true;
                }
            }
            return typed;
        }

        public bool EnterValueInCell(string text, int row, int column)
        {
            bool entered = false;
            // Enter is sent only after typing succeeded; if the cell or editor was not found,
            // nothing is pressed and false is returned.
            if (this.TypeValueInCell(text, row, column))
            {
                this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Enter);
                entered = true;
            }
            return entered;
        }

        public bool PutCellInEditMode(int row, int column)
        {
            bool putInEditMode = false;
            VisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                // The click selects the cell and F2 opens it for editing; true means both inputs
                // were sent, not that the editor appeared, which is why TypeValueInCell checks
                // CellEditor afterwards.
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.F2);
                putInEditMode = true;
            }
            return putInEditMode;
        }

        public bool SelectCell(int row, int column)
        {
            bool selected = false;
            // Unlike the editing methods, only a click is sent here, with no key press.
            VisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                selected = true;
            }
            return selected;
        }

        public bool SelectRegion(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn)
        {
            bool selected = false;
            // The end cell is resolved only if the start cell was found; both must exist before
            // any input is sent.
            VisualCell visualCellFrom = VisualCell.Create(fromCellRow, fromCellColumn, this);
            if (visualCellFrom != null)
            {
                VisualCell visualCellTo = VisualCell.Create(toCellRow, toCellColumn, this);
                if (visualCellTo != null)
                {
                    // The first two arguments are the offset from the start cell's center to the
                    // end cell's center, and the last two are the start center; for centers (40,
                    // 10) and (120, 50) the call receives 80, 40, 40, 10.
                    this.NormalWorksheetEditorPresenter.User.DragTo(visualCellTo.CellCenter.X - visualCellFrom.CellCenter.X, visualCellTo.CellCenter.Y - visualCellFrom.CellCenter.Y, visualCellFrom.CellCenter.X, visualCellFrom.CellCenter.Y, OffsetReference.TopLeftCorner);
                    selected = true;
                }
            }
            return selected;
        }

        public bool AddCellToSelection(int row, int column)
        {
            bool selected = false;
            VisualCell visualCell = VisualCell.Create(row, column, this);
            if (visualCell != null)
            {
                // Control is held around the click and released afterwards, so the click adds to
                // the existing selection and the modifier is not left down for later input.
                this.NormalWorksheetEditorPresenter.User.KeyDown(Keys.Control);
                this.NormalWorksheetEditorPresenter.User.Click(MouseClickType.LeftClick, visualCell.CellCenter);
                this.NormalWorksheetEditorPresenter.User.KeyUp(Keys.Control);
                selected = true;
            }
            return selected;
        }

        public bool AddRegionToSelection(int fromCellRow, int fromCellColumn, int toCellRow, int toCellColumn)
        {
            bool selected = false;
            VisualCell visualCellFrom = VisualCell.Create(fromCellRow, fromCellColumn, this);
            if (visualCellFrom != null)
            {
                VisualCell visualCellTo = VisualCell.Create(toCellRow, toCellColumn, this);
                if (visualCellTo != null)
                {
                    // Same drag as SelectRegion, wrapped in Control down and up so the region is
                    // added to the current selection.
                    this.NormalWorksheetEditorPresenter.User.KeyDown(Keys.Control);
                    this.NormalWorksheetEditorPresenter.User.DragTo(visualCellTo.CellCenter.X - visualCellFrom.CellCenter.X, visualCellTo.CellCenter.Y - visualCellFrom.CellCenter.Y, visualCellFrom.CellCenter.X, visualCellFrom.CellCenter.Y, OffsetReference.TopLeftCorner);
                    this.NormalWorksheetEditorPresenter.User.KeyUp(Keys.Control);
                    selected = true;
                }
            }
            return selected;
        }

        public void Copy()
        {
            // The Keys value combines the C key code with the Control modifier flag, sending the
            // shortcut as one key press; Cut and Paste do the same with X and V.
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.C | Keys.Control);
        }

        public void Cut()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.X | Keys.Control);
        }

        public void Paste()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.V | Keys.Control);
        }

        public void PressTab()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Tab);
        }

        public void PressShiftAndTab()
        {
            // Shift is combined with Tab as a modifier flag in one key press, as in the shortcut
            // methods above.
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Tab | Keys.Shift);
        }

        public void PressEnter()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Enter);
        }

        public void PressShiftAndEnter()
        {
            this.NormalWorksheetEditorPresenter.User.KeyPress(Keys.Enter | Keys.Shift);
        }
    }
}
