using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A list that holds its items weakly: an item that nothing else keeps alive drops out, and
    /// enumeration yields only the items still alive.
    /// </summary>
    public class WeakReferenceList<T> : IEnumerable<T> where T : class
    {
        private readonly List<WeakReference> items = new List<WeakReference>();

        public int Count
        {
            get
            {
                this.Purge();
                return this.items.Count;
            }
        }

        public void Add(T item)
        {
            this.Purge();
            this.items.Add(new WeakReference(item));
        }

        public bool Remove(T item)
        {
            int index = this.items.FindIndex(reference => object.ReferenceEquals(reference.Target, item));
            if (index < 0)
            {
                return false;
            }

            this.items.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// The item at the index; null when it has been collected.
        /// </summary>
        public T this[int index]
        {
            get { return this.items[index].Target as T; }
        }

        public void RemoveAt(int index)
        {
            this.items.RemoveAt(index);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.Select(reference => reference.Target as T).Where(item => item != null).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void Purge()
        {
            this.items.RemoveAll(reference => !reference.IsAlive);
        }
    }
}
