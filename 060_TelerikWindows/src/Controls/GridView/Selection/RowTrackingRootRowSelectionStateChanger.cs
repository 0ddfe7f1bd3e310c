/*
 * Pushes item selection onto realized row items. Each row item in the owner's row tracking root
 * gets IsSelected true when its item is in the selection storage and false otherwise, so rows no
 * longer in the storage are cleared. A null tracking root leaves every row untouched.
 */
using System;

namespace Telerik.Windows.Controls.GridView.Selection
{
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data.Selection;

    internal class RowTrackingRootRowSelectionStateChanger : RowSelectionStateChanger
    {
        private readonly InternalSelectionItemsStorage selectedItems;

        /// <summary>
        /// Both the owner and the storage are required; null for either throws
        /// ArgumentNullException.
        /// </summary>
        public RowTrackingRootRowSelectionStateChanger(GridViewDataControl owner, InternalSelectionItemsStorage selectedItems)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            if (selectedItems == null)
            {
                throw new ArgumentNullException("selectedItems");
            }

            this.Owner = owner;
            this.selectedItems = selectedItems;
        }

        public GridViewDataControl Owner { get; private set; }

        public override void UpdateRowSelectionState()
        {
            var rowTrackingRoot = this.Owner.GetRowTrackingRoot();
            if (rowTrackingRoot != null)
            {
                foreach (GridViewRowItem rowItem in rowTrackingRoot)
                {
                    rowItem.IsSelected = this.selectedItems.Contains(rowItem.Item);
                }
            }
        }
    }
}
