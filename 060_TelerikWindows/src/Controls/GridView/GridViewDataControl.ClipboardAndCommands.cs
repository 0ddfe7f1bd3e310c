/*
 * Supplies the grid's clipboard copy and paste, forwards the scrolling interfaces to the
 * virtualizing panel, runs a queue of pending commands and registers the class-level command
 * bindings with their handlers. Copying raises a cancellable Copying event, renders the selected
 * cells as HTML, Unicode text and CSV into one DataObject, hands it to the clipboard provider and
 * then raises Copied. Pasting reads only Unicode text, raises a cancellable Pasting event, parses
 * the text into rows of cell strings, spreads them over the selection as ClipboardPasteMode says
 * and then raises Pasted. Many command handlers end by calling ExecutePendingCommand with their
 * success flag, so queued commands run one after another and the rest of the queue is dropped at
 * the first failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Telerik.Windows.Controls.GridView.Selection;
using Telerik.Windows.Controls.GridView.Clipboard;
using Telerik.Windows.Controls.GridView.Clipboard.Writers;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Occurs when the value from a single cell or range of cells is about to be pasted to the grid. Enables the user to change the pasted cell content.
        /// Uses the following rules for attaching handler - PastingCellClipboardContent="handler" or GridView.PastingCellClipboardContent="handler" or GridViewDataControl.PastingCellClipboardContent="handler"
        /// </summary>
        public event EventHandler<GridViewCellClipboardEventArgs> PastingCellClipboardContent
        {
            // The CLR event only wraps the routed PastingCellClipboardContentEvent, so adding a
            // handler here is the same as calling AddHandler with that routed event.
            add
            {
                this.AddHandler(GridViewDataControl.PastingCellClipboardContentEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.PastingCellClipboardContentEvent, value);
            }
        }

        /// <summary>
        /// Stamps the routed event onto the args before raising, so callers can build the args
        /// without setting it. The caller keeps the same args object, so changes that handlers make
        /// are visible to it once this returns.
        /// </summary>
        internal void OnPastingCellClipboardContent(GridViewCellClipboardEventArgs args)
        {
            args.RoutedEvent = GridViewDataControl.PastingCellClipboardContentEvent;
            this.RaiseEvent(args);
        }

        #region Clipboard related implementation

        /// <summary>
        /// Created lazily as a SystemClipboardProvider on first read. The setter can swap in any
        /// IClipboardProvider, and setting null makes the next read create a new system provider.
        /// </summary>
        internal IClipboardProvider ClipboardProvider
        {
            get
            {
                if (this.clipboardProvider == null)
                {
                    this.clipboardProvider = new SystemClipboardProvider();
                }
                return this.clipboardProvider;
            }
            set
            {
                this.clipboardProvider = value;
            }
        }

        internal void CopyToClipboard()
        {
            // A Copying handler that sets Cancel stops the copy: the clipboard is left untouched
            // and Copied is not raised.
            if (this.RaiseCopyingEvent())
            {
                return;
            }

            // Each format gets its own writer, and the data object ends up holding one rendering
            // per format.
            string[] strFormats = new string[]
            {
                DataFormats.Html,
                DataFormats.UnicodeText,
                DataFormats.CommaSeparatedValue
            };

            CellInfoCollection selectedCells = this.SelectedCells as CellInfoCollection;

            // The selection is turned once into format-neutral ClipboardData, which every writer
            // below renders in its own way.
            ClipboardData clipboardData = WriterBase.GetSelectedItemsAsClipboardData(selectedCells);

            DataObject dataObject = new DataObject();
            foreach (string strFormat in strFormats)
            {
                // The copy mode and the selected cells go to each writer as well. SetData is
                // called with autoConvert false, so each rendering is stored only under its own
                // format name.
                WriterBase clipboardWriter = WriterFactory.Create(strFormat, clipboardData, this.ClipboardCopyMode, selectedCells);                
                dataObject.SetData(strFormat, clipboardWriter.Render(), false);
            }

            // Copied is raised only after the provider has accepted the data object; if
            // SetDataObject throws, the event is not raised.
            this.ClipboardProvider.SetDataObject(dataObject);            
            this.RaiseCopiedEvent();
        }

        /// <summary>
        /// Only Unicode text is read. If the clipboard holds other formats but no Unicode text,
        /// nothing happens and Pasting is not raised.
        /// </summary>
        internal void PasteFromClipboard()
        {
            IDataObject dataObject = this.ClipboardProvider.GetDataObject();
            string[] formats = dataObject.GetFormats();
            if (formats.Contains(DataFormats.UnicodeText))
            {
                this.PerformPaste((string)dataObject.GetData(DataFormats.UnicodeText));
            }
        }

        private void PerformPaste(string text)
        {
            // A Pasting handler that sets Cancel stops the paste before any cell is touched, and
            // Pasted is not raised.
            if (this.RaisePastingEvent())
            {
                return;
            }

            // The upper-left selected cell is the anchor where every paste branch below starts.
            CellInfoCollection editableCells = this.SelectedCells as CellInfoCollection;
            CellLocation cellLocation = editableCells.UpperLeftCellLocation;
            // Recomputed on each paste from the element type of Items, so code that applies pasted
            // values can see whether the items raise PropertyChanged.
            this.DataItemsImplementPropertyChanged = this.Items.ElementType.IsCompatibleWith(typeof(INotifyPropertyChanged));

            List<List<string>> pasteValues = ClipboardHelper.ParseStringToTabSeparatedValues(text);

            if (!(pasteValues != null && pasteValues.Count > 0)) // If text is not found in clipboard and only caret pasting is needed.
            {
                // A null or empty parse result sends the whole raw text to the anchor cell alone.
                GridViewCellInfo currentCell = editableCells.CellAtLocation(cellLocation);
                currentCell.SetPastedValue(text);
            }
            else 
            {
                //When only one cell is copied to the clipboard and all selected cells are pasted do the following
                if (this.ClipboardPasteMode.HasFlag(GridViewClipboardPasteMode.AllSelectedCells)
                    && editableCells.Count > 1 
                    && pasteValues.Count == 1
                    && pasteValues[0].Count == 1)
                {
                    // Example: one value "5" on the clipboard, three cells selected and
                    // AllSelectedCells set, so each of the three cells gets "5".
                    foreach (GridViewCellInfo dataBoundCell in editableCells)
                    {
                        dataBoundCell.SetPastedValue(pasteValues[0][0]);
                    }
                }
                //Handle regular paste from clipboard operations
                else
                {
                    // pasteValues is replaced here, and every branch below works on the result of
                    // GetAddableItems for the anchor rather than on the raw parse.
                    pasteValues = this.GetAddableItems(cellLocation, pasteValues);

                    // The right boundary comes from the anchor and the values, and each insert
                    // branch uses it to limit the columns it writes.
                    int rightBoundaryForPaste = this.GetRightBoundaryForPasteOperation(cellLocation, pasteValues);

                    // The flags are checked in order: AllSelectedRows wins over InsertNewRows,
                    // which wins over the plain insert, so only the first matching flag acts.
                    if (this.ClipboardPasteMode.HasFlag(GridViewClipboardPasteMode.AllSelectedRows))
                    {
                        this.InsertFromClipboardValuesCollectionToAllSelectedCells(pasteValues, cellLocation, rightBoundaryForPaste);
                    }
                    else if (this.ClipboardPasteMode.HasFlag(GridViewClipboardPasteMode.InsertNewRows))
                    {
                        // Once new rows have been inserted, the selected cells are replaced with
                        // the newly added cells, so the selection ends on what was pasted.
                        IEnumerable<GridViewCellInfo> newlyAddedCells = this.InsertNewRowsFromClipboardValuesCollection(pasteValues, cellLocation, rightBoundaryForPaste);
                        editableCells.Clear();
                        editableCells.AddRange(newlyAddedCells);
                    }
                    else
                    {
                        this.InsertFromClipboardValuesCollection(pasteValues, cellLocation, rightBoundaryForPaste);
                    }
                }
            }         

            // Raised after every branch, including the single-cell path taken when no values were
            // parsed.
            this.RaisePastedEvent();
        }

        /// <summary>
        /// Returns the handlers' Cancel flag; true tells CopyToClipboard to stop.
        /// </summary>
        private bool RaiseCopyingEvent()
        {
            GridViewClipboardEventArgs args = new GridViewClipboardEventArgs();
            args.RoutedEvent = GridViewDataControl.CopyingEvent;
            this.RaiseEvent(args);
            return args.Cancel;
        }

        private void RaiseCopiedEvent()
        {
            // Copied carries plain RadRoutedEventArgs, so it cannot be cancelled and only reports
            // that the copy has finished.
            RadRoutedEventArgs args = new RadRoutedEventArgs(GridViewDataControl.CopiedEvent);
            this.RaiseEvent(args);
        }

        private bool RaisePastingEvent()
        {
            // Returns the handlers' Cancel flag; true tells PerformPaste to stop.
            GridViewClipboardEventArgs args = new GridViewClipboardEventArgs();
            args.RoutedEvent = GridViewDataControl.PastingEvent;
            this.RaiseEvent(args);
            return args.Cancel;
        }

        private void RaisePastedEvent()
        {
            // Pasted carries plain RadRoutedEventArgs, so it cannot be cancelled.
            RadRoutedEventArgs args = new RadRoutedEventArgs(GridViewDataControl.PastedEvent);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Set only in PerformPaste, so it stays false until the first paste.
        /// </summary>
        internal bool DataItemsImplementPropertyChanged { get; private set; }

        private bool CanCopyToClipboard
        {
            get
            {
                // Copying needs at least one selected cell, a copy mode without the None flag and
                // an enabled clipboard provider.
                bool canCopy = this.SelectedCells.Count > 0 && !this.ClipboardCopyMode.HasFlag(GridViewClipboardCopyMode.None);
                canCopy = canCopy && this.ClipboardProvider.GetIsEnabled();

                return canCopy;
            }
        }

        private bool CanPasteFromClipboard 
        {
            get 
            {
                bool canPaste;
                // A read-only grid, or a paste mode that has the None flag, blocks pasting. The
                // selection is not checked here.
                if (this.IsReadOnly || this.ClipboardPasteMode.HasFlag(GridViewClipboardPasteMode.None))
                {
                    canPaste = false;
                }
                else
                {
                    canPaste = true;
                }

                // Even when the grid allows pasting, a disabled provider still blocks it.
                canPaste = canPaste && this.ClipboardProvider.GetIsEnabled();
                return canPaste;
            }
        }

        private bool AreAnySelectedRowsOrCells
        {
            get
            {
                // True when a row item or at least one cell is selected.
                return this.SelectedItem != null || this.SelectedCells.Count != 0;
            }
        }

        #endregion        

        #region IScrollingServiceCore

        /// <summary>
        /// Scrolling goes straight to the virtualizing panel's offsets, with no clamping done here.
        /// </summary>
        void IScrollingServiceCore.ScrollHorizontal(double offsetX)
        {
            this.VirtualizingPanel.SetHorizontalOffset(offsetX);
        }

        void IScrollingServiceCore.ScrollVertical(double offsetY)
        {
            this.VirtualizingPanel.SetVerticalOffset(offsetY);
        }

        #endregion

        #region IScrollingInfo

        /// <summary>
        /// Like the other IScrollingInfo members, this reports the virtualizing panel's own metric
        /// unchanged.
        /// </summary>
        double IScrollingInfo.ExtentHeight
        {
            get
            {
                return this.VirtualizingPanel.ExtentHeight;
            }
        }

        double IScrollingInfo.ExtentWidth
        {
            get
            {
                return this.VirtualizingPanel.ExtentWidth;
            }
        }

        double IScrollingInfo.HorizontalOffset
        {
            get
            {
                return this.VirtualizingPanel.HorizontalOffset;
            }
        }

        /// <summary>
        /// The point is translated from this control to itself, so here the drop target and the
        /// viewport share one coordinate space.
        /// </summary>
        Point IScrollingInfo.TransformFromDropTargetToViewPort(Point positionInDropTarget)
        {
            return this.TranslatePoint(positionInDropTarget, this);
        }

        double IScrollingInfo.VerticalOffset
        {
            get
            {
                return this.VirtualizingPanel.VerticalOffset;
            }
        }

        double IScrollingInfo.ViewportHeight
        {
            get
            {
                return this.VirtualizingPanel.ViewportHeight;
            }
        }

        double IScrollingInfo.ViewportWidth
        {
            get
            {
                return this.VirtualizingPanel.ViewportWidth;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the data context for the corresponding command. It serves as parameter when a pending routed command is executed.
        /// </summary>
        internal object CommandContext { get; set; }

        /// <summary>
        /// Gets commands pending to execution.
        /// </summary>
        public List<ICommand> PendingCommands
        {
            get
            {
                // Created lazily, so the getter never returns null. The list works as a first-in,
                // first-out queue, and index 0 is the next command to run.
                if (this.pendingCommands == null)
                {
                    this.pendingCommands = new List<ICommand>();
                }
                return this.pendingCommands;
            }
        }

        /// <summary>
        /// On success the next queued command runs; on failure the whole queue is dropped, so no
        /// later command runs after a failed step.
        /// </summary>
        internal void ExecutePendingCommand(bool lastCommandComletedSuccessfully)
        {
            if (lastCommandComletedSuccessfully)
            {
                this.ExecutePendingCommand();
            }
            else
            {
                this.PendingCommands.Clear();
            }
        }

        /// <summary>
        /// Executes the next pending command.
        /// </summary>
        public void ExecutePendingCommand()
        {
            // Requested on every call, even when the queue is empty.
            this.SuggestCommandRequery();

            if (this.PendingCommands != null && this.PendingCommands.Count > 0)
            {
                ICommand pendingCommand = this.PendingCommands[0];

                // For every command except tab moves, the key event held in CommandContext is
                // marked handled. If CommandContext is not a KeyEventArgs, null is passed.
                if (!IsTabMoveCommand(pendingCommand))
                {
                    MarkKeyEventAsHandled(this.CommandContext as KeyEventArgs, true);
                }

                RoutedCommand routedCommand = pendingCommand as RoutedCommand;

                // The command is removed before it runs, because its own handler calls
                // ExecutePendingCommand again. That call must pick up the next command instead of
                // running this one again. Example: for a queue of SelectCurrentItem then
                // ActivateRow, SelectCurrentItem is removed and run, its handler removes and runs
                // ActivateRow, and ActivateRow's handler then finds the queue empty.
                this.PendingCommands.RemoveAt(0);

                if (routedCommand != null)
                {
                    // Routed commands run with CommandContext as parameter and this grid as
                    // target. If one cannot execute, the remaining queue is cleared.
                    if (routedCommand.CanExecute(this.CommandContext, this))
                    {
                        routedCommand.Execute(this.CommandContext, this);
                    }
                    else
                    {
                        this.PendingCommands.Clear();
                    }
                }
                else
                {
                    // Plain ICommand instances get a null parameter, and the queue is cleared in
                    // the same way if one cannot execute.
                    if (pendingCommand.CanExecute(null))
                    {
                        pendingCommand.Execute(null);
                    }
                    else
                    {
                        this.PendingCommands.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The binding is registered for the GridViewDataControl type, so it applies to every
        /// instance, and the handlers receive that instance as sender.
        /// </summary>
        private static void RegisterCommand(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
        {
            CommandManager.RegisterClassCommandBinding(typeof(GridViewDataControl), new CommandBinding(command,
                executed,
                canExecute));
        }

        /// <summary>
        /// Copy and Paste are bound twice, for the grid's own commands and for ApplicationCommands,
        /// with the same handlers, so both routes behave the same.
        /// </summary>
        private static void RegisterCommands()
        {
            RegisterCommand(RadGridViewCommands.CommitEdit, OnCommitEditCommand, CanCommitEditExecute);
            RegisterCommand(RadGridViewCommands.CommitCellEdit, OnCommitCellEditCommand, CanCommitCellEditExecute);
            RegisterCommand(RadGridViewCommands.BeginEdit, OnBeginEditCommand, CanBeginEditExecute);
            RegisterCommand(RadGridViewCommands.BeginInsert, GridViewDataControl.OnBeginInsertCommand, GridViewDataControl.CanBeginInsertExecute);
            RegisterCommand(RadGridViewCommands.Copy, GridViewDataControl.CopyExecuted, GridViewDataControl.CopyCanExecute);
            RegisterCommand(RadGridViewCommands.CancelCellEdit, OnCancelCellEditCommand, CanCancelCellEditExecute);
            RegisterCommand(RadGridViewCommands.CancelRowEdit, OnCancelRowEditCommand, CanCancelRowEditExecute);
            RegisterCommand(RadGridViewCommands.Delete, OnDeleteCommand, CanDeleteExecute);
            RegisterCommand(RadGridViewCommands.MoveLeft, OnMoveLeftCommand, CanMoveLeftExecute);
            RegisterCommand(RadGridViewCommands.MoveRight, OnMoveRightCommand, CanMoveRightExecute);
            RegisterCommand(RadGridViewCommands.MoveUp, OnMoveUpCommand, CanMoveUpExecute);
            RegisterCommand(RadGridViewCommands.MoveDown, OnMoveDownCommand, CanMoveDownExecute);
            RegisterCommand(RadGridViewCommands.MoveNext, OnMoveNextCommand, CanMoveNextExecute);
            RegisterCommand(RadGridViewCommands.Paste, PasteExecuted, PasteCanExecute);
            RegisterCommand(RadGridViewCommands.MovePrevious, OnMovePreviousCommand, CanMovePreviousExecute);
            RegisterCommand(RadGridViewCommands.MoveFirst, OnMoveFirstCommand, CanMoveFirstExecute);
            RegisterCommand(RadGridViewCommands.MoveLast, OnMoveLastCommand, CanMoveLastExecute);
            RegisterCommand(RadGridViewCommands.MoveHome, OnMoveHomeCommand, CanMoveHomeExecute);
            RegisterCommand(RadGridViewCommands.MoveEnd, OnMoveEndCommand, CanMoveEndExecute);
            RegisterCommand(RadGridViewCommands.MovePageDown, OnMovePageDownCommand, CanMovePageDownExecute);
            RegisterCommand(RadGridViewCommands.MovePageUp, OnMovePageUpCommand, CanMovePageUpExecute);
            RegisterCommand(RadGridViewCommands.MoveTop, OnMoveTopCommand, CanMoveTopExecute);
            RegisterCommand(RadGridViewCommands.MoveBottom, OnMoveBottomCommand, CanMoveBottomExecute);
            RegisterCommand(RadGridViewCommands.SelectCurrentItem, OnSelectCurrentItemCommand, CanSelectCurrentItemExecute);
            RegisterCommand(RadGridViewCommands.SelectCurrentUnit, OnSelectCurrentUnitCommand, CanSelectCurrentUnitExecute);
            RegisterCommand(RadGridViewCommands.ExtendSelectionToCurrentUnit, OnExtendSelectionToCurrentUnitCommand, CanExtendSelectionToCurrentUnitExecute);
            RegisterCommand(RadGridViewCommands.ActivateRow, OnActivateRowCommand, CanActivateRowExecute);
            RegisterCommand(RadGridViewCommands.ExpandHierarchyItem, OnExpandHierarchyItemCommand, CanExpandHierarchyItemExecute);
            RegisterCommand(RadGridViewCommands.CollapseHierarchyItem, OnCollapseHierarchyItemCommand, CanCollapseHierarchyItemExecute);

            RegisterCommand(ApplicationCommands.SelectAll, GridViewDataControl.SelectAllExecuted, GridViewDataControl.SelectAllCanExecute);
            RegisterCommand(ApplicationCommands.Copy, GridViewDataControl.CopyExecuted, GridViewDataControl.CopyCanExecute);
            RegisterCommand(ApplicationCommands.Paste, GridViewDataControl.PasteExecuted, GridViewDataControl.PasteCanExecute);
            RegisterCommand(RadGridViewCommands.Search, OnSearchCommand, CanSearchExecute);
            RegisterCommand(RadGridViewCommands.SearchByText, OnSearchByTextCommand, CanSearchByTextExecute);
            RegisterCommand(RadGridViewCommands.CloseSearchPanel, OnCloseSearchPanelCommand, CanCloseSearchPanelExecute);

            RegisterCommand(RadGridViewCommands.TogglePinnedRowState, OnTogglePinnedRowStateCommand, CanTogglePinnedRowStateExecute);
        }

        /// <summary>
        /// The target is the parameter when it is an item of Items and the current item otherwise.
        /// The queue then continues with success reported no matter what the expand did.
        /// </summary>
        private static void OnExpandHierarchyItemCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            object effectiveParameter = GetEffectiveCommandParameter(dataControl, e.Parameter);

            dataControl.ExpandHierarchyItem(effectiveParameter);

            dataControl.ExecutePendingCommand(true);
            e.Handled = true;
        }

        private static void OnCollapseHierarchyItemCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            object effectiveParameter = GetEffectiveCommandParameter(dataControl, e.Parameter);

            dataControl.CollapseHierarchyItem(effectiveParameter);

            dataControl.ExecutePendingCommand(true);
            e.Handled = true;
        }

        /// <summary>
        /// Delegates to the virtual instance method so derived grids can change the rule, and marks
        /// the query handled.
        /// </summary>
        private static void CanExpandHierarchyItemExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;

            dataControl.CanExpandHierarchyItemExecute(e);

            e.Handled = true;
        }

        /// <summary>
        /// A realized row can expand only when it is expandable and not yet expanded. An item
        /// without a container, for example one virtualized away, is reported as executable. If
        /// there is no generator, CanExecute keeps its default of false.
        /// </summary>
        internal virtual void CanExpandHierarchyItemExecute(CanExecuteRoutedEventArgs e)
        {
            object effectiveParameter = GetEffectiveCommandParameter(this, e.Parameter);

            if (this.ItemContainerGenerator != null)
            {
                GridViewRow row = this.ItemContainerGenerator.ContainerFromItem(effectiveParameter) as GridViewRow;
                if (row != null)
                {
                    e.CanExecute = row.IsExpandable && !row.IsExpanded;
                    return;
                }
                else
                {
                    e.CanExecute = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Only a GridViewDataControl sender is handled; any other sender leaves the query
        /// unanswered and unhandled.
        /// </summary>
        private static void CanCollapseHierarchyItemExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;

            if (dataControl != null)
            {
                dataControl.CanCollapseHierarchyItemExecute(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// A realized row can collapse only when it is expanded. An item without a container is
        /// reported as executable.
        /// </summary>
        internal virtual void CanCollapseHierarchyItemExecute(CanExecuteRoutedEventArgs e)
        {
            object effectiveParameter = GetEffectiveCommandParameter(this, e.Parameter);
            GridViewRow row = this.ItemContainerGenerator.ContainerFromItem(effectiveParameter) as GridViewRow;
            if (row != null)
            {
                e.CanExecute = row.IsExpanded;
                return;
            }
            else
            {
                e.CanExecute = true;
                return;
            }
        }

        /// <summary>
        /// Example: a null parameter, or one that is not in Items such as an arbitrary string,
        /// yields CurrentItem. An item of the grid is returned as is.
        /// </summary>
        private static object GetEffectiveCommandParameter(GridViewDataControl dataControl, object parameter)
        {
            if (parameter == null || !dataControl.Items.Contains(parameter))
            {
                return dataControl.CurrentItem;
            }
            return parameter;
        }

        /// <summary>
        /// The parameter is selected only when its type is exactly the items' element type and it
        /// is in Items. Otherwise the current item is selected, but only when nothing is selected
        /// yet. Activation is then raised for SelectedRow, and the queue continues.
        /// </summary>
        private static void OnActivateRowCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)sender;

            if (dataControl.Items.ElementType == e.Parameter.GetType() && dataControl.Items.Contains(e.Parameter))
            { 
                dataControl.SelectedItem = e.Parameter;
            }
            else if (dataControl.SelectedItem == null)
            {
                dataControl.SelectedItem = dataControl.CurrentItem;
            }

            dataControl.RaiseRowActivated(dataControl.SelectedRow, dataControl);

            dataControl.ExecutePendingCommand(true);
            e.Handled = true;
        }

        private static void CanActivateRowExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;

            // The parameter counts as a data item only when it is non-null, has exactly the
            // element type and is contained in Items.
            bool isItemInDataSource = dataControl != null && e.Parameter != null && dataControl.Items.ElementType == e.Parameter.GetType() && dataControl.Items.Contains(e.Parameter);

            // Executable for a data item, or for a KeyEventArgs parameter while an item is
            // selected, and never while the grid is in edit mode.
            e.CanExecute = (isItemInDataSource || (e.Parameter is KeyEventArgs) && dataControl.SelectedItem != null) && (!dataControl.IsInEditMode);
            e.Handled = true;
        }

        /// <summary>
        /// Always executable; the query is not marked handled here.
        /// </summary>
        private static void CanSearchExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows the search panel and focuses its text box only when the panel already exists.
        /// </summary>
        private static void OnSearchCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            if (dataControl != null)
            {
                dataControl.ShowSearchPanel = true;

                if (dataControl.SearchPanel != null)
                {
                    dataControl.SearchPanel.FocusSearchTextBox();
                }
            }
        }

        /// <summary>
        /// Needs a parameter, a search panel and a panel DataContext, because the handler reads all
        /// three without checks.
        /// </summary>
        private static void CanSearchByTextExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            e.CanExecute = e.Parameter != null && dataControl != null && dataControl.SearchPanel != null && dataControl.SearchPanel.DataContext != null;
        }

        /// <summary>
        /// The view model properties are ensured before the text is set, and the parameter is
        /// converted with ToString.
        /// </summary>
        private static void OnSearchByTextCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            SearchViewModel searchViewModel = dataControl.SearchPanel.DataContext as SearchViewModel;
            dataControl.SearchPanel.EnsureSearchViewModelProperties(dataControl);
            searchViewModel.SearchText = e.Parameter.ToString();
        }

        private static void CanCloseSearchPanelExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            // Closing is offered only while the search panel is shown.
            e.CanExecute = dataControl != null && dataControl.ShowSearchPanel;
        }

        private static void OnCloseSearchPanelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;

            if (dataControl != null)
            {
                dataControl.ShowSearchPanel = false;
            }
        }

        private static void CanTogglePinnedRowStateExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only queries raised from a pin button are judged here; any other source is reported
            // as executable.
            GridViewPinButton pinButton = e.OriginalSource as GridViewPinButton;

            if (pinButton != null)
            {
                GridViewDataControl dataControl = pinButton.ParentOfType<GridViewDataControl>();

                if (dataControl != null)
                {
                    // The pin is disabled only when the grid is in edit mode and the button's own
                    // row is the one being edited.
                    bool isEditing = false;

                    if (dataControl.IsInEditMode)
                    {
                        GridViewRow row = pinButton.ParentOfType<GridViewRow>();
                        isEditing = row != null ? row.IsInEditMode : false;
                    }

                    // A column-level pin button follows CanPinRows, and a row-level one follows
                    // ShouldDisplayPinRowButton. A pin button with no grid ancestor leaves
                    // CanExecute at false.
                    e.CanExecute = !isEditing && (pinButton.BelongsToColumn ? dataControl.CanPinRows() : dataControl.ShouldDisplayPinRowButton());
                    return;
                }
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private static void OnTogglePinnedRowStateCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;

            if (dataControl != null)
            {
                // The item passed as parameter has its pinned state toggled through Items.
                dataControl.Items.TogglePinnedItemState(e.Parameter);
            }
        }

        private static void OnSelectCurrentItemCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)sender;

            // After selecting only the current item, success means SelectedItem equals
            // CurrentItem. If the selection did not take, the queue is dropped.
            dataControl.ItemSelection.SelectJustOneItem(dataControl.CurrentItem);
            bool currentItemSelected = dataControl.SelectedItem == dataControl.CurrentItem;
            dataControl.ExecutePendingCommand(currentItemSelected);
            e.Handled = true;
        }

        private static void CanSelectCurrentItemExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private static void OnSelectCurrentUnitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)sender;
            // Without a current cell inside a row there is nothing to select, so the queue is
            // dropped and the event is left unhandled.
            if (dataControl.CurrentCell == null || dataControl.CurrentCell.ParentRow == null)
            {
                dataControl.ExecutePendingCommand(false);
                return;
            }
            else
            {
                dataControl.SelectCurrentUnit();

                // The queued commands run before IsCurrent is set again. CurrentCell is re-read
                // afterwards because those commands may have changed or cleared it.
                dataControl.ExecutePendingCommand(true);
                if (dataControl.CurrentCell != null)
                {
                    dataControl.CurrentCell.IsCurrent = true;
                }
            }
            e.Handled = true;
        }

        private static void CanSelectCurrentUnitExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private static void OnExtendSelectionToCurrentUnitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)sender;

            // Same guard as SelectCurrentUnit: without a current cell in a row, the queue is
            // dropped and the event stays unhandled.
            if (dataControl.CurrentCell == null || dataControl.CurrentCell.ParentRow == null)
            {
                dataControl.ExecutePendingCommand(false);
                return;
            }
            else
            {
                dataControl.ExtendSelectionToCurrentUnit();

                dataControl.ExecutePendingCommand(true);
            }
            e.Handled = true;
        }

        private static void CanExtendSelectionToCurrentUnitExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private static void OnCommitEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GridViewDataControl dataControl = (GridViewDataControl)sender;
            
            if (dataControl != null)
            {
                // The commit's result decides the queue: a failed commit clears the pending
                // commands instead of running the next one.
                bool wasCommited = dataControl.CommitEdit();

                dataControl.ExecutePendingCommand(wasCommited);
            }
            e.Handled = true;
        }
    }
}
