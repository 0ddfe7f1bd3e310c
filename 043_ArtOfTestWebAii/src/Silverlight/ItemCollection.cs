/*
 * Holds a snapshot of a live Silverlight item collection as strings, so it can be carried through
 * data-contract serialization as a read-only IList<string>. FromRealObject fills the backing list
 * from the live collection, and the Collection data member carries that same list. Members that
 * read delegate to the list, while every member that would change it throws NotSupportedException.
 * ToRealObject also throws, so conversion runs only from the live object to the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class ItemCollection : AutomationObject<ItemCollection>, IList<String>
    {
        /// <summary>
        /// Shared by Collection, FromRealObject and every read member, and empty until filled, so
        /// Count is 0 on a new instance.
        /// </summary>
        private List<String> _store= new List<string>();

        public ItemCollection()
        {
        }

        /// <summary>
        /// The setter swaps in a whole list, which is how a deserialized instance gets its items;
        /// the getter returns the backing list itself, not a copy.
        /// </summary>
        [DataMember]
        public List<String> Collection
        {
            get
            {
                return _store;
            }
            set
            {
                _store = value;
            }
        }
        #region AutomationObject Members

        public override void FromRealObject(object o)
        {
            // Only a System.Windows.Controls.ItemCollection is accepted; any other type is
            // rejected with an ArgumentException that names its runtime type.
            if (!(o is System.Windows.Controls.ItemCollection))
            {
                throw new ArgumentException(string.Format("Attempting to create ItemCollection from invalid real object of type {0}",
                        o.GetType().Name),
                        "o");
            }

            // Clearing first makes a repeated call replace the snapshot instead of appending to
            // it.
            _store.Clear();
            foreach (object item in (o as IList))
            {
                // A ListBoxItem contributes the text of its Content rather than its own ToString,
                // so a ListBoxItem whose Content is "Red" is stored as "Red"; any other item is
                // stored as item.ToString().
                if (item is System.Windows.Controls.ListBoxItem)
                {
                    _store.Add(((System.Windows.Controls.ListBoxItem)item).Content.ToString());
                }
                else
                {
                    _store.Add(item.ToString());
                }
            }
        }

        public override object ToRealObject()
        {
            throw new NotSupportedException("System.Windows.Controls.ItemCollection does not have a public constructor.");
        }

        public override string GetRealType()
        {
            // The assembly-qualified name of the live type this snapshot mirrors.
            return "System.Windows.Controls.ItemCollection, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";

        }
        #endregion

        #region IList<string> Members

        /// <summary>
        /// Add, Clear, Insert, Remove, RemoveAt and the indexer setter all throw, which agrees with
        /// IsFixedSize and IsReadOnly returning true.
        /// </summary>
        public void Add(string value)
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        public void Clear()
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        public bool Contains(string value)
        {
            return _store.Contains(value);
        }

        public int IndexOf(string value)
        {
            return _store.IndexOf(value);
        }

        public void Insert(int index, string value)
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        public bool IsFixedSize
        {
            get { return true;  }
        }

        public bool IsReadOnly
        {
            get { return true;  }
        }

        public bool Remove(string value)
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        public string this[int index]
        {
            get
            {
                // An out-of-range index throws from the backing List, just as it would on the List
                // itself.
                return _store[index];
            }
            set
            {
                throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
            }
        }

        #endregion

        #region ICollection<string> Members

        public void CopyTo(string[] array, int index)
        {
            _store.CopyTo(array, index);
        }

        public int Count
        {
            get { return _store.Count; }
        }

        public bool IsSynchronized
        {
            get { return false;  }
        }

        /// <summary>
        /// The backing list's own SyncRoot is handed out, and IsSynchronized reports false.
        /// </summary>
        public object SyncRoot
        {
            get { return ((ICollection)_store).SyncRoot;  }
        }

        #endregion

        #region IEnumerable<string> Members

        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            return _store.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _store.GetEnumerator();
        }

        #endregion
    }
}
