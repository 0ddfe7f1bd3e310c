using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// An observable collection whose change notifications can be held back: changes made between
    /// SuspendNotifications and ResumeNotifications are reported once, as a reset.
    /// </summary>
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        private int suspendCount;
        private bool changedWhileSuspended;

        public RadObservableCollection()
        {
        }

        public RadObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public bool NotificationsSuspended
        {
            get { return this.suspendCount > 0; }
        }

        public void SuspendNotifications()
        {
            this.suspendCount++;
        }

        public void ResumeNotifications()
        {
            if (this.suspendCount == 0 || --this.suspendCount > 0 || !this.changedWhileSuspended)
            {
                return;
            }

            this.changedWhileSuspended = false;
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void AddRange(IEnumerable<T> items)
        {
            this.SuspendNotifications();
            foreach (T item in new List<T>(items))
            {
                this.Add(item);
            }
            this.ResumeNotifications();
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            this.SuspendNotifications();
            foreach (T item in new List<T>(items))
            {
                this.Remove(item);
            }
            this.ResumeNotifications();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.NotificationsSuspended)
            {
                this.changedWhileSuspended = true;
                return;
            }

            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!this.NotificationsSuspended)
            {
                base.OnPropertyChanged(e);
            }
        }
    }

    /// <summary>
    /// Data of <see cref="ObservableItemCollection{T}.ItemChanged"/>: the item and its changed property.
    /// </summary>
    public class ItemChangedEventArgs<T> : EventArgs
    {
        public ItemChangedEventArgs(T item, string propertyName)
        {
            this.Item = item;
            this.PropertyName = propertyName;
        }

        public T Item { get; private set; }

        public string PropertyName { get; private set; }
    }

    /// <summary>
    /// An observable collection that also reports when a property of one of its items changes.
    /// </summary>
    public class ObservableItemCollection<T> : RadObservableCollection<T>
    {
        private readonly List<INotifyPropertyChanged> observed = new List<INotifyPropertyChanged>();

        public event EventHandler<ItemChangedEventArgs<T>> ItemChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            foreach (INotifyPropertyChanged item in this.observed)
            {
                item.PropertyChanged -= this.OnItemPropertyChanged;
            }
            this.observed.Clear();
            foreach (T item in this)
            {
                INotifyPropertyChanged notifying = item as INotifyPropertyChanged;
                if (notifying != null)
                {
                    notifying.PropertyChanged += this.OnItemPropertyChanged;
                    this.observed.Add(notifying);
                }
            }

            base.OnCollectionChanged(e);
        }

        protected virtual void OnItemChanged(ItemChangedEventArgs<T> e)
        {
            EventHandler<ItemChangedEventArgs<T>> handler = this.ItemChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnItemChanged(new ItemChangedEventArgs<T>((T)sender, e.PropertyName));
        }
    }
}
