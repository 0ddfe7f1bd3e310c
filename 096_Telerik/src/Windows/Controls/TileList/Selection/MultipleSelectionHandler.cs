/*
 * Multiple selection in which setting the selected item adds to the selection instead of replacing
 * it, and only actual changes are recorded for the event.
 */
namespace Telerik.Windows.Controls.TileList.Selection
{
    using System.Collections.Generic;

    internal class MultipleSelectionHandler : MultipleSelectionHandlerBase
    {
        public MultipleSelectionHandler(RadTileList tileList, IList<object> selectedItems)
            : base(tileList, selectedItems)
        {
        }

        internal override void HandleSelectedItemChanged(object oldValue, object newValue)
        {
            var selectedItems = new List<object>();
            var unselectedItems = new List<object>();

            // A value already in the list adds nothing, and a non-null new value leaves the old
            // one selected. Only a change to null removes the old value and reports it as removed.
            if (newValue != null && !this.SelectedItems.Contains(newValue))
            {
                this.SelectedItems.Add(newValue);
                selectedItems = new List<object> { newValue };
            }

            if (newValue == null && oldValue != null && this.SelectedItems.Contains(oldValue))
            {
                this.SelectedItems.Remove(oldValue);
                unselectedItems = new List<object> { oldValue };
            }

            this.CreateItemSelectionInfo(selectedItems, unselectedItems);
        }
    }
}
