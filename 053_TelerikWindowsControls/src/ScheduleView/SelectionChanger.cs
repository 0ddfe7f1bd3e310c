using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The selected items of a control: each change is reported as a selection change with the items added and
    /// removed; changes made within <see cref="BeginChangeSelection"/> are reported together when it ends.
    /// </summary>
    public class SelectionChanger<T> : Collection<T>
    {
        private readonly List<T> added = new List<T>();
        private readonly List<T> removed = new List<T>();
        private int batchDepth;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IDisposable BeginChangeSelection()
        {
            this.batchDepth++;
            return new Batch(this);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.Changed(null, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            this.Changed(item, default(T), true);
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            this.Changed(old, item, true);
        }

        protected override void ClearItems()
        {
            var items = new List<T>(this);
            base.ClearItems();
            this.removed.AddRange(items);
            this.Flush();
        }

        private void Changed(object removedItem, object addedItem, bool hasRemoved = false)
        {
            if (hasRemoved)
            {
                this.removed.Add((T)removedItem);
            }

            if (addedItem != null)
            {
                this.added.Add((T)addedItem);
            }

            this.Flush();
        }

        private void Flush()
        {
            if (this.batchDepth > 0 || (this.added.Count == 0 && this.removed.Count == 0))
            {
                return;
            }

            var e = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, this.removed.ToArray(), this.added.ToArray());
            this.added.Clear();
            this.removed.Clear();
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, e);
            }
        }

        private sealed class Batch : IDisposable
        {
            private SelectionChanger<T> owner;

            public Batch(SelectionChanger<T> owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                if (this.owner != null)
                {
                    this.owner.batchDepth--;
                    this.owner.Flush();
                    this.owner = null;
                }
            }
        }
    }
}
