using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// List of Silverlight apps available on this browser
    /// </summary>
    public class SilverlightAppsList : ICollection<SilverlightApp>, IEnumerable<SilverlightApp>
    {
        #region Ctor

        /// <summary>
        /// Blank
        /// </summary>
        public SilverlightAppsList()
        {
            _innerList = new List<SilverlightApp>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Return filtered set of apps (by index)
        /// </summary>
        /// <index>Index of app in filtered list</index>
        /// <returns></returns>
        public SilverlightApp this[int index]
        {
            get
            {
                // Only indexes past the end are rejected here; a negative index reaches the inner
                // list and throws ArgumentOutOfRangeException there instead of this
                // ArgumentException.
                if (_innerList.Count == 0 || index > _innerList.Count - 1)
                {
                    throw new ArgumentException(string.Format("Index '{0}' is invalid. List contains only '{1}' apps", index, _innerList.Count));
                }

                // Every access through this indexer connects the app before it is returned, so
                // callers always get a connected app.
                SilverlightApp app = _innerList[index];
                app.Connect();
                return app;
            }
        }

        /// <summary>
        /// Gets unconnected Silverlight application at specified zero-based Index
        /// </summary>
        public SilverlightApp GetApp(int index)
        {
            // Unlike the indexer, no bounds check and no Connect call: the app comes back as
            // stored, possibly unconnected.
            return _innerList[index];
        }

        /// <summary>
        /// Return filtered set of apps (by html hostID)
        /// </summary>
        /// <index>html host id</index>
        /// <returns></returns>
        public SilverlightApp this[string hostId]
        {
            get
            {
                // Host ids match without regard to case; Host and its ID must be non-null for
                // every app in the list, or the lambda throws.
                IEnumerable<SilverlightApp> matchingApps = _innerList.Where((slapp) => slapp.Host.ID.Equals(hostId, StringComparison.OrdinalIgnoreCase));
                if (matchingApps == null || matchingApps.Count() == 0)
                {
                    throw new ArgumentException(string.Format("Unable to find Silverlight application with host id '{0}'", hostId));
                }

                // With duplicate host ids, the first app in insertion order wins.
                SilverlightApp app = matchingApps.First(); 
                app.Connect();
                return app;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds an item to the ICollection.
        /// </summary>
        /// <param name="item"></param>
        public void Add(SilverlightApp item)
        {
            // Duplicates and nulls are not rejected; a null entry breaks the host-id indexer.
            _innerList.Add(item);
        }

        /// <summary>
        /// Removes all items from the ICollection.
        /// </summary>
        public void Clear()
        {
            _innerList.Clear();
        }

        /// <summary>
        /// Determines whether the ICollection contains a specific value.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(SilverlightApp item)
        {
            return _innerList.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the ICollection to an Array, starting at a particular Array index.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(SilverlightApp[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the ICollection.
        /// </summary>
        public int Count
        {
            get { return _innerList.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the ICollection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            // Reports read-only even though Add, Remove and Clear still change the list.
            get { return true; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the ICollection.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(SilverlightApp item)
        {
            return _innerList.Remove(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<SilverlightApp> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        /// <summary>
        /// IEnumerable.GetEnumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region Private Variables

        List<SilverlightApp> _innerList;

        #endregion
    }
}
