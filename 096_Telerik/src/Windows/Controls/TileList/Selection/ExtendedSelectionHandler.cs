/*
 * Extends multiple selection with Ctrl, Shift and plain-click behaviour built around an anchor
 * tile. Select reads the keyboard modifiers and takes one of three paths. Ctrl toggles one tile
 * through the base class, Shift selects the range between the anchor and the focused tile, and a
 * plain click replaces the whole selection with the focused tile. Each path updates the tiles'
 * IsSelected, the shared SelectedItems list and the recorded added and removed items that
 * SelectionHandler.EndSelection later reports.
 */
namespace Telerik.Windows.Controls.TileList.Selection
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    internal class ExtendedSelectionHandler : MultipleSelectionHandlerBase
    {
        /// <summary>
        /// Start of Shift ranges, set by plain clicks and Ctrl-clicks. A Shift-click leaves it
        /// unchanged, so repeated Shift-clicks all extend from the same tile.
        /// </summary>
        private Tile anchor;

        public Tile Anchor
        {
            get
            {
                return this.anchor;
            }
            set
            {
                if (this.anchor != value)
                {
                    this.anchor = value;
                }
            }
        }

        public ExtendedSelectionHandler(RadTileList tileList, IList<object> selectedItems)
            : base(tileList, selectedItems)
        {
        }

        internal override void ProcessIsSelectedChanged(Tile tile, object item)
        {
            // Records the item as added and the anchor's item as removed. After that, the base
            // class syncs SelectedItems, which only happens while a selection batch is open.
            this.ProcessSingleIsSelectedChanged(this.Anchor, item);
            base.ProcessIsSelectedChanged(tile, item);
        }

        internal override void HandleSelectedItemChanged(object oldValue, object newValue)
        {
            // A non-null new value is added without removing the old one; only a change to null
            // removes the old value.
            if (newValue != null && !this.SelectedItems.Contains(newValue))
            {
                this.SelectedItems.Add(newValue);
            }

            if (newValue == null && oldValue != null && this.SelectedItems.Contains(oldValue))
            {
                this.SelectedItems.Remove(oldValue);
            }

            this.CreateItemSelectionInfo(newValue, oldValue);
        }

        internal override void Select(Tile focusedTile)
        {
            if (focusedTile != null)
            {
                if (KeyboardModifiers.IsControlDown)
                {
                    base.Select(focusedTile);
                    // After the toggle, the clicked tile becomes the anchor if it is now selected
                    // or nothing remains selected. If the Ctrl-click unselected it, the anchor
                    // moves to the last selected realized tile, or to null when no realized tile
                    // is selected.
                    if (focusedTile.IsSelected || this.SelectedItems.Count == 0)
                    {
                        this.Anchor = focusedTile;
                    }
                    else
                    {
                        this.Anchor = this.TileList.RealizedTiles.LastOrDefault(t => t.IsSelected);
                    }
                }
                else if (KeyboardModifiers.IsShiftDown)
                {
                    this.SelectedRange(focusedTile);
                }
                else
                {
                    // In unbound mode the tile itself is the item stored in SelectedItems.
                    var correspondingSelectedItem = this.TileList.IsDataBound ? this.TileList.GetDataItem(focusedTile) : focusedTile;

                    // Every other selected item is reported as removed.
                    var unselectedItems = new List<object>(this.SelectedItems.Where(i => i != correspondingSelectedItem));

                    List<object> selectedItems = null;
                    // Re-clicking an item that is already selected reports no added item, only the
                    // removed others.
                    if (!this.SelectedItems.Contains(correspondingSelectedItem))
                    {
                        selectedItems = new List<object> { correspondingSelectedItem };
                    }

                    // Only realized tiles can be unselected here, while the list is emptied in
                    // full and then refilled with just the clicked item.
                    ClearAll(focusedTile.ParentTileList.RealizedTiles.Where(t => t.IsSelected && t != focusedTile));
                    this.SelectedItems.Clear();
                    SetSelectedState(focusedTile, true);
                    this.UpdateSelectedItems(focusedTile, correspondingSelectedItem);
                    this.CreateItemSelectionInfo(selectedItems ?? new List<object>(), unselectedItems);
                    this.Anchor = focusedTile;
                }
            }
        }

        private void SelectedRange(Tile focusedTile)
        {
            var tileList = focusedTile.ParentTileList;
            if (tileList != null)
            {
                List<Tile> availableTiles = tileList.RealizedTiles.OrderBy(t => t.DisplayIndex).ToList();
                object correspondingSelectedItem = this.TileList.IsDataBound ? this.TileList.GetDataItem(this.Anchor) : this.Anchor;
                // A focused tile that is not realized counts as position 0 in display order. An
                // anchor that is not realized, or is null, collapses the range to the focused tile
                // alone.
                int currentPropertyDefinitionIndex = availableTiles.Contains(focusedTile) ? availableTiles.IndexOf(focusedTile) : 0;
                int anchorIndex = availableTiles.Contains(this.Anchor) ? availableTiles.IndexOf(this.Anchor) : currentPropertyDefinitionIndex;
                var previousItems = new List<object>(this.SelectedItems);
                // The anchor keeps its IsSelected state while every other selected tile is
                // cleared. SelectTiles then sets the range; for example, anchor at 2 and focused
                // at 5 selects positions 2, 3, 4 and 5.
                ClearAll(availableTiles.Where(t => t.IsSelected && t != this.Anchor));
                this.SelectedItems.Clear();
                this.SelectTiles(anchorIndex, currentPropertyDefinitionIndex, availableTiles);
                // This list is passed as the added items: the new range minus the anchor's item,
                // which was already selected. The removed items are the earlier entries that the
                // new range no longer holds.
                var unselectedItems = new List<object>(this.SelectedItems.Where(i => i != correspondingSelectedItem));
                this.CreateItemSelectionInfo(unselectedItems, previousItems.Where(i => !this.SelectedItems.Contains(i)).ToList());
            }
        }

        /// <summary>
        /// Both bounds are inclusive, and the direction only changes the order in which items enter
        /// SelectedItems. For example, anchor 5 and focused 1 adds positions 5, 4, 3, 2, 1. Equal
        /// indices take the descending branch and select one tile.
        /// </summary>
        private void SelectTiles(int anchorIndex, int currentPropertyDefinitionIndex, List<Tile> availableTiles)
        {
            if (anchorIndex < currentPropertyDefinitionIndex)
            {
                for (int i = anchorIndex; i <= currentPropertyDefinitionIndex; i++)
                {
                    this.SelectTile(availableTiles, i);
                }
            }
            else
            {
                for (int i = anchorIndex; i >= currentPropertyDefinitionIndex; i--)
                {
                    this.SelectTile(availableTiles, i);
                }
            }
        }

        /// <summary>
        /// The index is the position of the tile in the realized tiles ordered by DisplayIndex.
        /// </summary>
        private void SelectTile(List<Tile> availableTiles, int index)
        {
            Tile selectTile = availableTiles[index];
            selectTile.IsSelected = true;
            // The item is added only if the list does not already hold it.
            this.UpdateSelectedItems(selectTile, this.TileList.IsDataBound ? this.TileList.GetDataItem(selectTile) : selectTile);
        }
    }
}
