/*
 * Wraps a generic List<TValue> behind both the generic and non-generic list interfaces and the
 * collection-change interface. Indexed reads, Count, RemoveAt, Clear, Contains and enumeration go
 * straight to the inner list. Other members throw NotSupportedException, either directly or
 * through Add. A comparison delegate is chosen when the two-argument constructor runs.
 */
namespace Telerik.TestingFramework.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    public class BinarySortedList<TValue> : IList, IList<TValue>, INotifyCollectionChanged
    {

        /// <summary>
        /// Only the two-argument constructor sets this, so after the parameterless constructor it
        /// stays null.
        /// </summary>
        Comparison<TValue> _comparison;
        /// <summary>
        /// Backing store: every member that does not throw reads or changes this list.
        /// </summary>
        List<TValue> _list = new List<TValue>();

        public BinarySortedList()
        {
            
        }

        public BinarySortedList(Comparison<TValue> comparison, bool bAllowDuplicates)
        {
            // A null comparison falls back to Comparer<TValue>.Default.Compare, so this
            // constructor always leaves _comparison non-null.
            if(comparison != null)
            {
                _comparison = comparison;
            }
            else
            {
                _comparison = Comparer<TValue>.Default.Compare;
            }
        }

        public int IndexOf(TValue item)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, TValue item)
        {
            Add(item);            
        }

        public void RemoveAt(int index)
        {
            // The index is passed straight through, so an index outside 0..Count-1 raises the
            // inner List's ArgumentOutOfRangeException.
            _list.RemoveAt(index);
        }

        public TValue this[int index]
        {
            get
            {
                // Same range rule as RemoveAt: for example, with Count 3, index 3 throws
                // ArgumentOutOfRangeException.
                return _list[index];
            }
            set
            {
                Add(value);
            }
        }


        object IList.this[int index]
        {
            get
            {
                // Returns the element boxed as object for non-generic IList callers, with the same
                // range check as the generic indexer.
                return _list[index];
            }
            set
            {
                ((IList)this).Add(value);
            }
        }

        public void Add(TValue item)
        {
            throw new NotSupportedException();
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(TValue item)
        {
            // List.Contains tests with EqualityComparer<TValue>.Default, not _comparison, so an
            // item that compares as 0 but is not Equals is not found.
            return _list.Contains(item);
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        public bool Remove(TValue item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            // Enumerates in inner-list order. Changing the list during enumeration makes the List
            // enumerator throw InvalidOperationException.
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return null; }
        }

        public bool Contains(object value)
        {
            throw new NotSupportedException();
        }

        public int IndexOf(object value)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public bool IsFixedSize
        {
            get { throw new NotSupportedException(); }
        }

        public void Remove(object value)
        {
            throw new NotSupportedException();
        }
    }
}
