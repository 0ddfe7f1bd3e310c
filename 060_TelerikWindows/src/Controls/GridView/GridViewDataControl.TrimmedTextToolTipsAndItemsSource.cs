using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents a class that serves as provider of GridView data.
    /// </summary>
    [StyleTypedProperty(Property = "RowStyle", StyleTargetType = typeof(GridViewRow))]
    [StyleTypedProperty(Property = "AlternateRowStyle", StyleTargetType = typeof(GridViewRow))]
    [StyleTypedProperty(Property = "GroupRowStyle", StyleTargetType = typeof(GridViewGroupRow))]
    [StyleTypedProperty(Property = "RowDetailsStyle", StyleTargetType = typeof(DetailsPresenter))]
    [StyleTypedProperty(Property = "GroupFooterRowStyle", StyleTargetType = typeof(GridViewGroupFooterRow))]
    [StyleTypedProperty(Property = "HeaderRowStyle", StyleTargetType = typeof(GridViewHeaderRow))]
    [StyleTypedProperty(Property = "HierarchyExpandButtonStyle", StyleTargetType = typeof(GridViewToggleButton))]
    [StyleTypedProperty(Property = "GroupPanelItemStyle", StyleTargetType = typeof(GridViewGroupPanelItem))]
    [StyleTypedProperty(Property = "GroupPanelStyle", StyleTargetType = typeof(GridViewGroupPanel))]
    [TemplateVisualState(GroupName = "GridViewActivity", Name = "Idle")]
    [TemplateVisualState(GroupName = "GridViewActivity", Name = "Busy")]
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Base initialization runs first, then StyleManager gets GridViewDataControl as the
            // default style key for this instance.
            StyleManager.SetDefaultStyleKey(this, typeof(GridViewDataControl));
        }

        /// <summary>
        /// Creates the table definition associated with this data provider. Override this method to create a custom table definition.
        /// </summary>
        /// <returns>A new table definition.</returns>
        protected internal override Telerik.Windows.Data.TableDefinition CreateTableDefinition()
        {
            return new GridViewTableDefinition(this);
        }

        /// <summary>
        /// Returns the row for the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The row for the specified item.</returns>
        public GridViewRow GetRowForItem(object item)
        {
            return this.GetRowForItem(item, true);
        }

        /// <summary>
        /// The insertion row is matched by reference against NewRow's DataContext and returned
        /// directly. Every other item is resolved by LayoutStrategy, which receives
        /// forceGroupExpand; the public overload always passes true.
        /// </summary>
        internal GridViewRow GetRowForItem(object item, bool forceGroupExpand)
        {
            if (this.NewRow != null && item == this.NewRow.DataContext)
            {
                return this.NewRow;
            }

            return LayoutStrategy.GetRowForItem(item, forceGroupExpand);
        }

        private void SelectionKeyPressed(object sender, System.Windows.RoutedEventArgs e)
        {
            // The cast throws InvalidCastException if the routed args are not
            // SelectionKeyEventArgs. Handled becomes whatever keyboard navigation reports, so
            // unhandled keys keep routing.
            var be = (SelectionKeyEventArgs)e;
            be.Handled = this.HandleKeyBoardNavigation(be.Key);
        }

        /// <summary>
        /// Measured only once: after RowIndentationWidth has a value, later rows are ignored. A row
        /// without a PART_IndentPresenter caches 0, which also stops further measuring.
        /// </summary>
        internal void SetRowIndentationWidth(GridViewRowItem rowItem)
        {
            if (!this.RowIndentationWidth.HasValue && rowItem != null)
            {
                var indentPresenter = rowItem.GetChildByName("PART_IndentPresenter") as IndentPresenter;
                this.RowIndentationWidth = indentPresenter != null ? indentPresenter.ActualWidth : 0d;
            }
        }

        /// <summary>
        /// Represents the position of the pinned rows.
        /// </summary>
        public GridViewPinnedRowsPosition PinnedRowsPosition
        {
            get
            {
                return (GridViewPinnedRowsPosition)this.GetValue(GridViewDataControl.PinnedRowsPositionProperty);
            }
            set
            {
                this.SetValue(GridViewDataControl.PinnedRowsPositionProperty, value);
            }
        }

        private static void OnPinnedRowsPositionChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            ((GridViewDataControl)target).OnPinnedRowsPositionChanged();
        }

        /// <summary>
        /// Validation runs first and can throw NotSupportedException before any layout work. The
        /// else branch also runs when a position is set but VirtualizingPanel does not exist yet,
        /// so pinned items are cleared in that case too.
        /// </summary>
        protected virtual void OnPinnedRowsPositionChanged()
        {
            this.ValidatePinnedRowsPositionAndGroupRenderModeCombination();
            if (this.PinnedRowsPosition != GridViewPinnedRowsPosition.None && this.VirtualizingPanel != null)
            {
                this.VirtualizingPanel.InvalidateMeasure();
            }
            else
            {
                if (this.Items.HasPinnedItems)
                {
                    this.Items.ClearPinnedItems();
                }
            }
        }

        /// <summary>
        /// Indicates whether to show the value of a cell with trimmed text in a tooltip.
        /// This property is inherited by the columns.
        /// </summary>
        public bool? ShowToolTipOnTrimmedText
        {
            get
            {
                return (bool?)this.GetValue(GridViewDataControl.ShowToolTipOnTrimmedTextProperty);
            }

            set
            {
                this.SetValue(GridViewDataControl.ShowToolTipOnTrimmedTextProperty, value);
            }
        }

        private static void OnShowToolTipOnTrimmedTextChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            ((GridViewDataControl)d).OnShowToolTipOnTrimmedTextChanged((bool?)e.NewValue, (bool?)e.OldValue);
        }

        /// <summary>
        /// Acts only once the items host, header row and footer row all exist. It is skipped when
        /// any column explicitly sets true, so in that case the grid value neither attaches nor
        /// removes the mouse handlers. True attaches the handlers. False or null closes the tooltip
        /// and detaches them.
        /// </summary>
        private void OnShowToolTipOnTrimmedTextChanged(bool? newValue, bool? oldValue)
        {
            if (this.ItemsHost != null && this.HeaderRow != null && this.FooterRow != null)
            {
                if (!this.InternalColumns.Any(a => ((GridViewColumn)a).ShowToolTipOnTrimmedText != null && ((GridViewColumn)a).ShowToolTipOnTrimmedText.Value))
                {
                    if (newValue != oldValue)
                    {
                        if (newValue.HasValue && newValue.Value)
                        {
                            this.AddItemsHostMouseHandlers();
                            this.AddHeaderRowMouseHandlers();
                            this.AddFooterRowMouseHandlers();
                        }
                        else
                        {
                            this.CloseCellTooltip();
                            this.ClearItemsHostMouseHandlers();
                            this.ClearHeaderRowMouseHandlers();
                            this.ClearFooterRowMouseHandlers();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any non-TextBlock source under the mouse closes the tooltip and forgets the remembered
        /// text. A TextBlock with TextWrapping.Wrap is ignored without closing; WrapWithOverflow
        /// still goes on to the trimming check.
        /// </summary>
        private void OnItemsHostHeaderRowMouseMove(object sender, MouseEventArgs e)
        {
            var textBlock = e.OriginalSource as TextBlock;
            if (textBlock == null)
            {
                this.ImmediateCloseToolTip();
                return;
            }

            if (textBlock.TextWrapping == TextWrapping.Wrap)
            {
                return;
            }

            if (this.ShouldShowToolTipForTrimmedText(textBlock))
            {
                this.ShowToolTipForTrimmedText(textBlock);
            }
        }

        private bool ShouldShowToolTipForTrimmedText(TextBlock cellTextBlock)
        {
            // Resolves the owning cell: first the direct parent, then any ancestor cell. A header
            // cell found only through the ancestor search is rejected, so header text qualifies
            // only when the TextBlock sits directly in the header cell.
            GridViewCellBase parentCell = cellTextBlock.Parent as GridViewCellBase;
            if (parentCell == null)
            {
                parentCell = cellTextBlock.ParentOfType<GridViewCellBase>();
                if (parentCell != null && parentCell is GridViewHeaderCell)
                {
                    return false;
                }
            }

            if (parentCell != null && parentCell.Column != null)
            {
                // Cells with a custom CellTemplate are excluded. Footers whose content is neither
                // a string nor a TextBlock are excluded as well.
                if (parentCell is GridViewCell && parentCell.Column.CellTemplate != null)
                {
                    return false;
                }

                if (parentCell is GridViewFooterCell && parentCell.Column.Footer != null && !(parentCell.Column.Footer is string) && !(parentCell.Column.Footer is TextBlock))
                {
                    return false;
                }

                // Precedence: an explicit column value wins, and the grid value applies only when
                // the column value is null. Both null means off. Example: grid true with column
                // null passes. Grid true with column false fails. Grid null with column null
                // fails.
                if (parentCell.Column.ShowToolTipOnTrimmedText != null && !parentCell.Column.ShowToolTipOnTrimmedText.Value)
                {
                    return false;
                }

                if (parentCell.Column.ShowToolTipOnTrimmedText == null && this.ShowToolTipOnTrimmedText != null && !this.ShowToolTipOnTrimmedText.Value)
                {
                    return false;
                }

                if ((this.ShowToolTipOnTrimmedText == null && parentCell.Column.ShowToolTipOnTrimmedText == null))
                {
                    return false;
                }

                // Any tooltip the cell already carries takes priority. For header cells that is
                // the cell's own tooltip. For other cells it is a column ToolTipTemplate or a
                // tooltip on the cell or its row. The trimmed-text tooltip is closed at once so
                // the two never overlap.
                if (parentCell is GridViewHeaderCell && ToolTipService.GetToolTip(parentCell) != null ||
                    (!(parentCell is GridViewHeaderCell) && (parentCell.Column.ToolTipTemplate != null ||
                     ToolTipService.GetToolTip(parentCell) != null || ToolTipService.GetToolTip(parentCell.ParentRow) != null)))
                {
                    this.ImmediateCloseToolTip();
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        private void ShowToolTipForTrimmedText(TextBlock cellTextBlock)
        {
            // The comparison uses the text stored by the previous call, and the new text is stored
            // before branching so the next move compares against it. Empty or null text never
            // opens a tooltip.
            bool isPreviousDataDifferent = this.previousTooltipData != cellTextBlock.Text;
            bool shouldOpenTooltip = !string.IsNullOrEmpty(cellTextBlock.Text) && IsCellsTextBlockTrimmed(cellTextBlock);
            this.previousTooltipData = cellTextBlock.Text;

            if (shouldOpenTooltip)
            {
                // When the tooltip is already open with different text, it is closed and reopened
                // with the new text and gets a fresh five-second close timer. With the same text,
                // StartCloseTimer does nothing if a close timer is running, so hovering does not
                // extend the lifetime.
                if (this.cellToolTip.IsOpen)
                {
                    this.StopOpenTimer();
                    if (isPreviousDataDifferent)
                    {
                        this.cellToolTip.IsOpen = false;
                        this.OpenCellTooltip();
                        this.RestartCloseTimer();
                    }
                    else
                    {
                        this.StartCloseTimer();
                    }
                }
                else
                {
                    // When the tooltip is closed, only a change of text starts the hover delay.
                    // Repeated moves over the same text leave a pending open timer running instead
                    // of restarting it.
                    if (isPreviousDataDifferent)
                    {
                        this.StopCloseTimer();
                        this.StartOpenTimer();
                    }
                }
            }
            else
            {
                // Text that is not trimmed cancels both pending timers and closes any open
                // tooltip.
                this.StopOpenTimer();
                this.StopCloseTimer();

                if (this.cellToolTip.IsOpen)
                {
                    this.CloseCellTooltip();
                }
            }
        }

        private void OnItemsHostlMouseLeave(object sender, MouseEventArgs e)
        {
            // Returns early when the grid value is explicitly false or no column explicitly sets
            // true. It also returns when the leave was raised by a child rather than the items
            // host itself. Otherwise the remembered text is cleared, so a pending open tick closes
            // instead of opening.
            if ((this.ShowToolTipOnTrimmedText != null && !this.ShowToolTipOnTrimmedText.Value)
                || (!this.InternalColumns.Any(a => ((GridViewColumn)a).ShowToolTipOnTrimmedText != null && ((GridViewColumn)a).ShowToolTipOnTrimmedText.Value))
                || e.OriginalSource != this.ItemsHost)
            {
                return;
            }

            this.previousTooltipData = null;
            this.CloseCellTooltip();
        }

        private void OnHeaderRowMouseLeave(object sender, MouseEventArgs e)
        {
            // Same rule as the items host leave handler, applied to leaving the header row element
            // itself.
            if ((this.ShowToolTipOnTrimmedText != null && !this.ShowToolTipOnTrimmedText.Value)
                || (!this.InternalColumns.Any(a => ((GridViewColumn)a).ShowToolTipOnTrimmedText != null && ((GridViewColumn)a).ShowToolTipOnTrimmedText.Value))
                || e.OriginalSource != this.HeaderRow)
            {
                return;
            }

            this.previousTooltipData = null;
            this.CloseCellTooltip();
        }

        private void OnFooterRowMouseLeave(object sender, MouseEventArgs e)
        {
            // Same rule as the items host leave handler, applied to leaving the footer row element
            // itself.
            if ((this.ShowToolTipOnTrimmedText != null && !this.ShowToolTipOnTrimmedText.Value)
                || (!this.InternalColumns.Any(a => ((GridViewColumn)a).ShowToolTipOnTrimmedText != null && ((GridViewColumn)a).ShowToolTipOnTrimmedText.Value))
                || e.OriginalSource != this.FooterRow)
            {
                return;
            }

            this.previousTooltipData = null;
            this.CloseCellTooltip();
        }

        /// <summary>
        /// Returns false while both measure and arrange are invalid, because DesiredSize and
        /// ActualHeight are not yet meaningful. The full text is then measured unconstrained with
        /// the TextBlock's own font, flow direction, number substitution and formatting mode.
        /// </summary>
        private static bool IsCellsTextBlockTrimmed(TextBlock cellTextBlock)
        {
            if (!cellTextBlock.IsArrangeValid && !cellTextBlock.IsMeasureValid)
            {
                return false;
            }

            Typeface typeface = new Typeface(cellTextBlock.FontFamily, cellTextBlock.FontStyle, cellTextBlock.FontWeight, cellTextBlock.FontStretch);

            NumberSubstitution numberSubstitution = new NumberSubstitution() { Substitution =  NumberSubstitution.GetSubstitution(cellTextBlock)};

            FormattedText formattedText = new FormattedText(
                cellTextBlock.Text,
                System.Globalization.CultureInfo.CurrentCulture,
                cellTextBlock.FlowDirection,
                typeface,
                cellTextBlock.FontSize,
                cellTextBlock.Foreground,
                numberSubstitution,
                TextOptions.GetTextFormattingMode(cellTextBlock));

            // A wrapping TextBlock whose single-line text height is less than its actual height
            // has room for more lines. It counts as trimmed only when its width is below MinWidth,
            // the widest unbreakable run. All values are rounded to one decimal to avoid false
            // positives from tiny layout differences.
            if (cellTextBlock.TextWrapping != TextWrapping.NoWrap && Math.Round(formattedText.Height, 1) < Math.Round(cellTextBlock.ActualHeight, 1))
            {
                return Math.Round(cellTextBlock.DesiredSize.Width, 1) < Math.Round(formattedText.MinWidth, 1);
            }
            else
            {
                // Example for a single line: a full width of 120.04 rounds to 120.0 against a
                // desired width of 120.0, which is not trimmed. A full width of 120.06 rounds to
                // 120.1, which is trimmed.
                return Math.Round(formattedText.Width, 1) > Math.Round(cellTextBlock.DesiredSize.Width, 1);
            }
        }

        /// <summary>
        /// StartCloseTimer ignores a running timer, so stopping first is what actually restarts the
        /// five-second countdown.
        /// </summary>
        private void RestartCloseTimer()
        {
            this.StopCloseTimer();
            this.StartCloseTimer();
        }

        private void StopOpenTimer()
        {
            // Stopping also unsubscribes and drops the timer, so the next StartOpenTimer builds a
            // fresh instance and no stale Tick handler survives.
            if (this.openTimer != null)
            {
                this.openTimer.Stop();
                this.openTimer.Tick -= this.OnOpenTimerTick;
                this.openTimer = null;
            }
        }

        private void StopCloseTimer()
        {
            if (this.closeTimer != null)
            {
                this.closeTimer.Stop();
                this.closeTimer.Tick -= this.OnCloseTimerTick;
                this.closeTimer = null;
            }
        }

        /// <summary>
        /// Does nothing when a timer already exists, so repeated calls never push the open moment
        /// further out. The delay equals the system mouse hover time.
        /// </summary>
        private void StartOpenTimer()
        {
            if (this.openTimer == null)
            {
                this.openTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
                this.openTimer.Interval = SystemParameters.MouseHoverTime;
                this.openTimer.Tick += this.OnOpenTimerTick;
                this.openTimer.Start();
            }
        }

        /// <summary>
        /// Same single-instance rule as the open timer, with a fixed interval of five seconds.
        /// </summary>
        private void StartCloseTimer()
        {
            if (this.closeTimer == null)
            {
                this.closeTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);

                this.closeTimer.Interval = new TimeSpan(0, 0, 5);
                this.closeTimer.Tick += this.OnCloseTimerTick;
                this.closeTimer.Start();
            }
        }

        /// <summary>
        /// Acts as a one-shot timer: it is discarded on its first tick, then the tooltip closes.
        /// </summary>
        private void OnCloseTimerTick(object sender, EventArgs e)
        {
            this.StopCloseTimer();
            this.CloseCellTooltip();
        }

        /// <summary>
        /// Acts as a one-shot timer. The tooltip opens only if text is still remembered, because a
        /// mouse leave or ImmediateCloseToolTip clears it during the delay. Opening starts the
        /// five-second close countdown.
        /// </summary>
        private void OnOpenTimerTick(object sender, EventArgs e)
        {
            this.StopOpenTimer();

            if (this.previousTooltipData != null)
            {
                this.OpenCellTooltip();

                this.StartCloseTimer();
            }
            else
            {
                this.CloseCellTooltip();
            }
        }

        private void OpenCellTooltip()
        {
            if (this.cellToolTip != null)
            {
                // The tooltip's DataContext is set to the remembered text before it is shown, so
                // it displays the text of the cell under the mouse.
                this.cellToolTip.SetValue(FrameworkElement.DataContextProperty, this.previousTooltipData);
                this.cellToolTip.IsOpen = true;
            }
        }

        private void CloseCellTooltip()
        {
            if (this.cellToolTip != null)
            {
                this.cellToolTip.IsOpen = false;
            }
        }

        private void ImmediateCloseToolTip()
        {
            // Acts only when text is remembered or the tooltip is open. Clearing the text also
            // makes the next move over the same cell count as a change.
            if (this.previousTooltipData != null || (this.cellToolTip != null && this.cellToolTip.IsOpen))
            {
                this.previousTooltipData = null;
                this.CloseCellTooltip();
            }
        }

        /// <summary>
        /// Keeps a running flag of whether a pin-row column is present. Add sets it once any added
        /// column is a GridViewPinRowColumn and never unsets it. Remove clears it if any removed
        /// column is one. Example: adding [A, Pin] gives true, removing [A] keeps true, removing
        /// [Pin] gives false. Other actions leave the flag unchanged.
        /// </summary>
        private void ValidateContainsPinRowColumn(IList removedOrAddedColumns, NotifyCollectionChangedAction action)
        {
            if (action == NotifyCollectionChangedAction.Add)
            {
                this.containsPinRowColumn = this.containsPinRowColumn ? this.containsPinRowColumn : removedOrAddedColumns.Any(c => c is GridViewPinRowColumn);
            }
            else if (action == NotifyCollectionChangedAction.Remove)
            {
                this.containsPinRowColumn = !removedOrAddedColumns.Any(c => c is GridViewPinRowColumn) && this.containsPinRowColumn;
            }
        }

        internal void ValidateShouldDisplayPinRowButton(bool isPinRowColumnVisible)
        {
            // Overwrites the tracked flag with the pin column's visibility, so a hidden pin column
            // lets the pin-row button show again.
            this.containsPinRowColumn = isPinRowColumnVisible;
        }

        private bool ShouldDisplayPinRowButton()
        {
            // The built-in pin button appears only when pinning is possible and no pin-row column
            // already provides it.
            return this.CanPinRows() && !this.containsPinRowColumn;
        }

        private bool CanPinRows()
        {
            // Pinning requires flat group rendering, a position other than None, and an ungrouped
            // items view.
            return this.GroupRenderMode == GroupRenderMode.Flat && this.PinnedRowsPosition != GridViewPinnedRowsPosition.None && !this.Items.IsGrouped;
        }

        private void ValidatePinnedRowsPositionAndGroupRenderModeCombination()
        {
            // Checks only after initialization, so property order during setup cannot throw. Top
            // or Bottom with non-flat rendering throws. For RadTreeListView, Top, Bottom or any
            // pin-row column throws.
            if (this.isInitialized)
            {
                if (this.GroupRenderMode != GroupRenderMode.Flat)
                {
                    if (this.PinnedRowsPosition == GridViewPinnedRowsPosition.Top || this.PinnedRowsPosition == GridViewPinnedRowsPosition.Bottom)
                    {
                        throw new NotSupportedException("Pinning/Freezing rows is supported only when GroupRenderMode is Flat and PinnedRowsPosition property is different than None.");
                    }
                }

                if (this is RadTreeListView)
                {
                    if (this.PinnedRowsPosition == GridViewPinnedRowsPosition.Top || this.PinnedRowsPosition == GridViewPinnedRowsPosition.Bottom 
                        || this.Columns.Any(c => c is GridViewPinRowColumn))
                    {
                        throw new NotSupportedException("Pinning/Freezing rows is not supported by RadTreeListView.");
                    }
                }
            }
        }

        private void InvalidateScrollIntoViewAttempts()
        {
            this.scrollIntoViewAttempts = 0;
        }

        internal void SetFrozenColumnsSplitterWidth(GridViewRowItem rowItem)
        {
            if (!this.FrozenSplitterWidth.HasValue && rowItem != null)
            {
                // Same measure-once pattern as the row indentation: a missing
                // PART_FrozenColumnsSplitter caches 0.
                var frozenColumnsSplitter = rowItem.GetChildByName("PART_FrozenColumnsSplitter") as FrozenColumnsSplitter;
                this.FrozenSplitterWidth = frozenColumnsSplitter != null ? frozenColumnsSplitter.ActualWidth : 0d;
            }
        }

        /// <summary>
        /// Holds a deferred items source weakly so the pending collection is not kept alive by the
        /// grid alone. The getter returns null when nothing was set or the target was collected.
        /// </summary>
        private object NewDataSource
        {
            get
            {
                if (this.newDataSource == null)
                {
                    return null;
                }

                return this.newDataSource.Target;
            }
            set
            {
                this.newDataSource = new WeakReference(value);
            }
        }

        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            // Cached per-item state from the old source is dropped before anything else.
            if (this.ItemStorage != null)
            {
                this.ItemStorage.Clear();
            }

            // Pending edits follow the lost-focus rule first; any edit still open is cancelled so
            // no editor stays bound to an item of the old source.
            this.EndEditAccordingToLostFocusAction();
            if (this.IsInEditMode)
            {
                this.CancelEdit();
            }

            // ChangeInProgress is raised around clearing the current item, column and cell, and
            // lowered right after.
            this.ItemSelection.ChangeInProgress = true;
            this.ResetCurrencyObjects();
            this.ItemSelection.ChangeInProgress = false;

            this.ClearPropertyDescriptorValueChangedSubscriptions();

            GridViewPropertyUpdater.ClearPropertyUpdateMap();

            base.OnItemsSourceChanged(oldValue, newValue);

            // Selection and selected cells are reset only when ShouldResetSelectionOnSourceChanged
            // approves it for the old source.
            if (this.ShouldResetSelectionOnSourceChanged(oldValue))
            {
                this.ItemSelection.ResetSelection();
                this.SelectedCells.Clear();
            }

            if (this.ItemHeightsStorage != null)
            {
                this.ItemHeightsStorage.Clear();
            }

            // The full rebind runs when the control is loaded or has no UIElement ancestor.
            // Otherwise binding waits, see the else branch.
            if (this.ControlLoaded || this.ParentOfType<UIElement>() == null)
            {
                // A second edit check: if committing fails, the edit is cancelled so rebinding
                // never starts in edit mode.
                if (!this.CommitEdit())
                {
                    this.CancelEdit();
                }

                if (this.VirtualizingPanel != null)
                {
                    this.VirtualizingPanel.ClearBringIntoViewContainer();
                }

                if (this.SearchPanel != null)
                {
                    this.ClearSearchValue();
                }

                // Scrolls back to the top unless ShouldKeepScrollState asks to keep the position.
                if (this.ItemsScrollViewer != null && !this.ShouldKeepScrollState)
                {
                    this.ItemsScrollViewer.ScrollToTop();
                    this.ItemsScrollViewer.InvalidateScrollInfo();
                }

                // Containers are regenerated, host children cleared and row tracking emptied. The
                // column block lists and width calculations are marked for rebuild so nothing
                // sized for the old rows is reused.
                this.ItemContainerGeneratorInternal.Refresh();
                this.InvalidateInternalParts(true);
                this.InvalidateMeasure();
                this.InvalidateArrange();
                this.rowTrackingRoot.Clear();
                this.recycledTracikingRoot.Clear();
                this.InternalColumns.RecreateColumnsBlockListForVirtualizedRows = true;
                this.InternalColumns.RecreateColumnsBlockListForNonVirtualizedRows = true;
                this.InternalColumns.InvalidateColumnWidthsCalculation();

                // Column widths and the details provider are updated only after Bind so they see
                // the new data.
                this.Bind(newValue);

                this.InvalidateColumnWidths();
                this.UpdateDetailsProvider();
            }
            else
            {
                // Deferred case: only the flag and a weak reference to the source are stored;
                // unsubscribing and clearing already happened above.
                this.shouldBind = true;
                this.NewDataSource = newValue;
            }
        }

        /// <summary>
        /// Disposes every subscription in every entry's list, then empties the map so no handler
        /// from the old source stays attached.
        /// </summary>
        private void ClearPropertyDescriptorValueChangedSubscriptions()
        {
            foreach (var propertyDescriptorValueChangedSubscription in this.PropertyDescriptorValueChangedSubscriptions)
            {
                foreach (var disposable in propertyDescriptorValueChangedSubscription.Value)
                {
                    disposable.Dispose();
                }
            }

            this.PropertyDescriptorValueChangedSubscriptions.Clear();
        }

        private void ClearSearchValue()
        {
            // Runs the search panel's clear command with the panel as target. The cast throws if
            // the command is not a RoutedUICommand.
            var clearSearchValueCommand = (System.Windows.Input.RoutedUICommand)GridViewSearchPanelCommands.ClearSearchValue;
            clearSearchValueCommand.Execute(null, this.SearchPanel);
        }

        private void InvalidateColumnWidths()
        {
            // Only GridViewDataColumn instances are refreshed; other column types keep their
            // widths.
            foreach (var c in this.Columns.OfType<GridViewDataColumn>())
            {
                c.UpdateWidth();
            }
        }

        private void ResetCurrencyObjects()
        {
            this.CurrentItem = null;
            this.CurrentColumn = null;
            this.CurrentCellInfo = null;
        }

        /// <summary>
        /// When true, an ItemsSource change keeps the current scroll position instead of scrolling
        /// to the top.
        /// </summary>
        internal bool ShouldKeepScrollState { get; set; }

        private void ClearGroupRows()
        {
            if (this.VirtualizingPanel != null)
            {
                this.VirtualizingPanel.ClearGroupRows();
            }
        }

        /// <summary>
        /// Invalidates the header row, new row, items host and footer row. On a source change the
        /// host's children are also removed and the panel's index storage invalidated, so no
        /// container from the old data is reused.
        /// </summary>
        internal void InvalidateInternalParts(bool itemsSourceChanged)
        {
            InvalidateRowLayout(this.HeaderRow);
            InvalidateRowLayout(this.NewRow);
            if (this.ItemsHost != null)
            {
                if (itemsSourceChanged)
                {
                    this.ItemsHost.Children.Clear();
                    if (this.VirtualizingPanel != null)
                    {
                        this.VirtualizingPanel.InvalidateIndexStorage();
                    }
                }

                this.ItemsHost.InvalidateMeasure();
                this.ItemsHost.InvalidateArrange();
            }

            InvalidateRowLayout(this.FooterRow);
        }

        /// <summary>
        /// Null rows are skipped, which allows calls before the template parts exist.
        /// </summary>
        private static void InvalidateRowLayout(GridViewRowItem row)
        {
            if (row != null)
            {
                row.InvalidateMeasure();
                row.InvalidateArrange();
            }
        }

        /// <summary>
        /// Raised when the GridView automatically generates a column.
        /// </summary>
        public event EventHandler<GridViewAutoGeneratingColumnEventArgs> AutoGeneratingColumn;

        /// <summary>
        /// Raises the AutoGeneratingColumn event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnAutoGeneratingColumn(GridViewAutoGeneratingColumnEventArgs e)
        {
            EventHandler<GridViewAutoGeneratingColumnEventArgs> handler = this.AutoGeneratingColumn;

            // A child grid with no handler of its own takes the handler from its parent row's
            // grid. The assignment persists, so later columns and later calls use it without
            // looking up the parent again.
            if (this.ParentRow != null && this.ParentRow.GridViewDataControl != null && handler == null && this.ParentRow.GridViewDataControl.AutoGeneratingColumn != null)
            {
                handler = this.AutoGeneratingColumn = this.ParentRow.GridViewDataControl.AutoGeneratingColumn;
            }

            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void ClearAutoGeneratedColumns()
        {
            if (this.Columns != null)
            {
                // The matches are copied to a list first because removing from Columns while
                // enumerating it would break the enumeration.
                var autoGenColumns = this.Columns.OfType<GridViewColumn>().Where(fd => fd.IsAutoGenerated).ToList();
                foreach (var col in autoGenColumns)
                {
                    this.Columns.Remove(col);
                }
            }
        }

        internal void AddAutoGeneratedColumns()
        {
            // Does nothing unless AutoGenerateColumns is set, and returns early when the items
            // view exposes no properties.
            if (this.AutoGenerateColumns)
            {
                ReadOnlyCollection<System.ComponentModel.ItemPropertyInfo> itemPropertyInfos = this.Items.ItemProperties;
                if (itemPropertyInfos == null || itemPropertyInfos.Count == 0)
                {
                    return;
                }

                // Only properties passing ShouldAutoGenerateField are used, ordered by
                // ItemPropertyInfoOrderComparer.
                var orderedList = itemPropertyInfos.Where(i => i.ShouldAutoGenerateField()).OrderBy(i => i, ItemPropertyInfoOrderComparer.Instance);

                bool shouldInvalidateMeasure = false;

                foreach (var info in orderedList)
                {
                    GridViewDataColumn column = new GridViewDataColumn();
                    column.IsAutoGenerated = true;
                    column.ItemPropertyInfo = info;

                    GridViewAutoGeneratingColumnEventArgs eventArgs = new GridViewAutoGeneratingColumnEventArgs(info);
                    eventArgs.Column = column;

                    // The group name is captured before the event so a change made by the handler
                    // can be detected afterwards.
                    var groupName = eventArgs.Column.ColumnGroupName;

                    // The handler may cancel, replace or null the column. A cancelled or null
                    // column is skipped.
                    this.OnAutoGeneratingColumn(eventArgs);
                    if (!eventArgs.Cancel)
                    {
                        shouldInvalidateMeasure = shouldInvalidateMeasure || (eventArgs.Column != null && groupName != eventArgs.Column.ColumnGroupName);

                        if (eventArgs.Column != null)
                        {
                            // IsAutoGenerated is set again because the handler may have supplied
                            // its own column; this lets ClearAutoGeneratedColumns remove it later.
                            eventArgs.Column.IsAutoGenerated = true;
                            this.Columns.Add(eventArgs.Column);
                            // Frozen state comes from the column's index after adding. Example:
                            // with FrozenColumnCount 2 and no earlier columns, indexes 0 and 1 are
                            // frozen and index 2 is not.
                            eventArgs.Column.IsFrozen = this.Columns.Count - 1 < this.FrozenColumnCount;

                            // The grid's ColumnBackground is applied only when the column's own
                            // Background still has its default value.
                            if (GridViewColumn.HasDefaultValue(GridViewColumn.BackgroundProperty, eventArgs.Column))
                            {
                                eventArgs.Column.Background = this.ColumnBackground;
                            }
                        }
                    }
                }

                // The header presenter is re-measured only if a handler changed some column's
                // group name.
                if (shouldInvalidateMeasure && this.HeaderRow != null && this.HeaderRow.CommonHeaderPresenter != null)
                {
                    this.HeaderRow.CommonHeaderPresenter.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// Created lazily on first access, and the same instance is reused and refilled by
        /// CreateAggregateResults.
        /// </summary>
        public AggregateResultCollection AggregateResults
        {
            get
            {
                if (this.aggregateResults == null)
                {
                    this.aggregateResults = new AggregateResultCollection();
                }

                return this.aggregateResults;
            }
        }

        /// <summary>
        /// Calculates the aggregates.
        /// </summary>
        public void CalculateAggregates()
        {
            this.CreateAggregateResults();
        }

        /// <summary>
        /// Does nothing when there is no collection view. Duplicate aggregate functions are
        /// removed. Notifications are suspended while the results are cleared and refilled from the
        /// filtered and sorted source, so listeners see one update. With no functions or an empty
        /// view the collection is left empty.
        /// </summary>
        private void CreateAggregateResults()
        {
            if (this.Items.CollectionView != null)
            {
                var distinctedAggregateFunctions = this.AggregateFunctions.Distinct().ToList();

                this.AggregateResults.SuspendNotifications();

                this.AggregateResults.Clear();
                if (distinctedAggregateFunctions.Count > 0 && !this.Items.CollectionView.IsEmpty)
                {
                    this.AggregateResults.AddRange(this.Items.CollectionView.FilterAndSortQueryableSourceCollection.Aggregate(distinctedAggregateFunctions));
                }

                this.AggregateResults.ResumeNotifications();
            }
        }
    }
}
