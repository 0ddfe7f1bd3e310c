/*
 * Holds one collection change as a record of its action, old and new index and new item;
 * ResetAction is a shared reset record with both indices -1 and no item.
 */
using System;
using System.Collections.Specialized;


namespace Telerik.Windows.Controls.ChartView
{
    class CollectionChangedActionTuple
    {
        /// <summary>
        /// All four fields are readonly and set only by the constructor, so a record cannot change
        /// after it is made; the item it refers to still can.
        /// </summary>
        internal readonly NotifyCollectionChangedAction Action;
        internal readonly int OldIndex;
        internal readonly int NewIndex;
        internal readonly object NewItem;

        public CollectionChangedActionTuple(NotifyCollectionChangedAction action, int oldIndex, int newIndex, object newItem)
        {
            this.Action = action;
            this.OldIndex = oldIndex;
            this.NewIndex = newIndex;
            this.NewItem = newItem;
        }

        internal static readonly CollectionChangedActionTuple ResetAction = new CollectionChangedActionTuple(NotifyCollectionChangedAction.Reset, -1, -1, null);
    }
}
