/*
 * Holds an ordered list of ElementNode children and raises NodeAdded after each Add or Insert and
 * NodeRemoved after each Remove. ElementNode subscribes to these events in Attach and regenerates
 * its project's element code when they fire. Enumeration hands out the inner List enumerator, so
 * changing the collection while looping over it throws InvalidOperationException.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.EventArguments;
using System;
using System.Collections.Generic;

namespace ArtOfTest.Common.Design.ProjectModel
{
    public class ElementNodeCollection : IEnumerable<ElementNode>
    {
        private List<ElementNode> _innerList;
        public event EventHandler<ElementNodeEventArgs> NodeAdded;
        public event EventHandler<ElementNodeEventArgs> NodeRemoved;

        public ElementNodeCollection()
        {
            _innerList = new List<ElementNode>();
        }

        public ElementNode this[int index]
        {
            get
            {
                return _innerList[index];
            }
        }

        public int Count { get { return _innerList.Count; } }

        /// <summary>
        /// Locks the inner list while copying the names. Null names are kept here, and
        /// ElementsTree.EnsureUniqueName filters them out before comparing.
        /// </summary>
        public List<string> GetNodeNames()
        {
            lock (_innerList)
            {
                List<String> names = new List<string>();
                foreach (ElementNode element in _innerList)
                {
                    names.Add(element.Name);
                }
                return names;
            }
        }

        /// <summary>
        /// Events fire only after the list has changed, so handlers already see the new Count and
        /// position.
        /// </summary>
        public ElementNode Insert(int index, ElementNode node)
        {
            _innerList.Insert(index, node);
            OnNodeAdded(node);

            return node;
        }

        public ElementNode Add(ElementNode node)
        {
            _innerList.Add(node);
            OnNodeAdded(node);

            return node;
        }

        /// <summary>
        /// NodeRemoved is raised even when the node was not in the list, because the result of
        /// List.Remove is not checked.
        /// </summary>
        public ElementNode Remove(ElementNode node)
        {
            _innerList.Remove(node);
            OnNodeRemoved(node);

            return node;
        }

        private void OnNodeAdded(ElementNode node)
        {
            if (NodeAdded != null)
                NodeAdded(this, new ElementNodeEventArgs(node));
        }

        private void OnNodeRemoved(ElementNode node)
        {
            if (NodeRemoved != null)
                NodeRemoved(this, new ElementNodeEventArgs(node));
        }
        #region IEnumerable Members

        public IEnumerator<ElementNode> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
