/*
 * Shows the steps of one bound test in a grid whose DataSource is the test's step list, and lets
 * the user reorder, enable, delete, convert to code and add steps. Execution starts asynchronously
 * through ExecutionEngine; the completion callback is posted back to the UI thread with
 * BeginInvoke, and then per-step results are painted, per iteration for data-driven runs.
 * BindScenario must run before the toolbar is usable, because the toolbar stays disabled until
 * then and most handlers dereference _currentTest. Context-menu actions work on
 * _lastSelectedSteps, which is captured each time the menu opens. Step edits, code operations and
 * property display are raised as events for the host to act on.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Properties;
using ArtOfTest.WebAii.Synchronization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
  /// <summary>
  /// Displays a test as a list in an easy, drag/drop/consumable way.
  /// </summary>
  internal class TestExplorer : UserControl
  {
    #region CONSTANTS
    /// <summary>
    /// Keys into _gridColumns only; the data bindings are set separately through DataPropertyName
    /// in SetupGridColumns.
    /// </summary>
    private static class GridColumns
    {
      public static String StepType = "StepType";
      public static String Order = "Order";
      public static String Enabled = "Enabled";
      public static String Description = "Description";
      public static String Delete = "Delete";
      public static String Result = "Result";
      public static String ContinueOnFailure = "ContinueOnFailure";
    }
    #endregion

    /// <summary>
    /// Raised from SelectionChanged with the first selected row's step, except while BindScenario
    /// is swapping the DataSource.
    /// </summary>
    public event EventHandler<AutomationStepSelectedEventArgs> AutomationStepSelected;
    /// <summary>
    /// Raised by OnAutomationStepEdit, and only for steps whose descriptor type is not Action.
    /// </summary>
    public event EventHandler<AutomationStepSelectedEventArgs> AutomationStepEdit;
    /// <summary>
    /// Carries generate, goto and delete requests for a step's code, together with the current
    /// test.
    /// </summary>
    public event EventHandler<AutomationStepCodeEventArg> AutomationStepCodeEvent;
    /// <summary>
    /// Raised when a failed Result cell is double-clicked and the matching step result is found.
    /// </summary>
    public event EventHandler<DebugExecutionExceptionEventArgs> DebugExcecutionException;
    /// <summary>
    /// The payload is the step's descriptor (AutoStep), not the AutomationStep wrapper.
    /// </summary>
    public event EventHandler<GenericEventArgs<object>> PropertiesWindowRequest;
    private const String DataIterationDropDownPrefix = "Data Iteration: {0}";

    #region MEMBER VARIABLES
    /// <summary>
    /// The test whose Steps list is the grid's DataSource; null while unbound.
    /// </summary>
    private Test _currentTest;

    /// <summary>
    /// One settings object reused for every run started here; ExecuteScenario rewrites the
    /// annotation flag and delay each time, and tsBrowser's handler sets the browser.
    /// </summary>
    private Settings _debugSettings;

    /// <summary>
    /// Result currently painted into the grid: the whole result for normal runs, or the selected
    /// iteration's result for data-driven runs. Being non-null also tells ApplyResult and
    /// Steps_ListChanged that results are on screen.
    /// </summary>
    private TestResult _currentScenarioResult;

    /// <summary>
    /// Top-level result of the last applied run; the view-log button shows its Message.
    /// </summary>
    private TestResult _masterResult;

    /// <summary>
    /// Maps GridColumns names to column objects. Handlers index cells by each column's
    /// DisplayIndex, which equals the cell index while the display order stays the creation order.
    /// </summary>
    private Dictionary<String, DataGridViewColumn> _gridColumns;

    /// <summary>
    /// Snapshot of the selected rows, keyed by row index, taken by InitContextMenuState when the
    /// context menu opens; the menu handlers act on this snapshot. It is null until the menu first
    /// opens.
    /// </summary>
    private Dictionary<int, AutomationStep> _lastSelectedSteps;

    /// <summary>
    /// DragSize-sized rectangle centred on the left mouse-down point; Rectangle.Empty when the
    /// press was not on a row, which blocks dragging.
    /// </summary>
    Rectangle dragRowRect;
    /// <summary>
    /// Row under the last left mouse-down; it is the dragged row and the source index for
    /// Steps.Move.
    /// </summary>
    int rowIndexSource;
    /// <summary>
    /// Row under the drop point, or -1 when the drop is below the last row.
    /// </summary>
    int rowIndexTarget;

    /// <summary>
    /// True only inside BindScenario, so that rebinding the grid does not raise
    /// AutomationStepSelected.
    /// </summary>
    private bool _disableSelectionTrigger;

    /// <summary>
    /// Abort handshake: TestCompletedAsync sets it, and AbortWaitThread waits on it.
    /// </summary>
    private ManualResetEvent _abortSignal;

    /// <summary>
    /// Static images shared by all instances for the overall result label.
    /// </summary>
    private static Image FailImage = Properties.Resources.Fail;
    private static Image PassImage = Properties.Resources.Pass;
    private static Image NotRunImage = Properties.Resources.NotRun;

    /// <summary>
    /// Background thread started by the stop button; while it is alive, further stop clicks are
    /// ignored.
    /// </summary>
    private Thread _abortMonitorThread;
    #endregion

    #region CONTROLS
    private IContainer components = null;
    private VsToolStrip _uiToolStrip;
    private ToolStripButton btnQuickExecute;
    private ToolStripButton toolBtnClearAll;
    private ToolStripButton moveDown;
    private ToolStripButton moveUp;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripLabel toolStripLabel2;
    private ToolStripComboBox tsBrowser;
    private ToolStripButton tsAnnotate;
    private ToolStripComboBox annotationSpeed;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStrip resultsToolStrip;
    private ToolStripLabel resultToolStripLabel;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripButton toolBtnClearExeResults;
    private ToolStripButton toolBtnViewLog;
    private ToolStripSeparator toolStripSeparator6;
    private ContextMenuStrip testContextMnu;
    private ToolStripMenuItem convertToCodeToolStripMenuItem;
    private ToolStripMenuItem gotoCodeToolStripMenuItem;
    private ToolStripMenuItem continueOnFailureToolStripMenuItem;
    private ToolStripMenuItem setAsWaitToolStripMenuItem;
    private ToolStripMenuItem editStepStripMenuItem;
    private ToolStripMenuItem disabledToolStripMenuItem;
    private ToolStripButton btnStopExe;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripDropDownButton addSteps;
    private ToolStripMenuItem captureWindowStepToolStripMenuItem;
    private ToolStripMenuItem customAnnotationStepToolStripMenuItem;
    private ToolStripLabel dataIterationLabel;
    private ToolStripComboBox dataIterationsDropDown;
    private ToolStripMenuItem desktopToolStripMenuItem;
    private ToolStripMenuItem browserToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem propertiesToolStripMenuItem;
    private ToolStripMenuItem menuItemLoadPage;
    private ToolTip toolTip1;
    private ToolStripButton btnPreviewCode;
    private ToolStripMenuItem testAsStepToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripButton toolStripButton1;
    private TestExplorerDataGridView dataGridView1;
    #endregion

    /// <summary>
    /// Columns are built before anything is bound, and the toolbar stays off until BindScenario
    /// supplies a test.
    /// </summary>
    public TestExplorer()
    {
      InitializeComponent();

      // This will enable when bound
      _uiToolStrip.Enabled = false;

      // Setup data source
      _gridColumns = new Dictionary<string, DataGridViewColumn>();
      // Must precede any binding: it turns off AutoGenerateColumns and fills _gridColumns, which
      // every grid handler looks up.
      SetupGridColumns();

      // Setup debug settings
      _debugSettings = new Settings();
      _debugSettings.CreateLogFile = false;
      _debugSettings.LogLocation = "PAUSE";

      // Setup UI toolstrip
      tsBrowser.SelectedIndex = 0;
      // Index 1 selects "400" from the delay list and is used only once annotation is toggled on.
      // The tsBrowser index set just above fires its SelectedIndexChanged handler, which seeds
      // DefaultBrowser.
      annotationSpeed.SelectedIndex = 1;

      // These grid handlers are wired here; the toolbar and menu handlers are wired in
      // InitializeComponent.
      this.dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectionChanged);
      this.dataGridView1.CellClick += new DataGridViewCellEventHandler(dataGridView1_CellClick);
      this.dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridView1_RowsAdded);
      this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView1_CellDoubleClick);
      this.dataGridView1.CurrentCellDirtyStateChanged += new EventHandler(dataGridView1_CurrentCellDirtyStateChanged);
      this.dataGridView1.MouseDown += new MouseEventHandler(dataGridView1_MouseDown);
      this.dataGridView1.MouseMove += new MouseEventHandler(dataGridView1_MouseMove);
      this.dataGridView1.DragDrop += new DragEventHandler(dataGridView1_DragDrop);
      this.dataGridView1.DragOver += new DragEventHandler(dataGridView1_DragOver);
      this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
      this.dataGridView1.UserDeletingRow += new DataGridViewRowCancelEventHandler(dataGridView1_UserDeletingRow);
      // MouseClick is routed to the cell-lost-focus handler, which ends any text edit in progress.
      this.dataGridView1.MouseClick += new MouseEventHandler(dataGridView1_CellLostFocus);

      this.testContextMnu.Opening += new CancelEventHandler(testContextMnu_Opening);
      this.convertToCodeToolStripMenuItem.Click += new EventHandler(convertToCodeToolStripMenuItem_Click);
      this.gotoCodeToolStripMenuItem.Click += new EventHandler(gotoCodeToolStripMenuItem_Click);
      this.continueOnFailureToolStripMenuItem.Click += new EventHandler(continueOnFailureToolStripMenuItem_Click);

      this.dataIterationsDropDown.SelectedIndexChanged += new EventHandler(dataIterationsDropDown_SelectedIndexChanged);
    }

    /// <summary>
    /// Fired when a row is deleted with the keyboard. Only coded steps need the host to remove
    /// their code; the grid itself removes the item from the bound list, since the delete is not
    /// cancelled.
    /// </summary>
    private void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
      if (e.Row != null)
      {
        AutomationStep step = (AutomationStep)e.Row.DataBoundItem;

        if (step.StepState == AutomationStepState.Coded)
        {
          OnAutomationStepCodeEvent(AutomationStepCodeEventType.DeleteStepCode, step);
        }
      }
    }

    /// <summary>
    /// SelectedItem can be null after ClearResult empties Items, hence the check; otherwise the
    /// grid is repainted with that iteration's step results.
    /// </summary>
    void dataIterationsDropDown_SelectedIndexChanged(object sender, EventArgs e)
    {
      DataIterationResult result = (DataIterationResult)dataIterationsDropDown.SelectedItem;
      if (result != null)
      {
        SetDataItemDropDownSelection(result);
      }
    }

    /// <summary>
    /// Grid data errors are logged rather than shown, and Cancel stops the operation that raised
    /// them.
    /// </summary>
    void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      Utils.LogError(ComponentType.TestExplorer, "dataGridView1_DataError", e.Exception.ToString());
      e.Cancel = true;
    }

    /// <summary>
    /// Every drag over the grid is treated as a move. When the pointer is within 10 px of the top,
    /// or 5 px of the bottom of the display area, the grid scrolls one row per DragOver event,
    /// which makes long lists scrollable while dragging.
    /// </summary>
    void dataGridView1_DragOver(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.Move;

      if (dataGridView1.DisplayRectangle.Width < dataGridView1.Width)
      {
        Point pos = dataGridView1.PointToClient(new Point(e.X, e.Y));
        if (pos.Y <= 10)
        {
          if (dataGridView1.FirstDisplayedScrollingRowIndex > 0)
          {
            dataGridView1.FirstDisplayedScrollingRowIndex -= 1;
          }
        }
        else if (pos.Y > (dataGridView1.DisplayRectangle.Bottom - 5))
        {
          // Scrolling stops once the last row index would become the first displayed row.
          if (dataGridView1.FirstDisplayedScrollingRowIndex < dataGridView1.Rows.GetRowCount(DataGridViewElementStates.None) - 1)
          {
            dataGridView1.FirstDisplayedScrollingRowIndex += 1;
          }
        }
      }
    }

    /// <summary>
    /// The drop target comes from a hit test. A drop below the last row gives -1 and is ignored;
    /// otherwise the bound list moves the item, for example dragging row 4 onto row 1 calls
    /// Steps.Move(4, 1).
    /// </summary>
    void dataGridView1_DragDrop(object sender, DragEventArgs e)
    {
      Point clientPoint = dataGridView1.PointToClient(new Point(e.X, e.Y));
      rowIndexTarget = dataGridView1.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
      if (e.Effect == DragDropEffects.Move && rowIndexTarget != -1)
      {
        _currentTest.Steps.Move(rowIndexSource, rowIndexTarget);
      }
    }

    /// <summary>
    /// A drag starts only while the left button is held and the pointer has left the DragSize
    /// rectangle around the press point, so ordinary clicks are not turned into drags.
    /// </summary>
    void dataGridView1_MouseMove(object sender, MouseEventArgs e)
    {
      if ((e.Button == MouseButtons.Left)
        && rowIndexSource < dataGridView1.Rows.GetRowCount(DataGridViewElementStates.None)
        && dragRowRect != Rectangle.Empty
        && !dragRowRect.Contains(e.X, e.Y))
      {
        dataGridView1.DoDragDrop(
          dataGridView1.Rows[rowIndexSource],
          DragDropEffects.Move);
      }
    }

    /// <summary>
    /// Requests a cooperative abort through the test proxy and starts a watchdog that forces
    /// teardown if the run does not finish. Any exception here is swallowed so that the button
    /// never throws.
    /// </summary>
    void btnStopExe_Click(object sender, EventArgs e)
    {
      try
      {
        if (_abortMonitorThread != null && _abortMonitorThread.IsAlive)
        {
          return;
        }

        // A fresh unsignalled event per abort, so a Set left over from an earlier run cannot
        // satisfy this wait.
        _abortSignal = new ManualResetEvent(false);
        _abortMonitorThread = new Thread(AbortWaitThread);
        _abortMonitorThread.Start();

        if (ExecutionEngine.s_apploader != null)
        {
          ExecutionEngine.s_apploader.TestProxy.AbortTest();
        }
      }
      catch { }
    }

    /// <summary>
    /// Runs on the watchdog thread. If TestCompletedAsync does not signal within 3000 ms, the app
    /// loader is disposed and cleared, and a synthetic result carrying an abort message goes
    /// through the normal completion path.
    /// </summary>
    void AbortWaitThread()
    {
      if (!_abortSignal.WaitOne(3000))
      {
        // Timed out, peform forceable abort
        try
        {
          if (ExecutionEngine.s_apploader != null)
          {
            ExecutionEngine.s_apploader.Dispose();
          }
        }
        finally
        {
          // Cleared in finally so the loader is dropped even if Dispose throws.
          ExecutionEngine.s_apploader = null;
          TestResult result = new TestResult(_currentTest.Name, "");
          result.AppendMessage("Testcase forced to abort! No results are collected.");
          TestCompletedAsync(result);
        }
      }
    }

    /// <summary>
    /// Callable from any thread. It signals the watchdog first so that a normal completion stops
    /// the forced abort, then posts OnTestExecutionCompleted to the UI thread.
    /// </summary>
    public void TestCompletedAsync(TestResult result)
    {
      if (_abortSignal != null)
      {
        _abortSignal.Set();
      }

      // BeginInvoke needs this control's window handle to exist, and it returns without waiting
      // for the UI thread.
      BeginInvoke(new TestExecutionCompleted(OnTestExecutionCompleted), new object[] { result });
    }

    /// <summary>
    /// Called when a test execution on the current test being viewed (bound to) completes
    /// </summary>
    /// <param name="result"></param>
    public void OnTestExecutionCompleted(TestResult result)
    {
      // A null result skips painting, but the buttons and the abort flag are still reset; UnBind
      // relies on this.
      if (result != null)
      {
        ApplyResult(result);
      }

      // Set this on every run even if it's null to clear any previous runs
      if (_currentTest != null)
      {
        // Stored on the test so that BindScenario can repaint the result when the user comes back
        // to it.
        _currentTest.LastTestResult = result;
      }

      // Puts the toolbar back in its idle state and clears the shared static abort flag.
      btnQuickExecute.Enabled = true;
      btnStopExe.Visible = false;
      Synchronization.WaitAsync.s_abort = false;
    }

    /// <summary>
    /// Commits the Enabled checkbox as soon as it is clicked, so the bound Enabled property changes
    /// at once instead of when the cell loses focus.
    /// </summary>
    void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
      if (dataGridView1.CurrentCell != null &&
        dataGridView1.CurrentCell.ColumnIndex == _gridColumns[GridColumns.Enabled].DisplayIndex)
      {
        dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }
    }

    /// <summary>
    /// CheckState was set when the menu opened: Unchecked if no step is enabled, Checked if every
    /// step is, Indeterminate if mixed. Unchecked enables every selected step; Checked or
    /// Indeterminate disables them all.
    /// </summary>
    void disabledToolStripMenuItem_Click(object sender, EventArgs e)
    {
      bool check = disabledToolStripMenuItem.CheckState != CheckState.Unchecked ? false : true;

      foreach (int rowIndex in _lastSelectedSteps.Keys)
      {
        _lastSelectedSteps[rowIndex].Enabled = check;
      }
    }

    /// <summary>
    /// Pushes a ContinueOnFailure value into the unbound image cell of row index and repaints that
    /// cell.
    /// </summary>
    internal void ForceContinueOnFailureValueUpdate(int index, bool value)
    {
      ContinueOnFailureImageCell cell = (ContinueOnFailureImageCell)
        dataGridView1.Rows[index].Cells[_gridColumns[GridColumns.ContinueOnFailure].DisplayIndex];

      cell.ContinueOnFailure = value;
      dataGridView1.UpdateCellValue(_gridColumns[GridColumns.ContinueOnFailure].DisplayIndex, index);
    }

    /// <summary>
    /// Uses the same aggregate rule as the Enabled item. The model and the image cell are both
    /// updated because the column has no DataPropertyName and does not follow the step by itself.
    /// </summary>
    void continueOnFailureToolStripMenuItem_Click(object sender, EventArgs e)
    {
      bool check = continueOnFailureToolStripMenuItem.CheckState != CheckState.Unchecked ? false : true;

      foreach (int rowIndex in _lastSelectedSteps.Keys)
      {
        _lastSelectedSteps[rowIndex].ContinueOnFailure = check;

        ContinueOnFailureImageCell cell = (ContinueOnFailureImageCell)
          dataGridView1.Rows[rowIndex].Cells[_gridColumns[GridColumns.ContinueOnFailure].DisplayIndex];

        cell.ContinueOnFailure = check;
        dataGridView1.UpdateCellValue(_gridColumns[GridColumns.ContinueOnFailure].DisplayIndex, rowIndex);
      }
    }

    /// <summary>
    /// Uses the first entry of the selection snapshot when several rows are selected.
    /// </summary>
    void gotoCodeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_lastSelectedSteps.Count > 0)
      {
        OnAutomationStepCodeEvent(AutomationStepCodeEventType.GotoCodedStep, _lastSelectedSteps.Values.First());
      }
    }

    /// <summary>
    /// Only not-yet-coded steps are converted; each dialog-handler step shows its own error dialog
    /// and is skipped.
    /// </summary>
    void convertToCodeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      foreach (AutomationStep step in _lastSelectedSteps.Values)
      {
        if (step.StepState == AutomationStepState.NotCoded)
        {
          if (step.AutoStep is DialogHandlerDescriptor)
          {
            Utils.ShowErrorDialog("Converting a dialog handler to a coded step is not supported. It is supported only for UnitTest code generation.", MessageBoxButtons.OK);
          }
          else
          {
            OnAutomationStepCodeEvent(AutomationStepCodeEventType.GenerateStepCode, step);
          }
        }
      }
    }

    /// <summary>
    /// Cancels the menu when nothing is bound or no row is selected.
    /// </summary>
    void testContextMnu_Opening(object sender, CancelEventArgs e)
    {
      e.Cancel = !InitContextMenuState();
    }

    /// <summary>
    /// Double-clicking a failed Result cell opens the failure: the step result is matched by
    /// TestStepIndex equal to Order - 1 (Order 3 matches index 2) and by this test's name, because
    /// results can also hold other tests' steps. Any other cell opens the step editor.
    /// </summary>
    void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex != -1)
      {
        AutomationStep step = (AutomationStep)dataGridView1.Rows[e.RowIndex].DataBoundItem;

        if (step != null)
        {
          if (e.ColumnIndex == _gridColumns[GridColumns.Result].DisplayIndex
            && ((ResultsImageCell)(dataGridView1[e.ColumnIndex, e.RowIndex])).ResultType == ResultType.Fail)
          {
            // Does nothing when no result is shown or no one listens for the debug event.
            if (_currentScenarioResult != null
              && DebugExcecutionException != null)
            {
              // Find step result
              AutomationStepResult stepResult = null;
              foreach (AutomationStepResult sr in _currentScenarioResult.StepResults)
              {
                if (sr.TestStepIndex == step.Order - 1 &&
                  sr.TestName.Equals(_currentTest.Name, StringComparison.OrdinalIgnoreCase))
                {
                  stepResult = sr;
                  break;
                }
              }

              if (stepResult != null)
              {
                DebugExcecutionException(this, new DebugExecutionExceptionEventArgs(stepResult, _currentTest.Steps[e.RowIndex]));
              }
              else
              {
                Utils.ShowErrorDialog("Unable to locate step result.");
              }
            }
          }
          else
          {
            OnAutomationStepEdit(step);
          }
        }
      }
    }

    /// <summary>
    /// Binding does not fill the custom image cells, so each new row copies StepType, StepState and
    /// ContinueOnFailure from its bound step. Description cells of coded steps are read-only.
    /// </summary>
    void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
      // RowIndex 3 with RowCount 2 covers rows 3 and 4; lastRow is exclusive.
      int lastRow = e.RowIndex + e.RowCount;
      int typeIndex = (int)_gridColumns[GridColumns.StepType].DisplayIndex;
      int descIndex = (int)_gridColumns[GridColumns.Description].DisplayIndex;
      int cofIndex = (int)_gridColumns[GridColumns.ContinueOnFailure].DisplayIndex;

      for (int i = e.RowIndex; i < lastRow; i++)
      {
        DataGridViewRow row = dataGridView1.Rows[i];
        StepTypeImageCell cell = (StepTypeImageCell)row.Cells[typeIndex];

        AutomationStep asdData = (AutomationStep)row.DataBoundItem;
        cell.StepType = asdData.AutoStep.StepType;
        cell.StepState = asdData.StepState;

        ContinueOnFailureImageCell cofCell = (ContinueOnFailureImageCell)row.Cells[cofIndex];
        cofCell.ContinueOnFailure = asdData.ContinueOnFailure;

        if (asdData.StepState == AutomationStepState.Coded)
        {
          //no edit for the coded steps.
          row.Cells[descIndex].ReadOnly = true;
        }
        else
        {
          row.Cells[descIndex].ReadOnly = false;
        }

        // Same background as the grid's default cell style.
        row.DefaultCellStyle.BackColor = Color.FromArgb(250, 249, 245);
      }

      try
      {
        // Scrolls a new last row or a hidden row into view; the setter can throw while the grid
        // cannot scroll, and that is swallowed.
        if (e.RowIndex == dataGridView1.Rows.Count - 1 || dataGridView1.Rows[e.RowIndex].Displayed == false)
        {
          dataGridView1.FirstDisplayedScrollingRowIndex = e.RowIndex;
        }
      }
      catch { }
      // Selecting the first added row raises SelectionChanged, and so AutomationStepSelected
      // unless a bind is in progress.
      dataGridView1.ClearSelection();
      dataGridView1.Rows[e.RowIndex].Selected = true;
    }

    /// <summary>
    /// Delete-column click: the host removes code for coded steps, deployment items are removed,
    /// then the step. RemoveDeploymentItem reads the step by index, so it must run before RemoveAt.
    /// </summary>
    void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex != -1 && e.ColumnIndex == _gridColumns[GridColumns.Delete].DisplayIndex)
      {
        AutomationStep stepToBeDeleted = (AutomationStep)dataGridView1.Rows[e.RowIndex].DataBoundItem;

        if (stepToBeDeleted.StepState == AutomationStepState.Coded)
        {
          OnAutomationStepCodeEvent(AutomationStepCodeEventType.DeleteStepCode, stepToBeDeleted);
        }

        RemoveDeploymentItem(e.RowIndex);

        _currentTest.Steps.RemoveAt(e.RowIndex);
      }
    }

    /// <summary>
    /// For a test-as-step, drops from DeploymentItems the nested test's path and the same path with
    /// ".aii" replaced by ".resx"; any failure is swallowed.
    /// </summary>
    private void RemoveDeploymentItem(int index)
    {
      try
      {
        if (_currentTest.Steps[index].AutoStep is ExecuteTestActionDescriptor)
        {
          this._currentTest.DeploymentItems.Remove(((ExecuteTestActionDescriptor)_currentTest.Steps[index].AutoStep).TestPath);
          this._currentTest.DeploymentItems.Remove(((ExecuteTestActionDescriptor)_currentTest.Steps[index].AutoStep).TestPath.Replace(".aii", ".resx"));
        }
      }
      catch (Exception) { }
    }

    private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
    {
      // Right-click selects the row under the pointer only when it is not already selected, so a
      // multi-selection survives for the context menu.
      if (e.Button == MouseButtons.Right)
      {
        int mouseOverRow = dataGridView1.HitTest(e.X, e.Y).RowIndex;
        if (mouseOverRow != -1 && !dataGridView1.Rows[mouseOverRow].Selected)
        {
          dataGridView1.ClearSelection();
          dataGridView1.Rows[mouseOverRow].Selected = true;
        }
      }
      else if (e.Button == MouseButtons.Left)
      {
        // Get the index of the item the mouse is below.
        rowIndexSource = dataGridView1.HitTest(e.X, e.Y).RowIndex;
        // A left press off any row gives -1, and the Empty rectangle then stops MouseMove from
        // starting a drag.
        if (rowIndexSource != -1)
        {
          // Remember the point where the mouse down occurred. The DragSize indicates
          // the size that the mouse can move before a drag event should be started.                
          Size dragSize = SystemInformation.DragSize;

          // Create a rectangle using the DragSize, with the mouse position being
          // at the center of the rectangle.
          dragRowRect = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
        }
        else
        {
          // Reset the rectangle if the mouse is not over a row.
          dragRowRect = Rectangle.Empty;
        }
      }
    }

    /// <summary>
    /// Used to end editing on an editable cell when user clicks outside the boundaries of the grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dataGridView1_CellLostFocus(object sender, EventArgs e)
    {
      // Wired to MouseClick; it commits a pending text-cell edit.
      if (dataGridView1.CurrentCell != null
        && dataGridView1.CurrentCell.IsInEditMode == true
        && dataGridView1.CurrentCell is DataGridViewTextBoxCell)
      {
        dataGridView1.EndEdit();
      }
    }

    private void dataGridView1_SelectionChanged(object sender, EventArgs e)
    {
      // Only the first entry of SelectedRows is reported, even for a multi-selection.
      if (GetSelectedCount() > 0)
      {
        if (!_disableSelectionTrigger && AutomationStepSelected != null)
        {
          AutomationStepSelected(this, new AutomationStepSelectedEventArgs((AutomationStep)dataGridView1.SelectedRows[0].DataBoundItem));
        }
      }
    }

    /// <summary>
    /// The whole clear runs with change notifications off and project code generation off, so the
    /// project is regenerated once at the end. The state flags are set before and reset after
    /// whether or not the user confirmed, and OnTestChanged fires once in either case.
    /// </summary>
    private void toolBtnClearAll_Click(object sender, EventArgs e)
    {
      if (_currentTest.Steps.Count > 0)
      {
        _currentTest.FireTestChanged = false;
        DialogResult res = Utils.ShowWarningDialog("Are you sure you want all steps cleared?", MessageBoxButtons.YesNoCancel);
        _currentTest.InDeleteAllOperation = true;
        _currentTest.DeleteCodedStepOption = DeleteAllCodedStepsOption.NotSet;
        if (res == DialogResult.Yes)
        {
          _currentTest.Project.DisableProjectCodeGen = true;

          foreach (AutomationStep step in _currentTest.Steps)
          {
            if (step.StepState == AutomationStepState.Coded)
            {
              OnAutomationStepCodeEvent(AutomationStepCodeEventType.DeleteStepCode, step);
            }
          }
          // Cleared after the code events, so each DeleteStepCode event still sees its step in the
          // list.
          _currentTest.Steps.Clear();

          //clear the resources
          _currentTest.Resources.ClearResources();

          ClearResult();
          _currentTest.Project.DisableProjectCodeGen = false;
          // Project code generation is turned back on before the single regeneration.
          _currentTest.Project.RegenerateElementsCode();
        }
        _currentTest.InDeleteAllOperation = false;
        _currentTest.DeleteCodedStepOption = DeleteAllCodedStepsOption.NotSet;
        _currentTest.FireTestChanged = true;
        _currentTest.OnTestChanged();
      }
    }

    private void toolStripButton2_Click(object sender, EventArgs e)
    {
      // Quick execute run for the bound test.
      ExecuteScenario(_currentTest, ExecutionType.QuickExecution);
    }

    private void moveDown_Click(object sender, EventArgs e)
    {
      // Works only for exactly one selected row. ++index turns index into the destination, so row
      // 2 moves to 3 and row 3 is then reselected.
      if (GetSelectedCount() == 1)
      {
        int index = dataGridView1.SelectedRows[0].Index;

        if (dataGridView1.Rows.Count - 1 > index)
        {
          _currentTest.Steps.Move(index, ++index);
          dataGridView1.ClearSelection();
          dataGridView1.Rows[index].Selected = true;
        }
      }
    }

    private void moveUp_Click(object sender, EventArgs e)
    {
      // Mirror of moveDown: row 0 cannot move, and row 2 goes to 1 and stays selected.
      if (GetSelectedCount() == 1)
      {
        int index = dataGridView1.SelectedRows[0].Index;

        if (index != 0)
        {
          _currentTest.Steps.Move(index, --index);
          dataGridView1.ClearSelection();
          dataGridView1.Rows[index].Selected = true;
        }
      }
    }

    private void tsAnnotate_Click(object sender, EventArgs e)
    {
      // Toggles annotation; the delay box can be edited only while annotation is on.
      if (tsAnnotate.Checked)
      {
        tsAnnotate.Checked = false;
        annotationSpeed.Enabled = false;
      }
      else
      {
        tsAnnotate.Checked = true;
        annotationSpeed.Enabled = true;
      }
    }

    private void tsBrowser_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index 0 maps to the first browser entry; any other index maps to the second.
      if (tsBrowser.SelectedIndex == 0)
      {
        _debugSettings.DefaultBrowser = BrowserType.InternetExplorer;
      }
      else
      {
        _debugSettings.DefaultBrowser = BrowserType.FireFox;
      }
    }

    private void toolBtnClearExeResults_Click(object sender, EventArgs e)
    {
      ClearResult();
      // Also forgets the stored result, so a later rebind does not repaint it.
      _currentTest.LastTestResult = null;
    }

    private void toolBtnViewLog_Click(object sender, EventArgs e)
    {
      // The button sits on the results strip, which is visible only after ApplyResult has set
      // _masterResult.
      TextViewer viewer = new TextViewer(_masterResult.Message);
      viewer.Text = "Result Viewer";
      viewer.ShowDialog();
    }

    private void setAsWaitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Swaps the role of the first selected step: a Verification becomes a Wait and anything else
      // becomes a Verification. The menu allows this only for single wait or wait-capable
      // verification steps.
      AutomationStep step = _lastSelectedSteps.Values.First();
      VerificationDescriptor desc = step.AutoStep as VerificationDescriptor;

      if (step.AutoStep.StepType == AutomationDescriptorType.Verification)
      {
        desc.SetRole(VerificationDescriptorRole.Wait);
      }
      else
      {
        desc.SetRole(VerificationDescriptorRole.Verification);
      }

      // The step-type icon is unbound, so it is refreshed by hand; the properties window is then
      // reopened for the changed descriptor.
      DataGridViewRow currentRow = dataGridView1.SelectedRows[0];
      StepTypeImageCell cell = (StepTypeImageCell)currentRow.Cells[_gridColumns[GridColumns.StepType].DisplayIndex];
      cell.StepType = desc.StepType;

      dataGridView1.Refresh();
      propertiesToolStripMenuItem_Click(null, null);
    }

    private void editStepStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_lastSelectedSteps.Count > 0)
      {
        OnAutomationStepEdit(_lastSelectedSteps.Values.First());
      }
    }

    private void btnCaptureWindow_Click(object sender, EventArgs e)
    {
      // Hands a new capture-window descriptor to Orchestrator to record in the project.
      Orchestrator.Current.RecordDescriptorsInProject(new CaptureWindowActionDescriptor());
    }

    private void btnCustomAnnotation_Click(object sender, EventArgs e)
    {
      Orchestrator.Current.RecordDescriptorsInProject(new CustomAnnotationActionDescriptor());
    }

    private void desktopToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Capture step for the desktop; the browser item below differs only in CaptureWindowType.
      Orchestrator.Current.RecordDescriptorsInProject(new CaptureWindowActionDescriptor(CaptureWindowType.Desktop));
    }

    private void browserToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Orchestrator.Current.RecordDescriptorsInProject(new CaptureWindowActionDescriptor(CaptureWindowType.Browser));
    }

    private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Shows the properties of the first selected row's descriptor.
      if (dataGridView1.SelectedRows.Count > 0)
      {
        OnPropertyWindowRequest(((AutomationStep)dataGridView1.SelectedRows[0].DataBoundItem).AutoStep);
      }
    }

    private void toolStripMenuItem1_Click(object sender, EventArgs e)
    {
      // The URL was stored in Tag by InitContextMenuState when a navigate step was selected; the
      // recording surface is made available before navigating.
      string url = (string)menuItemLoadPage.Tag;
      Orchestrator.Current.MakeRecordingSurfaceAvailable();
      Orchestrator.Current.RecordingSurface.Recorder.NavigateTo(url);
    }

    private void toolStripButton1_Click(object sender, EventArgs e)
    {
      try
      {
        // A project language of "CSharp", compared without case, gives C#; any other value gives
        // VB. Errors are only logged.
        CodeType codeType = (_currentTest.Project.VsProjectLanguage.Equals("CSharp", StringComparison.OrdinalIgnoreCase) ? CodeType.CSharp : CodeType.VB);
        var method = _currentTest.GenerateOneWayCode(codeType, true);

        TextViewer viewer = new TextViewer(CodeGenerator.GenerateCodeString(method, codeType), _currentTest.Name + " Code Preview");
        viewer.Show();
      }
      catch (Exception err)
      {
        Utils.LogError(ComponentType.TestExplorer, "Preview Code", err.ToString());
      }
    }

    /// <summary>
    /// Rebuilds the "Test as Step" submenu on every click from every project test except the
    /// current one (paths compared without case). For example "Suite\Login.aii" is listed as
    /// "Suite-&gt;Login", and Tag holds the Test for AddTestAsStep.
    /// </summary>
    private void addSteps_Click(object sender, EventArgs e)
    {
      try
      {
        // Populate test steps
        testAsStepToolStripMenuItem.DropDownItems.Clear();
        Bitmap image = Resources.testtype;

        foreach (var test in _currentTest.Project.Tests)
        {

          if (!test.Path.Equals(this._currentTest.Path, StringComparison.OrdinalIgnoreCase))
          {
            ToolStripItem tsi = new ToolStripMenuItem(
              test.Path.Replace("\\", "->").Replace(".aii", String.Empty),
              image,
              new EventHandler(AddTestAsStep));
            tsi.Tag = test;
            this.testAsStepToolStripMenuItem.DropDownItems.Add(tsi);
          }
        }
      }
      catch (Exception err)
      {
        Utils.LogError(ComponentType.TestExplorer, "Add test as step", err.ToString());
      }
    }

    private void toolStripButton1_Click_1(object sender, EventArgs e)
    {
      // Runs a MaintenancePrep execution only after the user confirms; its passed steps get new
      // states in ApplyMaintenanceStates.
      if (Utils.ShowDialog("Design Canvas will now execute your testcase while capturing the browser state at each step. These states can be used in the future to easily resolve test failures and assess product changes.",
        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
      {
        ExecuteScenario(_currentTest, ExecutionType.MaintenancePrep);
      }
    }

    #region EXECUTION RELATED
    /// <summary>
    /// Called to execute a testscenario
    /// </summary>
    /// <param name="test"></param>
    /// <param name="exeType"></param>
    public void ExecuteScenario(Test test, ExecutionType exeType)
    {
      // Clears the old results first, so ApplyResult later treats the run as the first result
      // shown.
      ClearResult();

      string fullTestPath = Project.GetFullPath(test.Path, test);

      string projectDir = test.Project.ProjectFullPath;
      // Path.Combine returns the second part unchanged when that part is rooted.
      string outputDir = Path.Combine(projectDir, Orchestrator.Current.UIProject.GetOutputFolder(fullTestPath));

      _debugSettings.AnnotateExecution = tsAnnotate.Checked;

      if (tsAnnotate.Checked)
      {
        int delay;

        // The delay text must parse as an integer, such as "400" giving 400; otherwise the run is
        // not started and the buttons stay as they were.
        if (int.TryParse(annotationSpeed.Text, out delay))
        {
          _debugSettings.ExecutionDelay = delay;
        }
        else
        {
          Utils.ShowErrorDialog("Please selected a valid execution delay value");
          return;
        }
      }
      else
      {
        _debugSettings.ExecutionDelay = 0;
      }

      Synchronization.WaitAsync.s_abort = false;
      // TestCompletedAsync is the callback and may run on another thread.
      ExecutionEngine.ExecuteTestAsync(test, _debugSettings, outputDir, projectDir, exeType, TestCompletedAsync);

      // Blocks a second start until OnTestExecutionCompleted runs.
      btnQuickExecute.Enabled = false;
      btnStopExe.Visible = true;
    }

    #endregion

    /// <summary>
    /// Clears any result of previous run - i.e. if testfile reloads
    /// </summary>
    public void ClearResult()
    {
      // Hides every result UI, forgets both result references, clears the description error text
      // on every row and empties the iteration list. The Result image cells keep their values but
      // their column is hidden.
      resultsToolStrip.Visible = false;
      toolBtnClearExeResults.Enabled = false;
      _gridColumns[GridColumns.Result].Visible = false;

      _currentScenarioResult = null;
      _masterResult = null;

      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        DataGridViewCell cell = row.Cells[_gridColumns[GridColumns.Description].DisplayIndex];
        cell.ErrorText = String.Empty;
      }
      dataIterationsDropDown.Items.Clear();

      ArtOfTest.WebAii.Synchronization.WaitAsync.s_abort = false;
    }

    /// <summary>
    /// Used to colorize the execution status on the steps, including changing the description
    /// color to and adding any exception message
    /// </summary>
    public void ApplyResult(TestResult result)
    {
      // A result for another test is ignored, for example when the user switched tests before the
      // run finished; painting it would write foreign step results over the current rows.
      if (_currentTest == null
        || !result.TestName.Equals(_currentTest.Name, StringComparison.OrdinalIgnoreCase))
      {
        // Hide the result viewer for this step since its result is not the
        // same as the currently bound test (this can happen when the user switches
        // between scenarios faster than the execution can complete for the current one.
        // Not returning here will cause an exception since setting the grid result data would
        // try to blow away the current data with the incoming results.
        _currentScenarioResult = null;
        return;
      }

      resultsToolStrip.Visible = true;
      toolBtnClearExeResults.Enabled = true;

      // For example "Fail - 3 passed out of total 5 executed."
      string message = String.Format(
        "{0} - {1} passed out of total {2} executed.",
        result.Result.ToString(),
        result.TotalPassedSteps,
        result.ExecutingTestStepCount);

      resultToolStripLabel.Text = message;
      switch (result.Result)
      {
        case ResultType.Fail: resultToolStripLabel.Image = FailImage; break;
        case ResultType.Pass: resultToolStripLabel.Image = PassImage; break;
        case ResultType.NotRun:
        default: resultToolStripLabel.Image = NotRunImage; break;
      }

      // Null here means no result is on screen yet, so the Result column is shown and sized only
      // on the first apply.
      if (_currentScenarioResult == null)
      {
        // Only make this visible once
        _gridColumns[GridColumns.Result].Visible = true;
        _gridColumns[GridColumns.Result].Width = 30;
      }

      // Data-driven runs list every iteration; selecting the first one paints it and sets
      // _currentScenarioResult. Setting SelectedItem fires SelectedIndexChanged, which calls
      // SetDataItemDropDownSelection once more; that nested call finds the item already selected,
      // so it goes no deeper.
      if (result.IsDataDrivenResult)
      {
        dataIterationsDropDown.Enabled = true;
        dataIterationLabel.Enabled = true;

        dataIterationsDropDown.Items.Clear();
        foreach (DataIterationResult dataResult in result.DataIterationResults)
        {
          dataIterationsDropDown.Items.Add(dataResult);
        }

        if (result.DataIterationResults.Count > 0)
        {
          SetDataItemDropDownSelection(result.DataIterationResults[0]);
        }
      }
      else
      {
        dataIterationsDropDown.Enabled = false;
        dataIterationLabel.Enabled = false;

        // Maintenance states are copied before _currentScenarioResult is set, so the list-change
        // events they raise reach Steps_ListChanged while it is still null, as ExecuteScenario and
        // BindScenario leave it.
        ApplyPerStepResult(result);

        if (result.ExeType == ExecutionType.MaintenancePrep)
        {
          ApplyMaintenanceStates(result);
        }

        _currentScenarioResult = result;
      }

      _masterResult = result;
    }

    /// <summary>
    /// Paints the chosen iteration and makes its result the one used by double-click lookups.
    /// </summary>
    private void SetDataItemDropDownSelection(DataIterationResult result)
    {
      dataIterationsDropDown.SelectedItem = result;
      ApplyPerStepResult(result.Result);
      _currentScenarioResult = result.Result;
      dataGridView1.Refresh();
    }

    /// <summary>
    /// Walks rows and step results with a single cursor, skipping results whose TestName is not
    /// this test's. For results [A0, X0, A1] on test A, row 0 takes A0, row 1 skips X0 and takes
    /// A1. Rows past the end show NotRun with no error text.
    /// </summary>
    private void ApplyPerStepResult(TestResult result)
    {
      // The literal "Result" is the same key as GridColumns.Result.
      int count = 0, resultIndex = _gridColumns["Result"].DisplayIndex;

      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        DataGridViewCell cell = row.Cells[_gridColumns[GridColumns.Description].DisplayIndex];

        while (result.StepResults.Count - 1 >= count
          && !result.StepResults[count].TestName.Equals(_currentTest.Name, StringComparison.OrdinalIgnoreCase))
        {
          count++; // Find first result for this test
        }

        if (result.StepResults.Count - 1 >= count)
        {
          AutomationStepResult stepResult = result.StepResults[count];

          // A Fail shows its exception message as the cell's error text, and a Pass clears it; any
          // other result type leaves the earlier text as it was.
          if (stepResult.ResultType == ResultType.Fail)
          {
            cell.ErrorText = stepResult.Exception.Message;
          }
          else if (stepResult.ResultType == ResultType.Pass)
          {
            cell.ErrorText = String.Empty;
          }

          ResultsImageCell resCell = (ResultsImageCell)row.Cells[resultIndex];
          resCell.ResultType = stepResult.ResultType;
        }
        else
        {
          cell.ErrorText = String.Empty;
          ResultsImageCell resCell = (ResultsImageCell)row.Cells[resultIndex];
          resCell.ResultType = ResultType.NotRun;
        }

        // The cursor moves on after every row, whether or not that row found a result.
        count++; // Increment result counter - assuming that there is exactly one result per step
      }
    }

    /// <summary>
    /// Applies any newly created state information to the TestScenario
    /// </summary>
    /// <param name="result"></param>
    private void ApplyMaintenanceStates(TestResult result)
    {
      // For each passed step of this test, the DOM and image states are replaced with the captured
      // ones unless the descriptor opts out. A delete-plus-add notification at the same index
      // makes bound views reload that item.
      foreach (AutomationStepResult stepResult in result.StepResults)
      {
        if (stepResult.ResultType == ResultType.Pass &&
          stepResult.TestName.Equals(_currentTest.Name, StringComparison.OrdinalIgnoreCase))
        {
          if (!_currentTest.Steps[stepResult.TestStepIndex].AutoStep.DontUseDomState)
          {
            _currentTest.Steps[stepResult.TestStepIndex].RemoveDomState();
            _currentTest.Steps[stepResult.TestStepIndex].AddDomState(stepResult.State);

            _currentTest.Steps[stepResult.TestStepIndex].RemoveImageState();
            _currentTest.Steps[stepResult.TestStepIndex].AddImageState(stepResult.State);

            _currentTest.Steps.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, stepResult.TestStepIndex));
            _currentTest.Steps.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, stepResult.TestStepIndex));
            Orchestrator.Current.ScenarioExplorer.Refresh();
          }

          _currentTest.OnTestChanged();
        }
      }

      // Marked QuickExecution so reapplying the stored result, for example on rebind, does not
      // copy the states again.
      result.ExeType = ExecutionType.QuickExecution;
    }

    /// <summary>
    /// Binds the view to a test - when the project explorer selection changes or when the app loads
    /// </summary>
    /// <param name="scenario"></param>
    public void BindScenario(Test scenario)
    {
      // Rebinding the same test does nothing. The DataSource change runs with the selection
      // trigger off, then results are cleared and the test's stored result, if any, is repainted.
      if (_currentTest != scenario)
      {
        _disableSelectionTrigger = true;

        _uiToolStrip.Enabled = true;
        dataGridView1.DataSource = scenario.Steps;
        _currentTest = scenario;
        _disableSelectionTrigger = false;
        ClearResult();

        if (_currentTest.LastTestResult != null)
        {
          ApplyResult(_currentTest.LastTestResult);
        }

        if (Orchestrator.Current.RecordingSurface != null &&
            Orchestrator.Current.RecordingSurface.OverlayDrawSurface != null)
        {
          // The overlay surface gets the new project's user settings when a recording surface
          // exists.
          Orchestrator.Current.RecordingSurface.OverlayDrawSurface.CurrentUserSettings = scenario.Project.UserSettings;
        }
        // A ListChanged subscription is added on each bind of a different test.
        _currentTest.Steps.ListChanged += new ListChangedEventHandler(Steps_ListChanged);
      }
    }

    private void Steps_ListChanged(object sender, ListChangedEventArgs e)
    {
      // Any change other than ItemChanged (add, delete, move, reset) clears the painted results,
      // since row positions no longer match them; property edits keep them.
      if (_currentScenarioResult != null && e.ListChangedType != ListChangedType.ItemChanged)
      {
        ClearResult();
      }
    }

    /// <summary>
    /// Unbinds the view - something caused none of the tests to be the selected one
    /// </summary>
    public void UnBind()
    {
      // OnTestExecutionCompleted(null) runs while _currentTest is still set, so it also clears
      // that test's LastTestResult and resets the run buttons.
      ClearResult();
      OnTestExecutionCompleted(null);
      _uiToolStrip.Enabled = false;
      dataGridView1.DataSource = null;
      _currentTest = null;
    }

    protected void OnAutomationStepEdit(AutomationStep step)
    {
      // With no listener nothing happens. A non-action step raises the edit event, a coded action
      // goes to its code, and a not-coded action is left alone.
      if (AutomationStepEdit != null)
      {
        if (step.AutoStep.StepType != AutomationDescriptorType.Action)
        {
          AutomationStepEdit(this, new AutomationStepSelectedEventArgs(step));
        }
        else if (step.StepState == AutomationStepState.Coded)
        {
          OnAutomationStepCodeEvent(AutomationStepCodeEventType.GotoCodedStep, step);
        }
      }
    }

    protected void OnAutomationStepCodeEvent(AutomationStepCodeEventType codeEvent, AutomationStep step)
    {
      // Raised only when the host has subscribed.
      if (AutomationStepCodeEvent != null)
      {
        AutomationStepCodeEvent(this, new AutomationStepCodeEventArg(step, _currentTest, codeEvent));
      }
    }

    protected void OnPropertyWindowRequest(object item)
    {
      if (PropertiesWindowRequest != null)
      {
        PropertiesWindowRequest(this, new GenericEventArgs<object>(item));
      }
    }

    private bool InitContextMenuState()
    {
      // Returning false cancels the menu, so its handlers never see a stale or null selection.
      if (_currentTest == null)
      {
        return false;
      }

      bool result = true;

      _lastSelectedSteps = GetSelectedSteps();

      //only if the scenario has a code behind file, we will enable the menu item.
      gotoCodeToolStripMenuItem.Enabled = _currentTest.HasCodeBehind;

      // Check states are computed over the whole selection, one 0 or 1 per step.
      continueOnFailureToolStripMenuItem.CheckState = GetAggregateBoolState(
        (step) => step.ContinueOnFailure ? 1 : 0);

      disabledToolStripMenuItem.CheckState = GetAggregateBoolState(
        (step) => step.Enabled ? 1 : 0);

      // Convert To Code and Load Page are set only for a single selection; with several rows they
      // keep their last state.
      if (_lastSelectedSteps.Count == 1)
      {
        var lastStep = _lastSelectedSteps.Values.First();

        if (lastStep.StepState == AutomationStepState.Coded)
        {
          convertToCodeToolStripMenuItem.Enabled = false;
        }
        else { convertToCodeToolStripMenuItem.Enabled = true; }

        // Edit and Set as Wait apply to wait steps and to verifications with SupportsWait; Checked
        // shows whether the step is currently a wait.
        if (lastStep.AutoStep.StepType == AutomationDescriptorType.Wait ||
          (lastStep.AutoStep.StepType == AutomationDescriptorType.Verification &&
          ((VerificationDescriptor)lastStep.AutoStep).SupportsWait))
        {
          editStepStripMenuItem.Enabled = true;
          setAsWaitToolStripMenuItem.Enabled = true;
          setAsWaitToolStripMenuItem.Checked = lastStep.AutoStep.StepType == AutomationDescriptorType.Wait;
        }
        else
        {
          editStepStripMenuItem.Enabled = false;
          setAsWaitToolStripMenuItem.Checked = false;
          setAsWaitToolStripMenuItem.Enabled = false;
        }

        if (lastStep.AutoStep is NavigateToActionDescriptor)
        {
          menuItemLoadPage.Visible = true;
          menuItemLoadPage.Tag = ((NavigateToActionDescriptor)lastStep.AutoStep).NavigateUrl;
        }
        else
        {
          menuItemLoadPage.Visible = false;
        }
      }
      else if (_lastSelectedSteps.Count > 1)
      {
        editStepStripMenuItem.Enabled = false;
        setAsWaitToolStripMenuItem.Enabled = false;
        setAsWaitToolStripMenuItem.Checked = false;
      }
      else { result = false; }

      return result;
    }

    /// <summary>
    /// Adds 1 per selected step where the predicate holds. A sum of 0 gives Unchecked and a sum
    /// equal to the count gives Checked; 2 of 3 gives Indeterminate. An empty selection sums to 0.
    /// </summary>
    private CheckState GetAggregateBoolState(Func<AutomationStep, double> predicate)
    {
      var sum = _lastSelectedSteps.Values.Sum(predicate);

      if (sum == 0)
      {
        return CheckState.Unchecked;
      }
      else if (sum == _lastSelectedSteps.Count)
      {
        return CheckState.Checked;
      }

      return CheckState.Indeterminate;
    }

    private Dictionary<int, AutomationStep> GetSelectedSteps()
    {
      // Row indexes are unique, so Add cannot meet a duplicate key.
      Dictionary<int, AutomationStep> result = new Dictionary<int, AutomationStep>();
      foreach (DataGridViewRow row in dataGridView1.SelectedRows)
      {
        result.Add(row.Index, (AutomationStep)row.DataBoundItem);
      }
      return result;
    }

    private int GetSelectedCount()
    {
      return dataGridView1.Rows.GetRowCount(DataGridViewElementStates.Selected);
    }

    /// <summary>
    /// Connects the DataGridView to the TestDefintion and also
    /// sets up one event handler for the different columns types (i.e. Step Type = one event handle, config = another)
    /// </summary>
    private void SetupGridColumns()
    {
      // Columns are added in the order StepType, Order, Enabled, Description, ContinueOnFailure,
      // Delete, Result, giving DisplayIndex 0 to 6.
      dataGridView1.AutoGenerateColumns = false;

      StepTypeImageColumn stepTypeCol = new StepTypeImageColumn();
      dataGridView1.Columns.Add(stepTypeCol);
      _gridColumns.Add(GridColumns.StepType, stepTypeCol);

      DataGridViewTextBoxColumn orderCol = new DataGridViewTextBoxColumn();
      orderCol.ReadOnly = true;
      orderCol.HeaderText = "Order";
      // Only Order, Enabled and Description are data-bound; the image columns are filled by
      // RowsAdded and the result methods.
      orderCol.DataPropertyName = "Order";
      orderCol.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridView1.Columns.Add(orderCol);
      _gridColumns.Add(GridColumns.Order, orderCol);

      DataGridViewCheckBoxColumn enabledCol = new DataGridViewCheckBoxColumn();
      enabledCol.DataPropertyName = "Enabled";
      enabledCol.HeaderText = "Enabled";
      dataGridView1.Columns.Add(enabledCol);
      _gridColumns.Add(GridColumns.Enabled, enabledCol);

      DataGridViewTextBoxColumn translatorCol = new DataGridViewTextBoxColumn();
      translatorCol.HeaderText = "Description";
      translatorCol.DataPropertyName = "Description";
      dataGridView1.Columns.Add(translatorCol);
      _gridColumns.Add(GridColumns.Description, translatorCol);

      ContinueOnFailureImageColumn cofCol = new ContinueOnFailureImageColumn();
      dataGridView1.Columns.Add(cofCol);
      _gridColumns.Add(GridColumns.ContinueOnFailure, cofCol);

      DataGridViewImageColumn deleteCol = new DataGridViewImageColumn();
      deleteCol.Image = Resources.Delete;
      dataGridView1.Columns.Add(deleteCol);
      _gridColumns.Add(GridColumns.Delete, deleteCol);

      ResultsImageColumn resultCol = new ResultsImageColumn();
      dataGridView1.Columns.Add(resultCol);
      // Hidden until ApplyResult first shows a result.
      resultCol.Visible = false; // Poor-man's show once design - not shown until executed
      _gridColumns.Add(GridColumns.Result, resultCol);

      // Setup sizing constraints
      stepTypeCol.MinimumWidth = 30;
      stepTypeCol.Width = 30;
      stepTypeCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

      orderCol.MinimumWidth = 40;
      orderCol.Width = 40;
      orderCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

      enabledCol.MinimumWidth = 55;
      enabledCol.Width = 55;
      enabledCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

      cofCol.MinimumWidth = 40;
      cofCol.Width = 40;
      cofCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

      deleteCol.MinimumWidth = 40;
      deleteCol.Width = 40;
      deleteCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

      resultCol.MinimumWidth = 30;
      resultCol.Width = 30;
      resultCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

      // Every other column has a fixed width with AutoSizeMode None, so under Fill mode
      // Description takes the remaining width and never drops below 100 px.
      translatorCol.MinimumWidth = 100;
      translatorCol.ReadOnly = true;
    }

    private void AddTestAsStep(object sender, EventArgs e)
    {
      // The Test comes from the Tag that addSteps_Click set on the submenu item.
      Test test = (sender as ToolStripDropDownItem).Tag as Test;

      if (test != null)
      {
        string error;

        // When validation passes, an execute-test step is recorded and the nested test's relative
        // path is added to DeploymentItems once; otherwise the validation message is shown.
        if (ExecuteTestActionDescriptor.ValidateTestAsStep(CurrentTest, test, out error))
        {
          ExecuteTestActionDescriptor td = new ExecuteTestActionDescriptor(test.Path, test.Name);
          Orchestrator.Current.RecordDescriptorsInProject(td);

          string relPath = test.GetDeploymentItemRelativePath(test.Path, this._currentTest.Path);
          if (!this._currentTest.DeploymentItems.Contains(relPath))
          {
            this.CurrentTest.DeploymentItems.Add(relPath);
          }
        }
        else
        {
          Utils.ShowErrorDialog(error);
        }
      }
    }

    /// <summary>
    /// The setter only swaps the field; it bypasses BindScenario, so the grid's DataSource and the
    /// ListChanged subscription stay as they were.
    /// </summary>
    public Test CurrentTest
    {
      get { return _currentTest; }
      set { _currentTest = value; }
    }

    private void customAnnotationStepToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Same action as btnCustomAnnotation_Click: a new custom annotation descriptor is recorded.
      Orchestrator.Current.RecordDescriptorsInProject(new CustomAnnotationActionDescriptor());
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the context menu and tooltip created with it.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Builds the grid, the context menu, the hidden results strip and the main toolbar and wires
    /// their click handlers. The grid has full-row selection, drop enabled, no new-row line and
    /// testContextMnu as its menu; the stop button and results strip start hidden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(TestExplorer));
      this.dataGridView1 = new TestExplorerDataGridView();
      this.testContextMnu = new ContextMenuStrip(this.components);
      this.convertToCodeToolStripMenuItem = new ToolStripMenuItem();
      this.gotoCodeToolStripMenuItem = new ToolStripMenuItem();
      this.continueOnFailureToolStripMenuItem = new ToolStripMenuItem();
      this.setAsWaitToolStripMenuItem = new ToolStripMenuItem();
      this.disabledToolStripMenuItem = new ToolStripMenuItem();
      this.menuItemLoadPage = new ToolStripMenuItem();
      this.toolStripSeparator7 = new ToolStripSeparator();
      this.editStepStripMenuItem = new ToolStripMenuItem();
      this.propertiesToolStripMenuItem = new ToolStripMenuItem();
      this.resultsToolStrip = new ToolStrip();
      this.resultToolStripLabel = new ToolStripLabel();
      this.toolBtnViewLog = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.dataIterationLabel = new ToolStripLabel();
      this.dataIterationsDropDown = new ToolStripComboBox();
      this.toolTip1 = new ToolTip(this.components);
      this._uiToolStrip = new VsToolStrip();
      this.toolBtnClearAll = new ToolStripButton();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.moveDown = new ToolStripButton();
      this.moveUp = new ToolStripButton();
      this.toolStripSeparator3 = new ToolStripSeparator();
      this.toolStripLabel2 = new ToolStripLabel();
      this.tsBrowser = new ToolStripComboBox();
      this.toolStripSeparator4 = new ToolStripSeparator();
      this.tsAnnotate = new ToolStripButton();
      this.annotationSpeed = new ToolStripComboBox();
      this.btnQuickExecute = new ToolStripButton();
      this.btnStopExe = new ToolStripButton();
      this.toolStripSeparator5 = new ToolStripSeparator();
      this.toolBtnClearExeResults = new ToolStripButton();
      this.toolStripSeparator6 = new ToolStripSeparator();
      this.addSteps = new ToolStripDropDownButton();
      this.captureWindowStepToolStripMenuItem = new ToolStripMenuItem();
      this.desktopToolStripMenuItem = new ToolStripMenuItem();
      this.browserToolStripMenuItem = new ToolStripMenuItem();
      this.customAnnotationStepToolStripMenuItem = new ToolStripMenuItem();
      this.testAsStepToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator8 = new ToolStripSeparator();
      this.toolStripButton1 = new ToolStripButton();
      this.btnPreviewCode = new ToolStripButton();
      this.toolStripSeparator9 = new ToolStripSeparator();
      ((ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.testContextMnu.SuspendLayout();
      this.resultsToolStrip.SuspendLayout();
      this._uiToolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowDrop = true;
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
      this.dataGridView1.BackgroundColor = Color.White;
      this.dataGridView1.BorderStyle = BorderStyle.Fixed3D;
      this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.ContextMenuStrip = this.testContextMnu;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = Color.FromArgb(250, 249, 245);
      dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = Color.Gainsboro;
      dataGridViewCellStyle2.SelectionForeColor = Color.Black;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridView1.Dock = DockStyle.Fill;
      this.dataGridView1.EnableHeadersVisualStyles = false;
      this.dataGridView1.GridColor = Color.White;
      this.dataGridView1.Location = new Point(0, 25);
      this.dataGridView1.Name = "dataGridView1";
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = SystemColors.Control;
      dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = Color.Gainsboro;
      dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
      this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.dataGridView1.RowHeadersWidth = 15;
      this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGridView1.RowTemplate.Height = 20;
      this.dataGridView1.RowTemplate.Resizable = DataGridViewTriState.False;
      this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.dataGridView1.Size = new Size(616, 401);
      this.dataGridView1.TabIndex = 4;
      // 
      // testContextMnu
      // 
      this.testContextMnu.Items.AddRange(new ToolStripItem[] {
        this.convertToCodeToolStripMenuItem,
        this.gotoCodeToolStripMenuItem,
        this.continueOnFailureToolStripMenuItem,
        this.setAsWaitToolStripMenuItem,
        this.disabledToolStripMenuItem,
        this.menuItemLoadPage,
        this.toolStripSeparator7,
        this.editStepStripMenuItem,
        this.propertiesToolStripMenuItem});
      this.testContextMnu.Name = "testContextMnu";
      this.testContextMnu.Size = new Size(181, 186);
      // 
      // convertToCodeToolStripMenuItem
      // 
      this.convertToCodeToolStripMenuItem.Name = "convertToCodeToolStripMenuItem";
      this.convertToCodeToolStripMenuItem.Size = new Size(180, 22);
      this.convertToCodeToolStripMenuItem.Text = "Convert To Code";
      // 
      // gotoCodeToolStripMenuItem
      // 
      this.gotoCodeToolStripMenuItem.Name = "gotoCodeToolStripMenuItem";
      this.gotoCodeToolStripMenuItem.Size = new Size(180, 22);
      this.gotoCodeToolStripMenuItem.Text = "View Code";
      // 
      // continueOnFailureToolStripMenuItem
      // 
      this.continueOnFailureToolStripMenuItem.Name = "continueOnFailureToolStripMenuItem";
      this.continueOnFailureToolStripMenuItem.Size = new Size(180, 22);
      this.continueOnFailureToolStripMenuItem.Text = "Continue On Failure";
      // 
      // setAsWaitToolStripMenuItem
      // 
      this.setAsWaitToolStripMenuItem.Name = "setAsWaitToolStripMenuItem";
      this.setAsWaitToolStripMenuItem.Size = new Size(180, 22);
      this.setAsWaitToolStripMenuItem.Text = "Set as Wait";
      this.setAsWaitToolStripMenuItem.Click += new EventHandler(this.setAsWaitToolStripMenuItem_Click);
      // 
      // disabledToolStripMenuItem
      // 
      this.disabledToolStripMenuItem.Checked = true;
      this.disabledToolStripMenuItem.CheckState = CheckState.Checked;
      this.disabledToolStripMenuItem.Name = "disabledToolStripMenuItem";
      this.disabledToolStripMenuItem.Size = new Size(180, 22);
      this.disabledToolStripMenuItem.Text = "Enabled";
      this.disabledToolStripMenuItem.Click += new EventHandler(this.disabledToolStripMenuItem_Click);
      // 
      // menuItemLoadPage
      // 
      this.menuItemLoadPage.Image = Properties.Resources.PublishToWebHS;
      this.menuItemLoadPage.ImageScaling = ToolStripItemImageScaling.None;
      this.menuItemLoadPage.Name = "menuItemLoadPage";
      this.menuItemLoadPage.Size = new Size(180, 22);
      this.menuItemLoadPage.Text = "Load Page...";
      this.menuItemLoadPage.Click += new EventHandler(this.toolStripMenuItem1_Click);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new Size(177, 6);
      // 
      // editStepStripMenuItem
      // 
      this.editStepStripMenuItem.Name = "editStepStripMenuItem";
      this.editStepStripMenuItem.Size = new Size(180, 22);
      this.editStepStripMenuItem.Text = "Edit This Step";
      this.editStepStripMenuItem.Click += new EventHandler(this.editStepStripMenuItem_Click);
      // 
      // propertiesToolStripMenuItem
      // 
      this.propertiesToolStripMenuItem.Image = Properties.Resources.PropertiesHS;
      this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
      this.propertiesToolStripMenuItem.Size = new Size(180, 22);
      this.propertiesToolStripMenuItem.Text = "Properties";
      this.propertiesToolStripMenuItem.Click += new EventHandler(this.propertiesToolStripMenuItem_Click);
      // 
      // resultsToolStrip
      // 
      this.resultsToolStrip.BackColor = SystemColors.Info;
      this.resultsToolStrip.GripStyle = ToolStripGripStyle.Hidden;
      this.resultsToolStrip.Items.AddRange(new ToolStripItem[] {
        this.resultToolStripLabel,
        this.toolBtnViewLog,
        this.toolStripSeparator1,
        this.dataIterationLabel,
        this.dataIterationsDropDown});
      this.resultsToolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
      this.resultsToolStrip.Location = new Point(0, 25);
      this.resultsToolStrip.Name = "resultsToolStrip";
      this.resultsToolStrip.Size = new Size(616, 24);
      this.resultsToolStrip.TabIndex = 5;
      this.resultsToolStrip.Visible = false;
      // 
      // resultToolStripLabel
      // 
      this.resultToolStripLabel.Image = Properties.Resources.arrow_down;
      this.resultToolStripLabel.ImageAlign = ContentAlignment.MiddleLeft;
      this.resultToolStripLabel.Margin = new Padding(20, 3, 20, 0);
      this.resultToolStripLabel.Name = "resultToolStripLabel";
      this.resultToolStripLabel.Size = new Size(128, 16);
      this.resultToolStripLabel.Text = "resultToolStripLabel";
      this.resultToolStripLabel.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // toolBtnViewLog
      // 
      this.toolBtnViewLog.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolBtnViewLog.Image = Properties.Resources.ViewLog;
      this.toolBtnViewLog.ImageTransparentColor = Color.Magenta;
      this.toolBtnViewLog.Margin = new Padding(0, 2, 0, 2);
      this.toolBtnViewLog.Name = "toolBtnViewLog";
      this.toolBtnViewLog.Size = new Size(23, 20);
      this.toolBtnViewLog.Text = "toolStripButton4";
      this.toolBtnViewLog.ToolTipText = "View test log";
      this.toolBtnViewLog.Click += new EventHandler(this.toolBtnViewLog_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(6, 23);
      // 
      // dataIterationLabel
      // 
      this.dataIterationLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.dataIterationLabel.Image = Properties.Resources.dataicon;
      this.dataIterationLabel.Margin = new Padding(0, 2, 0, 2);
      this.dataIterationLabel.Name = "dataIterationLabel";
      this.dataIterationLabel.Padding = new Padding(0, 5, 0, 0);
      this.dataIterationLabel.Size = new Size(34, 20);
      this.dataIterationLabel.Text = "Data:";
      // 
      // dataIterationsDropDown
      // 
      this.dataIterationsDropDown.AutoToolTip = true;
      this.dataIterationsDropDown.DropDownStyle = ComboBoxStyle.DropDownList;
      this.dataIterationsDropDown.Font = new Font("Tahoma", 7.5F);
      this.dataIterationsDropDown.Margin = new Padding(1, 2, 1, 0);
      this.dataIterationsDropDown.MaxDropDownItems = 10;
      this.dataIterationsDropDown.Name = "dataIterationsDropDown";
      this.dataIterationsDropDown.Size = new Size(150, 20);
      // 
      // _uiToolStrip
      // 
      this._uiToolStrip.GripStyle = ToolStripGripStyle.Hidden;
      this._uiToolStrip.Items.AddRange(new ToolStripItem[] {
        this.toolBtnClearAll,
        this.toolStripSeparator2,
        this.moveDown,
        this.moveUp,
        this.toolStripSeparator3,
        this.toolStripLabel2,
        this.tsBrowser,
        this.toolStripSeparator4,
        this.tsAnnotate,
        this.annotationSpeed,
        this.btnQuickExecute,
        this.btnStopExe,
        this.toolStripSeparator5,
        this.toolBtnClearExeResults,
        this.toolStripSeparator6,
        this.addSteps,
        this.toolStripSeparator8,
        this.toolStripButton1,
        this.btnPreviewCode,
        this.toolStripSeparator9});
      this._uiToolStrip.Location = new Point(0, 0);
      this._uiToolStrip.Name = "_uiToolStrip";
      this._uiToolStrip.RenderMode = ToolStripRenderMode.System;
      this._uiToolStrip.Size = new Size(616, 25);
      this._uiToolStrip.TabIndex = 3;
      this._uiToolStrip.Text = "toolStrip1";
      // 
      // toolBtnClearAll
      // 
      this.toolBtnClearAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolBtnClearAll.Image = Properties.Resources.Clear;
      this.toolBtnClearAll.ImageTransparentColor = Color.Magenta;
      this.toolBtnClearAll.Name = "toolBtnClearAll";
      this.toolBtnClearAll.Size = new Size(23, 22);
      this.toolBtnClearAll.ToolTipText = "Clear all recorded steps";
      this.toolBtnClearAll.Click += new EventHandler(this.toolBtnClearAll_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(6, 25);
      // 
      // moveDown
      // 
      this.moveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.moveDown.Image = Properties.Resources.arrow_down;
      this.moveDown.ImageScaling = ToolStripItemImageScaling.None;
      this.moveDown.ImageTransparentColor = Color.Magenta;
      this.moveDown.Name = "moveDown";
      this.moveDown.Size = new Size(23, 22);
      this.moveDown.Text = "Move selected step down";
      this.moveDown.Click += new EventHandler(this.moveDown_Click);
      // 
      // moveUp
      // 
      this.moveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.moveUp.Image = Properties.Resources.arrow_up;
      this.moveUp.ImageScaling = ToolStripItemImageScaling.None;
      this.moveUp.ImageTransparentColor = Color.Magenta;
      this.moveUp.Name = "moveUp";
      this.moveUp.Size = new Size(23, 22);
      this.moveUp.Text = "Move selected step up";
      this.moveUp.Click += new EventHandler(this.moveUp_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new Size(6, 25);
      // 
      // toolStripLabel2
      // 
      this.toolStripLabel2.Name = "toolStripLabel2";
      this.toolStripLabel2.Size = new Size(52, 22);
      this.toolStripLabel2.Text = "Browser:";
      // 
      // tsBrowser
      // 
      this.tsBrowser.FlatStyle = FlatStyle.Flat;
      this.tsBrowser.Items.AddRange(new object[] {
        "Internet Explorer",
        "Firefox"});
      this.tsBrowser.Name = "tsBrowser";
      this.tsBrowser.Size = new Size(121, 25);
      this.tsBrowser.ToolTipText = "Select browser to perform quick execution again";
      this.tsBrowser.SelectedIndexChanged += new EventHandler(this.tsBrowser_SelectedIndexChanged);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new Size(6, 25);
      // 
      // tsAnnotate
      // 
      this.tsAnnotate.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsAnnotate.Image = ((Image)(resources.GetObject("tsAnnotate.Image")));
      this.tsAnnotate.ImageTransparentColor = Color.Magenta;
      this.tsAnnotate.Name = "tsAnnotate";
      this.tsAnnotate.Size = new Size(23, 22);
      this.tsAnnotate.Text = "(Disabled)";
      this.tsAnnotate.ToolTipText = "Enable/Disable annotation for quick execution ";
      this.tsAnnotate.Click += new EventHandler(this.tsAnnotate_Click);
      // 
      // annotationSpeed
      // 
      this.annotationSpeed.DropDownWidth = 100;
      this.annotationSpeed.Enabled = false;
      this.annotationSpeed.FlatStyle = FlatStyle.Flat;
      this.annotationSpeed.Items.AddRange(new object[] {
        "200",
        "400",
        "600",
        "800",
        "1000"});
      this.annotationSpeed.Name = "annotationSpeed";
      this.annotationSpeed.Size = new Size(80, 25);
      this.annotationSpeed.ToolTipText = "Select execution delay for quick execution";
      // 
      // btnQuickExecute
      // 
      this.btnQuickExecute.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnQuickExecute.Image = ((Image)(resources.GetObject("btnQuickExecute.Image")));
      this.btnQuickExecute.ImageScaling = ToolStripItemImageScaling.None;
      this.btnQuickExecute.ImageTransparentColor = Color.Magenta;
      this.btnQuickExecute.Name = "btnQuickExecute";
      this.btnQuickExecute.Size = new Size(26, 22);
      this.btnQuickExecute.ToolTipText = "Quick execute test against selected browser";
      this.btnQuickExecute.Click += new EventHandler(this.toolStripButton2_Click);
      // 
      // btnStopExe
      // 
      this.btnStopExe.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnStopExe.Image = Properties.Resources.stop;
      this.btnStopExe.ImageTransparentColor = Color.Magenta;
      this.btnStopExe.Name = "btnStopExe";
      this.btnStopExe.Size = new Size(23, 22);
      this.btnStopExe.Text = "btnStopExecution";
      this.btnStopExe.ToolTipText = "Abort execution";
      this.btnStopExe.Visible = false;
      this.btnStopExe.Click += new EventHandler(this.btnStopExe_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new Size(6, 25);
      // 
      // toolBtnClearExeResults
      // 
      this.toolBtnClearExeResults.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolBtnClearExeResults.Enabled = false;
      this.toolBtnClearExeResults.Image = Properties.Resources.DeleteViewLog;
      this.toolBtnClearExeResults.ImageTransparentColor = Color.Magenta;
      this.toolBtnClearExeResults.Name = "toolBtnClearExeResults";
      this.toolBtnClearExeResults.Size = new Size(23, 22);
      this.toolBtnClearExeResults.Text = "toolStripButton4";
      this.toolBtnClearExeResults.ToolTipText = "Clear testcase execution results.";
      this.toolBtnClearExeResults.Click += new EventHandler(this.toolBtnClearExeResults_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new Size(6, 25);
      // 
      // addSteps
      // 
      this.addSteps.BackColor = SystemColors.Control;
      this.addSteps.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.addSteps.DropDownItems.AddRange(new ToolStripItem[] {
        this.captureWindowStepToolStripMenuItem,
        this.customAnnotationStepToolStripMenuItem,
        this.testAsStepToolStripMenuItem});
      this.addSteps.Image = ((Image)(resources.GetObject("addSteps.Image")));
      this.addSteps.ImageTransparentColor = Color.Magenta;
      this.addSteps.Name = "addSteps";
      this.addSteps.Size = new Size(51, 22);
      this.addSteps.Text = "Add...";
      this.addSteps.ToolTipText = "Additional Steps";
      this.addSteps.Click += new EventHandler(this.addSteps_Click);
      // 
      // captureWindowStepToolStripMenuItem
      // 
      this.captureWindowStepToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.desktopToolStripMenuItem,
        this.browserToolStripMenuItem});
      this.captureWindowStepToolStripMenuItem.Image = Properties.Resources.camera;
      this.captureWindowStepToolStripMenuItem.Name = "captureWindowStepToolStripMenuItem";
      this.captureWindowStepToolStripMenuItem.Size = new Size(179, 22);
      this.captureWindowStepToolStripMenuItem.Text = "Capture";
      // 
      // desktopToolStripMenuItem
      // 
      this.desktopToolStripMenuItem.BackColor = SystemColors.Control;
      this.desktopToolStripMenuItem.Image = Properties.Resources.Desktop;
      this.desktopToolStripMenuItem.ImageTransparentColor = Color.White;
      this.desktopToolStripMenuItem.Name = "desktopToolStripMenuItem";
      this.desktopToolStripMenuItem.Size = new Size(117, 22);
      this.desktopToolStripMenuItem.Text = "Desktop";
      this.desktopToolStripMenuItem.Click += new EventHandler(this.desktopToolStripMenuItem_Click);
      // 
      // browserToolStripMenuItem
      // 
      this.browserToolStripMenuItem.Image = Properties.Resources.image;
      this.browserToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
      this.browserToolStripMenuItem.Name = "browserToolStripMenuItem";
      this.browserToolStripMenuItem.Size = new Size(117, 22);
      this.browserToolStripMenuItem.Text = "Browser";
      this.browserToolStripMenuItem.Click += new EventHandler(this.browserToolStripMenuItem_Click);
      // 
      // customAnnotationStepToolStripMenuItem
      // 
      this.customAnnotationStepToolStripMenuItem.Image = Properties.Resources.CommentHS;
      this.customAnnotationStepToolStripMenuItem.Name = "customAnnotationStepToolStripMenuItem";
      this.customAnnotationStepToolStripMenuItem.Size = new Size(179, 22);
      this.customAnnotationStepToolStripMenuItem.Text = "Custom Annotation";
      this.customAnnotationStepToolStripMenuItem.Click += new EventHandler(this.customAnnotationStepToolStripMenuItem_Click);
      // 
      // testAsStepToolStripMenuItem
      // 
      this.testAsStepToolStripMenuItem.Image = Properties.Resources.testtype;
      this.testAsStepToolStripMenuItem.Name = "testAsStepToolStripMenuItem";
      this.testAsStepToolStripMenuItem.Size = new Size(179, 22);
      this.testAsStepToolStripMenuItem.Text = "Test as Step";
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      this.toolStripSeparator8.Size = new Size(6, 25);
      // 
      // toolStripButton1
      // 
      this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
      this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
      this.toolStripButton1.ImageTransparentColor = Color.Magenta;
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Size = new Size(26, 22);
      this.toolStripButton1.Text = "Re-capture test browser states to enhance test maintenance.";
      this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click_1);
      // 
      // btnPreviewCode
      // 
      this.btnPreviewCode.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnPreviewCode.Image = ((Image)(resources.GetObject("btnPreviewCode.Image")));
      this.btnPreviewCode.ImageScaling = ToolStripItemImageScaling.None;
      this.btnPreviewCode.ImageTransparentColor = Color.Magenta;
      this.btnPreviewCode.Name = "btnPreviewCode";
      this.btnPreviewCode.Size = new Size(26, 22);
      this.btnPreviewCode.Text = "Preview Code";
      this.btnPreviewCode.ToolTipText = "Preview code for this test";
      this.btnPreviewCode.Click += new EventHandler(this.toolStripButton1_Click);
      // 
      // toolStripSeparator9
      // 
      this.toolStripSeparator9.Name = "toolStripSeparator9";
      this.toolStripSeparator9.Size = new Size(6, 25);
      // 
      // TestExplorer
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.dataGridView1);
      this.Controls.Add(this.resultsToolStrip);
      this.Controls.Add(this._uiToolStrip);
      this.DoubleBuffered = true;
      this.Name = "TestExplorer";
      this.Size = new Size(616, 426);
      ((ISupportInitialize)(this.dataGridView1)).EndInit();
      this.testContextMnu.ResumeLayout(false);
      this.resultsToolStrip.ResumeLayout(false);
      this.resultsToolStrip.PerformLayout();
      this._uiToolStrip.ResumeLayout(false);
      this._uiToolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
