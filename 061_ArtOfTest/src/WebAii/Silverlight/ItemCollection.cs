/*
 * Read-only snapshot of a control's items as strings, used as an automation peer. FromRealObject
 * fills the store from a real System.Windows.Controls.ItemCollection: a ListBoxItem contributes
 * its Content text and any other item its ToString text. The Collection data member then carries
 * the list through JSON. Every mutating IList member throws NotSupportedException, and
 * ToRealObject cannot rebuild a real collection. Reads such as the indexer, Contains, IndexOf and
 * enumeration go straight to the stored list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class ItemCollection : AutomationObject<ItemCollection>,IList<string>
    {
        /// <summary>
        /// Created with each instance; the Collection setter replaces it wholesale.
        /// </summary>
        private List<string> _store = new List<string>();

        #region Constructors
        public ItemCollection() { }
        #endregion

        #region Public Properties and Methods
        [DataMember]
        public List<string> Collection
        {
            // The setter lets deserialization or callers swap the whole list, apart from the
            // read-only IList members.
            set { _store = value; }
            get { return _store; }
        }

        public override void FromRealObject(object o)
        {
            // Only a real ItemCollection is accepted. For example, items "A" and a ListBoxItem
            // whose Content is 5 give ["A", "5"].
            if (o is System.Windows.Controls.ItemCollection)
            {
                // Clearing first makes each call a full refresh rather than an append.
                _store.Clear();
                foreach (var s in o as IList)
                {
                    if (s is ListBoxItem)
                    {
                        _store.Add(((ListBoxItem)s).Content.ToString());
                    }
                    else
                    {
                        _store.Add(s.ToString());
                    }
                }
            }
            else
            {
                throw new ArgumentException(string.Format("Attempting to create ItemCollection from invalid real object of type {0}", o.GetType().Name), "o");
            }
        }

        public override object ToRealObject()
        {
            // Conversion runs one way only: the peer can be read from a real collection but never
            // turned back into one.
            throw new NotSupportedException("System.Windows.Controls.ItemCollection does not have a public constructor.");
        }

        public override string GetRealType()
        {
            // Returned to meet the base contract; the ToRealObject override above does not use it.
            return "System.Windows.Controls.ItemCollection, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        #endregion

        #region IList<string> Members

        /// <summary>
        /// Each mutating member throws the same NotSupportedException, in line with IsReadOnly
        /// returning true.
        /// </summary>
        public void Add(string value)
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        public void Clear()
        {
            throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
        }

        /// <summary>
        /// Uses the default string equality, so matches are ordinal and case-sensitive.
        /// </summary>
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
            get { throw new NotImplementedException(); }
        }

        public bool IsReadOnly
        {
            get { return true; }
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
                // An out-of-range index throws ArgumentOutOfRangeException from the list.
                return _store[index];
            }
            set
            {
                throw new NotSupportedException("ArtOfTest.WebAii.Silverlight.ItemCollection is read-only.");
            }
        }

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
            get { throw new NotImplementedException(); }
        }

        public object SyncRoot
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Implemented explicitly, so foreach over an ItemCollection uses the
        /// IEnumerable&lt;string&gt; interface and yields strings.
        /// </summary>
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
