/*
 * Single selection that remembers the one selected tile. Selecting another tile marks it selected,
 * unselects the remembered one and records them as added and removed. UpdateSelectedItems routes
 * every tile change back through Select, and a reset also forgets the remembered tile.
 */
namespace Telerik.Windows.Controls.TileList.Selection
{
    internal class SingleSelectionHandler : SelectionHandler
    {
        /// <summary>
        /// Holds only a tile that was selected when it was saved, or null.
        /// </summary>
        private Tile previouslySelectedTile;

        public SingleSelectionHandler(RadTileList tileList)
            : base(tileList)
        {
        }

        internal override void Select(Tile focusedTile)
        {
            if (focusedTile != null)
            {
                this.ToggleSelectedState(this.previouslySelectedTile, focusedTile);
                this.CreateItemSelectionInfo(focusedTile, this.previouslySelectedTile);
                this.SaveSelectedTile(focusedTile);
            }
        }

        internal override void SaveSelectedTile(Tile tile)
        {
            this.previouslySelectedTile = tile != null && tile.IsSelected ?  tile : null;
        }

        internal override void ToggleSelectedState(Tile oldTile, Tile newTile)
        {
            // Selecting the same tile again changes no IsSelected state.
            if (newTile != null && newTile != oldTile && !newTile.IsSelected)
            {
                newTile.IsSelected = true;
            }
            if (oldTile != null && oldTile != newTile && oldTile.IsSelected)
            {
                oldTile.IsSelected = false;
            }
        }

        internal override void ProcessIsSelectedChanged(Tile tile, object item)
        {
            this.ProcessSingleIsSelectedChanged(this.previouslySelectedTile, item);
            base.ProcessIsSelectedChanged(tile, item);
        }

        internal override void HandleSelectedItemChanged(object oldValue, object newValue)
        {
            this.CreateItemSelectionInfo(newValue, oldValue);
        }

        internal override void UpdateSelectedItems(Tile tile, object item)
        {
            // The item is ignored; the tile alone drives the selection.
            this.Select(tile);
        }

        protected override void ResetSelectedItemAndIndex()
        {
            base.ResetSelectedItemAndIndex();
            // Otherwise the next Select would record the tile that the reset already cleared as
            // removed.
            this.InvalidatePreviouslySelectedItem();
        }

        private void InvalidatePreviouslySelectedItem()
        {
            this.previouslySelectedTile = null;
        }
    }
}
