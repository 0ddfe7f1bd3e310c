/*
 * Base for the multiple-selection modes. It keeps a SelectedItems list supplied by the owner in
 * step with the tiles' IsSelected state. SelectAll and HandleSelectedItemsReset wrap their work in
 * BeginSelection and EndSelection, so one SelectionChanged event reports the result.
 * ClearSelectedItems empties both the tiles and the list.
 */
namespace Telerik.Windows.Controls.TileList.Selection
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    internal class MultipleSelectionHandlerBase : SelectionHandler
    {
        /// <summary>
        /// Held by reference, so changes made here are seen by whoever passed the list in.
        /// </summary>
        private readonly IList<object> selectedItems;

        public IList<object> SelectedItems
        {
            get
            {
                return this.selectedItems;
            }
        }

        public MultipleSelectionHandlerBase(RadTileList tileList, IList<object> selectedItems)
            : base(tileList)
        {
            this.selectedItems = selectedItems;
        }

        internal override void Select(Tile focusedTile)
        {
            if (focusedTile != null)
            {
                // The recorded change names the tile itself as added or removed, depending on its
                // new state. The list, by contrast, gets the data item in bound mode and the tile
                // otherwise.
                ToggleIsSelected(focusedTile);
                if (focusedTile.IsSelected)
                {
                    this.CreateItemSelectionInfo(focusedTile, null);
                }
                else
                {
                    this.CreateItemSelectionInfo(null, focusedTile);
                }

                UpdateSelectedItems(focusedTile, this.TileList.IsDataBound ? this.TileList.GetDataItem(focusedTile) : focusedTile);
            }
        }

        /// <summary>
        /// Does nothing when another batch is already open (BeginSelection returned false), so
        /// that batch stays open for its owner to close.
        /// </summary>
        internal void SelectAll(IEnumerable items, IEnumerable<Tile> tiles)
        {
            bool shouldCreateSelectionInfo = this.BeginSelection();
            if (shouldCreateSelectionInfo)
            {
                var selectedItems = new List<object>();
                foreach (var tile in tiles)
                {
                    tile.IsSelected = true;
                }

                foreach (var item in items)
                {
                    // Items already in the list are not reported as added, so a second SelectAll
                    // with the same items reports nothing.
                    if (!this.SelectedItems.Contains(item))
                    {
                        this.SelectedItems.Add(item);
                        selectedItems.Add(item);
                    }
                }

                this.CreateItemSelectionInfo(selectedItems, new List<object>());
                this.EndSelection();
            }
        }

        internal override void UpdateSelectedItems(Tile tile, object item)
        {
            if (tile != null)
            {
                // Adds or removes the item to match the tile's state without creating duplicates;
                // a null tile is ignored.
                if (tile.IsSelected && !this.SelectedItems.Contains(item))
                {
                    this.SelectedItems.Add(item);
                }
                else if (!tile.IsSelected && this.SelectedItems.Contains(item))
                {
                    this.SelectedItems.Remove(item);
                }
            }
        }

        internal override void HandleSelectedItemsReset(IList<Tile> tiles)
        {
            bool shouldCreateSelectionInfo = this.BeginSelection();
            if (shouldCreateSelectionInfo)
            {
                // Running the clear inside a batch makes EndSelection raise one event for the
                // removed items.
                this.ClearSelectedItems(tiles);
                this.EndSelection();
            }
        }

        internal override void ClearSelectedItems(IList<Tile> tiles)
        {
            base.ClearSelectedItems(tiles);
            // The base class records removed items only for the given tiles, but the list is
            // emptied in full.
            if (this.SelectedItems.Count > 0)
            {
                this.SelectedItems.Clear();
            }
        }
    }
}
