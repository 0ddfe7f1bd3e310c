using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// What changed in a NotifiableCollection: the item and, for a change inside an item, its property.
    /// </summary>
    public class NotifyCollectionChangeEventArgs : EventArgs
    {
        public NotifyCollectionChangeEventArgs(object item, string propertyName)
        {
            this.Item = item;
            this.PropertyName = propertyName;
        }

        public object Item { get; private set; }

        public string PropertyName { get; private set; }
    }

    /// <summary>
    /// A collection that tells when an item is added, removed or replaced, or when a property of an item
    /// that notifies of its changes changes.
    /// </summary>
    public class NotifiableCollection<T> : Collection<T>
    {
        public NotifiableCollection()
        {
        }

        public NotifiableCollection(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }

        public event EventHandler<NotifyCollectionChangeEventArgs> ItemChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.Attach(item);
            this.OnItemChanged(item, null);
        }

        protected override void SetItem(int index, T item)
        {
            this.Detach(this[index]);
            base.SetItem(index, item);
            this.Attach(item);
            this.OnItemChanged(item, null);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            this.Detach(item);
            base.RemoveItem(index);
            this.OnItemChanged(item, null);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                this.Detach(item);
            }

            base.ClearItems();
            this.OnItemChanged(null, null);
        }

        private void Attach(T item)
        {
            INotifyPropertyChanged notifying = item as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged += this.Item_PropertyChanged;
            }
        }

        private void Detach(T item)
        {
            INotifyPropertyChanged notifying = item as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged -= this.Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnItemChanged(sender, e.PropertyName);
        }

        protected virtual void OnItemChanged(object item, string propertyName)
        {
            EventHandler<NotifyCollectionChangeEventArgs> handler = this.ItemChanged;
            if (handler != null)
            {
                handler(this, new NotifyCollectionChangeEventArgs(item, propertyName));
            }
        }
    }
}
