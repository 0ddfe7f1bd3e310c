/*
 * An ordered collection of UI layers with unique names is kept in two structures. A linked list
 * holds the layer order, and a dictionary gives lookup by name. Every add goes through
 * AddToDictionary first, which throws on a duplicate name before the list is touched, so both
 * structures stay in step. Positional inserts find their anchor by a linear scan of the list and
 * return false, adding nothing, when the anchor name is absent. Enumeration and CopyTo follow the
 * list order.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Layers
{
    public class UILayerStack : ICollection<IUILayer>
    {
        private Dictionary<string, IUILayer> nameToLayer;
        private LinkedList<IUILayer> uiLayerList;

        public int Count
        {
            get
            {
                return uiLayerList.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // The value is read from the linked list's own ICollection implementation.
                return ((ICollection<IUILayer>)uiLayerList).IsReadOnly;
            }
        }

        public UILayerStack()
        {
            nameToLayer = new Dictionary<string, IUILayer>();
            uiLayerList = new LinkedList<IUILayer>();
        }

        private void AddToDictionary(IUILayer layer)
        {
            if (nameToLayer.ContainsKey(layer.Name))
            {
                throw new System.InvalidOperationException("UILayer with name " + layer.Name + " already exists.");
            }

            nameToLayer.Add(layer.Name, layer);
        }

        private void RemoveFromDictionary(IUILayer layer)
        {
            nameToLayer.Remove(layer.Name);
        }

        /// <summary>
        /// The scan returns the first node whose layer has the given name, or null when none
        /// matches.
        /// </summary>
        private LinkedListNode<IUILayer> GetNodeByName(string layerName)
        {
            LinkedListNode<IUILayer> currentLayerNode = uiLayerList.First;
            while (currentLayerNode != null && currentLayerNode.Value.Name != layerName)
            {
                currentLayerNode = currentLayerNode.Next;
            }

            return currentLayerNode;
        }

        /// <summary>
        /// A null or empty name throws, and an unknown name returns null.
        /// </summary>
        public IUILayer GetLayerByName(string layerName)
        {
            Guard.ThrowExceptionIfNullOrEmpty(layerName, "layerName");
            IUILayer layer = null;
            if (nameToLayer.TryGetValue(layerName, out layer))
            {
                return layer;
            }

            return null;
        }

        /// <summary>
        /// The explicit interface Add appends to the end, just like AddLast.
        /// </summary>
        void ICollection<IUILayer>.Add(IUILayer layer)
        {
            Guard.ThrowExceptionIfNull(layer, "layer");
            AddToDictionary(layer);
            uiLayerList.AddLast(layer);
        }

        /// <summary>
        /// Adds a layer before the specified layer.
        /// </summary>
        public bool AddBefore(string presentedLayerName, IUILayer layer)
        {
            Guard.ThrowExceptionIfNullOrEmpty(presentedLayerName, "presentedLayerName");
            Guard.ThrowExceptionIfNull(layer, "layer");

            LinkedListNode<IUILayer> currentLayerNode = GetNodeByName(presentedLayerName);

            if (currentLayerNode != null)
            {
                // The dictionary is updated only after the anchor is found, so a failed insert
                // leaves both structures unchanged.
                AddToDictionary(layer);

                uiLayerList.AddBefore(currentLayerNode, layer);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a layer after the specified layer.
        /// </summary>
        public bool AddAfter(string presentedLayerName, IUILayer layer)
        {
            Guard.ThrowExceptionIfNullOrEmpty(presentedLayerName, "presentedLayerName");
            Guard.ThrowExceptionIfNull(layer, "layer");

            LinkedListNode<IUILayer> currentLayerNode = GetNodeByName(presentedLayerName);

            if (currentLayerNode != null)
            {
                AddToDictionary(layer);
                uiLayerList.AddAfter(currentLayerNode, layer);
                return true;
            }

            return false;
        }

        public void AddFirst(IUILayer layer)
        {
            Guard.ThrowExceptionIfNull(layer, "layer");
            AddToDictionary(layer);
            uiLayerList.AddFirst(layer);
        }

        public void AddLast(IUILayer layer)
        {
            Guard.ThrowExceptionIfNull(layer, "layer");
            AddToDictionary(layer);
            uiLayerList.AddLast(layer);
        }

        /// <summary>
        /// The match is by name, so another layer object with the same name counts as contained.
        /// </summary>
        public bool Contains(IUILayer layer)
        {
            Guard.ThrowExceptionIfNull(layer, "layer");
            return Contains(layer.Name);
        }

        public bool Contains(string layerName)
        {
            Guard.ThrowExceptionIfNullOrEmpty(layerName, "layerName");
            return nameToLayer.ContainsKey(layerName);
        }

        public bool Remove(IUILayer layer)
        {
            // The name entry is removed first, and the result reports whether the list held the
            // layer.
            Guard.ThrowExceptionIfNull(layer, "layer");

            RemoveFromDictionary(layer);
            return uiLayerList.Remove(layer);
        }

        public bool Remove(string layerName)
        {
            Guard.ThrowExceptionIfNullOrEmpty(layerName, "layerName");

            IUILayer layer = null;
            // An unknown name short-circuits to false without touching the list.
            return nameToLayer.TryGetValue(layerName, out layer) && Remove(layer);
        }

        public void CopyTo(IUILayer[] array, int arrayIndex)
        {
            uiLayerList.CopyTo(array, arrayIndex);
        }

        public void Clear()
        {
            nameToLayer.Clear();
            uiLayerList.Clear();
        }

        public IEnumerator<IUILayer> GetEnumerator()
        {
            return uiLayerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return uiLayerList.GetEnumerator();
        }
    }
}
