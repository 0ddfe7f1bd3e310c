/*
 * Base selection logic for the tile list. It tracks whether a selection batch is open, records the
 * latest change as an ItemSelectionInfo and raises SelectionChanged when the batch ends. Callers
 * open a batch with BeginSelection, change tiles and items, and close it with EndSelection; the
 * Process methods do nothing outside a batch. Subclasses supply the mode-specific Select,
 * UpdateSelectedItems and change handlers, while the static helpers set IsSelected on tiles.
 */
namespace Telerik.Windows.Controls.TileList.Selection
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    internal class SelectionHandler
    {
        /// <summary>
        /// True between BeginSelection and EndSelection. It gates the Process methods and
        /// EndSelection.
        /// </summary>
        private bool isProcessingSelection;

        private readonly RadTileList tileList;

        private ItemSelectionInfo itemSelectionInfo;

        public RadTileList TileList
        {
            get
            {
                return this.tileList;
            }
        }

        public ItemSelectionInfo ItemSelectionInfo
        {
            get
            {
                // Created on first read with empty lists, so readers always get a non-null info
                // even after null is assigned.
                if (this.itemSelectionInfo == null)
                {
                    this.itemSelectionInfo = new ItemSelectionInfo();
                }

                return this.itemSelectionInfo;
            }
            set
            {
                if (this.itemSelectionInfo != value)
                {
                    this.itemSelectionInfo = value;
                }
            }
        }

        public SelectionHandler(RadTileList tileList)
        {
            this.tileList = tileList;
        }

        /// <summary>
        /// Returns true only to the caller that opened the batch. A nested call gets false, which
        /// tells it not to call EndSelection and leave the batch to its owner.
        /// </summary>
        internal virtual bool BeginSelection()
        {
            if (!this.isProcessingSelection)
            {
                this.isProcessingSelection = true;

                return this.isProcessingSelection;
            }

            return false;
        }

        internal virtual void ProcessSelectedItemChanged(object oldValue, object newValue)
        {
            if (this.isProcessingSelection)
            {
                this.HandleSelectedItemChanged(oldValue, newValue);
            }
        }

        internal virtual void ProcessSelectedItemChanged(Tile oldTile, Tile newTile)
        {
            if (this.isProcessingSelection)
            {
                this.ToggleSelectedState(oldTile, newTile);
                this.SaveSelectedTile(newTile);
            }
        }

        internal virtual void SaveSelectedTile(Tile tile)
        {
        }

        internal virtual void ProcessIsSelectedChanged(Tile tile, object item)
        { 
            if (this.isProcessingSelection)
            {
                this.UpdateSelectedItems(tile, item);
            }
        }

        internal virtual void EndSelection()
        {
            if (this.isProcessingSelection)
            {
                this.isProcessingSelection = false;
                // Reports whatever ItemSelectionInfo holds at this point.
                this.RaiseSelectionChangedEvent();
            }
        }

        internal virtual void Select(Tile focusedTile)
        {
        }

        internal virtual void ToggleSelectedState(Tile oldTile, Tile newTile)
        {
        }

        internal void RaiseSelectionChangedEvent()
        {
            // Each CreateItemSelectionInfo call replaces the info rather than merging, so only the
            // last recorded change reaches the event.
            IList removedItems = this.ItemSelectionInfo.UnselectedItems;
            IList addedItems = this.ItemSelectionInfo.SelectedItems;

            // No event is raised when both lists are null or empty.
            if ((removedItems != null && removedItems.Count > 0) ||
                (addedItems != null && addedItems.Count > 0))
            {
                var args = new SelectionChangedEventArgs(RadTileList.SelectionChangedEvent, removedItems, addedItems);
                this.TileList.RaiseEvent(args);
            }
        }

        internal virtual void HandleSelectedItemChanged(object oldValue, object newValue)
        {
            
        }

        protected void ProcessSingleIsSelectedChanged(Tile previouslySelectedTile, object item)
        {
            object oldItem = null;

            if (previouslySelectedTile != null)
            {
                // An unbound list stores tiles as items, so when the item is a Tile, the old tile
                // is itself the old item; otherwise the old tile's data item is used.
                oldItem = (item is Tile ? previouslySelectedTile : this.TileList.GetDataItem(previouslySelectedTile));
            }

            this.CreateItemSelectionInfo(item, oldItem);
        }

        protected void CreateItemSelectionInfo(object newValue, object oldValue)
        {
            // A null value becomes an empty array. For example, (tile, null) records one added
            // item and no removed one.
            var selectedItems = newValue != null ? new[] { newValue } : new object[] { };
            var unselectedItems = oldValue != null ? new[] { oldValue } : new object[] { };
            this.CreateItemSelectionInfo(selectedItems, unselectedItems);
        }

        protected void CreateItemSelectionInfo(IList addedItems, IList removedItems)
        {
            this.ItemSelectionInfo = new ItemSelectionInfo(addedItems, removedItems);
        }

        internal virtual void UpdateSelectedItems(Tile tile, object item)
        {
            
        }

        internal static void SelectTiles(IEnumerable<Tile> tilesToSelect)
        {
            if (tilesToSelect != null)
            {
                foreach (Tile tile in tilesToSelect)
                {
                    SetSelectedState(tile, true);
                }
            }
        }

        internal static void UnselectTiles(IEnumerable<Tile> tilesToUnselect)
        {
            if (tilesToUnselect != null)
            {
                foreach (Tile tile in tilesToUnselect)
                {
                    SetSelectedState(tile, false);
                }
            }
        }

        /// <summary>
        /// Unlike SelectTiles and UnselectTiles, this does not accept a null sequence.
        /// </summary>
        internal static void ClearAll(IEnumerable<Tile> tiles)
        {
            foreach (Tile tile in tiles)
            {
                SetSelectedState(tile, false);
            }
        }

        internal virtual void HandleSelectedItemsReset(IList<Tile> tiles)
        {
            
        }

        internal virtual void ClearSelectedItems(IList<Tile> tiles)
        {
            // The selected items must be collected before UnselectTiles runs. Otherwise every tile
            // would already read as unselected, and nothing would be reported as removed.
            IList unselectedItems = this.GetSelectedItems(tiles);
            this.CreateItemSelectionInfo(new List<object>(), unselectedItems);
            UnselectTiles(tiles);
            this.ResetSelectedItemAndIndex();
        }

        protected static void SetSelectedState(Tile tile, bool isSelected)
        {
            if (tile != null)
            {
                tile.IsSelected = isSelected;
            }
        }

        protected static void ToggleIsSelected(Tile tile)
        {
            if (tile != null)
            {
                tile.IsSelected = !tile.IsSelected;
            }
        }

        private IList GetSelectedItems(IEnumerable<Tile> tiles)
        {
            // In bound mode each selected tile maps to its data item; otherwise the tiles
            // themselves are the items.
            IEnumerable<Tile> selectedTiles = tiles.Where(t => t.IsSelected);
            if (this.TileList.IsDataBound)
            {
                List<object> selectedItems = new List<object>();
                foreach (Tile selectedTile in selectedTiles)
                {
                    selectedItems.Add(this.TileList.GetDataItem(selectedTile));
                }

                return selectedItems;
            }

            return selectedTiles.ToList();
        }

        protected virtual void ResetSelectedItemAndIndex()
        {
            if (this.TileList != null)
            {
                this.TileList.SelectedIndex = -1;
                this.TileList.SelectedItem = null;
            }
        }
    }
}
