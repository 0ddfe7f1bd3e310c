/*
 * Copies the DateTime entries of a live list into a serializable IList<DateTime>. FromRealObject
 * fills the backing list, and the Collection data member carries it through serialization. Reads
 * and the mutating members all delegate straight to that list. ToRealObject throws, so conversion
 * runs only from the live object to the snapshot.
 */
using System;
                            using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class SelectedDatesCollection : AutomationObject<SelectedDatesCollection>, IList<DateTime>
    {
        /// <summary>
        /// The backing list behind every member, empty until filled or replaced.
        /// </summary>
        private List<DateTime> store = new List<DateTime>();

        #region IList<DateTime> Members

        /// <summary>
        /// The setter replaces the whole list, which is how deserialization restores the dates; the
        /// getter returns the list itself.
        /// </summary>
        [DataMember]
        public List<DateTime> Collection
        {
            get
            {
                return store;
            }
            set
            {
                store = value;
            }
        }

        public DateTime this[int index]
        {
            get
            {
                return store[index];
            }
            set
            {
                store[index] = value;
            }
        }
        #endregion

        #region AutomationObject Members

        /// <summary>
        /// The list is cleared first, and only DateTime elements are copied, so a source of [d1,
        /// "x", d2] yields two entries in order.
        /// </summary>
        public override void FromRealObject(object obj)
        {
            store.Clear();

            foreach (object o in (obj as IList))
            {
                if (o is DateTime)
                {
                    store.Add((DateTime)o);
                }
            }
        }

        public override object ToRealObject()
        {
            throw new NotSupportedException("Read-only");
        }

        public override string GetRealType()
        {
            // Reports the assembly-qualified name of IList<DateTime> instead of a specific control
            // collection type.
            return typeof(IList<DateTime>).AssemblyQualifiedName;
        }
        #endregion

        #region IList<DateTime> Members

        public int IndexOf(DateTime item)
        {
            return store.IndexOf(item);
        }

        /// <summary>
        /// Insert, RemoveAt, Add, Clear and Remove each pass through to the backing list and change
        /// it.
        /// </summary>
        public void Insert(int index, DateTime item)
        {
            store.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            store.RemoveAt(index);
        }
        #endregion

        #region ICollection<DateTime> Members

        public void Add(DateTime item)
        {
            store.Add(item);
        }

        public void Clear()
        {
            store.Clear();
        }

        public bool Contains(DateTime item)
        {
            return store.Contains(item);
        }

        public void CopyTo(DateTime[] array, int arrayIndex)
        {
            store.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return store.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(DateTime item)
        {
            return store.Remove(item);
        }
        #endregion

        #region IEnumerable<DateTime> Members

        /// <summary>
        /// The generic enumerator and the explicit non-generic one both return the backing list's
        /// enumerator.
        /// </summary>
        public IEnumerator<DateTime> GetEnumerator()
        {
            return store.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return store.GetEnumerator();
        }
        #endregion
    }
}
