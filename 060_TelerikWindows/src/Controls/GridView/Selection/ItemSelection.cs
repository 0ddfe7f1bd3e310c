using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Data.Selection;

namespace Telerik.Windows.Controls.GridView.Selection
{
    /// <summary>
    /// The selected items of a grid, by its selection mode: one item (Single), items toggled one
    /// by one (Multiple), or ranges from an anchor and toggled items (Extended). The rows of
    /// selected items show as selected.
    /// </summary>
    internal class GridViewItemSelectionHandler
    {
        private readonly DataItemCollection items;
        private readonly GridViewDataControl owner;

        public GridViewItemSelectionHandler(DataItemCollection items, GridViewDataControl owner, bool allowEmptySelection)
        {
            this.items = items;
            this.owner = owner;
            this.SelectedItems = new ObservableCollection<object>();
            this.SelectedItems.CollectionChanged += (s, e) => this.OnSelectedItemsChanged(e);
        }

        public ObservableCollection<object> SelectedItems { get; private set; }

        public SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Set while a change is under way, so it is not taken for a change by the user.
        /// </summary>
        public bool ChangeInProgress { get; set; }

        /// <summary>
        /// The item Extended ranges start from.
        /// </summary>
        public object SelectionAnchor { get; set; }

        public bool HasSelectedItems
        {
            get { return this.SelectedItems.Count > 0; }
        }

        public bool GetIsItemSelected(object item)
        {
            return this.SelectedItems.Contains(item);
        }

        public void SelectJustOneItem(object item)
        {
            this.Change(() =>
            {
                foreach (object selected in this.SelectedItems.Where(i => !object.Equals(i, item)).ToList())
                {
                    this.SelectedItems.Remove(selected);
                }

                if (item != null && !this.SelectedItems.Contains(item))
                {
                    this.SelectedItems.Add(item);
                }
            });
            this.SelectionAnchor = item;
        }

        /// <summary>
        /// Selects the items; in Single mode only the last of them stays selected.
        /// </summary>
        public void Select(IEnumerable itemsToSelect)
        {
            var list = itemsToSelect.Cast<object>().ToList();
            if (this.SelectionMode == SelectionMode.Single)
            {
                this.SelectJustOneItem(list.LastOrDefault());
                return;
            }

            this.Change(() =>
            {
                foreach (object item in list.Where(i => !this.SelectedItems.Contains(i)))
                {
                    this.SelectedItems.Add(item);
                }
            });
        }

        public void Unselect(IEnumerable itemsToUnselect)
        {
            var list = itemsToUnselect.Cast<object>().ToList();
            this.Change(() =>
            {
                foreach (object item in list)
                {
                    this.SelectedItems.Remove(item);
                }
            });
        }

        public void SelectAll()
        {
            if (this.SelectionMode != SelectionMode.Single)
            {
                this.Select(this.items.Cast<object>().ToList());
            }
        }

        public void UnselectAll()
        {
            this.Change(() => this.SelectedItems.Clear());
        }

        /// <summary>
        /// The items that left the source leave the selection, and the anchor goes with them.
        /// </summary>
        public void ResetSelection()
        {
            this.Change(() =>
            {
                foreach (object item in this.SelectedItems.Where(i => !this.items.Contains(i)).ToList())
                {
                    this.SelectedItems.Remove(item);
                }
            });

            if (this.SelectionAnchor != null && !this.items.Contains(this.SelectionAnchor))
            {
                this.SelectionAnchor = null;
            }
        }

        /// <summary>
        /// Extended selection from the anchor to the item (both included), in view order.
        /// </summary>
        public void SelectRange(object item)
        {
            int from = this.SelectionAnchor != null ? this.items.IndexOf(this.SelectionAnchor) : -1;
            int to = this.items.IndexOf(item);
            if (from < 0 || to < 0)
            {
                this.SelectJustOneItem(item);
                return;
            }

            var range = Enumerable.Range(Math.Min(from, to), Math.Abs(to - from) + 1).Select(i => this.items[i]).ToList();
            this.Change(() =>
            {
                foreach (object selected in this.SelectedItems.Where(i => !range.Contains(i)).ToList())
                {
                    this.SelectedItems.Remove(selected);
                }

                foreach (object rangeItem in range.Where(i => !this.SelectedItems.Contains(i)))
                {
                    this.SelectedItems.Add(rangeItem);
                }
            });
        }

        public void Toggle(object item)
        {
            if (this.GetIsItemSelected(item))
            {
                this.Unselect(new[] { item });
            }
            else
            {
                this.Select(new[] { item });
                this.SelectionAnchor = item;
            }
        }

        private void Change(Action change)
        {
            bool wasInProgress = this.ChangeInProgress;
            this.ChangeInProgress = true;
            try
            {
                change();
            }
            finally
            {
                this.ChangeInProgress = wasInProgress;
            }
        }

        /// <summary>
        /// The realized rows of added and removed items show their new state.
        /// </summary>
        private void OnSelectedItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var changed = (e.NewItems != null ? e.NewItems.Cast<object>() : Enumerable.Empty<object>())
                .Concat(e.OldItems != null ? e.OldItems.Cast<object>() : Enumerable.Empty<object>());
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                changed = this.owner.ItemContainerGenerator.Items.Cast<object>();
            }

            foreach (object item in changed.ToList())
            {
                var row = this.owner.ItemContainerGenerator.ContainerFromItem(item) as GridViewRow;
                if (row != null)
                {
                    row.IsSelected = this.SelectedItems.Contains(item);
                }
            }

            this.owner.SelectedItem = this.SelectedItems.Count > 0 ? this.SelectedItems[this.SelectedItems.Count - 1] : null;
        }
    }

    /// <summary>
    /// Runs the row and cell selection of a grid and keeps them in step.
    /// </summary>
    internal partial class CompositeSelectionHandler
    {
        public CellSelectionHandler CellSelection
        {
            get { return this.Owner.CellSelection; }
        }

        public GridViewItemSelectionHandler ItemSelection
        {
            get { return this.Owner.ItemSelection; }
        }

        private bool SelectsItems
        {
            get { return this.ItemSelection != null && (this.Owner.SelectionUnit & GridViewSelectionUnit.FullRow) != 0; }
        }

        private bool SelectsCells
        {
            get { return (this.Owner.SelectionUnit & GridViewSelectionUnit.Cell) != 0; }
        }

        public void HandleColumnsChanged(ColumnCollectionChangedAction action, int oldDisplayIndex, GridViewColumn oldColumn, int newDisplayIndex)
        {
            this.CellSelection.HandleColumnsChanged(action, oldDisplayIndex, oldColumn, newDisplayIndex);
        }

        public void SelectAll()
        {
            if (this.SelectsItems)
            {
                this.ItemSelection.SelectAll();
            }

            if (this.SelectsCells)
            {
                this.CellSelection.SelectAll();
            }
        }

        public void UnselectAll()
        {
            if (this.ItemSelection != null)
            {
                this.ItemSelection.UnselectAll();
            }
        }

        public void SelectAllItems()
        {
            if (this.ItemSelection != null)
            {
                this.ItemSelection.SelectAll();
            }
        }

        public void UnselectAllItems()
        {
            this.UnselectAll();
        }

        public void Select(IEnumerable items)
        {
            this.CheckItems(items);
            this.ItemSelection.Select(items);
        }

        public void Unselect(IEnumerable items)
        {
            this.CheckItems(items);
            this.ItemSelection.Unselect(items);
        }

        public void SelectCellRegion(CellRegion region)
        {
            this.CellSelection.SelectCellRegion(region);
        }

        public void SelectCellRegions(IEnumerable<CellRegion> regions)
        {
            foreach (CellRegion region in regions)
            {
                this.CellSelection.SelectCellRegion(region);
            }
        }

        public void UnselectCellRegion(CellRegion region)
        {
            this.CellSelection.UnselectCellRegion(region);
        }

        public void UnselectCellRegions(IEnumerable<CellRegion> regions)
        {
            foreach (CellRegion region in regions)
            {
                this.CellSelection.UnselectCellRegion(region);
            }
        }

        public void SetAnchorItem(object anchorItem)
        {
            if (this.ItemSelection != null)
            {
                this.ItemSelection.SelectionAnchor = anchorItem;
            }
        }

        public void SetAnchor(GridViewCellInfo anchorInfo)
        {
            this.SetAnchorItem(anchorInfo != null ? anchorInfo.Item : null);
            this.CellSelection.Anchor = anchorInfo;
        }

        /// <summary>
        /// Items to select must be items of the grid.
        /// </summary>
        private void CheckItems(IEnumerable items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (items.Cast<object>().Any(i => !this.Owner.Items.Contains(i)))
            {
                throw new ArgumentException("Only items of the grid can be selected or unselected.", "items");
            }
        }
    }

    internal interface ISelectionDispatcher
    {
        void HandleSelectionForCellInput(GridViewCell cell, SelectionModificationOptions options);

        void HandleSelectionForRowInput(GridViewRowItem row, SelectionModificationOptions options);
    }

    /// <summary>
    /// Turns a click or key on a cell or row into a selection change, by the grid's selection
    /// unit and mode and the pressed modifier keys: Shift extends from the anchor, Control
    /// toggles, nothing selects just the one.
    /// </summary>
    internal class CellAndRowSelectionDispatcher : ISelectionDispatcher
    {
        private readonly GridViewDataControl owner;

        public CellAndRowSelectionDispatcher(GridViewDataControl owner)
        {
            this.owner = owner;
        }

        public void HandleSelectionForRowInput(GridViewRowItem row, SelectionModificationOptions options)
        {
            var selection = this.owner.ItemSelection;
            if (row == null || row.Item == null || selection == null || options == SelectionModificationOptions.None)
            {
                return;
            }

            if (!this.owner.RaiseSelectionChanging())
            {
                return;
            }

            object item = row.Item;
            switch (this.owner.SelectionMode)
            {
                case SelectionMode.Single:
                    selection.SelectJustOneItem(item);
                    break;
                case SelectionMode.Multiple:
                    if (options == SelectionModificationOptions.ExtendOnly)
                    {
                        selection.Select(new[] { item });
                    }
                    else
                    {
                        selection.Toggle(item);
                    }

                    break;
                default:
                    if (KeyboardModifiers.IsShiftDown)
                    {
                        selection.SelectRange(item);
                    }
                    else if (KeyboardModifiers.IsControlDown)
                    {
                        selection.Toggle(item);
                    }
                    else if (options == SelectionModificationOptions.ExtendOnly)
                    {
                        selection.Select(new[] { item });
                    }
                    else
                    {
                        selection.SelectJustOneItem(item);
                    }

                    break;
            }
        }

        public void HandleSelectionForCellInput(GridViewCell cell, SelectionModificationOptions options)
        {
            if (cell == null || options == SelectionModificationOptions.None)
            {
                return;
            }

            if (this.owner.SelectionUnit == GridViewSelectionUnit.FullRow)
            {
                this.HandleSelectionForRowInput(cell.ParentRow, options);
                return;
            }

            var cellSelection = this.owner.CellSelection;
            GridViewCellInfo cellInfo = new GridViewCellInfo(cell);
            if (this.owner.SelectionMode == SelectionMode.Extended && KeyboardModifiers.IsShiftDown && cellSelection.Anchor != null)
            {
                int anchorRow = this.owner.Items.IndexOf(cellSelection.Anchor.Item);
                int anchorColumn = cellSelection.Anchor.Column != null ? cellSelection.Anchor.Column.DisplayIndex : -1;
                int row = this.owner.Items.IndexOf(cellInfo.Item);
                int column = cell.Column != null ? cell.Column.DisplayIndex : -1;
                if (anchorRow >= 0 && anchorColumn >= 0 && row >= 0 && column >= 0)
                {
                    cellSelection.UnselectAll();
                    cellSelection.SelectCellRegion(CellRegion.CreateFromPoints(Math.Min(anchorColumn, column), Math.Min(anchorRow, row), Math.Max(anchorColumn, column), Math.Max(anchorRow, row)));
                    return;
                }
            }

            if ((this.owner.SelectionMode == SelectionMode.Multiple || KeyboardModifiers.IsControlDown) && options != SelectionModificationOptions.ExtendOnly)
            {
                if (cellSelection.IsSelected(cellInfo))
                {
                    cellSelection.Unselect(cellInfo);
                }
                else
                {
                    cellSelection.Select(cellInfo);
                }
            }
            else
            {
                if (options != SelectionModificationOptions.ExtendOnly)
                {
                    cellSelection.UnselectAll();
                }

                cellSelection.Select(cellInfo);
            }

            cellSelection.Anchor = cellInfo;
        }
    }
}
