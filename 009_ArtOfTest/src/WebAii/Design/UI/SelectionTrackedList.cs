/*
 * Observable list that keeps one selected item. Each inserted item's SelectionChanged is hooked;
 * when an item raises it, every other item is unselected and the sender becomes SelectedItem. The
 * optional callback then runs for every item, with true for the sender and false for the rest.
 * Null items are rejected on insert.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    public class SelectionTrackedList<T> : ObservableCollection<T>
        where T : ISelectStateChanged
    {
        private EventHandler<GenericEventArgs<bool>> selectionCallBack;

        private T seletedItem;

        public T SelectedItem
        {
            get
            {
                // Until an item raises SelectionChanged, the first item stands in, or the default
                // when the list is empty.
                if(seletedItem == null)
                {
                    return this.Items.FirstOrDefault();
                }

                return seletedItem;
            }
        }

        public SelectionTrackedList(EventHandler<GenericEventArgs<bool>> selectionCallBack)
        {
            this.selectionCallBack = selectionCallBack;
        }

        public SelectionTrackedList()
        {
        }

        protected override void InsertItem(int index, T item)
        {
            if (item != null)
            {
                item.SelectionChanged += SelectionTrackedList_SelectionChanged;
                base.InsertItem(index, item);
            }
            else
            {
                throw new ArgumentException("Item implement ISelectStateChanged");
            }
        }
    
        private void SelectionTrackedList_SelectionChanged(object sender, GenericEventArgs<bool> e)
        {
            foreach (T item in this.Items)
            {
                bool found = false;

                if ((object)item != sender)
                {
                    // In FilterGroupModel, UnSelect does not raise SelectionChanged, so this loop
                    // does not re-enter itself.
                    item.UnSelect();
                }
                else
                {
                    found = true;
                    seletedItem = item;
                }

                if (selectionCallBack != null)
                {
                    selectionCallBack(item, new GenericEventArgs<bool>(found));
                }
            }
        }
    }
}
