/*
 * Keeps ElementNode objects in a private list and raises NodeAdded or NodeRemoved after each Add
 * or Remove call, so listeners can track changes to the list. Reads go straight to the list
 * through the indexer, Count, GetNodeNames and enumeration, and they raise no event.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Win32.Win;
using ArtOfTest.WebAii.Win32.Dom;
using System.Windows.Documents;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.EventArguments;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    internal class ElementNodeCollection : IEnumerable<ElementNode>
	{
		#region Member Variables

                
        /// <summary>
        /// Backing store that only Add and Remove change, so every change passes through one of the
        /// event raisers.
        /// </summary>
        List<ElementNode> _innerList;
		#endregion

		public ElementNodeCollection()
		{
            _innerList = new List<ElementNode>();
        }

        #region Indexer
        /// <summary>
        /// No bounds check here; the list's indexer throws for an index outside 0..Count-1.
        /// </summary>
        public ElementNode this[int index]
        {
            get
            {
                return _innerList[index];
            }
        }
        #endregion

        #region Count
        public int Count
        {
            get
            {
                return _innerList.Count;
            }
        }
        #endregion

        #region GetNodeNames
        /// <summary>
        /// Builds a fresh list with one name per node, in list order, so duplicate nodes give
        /// duplicate names.
        /// </summary>
        public List<string> GetNodeNames()
        {
            List<string> names = new List<string>();
            foreach (ElementNode node in _innerList)
            {
                names.Add(node.Name);
            }
            return names;
        }
        #endregion

        #region Add
        /// <summary>
        /// Appends even when the node is already present, so duplicates are kept and NodeAdded
        /// fires again; the same node is returned to the caller.
        /// </summary>
        public ElementNode Add(ElementNode node)
        {
            _innerList.Add(node);
            OnNodeAdded(node);
            return node;
        }
        #endregion

        #region Remove
        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing when the node is
        /// absent, yet NodeRemoved fires in both cases.
        /// </summary>
        public ElementNode Remove(ElementNode node)
        {
            _innerList.Remove(node);
            OnNodeRemoved(node);
            return node;
        }
        #endregion

        #region Events
        #region NodeAdded
        public event EventHandler<ElementNodeEventArgs> NodeAdded;
        private void OnNodeAdded(ElementNode node)
        {
            // The null check skips raising when no handler is attached; the args wrap the node
            // that was just added.
            if (NodeAdded != null)
                NodeAdded(this, new ElementNodeEventArgs(node));
        }
        #endregion

        #region NodeRemoved
        public event EventHandler<ElementNodeEventArgs> NodeRemoved;
        private void OnNodeRemoved(ElementNode node)
        {
            if (NodeRemoved != null)
                NodeRemoved(this, new ElementNodeEventArgs(node));
        }
        #endregion
        #endregion

        #region IEnumerable<ElementNode> Members
        public IEnumerator<ElementNode> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}//ns
