using System;
using System.Collections;
using System.Collections.Generic;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Lets a List&lt;T&gt; be saved as an IXmlPersistable. Every list member forwards to the inner
    /// list.
    /// </summary>
    class XmlPersistableList<T> : IList<T>, IXmlPersistable where T : IXmlPersistable
    {
        List<T> _list;
        XmlBlob _xmlBlob;

        public XmlPersistableList()
        {
            _list = new List<T>();
        }

        public XmlPersistableList(IEnumerable<T> collection)
        {
            _list = new List<T>(collection);
        }

        public XmlPersistableList(int capacity)
        {
            _list = new List<T>(capacity);
        }

        string IXmlPersistable.RootName
        {
            // Becomes the name of the root element when the list is saved on its own.
            get { return "XmlPersistableList"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            // Uses the version of the executing assembly, so saved files record the build that
            // wrote them.
            get { return new Version(ArtOfTest.Common.Design.VersionConstants.DesignerVersion); }
        }

        public virtual void SaveTo(XmlStoreNode store)
        {
            store.AddValue(DataKeys.InternalList, _list);
        }

        public virtual void LoadFrom(XmlStoreNode store)
        {
            // Replaces the inner list rather than merging, so items added before loading are
            // discarded.
            _list = store.GetValue<List<T>>(DataKeys.InternalList);
        }

        XmlBlob IXmlPersistable.XmlBlob
        {
            get
            {
                return _xmlBlob;
            }
            set
            {
                _xmlBlob = value;
            }
        }

        #region IList<T> Members
        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            _list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return _list[index];
            }
            set
            {
                _list[index] = value;
            }
        }
        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            _list.Add(item);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// The cast is needed because List&lt;T&gt; implements IsReadOnly explicitly. For a
        /// List&lt;T&gt; it is false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return ((IList<T>)_list).IsReadOnly; }
        }

        public bool Remove(T item)
        {
            return _list.Remove(item);
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_list).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// These names are element keys in saved files. Renaming one stops older files from loading
        /// that value.
        /// </summary>
        class DataKeys
        {
            public static readonly string InternalList = "InternalList";
        }
    }
}
