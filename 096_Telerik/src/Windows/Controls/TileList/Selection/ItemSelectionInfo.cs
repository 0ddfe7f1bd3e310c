/*
 * Carries the added and removed items of one selection change, which SelectionHandler passes to
 * the SelectionChanged event as its added and removed lists.
 */
namespace Telerik.Windows.Controls.TileList.Selection
{
    using System.Collections;
    using System.Collections.Generic;

    internal class ItemSelectionInfo
    {
        public ItemSelectionInfo()
        {
            this.SelectedItems = new List<object>();
            this.UnselectedItems = new List<object>();
        }

        public ItemSelectionInfo(IList selectedItems, IList unselectedItems)
        {
            // The given lists are stored by reference, not copied.
            this.SelectedItems = selectedItems;
            this.UnselectedItems = unselectedItems;
        }

        public IList SelectedItems
        {
            get;
            private set;
        }

        public IList UnselectedItems
        {
            get;
            private set;
        }
    }
}
