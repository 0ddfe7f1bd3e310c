/*
 * Shows a test's built-in data table in a DataGridView and lets the user edit it. LoadTest or the
 * create button binds a CustomizableDataTable through Initialize, which hooks table and grid
 * events and enables the toolbar. UnBind and Detach undo that wiring, and SetUI(true) drops the
 * binding and disables the controls. Cell edits, column renames, deletes and resizes go into the
 * table and then call the test's OnTestChanged, while column value changes also raise DataChanged.
 * Right clicks store the clicked row or column index in a context menu's Tag, which the menu item
 * handlers read back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Data;
using System.Data;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using ArtOfTest.Common.Design.UI;
using System.Globalization;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common;
using static ArtOfTest.Common.TraceInfo;

namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    /// <summary>
    /// Holds the shown test in _test and its bound table in _dataTable, and most handlers use both.
    /// </summary>
    internal class TestDataViewer : UserControl
    {
        /// <summary>
        /// Upper limit on columns, used by UpdateUIGrid's range check and by the column growth in
        /// paste.
        /// </summary>
        private const int MAX_COLUMN_COUNT = 50;

        /// <summary>
        /// Builds the designer controls, hooks grid events and menu items, and creates one rename
        /// dialog for reuse. It starts disabled with no table until LoadTest or the create button
        /// binds one.
        /// </summary>
        public TestDataViewer()
        {
            InitializeComponent();

            InitializeDataGrid();

            deleteColumnToolStripMenuItem.Click += new EventHandler(deleteColumnToolStripMenuItem_Click);
            renameColumnToolStripMenuItem.Click += new EventHandler(renameColumnToolStripMenuItem_Click);
            deleteRowItem.Click += new EventHandler(deleteRowItem_Click);

            _renameForm = new RenameColumnForm();
            _renameForm.StartPosition = FormStartPosition.CenterParent;

            SetUI(true);
            
            btnHelp.ToolTipText = "Read more about using data in tests.";
            // Copied cells leave out header text, so copied text holds only cell values, as
            // PasteFromClipboardContent expects.
            dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
        }
        /// <summary>
        /// Detach removes exactly these handlers, so the two lists must stay in step.
        /// </summary>
        public void InitializeDataGrid()
        {
            dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_ColumnHeaderMouseClick);
            dataGridView1.CellMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_CellMouseClick);
            dataGridView1.RowHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_RowHeaderMouseClick);
            dataGridView1.ColumnAdded += new DataGridViewColumnEventHandler(dataGridView1_ColumnAdded);
            dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridView1_RowsAdded);
            dataGridView1.KeyDown += new KeyEventHandler(dataGridView1_KeyDown);
            dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
        }

        /// <summary>
        /// Handling DataError stops DataGridView from showing its default error dialog for bad cell
        /// values.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
           
        }

        /// <summary>
        /// Scrolls to a newly added row. When the added index equals the table's row count plus
        /// one, the DataRow bound to the grid row above it is passed to Rows.Add. Example: the
        /// table has 3 rows and the grid reports row 4, so 4 == 3 + 1 and grid row 3's row is
        /// added. Exceptions are reported, not rethrown.
        /// </summary>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                if (e.RowIndex > -1)
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = e.RowIndex;
                    if (e.RowIndex == _dataTable.Rows.Count + 1)
                        _dataTable.Rows.Add((((DataRowView)(dataGridView1.Rows[e.RowIndex - 1].DataBoundItem)).Row));
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex); 
            }
        }

         /// <summary>
         /// Makes every column unsortable, including ones generated by binding, so grid row indexes
         /// keep matching table row indexes as deleteRowItem_Click expects.
         /// </summary>
         private void dataGridView1_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
         {
             e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
         }

        /// <summary>
        /// A right click stores the row index in the row menu's Tag for Delete Row. A left click
        /// switches to row-header selection and selects the row. Index -1 is the top-left header
        /// cell; it is skipped for selection, and the delete handler ignores it.
        /// </summary>
        private void dataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    rowContextMenu.Tag = e.RowIndex;
                    rowContextMenu.Show(Cursor.Position);
                }
                else if (e.Button == MouseButtons.Left && e.RowIndex != -1)
                {
                    dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                    dataGridView1.Rows[e.RowIndex].Selected = true;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);  
            }
        }

        /// <summary>
        /// A right click on a cell opens the same row menu, so Delete Row acts on that cell's row.
        /// </summary>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    rowContextMenu.Tag = e.RowIndex;
                    rowContextMenu.Show(Cursor.Position);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        /// <summary>
        /// Draws the 1-based row number in each row header, 16 px right and 4 px down from the
        /// row's corner, so row index 0 shows "1".
        /// </summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(dataGridView1.RowHeadersDefaultCellStyle.ForeColor))
            {
                e.Graphics.DrawString((e.RowIndex + 1).ToString(CultureInfo.CurrentUICulture), e.InheritedRowStyle.Font, b, e.RowBounds.Location.X + 16, e.RowBounds.Location.Y + 4);
            }
        }

        public void CopyToClipboardContent()
        {
            DataObject dataObj = dataGridView1.GetClipboardContent();
            ClipboardWrapper.SetDataObject(dataObj);
        }

        /// <summary>
        /// Pastes tab- and newline-separated clipboard text, starting at the current cell. The
        /// table first grows rows, and then columns per line up to MAX_COLUMN_COUNT, so that the
        /// block fits. Exceptions are reported, not rethrown.
        /// </summary>
        public void PasteFromClipboardContent()
        {
            try
            {
                // With no current cell there is no place to start the paste, so the user is warned
                // and nothing changes.
                if (dataGridView1.CurrentCell == null)
                {
                    MessageBoxes.ShowWarningDialog("Please select a cell(s) to paste data into.", MessageBoxButtons.OK);
                    return;
                }

                string clipboardString = ClipboardWrapper.GetText();
                string[] rows = clipboardString.Split('\n');


                int currentRow = dataGridView1.CurrentCell.RowIndex;
                int currentCol = dataGridView1.CurrentCell.ColumnIndex;

                // RowCount includes the grid's trailing new row. Example: 5 grid rows, current row
                // 3 and 4 lines: 4 >= 2, so 2 rows are missing and 3 are added.
                if (rows.Length >= (dataGridView1.RowCount - currentRow))
                {
                    int numOfNewRowsNeeded = rows.Length - (dataGridView1.RowCount - currentRow);
                    _dataTable.AddRows(numOfNewRowsNeeded + 1); // Add one for the new empty row at the end
                }

                foreach (string s in rows)
                {
                    // Stops at the first empty line, such as the one after a trailing newline, or
                    // past the last grid row.
                    if (currentRow >= dataGridView1.RowCount || s.Length <= 0)
                        break;
                    string[] cells = s.Split('\t');

                    // Example: 3 columns, current column 1 and 4 cells: 4 > 2, so 2 columns are
                    // added. With 49 columns and 5 needed, the cap cuts this to 1, making 50.
                    if (cells.Length > _dataTable.Columns.Count - currentCol)
                    {
                        int numOfNewColsNeeded = cells.Length - (dataGridView1.ColumnCount - currentCol);
                        if (numOfNewColsNeeded + dataGridView1.ColumnCount > MAX_COLUMN_COUNT)
                            numOfNewColsNeeded = MAX_COLUMN_COUNT - dataGridView1.ColumnCount;
                        _dataTable.AddColumns(numOfNewColsNeeded);
                    }

                    for (int i = 0; i < cells.GetLength(0); ++i)
                    {
                        // Cells past the last column, left over after the cap, are dropped.
                        if (currentCol + i >= dataGridView1.ColumnCount)
                            break;
                        // Writes through the grid so the bound table gets the value; Trim also
                        // removes a carriage return left by CRLF line ends.
                        dataGridView1[currentCol + i, currentRow].Value = cells[i].Trim();
                    }
                    currentRow++;
                }
                // Commits the current cell's pending edit so it reaches the table.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        /// <summary>
        /// Ctrl+C is marked handled so the grid does not process the key further. Ctrl+V leaves
        /// Handled unset.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                CopyToClipboardContent();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                PasteFromClipboardContent();
            }
        }

        public bool IsCellSelected
        {
            get { return dataGridView1.SelectedCells.Count > 0; }
        }

        /// <summary>
        /// A right click stores the column index in the column menu's Tag for Rename and Delete. A
        /// left click selects the column. ColumnIndex -1 is the row-header column and is ignored.
        /// </summary>
        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.ColumnIndex != -1)
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        gridContextMenu.Tag = e.ColumnIndex;
                        gridContextMenu.Show(Cursor.Position);
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        dataGridView1.Columns[e.ColumnIndex].Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        #region Rename

        /// <summary>
        /// Deletes the row whose index the row menu's Tag holds. EnsureEndEdit commits a pending
        /// cell edit first. The RowDeleted handler then marks the test changed.
        /// </summary>
        private void deleteRowItem_Click(object sender, EventArgs e)
        {
            try
            {
                int rowIndex = (int)rowContextMenu.Tag;
                // An index equal to Rows.Count is the grid's new-row placeholder, and -1 is a
                // header, so neither is deleted.
                if (rowIndex < _dataTable.Rows.Count && rowIndex != -1)
                {
                    EnsureEndEdit();
                    _dataTable.Rows[rowIndex].Delete();
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        /// <summary>
        /// Binds the test's built-in table only when it has one. Otherwise _dataTable and the
        /// enabled state stay as they were, and only _test is replaced.
        /// </summary>
        public void LoadTest(Test test)
        {
            if (test.DataInfo.HasBuiltInGrid)
            {
                _dataTable = test.DataInfo.BuiltInDocument;
                Initialize();
            }

            _test = test;
        }

        /// <summary>
        /// Unbinds the table, removes the handlers InitializeDataGrid added, disposes the grid and
        /// drops the test. Dispose also calls it. An ArgumentOutOfRangeException from disposing the
        /// grid is ignored.
        /// </summary>
        public void Detach()
        {
            UnBind();

            dataGridView1.ColumnHeaderMouseClick -= new DataGridViewCellMouseEventHandler(dataGridView1_ColumnHeaderMouseClick);
            dataGridView1.CellMouseClick -= new DataGridViewCellMouseEventHandler(dataGridView1_CellMouseClick);
            dataGridView1.RowHeaderMouseClick -= new DataGridViewCellMouseEventHandler(dataGridView1_RowHeaderMouseClick);
            dataGridView1.ColumnAdded -= new DataGridViewColumnEventHandler(dataGridView1_ColumnAdded);
            dataGridView1.RowsAdded -= new DataGridViewRowsAddedEventHandler(dataGridView1_RowsAdded);
            dataGridView1.KeyDown -= new KeyEventHandler(dataGridView1_KeyDown);
            dataGridView1.DataError -= new DataGridViewDataErrorEventHandler(dataGridView1_DataError);

            try { dataGridView1.Dispose(); }
            catch (ArgumentOutOfRangeException) { }

            _test = null;
        }
        /// <summary>
        /// Reverses Initialize: unhooks the table and grid handlers, clears the grid's source and
        /// disables the controls. It does nothing when no table is bound, so a second call has no
        /// effect.
        /// </summary>
        public void UnBind()
        {
            if (_dataTable != null)
            {
                _dataTable.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_dataTable_PropertyChanged);
                _dataTable.ColumnChanged -= new DataColumnChangeEventHandler(_dataTable_ColumnChanged);
                _dataTable.RowDeleted -= new DataRowChangeEventHandler(_dataTable_RowDeleted);
                dataGridView1.CurrentCellDirtyStateChanged -= new EventHandler(dataGridView1_CurrentCellDirtyStateChanged);

                dataGridView1.DataSource = null;
                _dataTable = null;
                SetUI(true);
            }
        }

        /// <summary>
        /// Prefills the shared dialog with the name of the column stored by the header right click.
        /// On OK, a name already in the table gets an error dialog, and keeping the old name counts
        /// as one. Otherwise pending edits are committed, the column is renamed and the test is
        /// marked changed.
        /// </summary>
        private void renameColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int colIndex = (int)gridContextMenu.Tag;
                string oldName = _dataTable.Columns[colIndex].ColumnName;
                _renameForm.NewName = oldName;

                DialogResult result = _renameForm.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    try
                    {
                        if (!_dataTable.Columns.Contains(_renameForm.NewName))
                        {
                            EnsureEndEdit();
                            _dataTable.Columns[colIndex].ColumnName = _renameForm.NewName;
                            _test.OnTestChanged();
                        }
                        else
                        {
                            MessageBoxes.ShowErrorDialog(string.Format("Column name already exists '{0}'.", _renameForm.NewName), MessageBoxButtons.OK); 
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        #endregion Rename

        #region Delete

        /// <summary>
        /// Removes the column stored by the header right click, by its name, after committing
        /// pending edits. It then refreshes the column-count box from the table and marks the test
        /// changed.
        /// </summary>
        private void deleteColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int colIndex = (int)gridContextMenu.Tag;
                EnsureEndEdit();

                _dataTable.RemoveColumn(_dataTable.Columns[colIndex].ColumnName);
                colCount.Text = _dataTable.Columns.Count.ToString();
                _test.OnTestChanged();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        #endregion Delete

        #region UI Updates and events

        /// <summary>
        /// Shows the table's ErrorMessage in the status bar whenever any table property changes.
        /// </summary>
        private void _dataTable_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            errorText.Text = _dataTable.ErrorMessage;
        }

        private void btnUpdateColumns_Click(object sender, EventArgs e)
        {
            UpdateUIGrid();
        }

        /// <summary>
        /// Asks first; on Yes the test loses its built-in table and the viewer is disabled.
        /// </summary>
        private void btnRemoveTable_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBoxes.ShowDialog("Are you sure you want to delete the data in the grid?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dr == DialogResult.Yes)
                ClearTestData();
        }

        /// <summary>
        /// Asks before replacing only when a table is bound. The new table becomes the test's
        /// built-in document with data type BuiltInGrid before Initialize binds it. It needs _test,
        /// so LoadTest must have run.
        /// </summary>
        private void btnCreateNew_Click(object sender, EventArgs e)
        {
            if (_dataTable == null || 
                (_dataTable != null && MessageBoxes.ShowWarningDialog("Are you sure you want to recreate the table and lose all the current data?",
                    MessageBoxButtons.YesNo) == DialogResult.Yes))
            {
                _dataTable = null; // To erase old columns
                _dataTable = new ArtOfTest.Common.Design.Data.CustomizableDataTable(5, 1);
                _test.DataInfo.BuiltInDocument = _dataTable;
                _test.DataInfo.DataType = TestDataType.BuiltInGrid;

                Initialize();
            }
        }

        /// <summary>
        /// Runs on each column value change in the table, raising DataChanged and then marking the
        /// test changed.
        /// </summary>
        private void _dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);

            _test.OnTestChanged();
        }

        /// <summary>
        /// Applies the column count typed in the toolbar box. An empty box does nothing, and text
        /// that is not an integer in 0..50 shows an error in the status bar. 0 asks to clear the
        /// whole table, a smaller count asks before removing the difference, and a larger or equal
        /// count adds columns without asking.
        /// </summary>
        private void UpdateUIGrid()
        {
            if (!string.IsNullOrEmpty(colCount.Text))
            {
                int numberOfColumns;
                if (Int32.TryParse(colCount.Text, out numberOfColumns) && numberOfColumns >= 0 && numberOfColumns <= MAX_COLUMN_COUNT)
                {
                    if (numberOfColumns == 0)
                    {
                        DialogResult dr = MessageBoxes.ShowDialog("Are you sure you want to delete the data in the grid?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dr == DialogResult.Yes)
                            ClearTestData();
                        return;
                    }

                    int currNumOfCols = _dataTable.Columns.Count;
                    // Target minus current, so a negative value means removal. Example: 5 columns
                    // and 3 typed gives -2, so 2 are removed after Yes; 8 typed adds 3; 5 typed
                    // adds 0 and still marks the test changed.
                    int numColsToDelete = numberOfColumns - currNumOfCols;

                    if (numColsToDelete < 0)
                    {
                        DialogResult result = MessageBoxes.ShowWarningDialog("Are you sure you want to remove columns?", MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Yes)
                        {
                            _dataTable.RemoveColumns(Math.Abs(numColsToDelete));
                            _test.OnTestChanged();
                        }
                    }
                    else
                    {
                        _dataTable.AddColumns(numColsToDelete);
                        _test.OnTestChanged();
                    }
                   
                    // Cleared even when the user declines the removal.
                    errorText.Text = "";
                }
                else
                {
                    errorText.Text = string.Format("Invalid column value '{0}'. Column value must be an integer between 1-{1}", colCount.Text, MAX_COLUMN_COUNT);
                }
            }
        }

        /// <summary>
        /// Detaches the built-in table from the test and blanks its key. The test then recomputes
        /// its data type and is marked changed, and the viewer is disabled.
        /// </summary>
        private void ClearTestData()
        {
            _test.DataInfo.BuiltInDocument = null;
            _test.DataInfo.BuiltInDocumentKey = string.Empty;
            _test.DataInfo.UpdateDataType();
            _test.OnTestChanged();
            SetUI(true);
        }

        /// <summary>
        /// Requires _dataTable to be set. It hooks the handlers UnBind removes, shows the column
        /// count, binds the grid and enables the controls. Exceptions are reported, not rethrown.
        /// </summary>
        private void Initialize()
        {
            try
            {
                _dataTable.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_dataTable_PropertyChanged);
                _dataTable.ColumnChanged += new DataColumnChangeEventHandler(_dataTable_ColumnChanged);
                _dataTable.RowDeleted += new DataRowChangeEventHandler(_dataTable_RowDeleted);
                dataGridView1.CurrentCellDirtyStateChanged += new EventHandler(dataGridView1_CurrentCellDirtyStateChanged);

                colCount.Text = _dataTable.Columns.Count.ToString();
                // Binding generates the grid columns, and the ColumnAdded handler makes each one
                // unsortable.
                dataGridView1.DataSource = _dataTable;

                SetUI(false); // Enable the UI
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        /// <summary>
        /// Raised with this viewer as sender and empty args after each column value change in the
        /// bound table.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// While a cell is dirty, commits the edit at once so the table sees each change. The
        /// editing TextBox is read through a non-public DataGridViewTextBoxCell property. That lets
        /// the caret position and selection length be saved before the commit and restored after
        /// it, so the caret stays where the user was typing.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
            {
                // For validation on each character stroke to work.
                TextBox tb = (typeof(DataGridViewTextBoxCell).InvokeMember(
                                "EditingTextBox",
                                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty,
                                null, dataGridView1.CurrentCell, null)) as TextBox;
                int selStart = tb.SelectionStart;
                int selLength = tb.SelectionLength;
                // Commit the value immediately.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);

                tb.SelectionLength = selLength;
                tb.SelectionStart = selStart;
            }
        }

        /// <summary>
        /// Marks the test changed only when a test is loaded.
        /// </summary>
        private void _dataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            if (_test != null)
                _test.OnTestChanged();
        }


        /// <summary>
        /// true disables the column box, the update and remove buttons and the grid, clears the
        /// grid's source and forgets _dataTable. false only re-enables them, because Initialize
        /// binds the source before calling it. btnCreateNew is not touched, so a table can be
        /// created in either state.
        /// </summary>
        private void SetUI(bool disable)
        {
            if (disable)
            {
                colCount.Enabled = false;
                btnUpdateColumns.Enabled = false;
                btnRemoveTable.Enabled = false;
                dataGridView1.DataSource = null;
                dataGridView1.Enabled = false;
                _dataTable = null;
            }
            else
            {
                colCount.Enabled = true;
                btnUpdateColumns.Enabled = true;
                btnRemoveTable.Enabled = true;
                dataGridView1.Enabled = true;
            }
        }

        /// <summary>
        /// Ends the current edit on the grid's binding source through its CurrencyManager, so a
        /// half-edited row reaches the table before rows are deleted or columns are renamed or
        /// removed. Without a manager nothing happens.
        /// </summary>
        public void EnsureEndEdit()
        {
            CurrencyManager cm = dataGridView1.BindingContext[dataGridView1.DataSource, dataGridView1.DataMember] as CurrencyManager;
            if (cm != null)
                cm.EndCurrentEdit();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens a help topic through the current orchestrator; the designer keeps this button
            // hidden.
            Orchestrator.Current.LoadHelpTopic("8");
        }

        #endregion UI Updates

        #region Member Variables

        /// <summary>
        /// Set by LoadTest and cleared by Detach; handlers use it to report changes.
        /// </summary>
        private Test _test;
        /// <summary>
        /// Null whenever the controls are disabled, because SetUI(true) clears it.
        /// </summary>
        private ArtOfTest.Common.Design.Data.CustomizableDataTable _dataTable;
        /// <summary>
        /// Created once in the constructor and reused for each rename.
        /// </summary>
        private RenameColumnForm _renameForm;

        #endregion Member Variables

        /// <summary>
        /// Designer components are disposed only when disposing is true, but Detach runs in either
        /// case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            Detach();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Internal rather than private, so other types in the assembly can reach the grid.
        /// </summary>
        internal DataGridView dataGridView1;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Read by UpdateUIGrid, and refreshed from the table after binding or a column delete.
        /// </summary>
        private ToolStripTextBox colCount;
        private StatusStrip statusStrip1;
        /// <summary>
        /// Shows the table's error message and column-count errors.
        /// </summary>
        private ToolStripStatusLabel errorText;
        private ToolStripButton btnUpdateColumns;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnCreateNew;
        private ToolStripButton btnRemoveTable;
        /// <summary>
        /// Column-header menu whose Tag holds the clicked column index.
        /// </summary>
        private ContextMenuStrip gridContextMenu;
        private ToolStripMenuItem deleteColumnToolStripMenuItem;
        private ToolStripMenuItem renameColumnToolStripMenuItem;
        /// <summary>
        /// Row menu whose Tag holds the clicked row index.
        /// </summary>
        private ContextMenuStrip rowContextMenu;
        private ToolStripMenuItem deleteRowItem;
        private ToolStripButton btnHelp;
        private VsToolStrip toolStrip1;

        /// <summary>
        /// Lays out a toolbar on top, a status bar at the bottom and the grid filling the rest. The
        /// context menus are created with components, so they are disposed with it. The grid runs
        /// in VirtualMode, and its RowPostPaint handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestDataViewer));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.toolStrip1 = new VsToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.colCount = new ToolStripTextBox();
            this.btnUpdateColumns = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnCreateNew = new ToolStripButton();
            this.btnRemoveTable = new ToolStripButton();
            this.btnHelp = new ToolStripButton();
            this.dataGridView1 = new DataGridView();
            this.statusStrip1 = new StatusStrip();
            this.errorText = new ToolStripStatusLabel();
            this.gridContextMenu = new ContextMenuStrip(this.components);
            this.renameColumnToolStripMenuItem = new ToolStripMenuItem();
            this.deleteColumnToolStripMenuItem = new ToolStripMenuItem();
            this.rowContextMenu = new ContextMenuStrip(this.components);
            this.deleteRowItem = new ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.gridContextMenu.SuspendLayout();
            this.rowContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabel1,
                this.colCount,
                this.btnUpdateColumns,
                this.toolStripSeparator1,
                this.btnCreateNew,
                this.btnRemoveTable,
                this.btnHelp});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(678, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(58, 22);
            this.toolStripLabel1.Text = "Columns:";
            // 
            // colCount
            // 
            this.colCount.AcceptsReturn = true;
            this.colCount.AutoSize = false;
            this.colCount.BorderStyle = BorderStyle.FixedSingle;
            this.colCount.Name = "colCount";
            this.colCount.Size = new Size(40, 23);
            this.colCount.TextBoxTextAlign = HorizontalAlignment.Center;
            // 
            // btnUpdateColumns
            // 
            this.btnUpdateColumns.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnUpdateColumns.Image = ((Image)(resources.GetObject("btnUpdateColumns.Image")));
            this.btnUpdateColumns.ImageTransparentColor = Color.Magenta;
            this.btnUpdateColumns.Name = "btnUpdateColumns";
            this.btnUpdateColumns.Size = new Size(23, 22);
            this.btnUpdateColumns.Text = "Update Columns";
            this.btnUpdateColumns.Click += new EventHandler(this.btnUpdateColumns_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // btnCreateNew
            // 
            this.btnCreateNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnCreateNew.Image = ((Image)(resources.GetObject("btnCreateNew.Image")));
            this.btnCreateNew.ImageTransparentColor = Color.Magenta;
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Size = new Size(23, 22);
            this.btnCreateNew.Text = "Create a new data table";
            this.btnCreateNew.Click += new EventHandler(this.btnCreateNew_Click);
            // 
            // btnRemoveTable
            // 
            this.btnRemoveTable.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRemoveTable.Image = ((Image)(resources.GetObject("btnRemoveTable.Image")));
            this.btnRemoveTable.ImageTransparentColor = Color.Magenta;
            this.btnRemoveTable.Name = "btnRemoveTable";
            this.btnRemoveTable.Size = new Size(23, 22);
            this.btnRemoveTable.Text = "Remove data table";
            this.btnRemoveTable.Click += new EventHandler(this.btnRemoveTable_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Alignment = ToolStripItemAlignment.Right;
            this.btnHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnHelp.Image = ArtOfTest.WebAii.Design.Properties.Resources.help2;
            this.btnHelp.ImageTransparentColor = Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(23, 22);
            this.btnHelp.Text = "toolStripButton1";
            this.btnHelp.Visible = false;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = SystemColors.Control;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Info;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 25);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.Padding = new Padding(1, 1, 2, 1);
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersWidth = 50;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new Size(678, 461);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.VirtualMode = true;
            this.dataGridView1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.errorText});
            this.statusStrip1.Location = new Point(0, 486);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(678, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // errorText
            // 
            this.errorText.Name = "errorText";
            this.errorText.Size = new Size(0, 17);
            // 
            // gridContextMenu
            // 
            this.gridContextMenu.Items.AddRange(new ToolStripItem[] {
                this.renameColumnToolStripMenuItem,
                this.deleteColumnToolStripMenuItem});
            this.gridContextMenu.Name = "gridContextMenu";
            this.gridContextMenu.Size = new Size(164, 48);
            // 
            // renameColumnToolStripMenuItem
            // 
            this.renameColumnToolStripMenuItem.Name = "renameColumnToolStripMenuItem";
            this.renameColumnToolStripMenuItem.Size = new Size(163, 22);
            this.renameColumnToolStripMenuItem.Text = "Rename Column";
            // 
            // deleteColumnToolStripMenuItem
            // 
            this.deleteColumnToolStripMenuItem.Name = "deleteColumnToolStripMenuItem";
            this.deleteColumnToolStripMenuItem.Size = new Size(163, 22);
            this.deleteColumnToolStripMenuItem.Text = "Delete Column";
            // 
            // rowContextMenu
            // 
            this.rowContextMenu.Items.AddRange(new ToolStripItem[] {
                this.deleteRowItem});
            this.rowContextMenu.Name = "gridContextMenu";
            this.rowContextMenu.ShowImageMargin = false;
            this.rowContextMenu.Size = new Size(109, 26);
            // 
            // deleteRowItem
            // 
            this.deleteRowItem.Name = "deleteRowItem";
            this.deleteRowItem.Size = new Size(108, 22);
            this.deleteRowItem.Text = "Delete Row";
            // 
            // TestDataViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "TestDataViewer";
            this.Size = new Size(678, 508);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.gridContextMenu.ResumeLayout(false);
            this.rowContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
