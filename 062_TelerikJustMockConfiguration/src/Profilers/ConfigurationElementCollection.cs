using System.Configuration;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// A collection of configuration elements.
    /// </summary>
    /// <typeparam name="TElement">The element by which to key the collection.</typeparam>
    public class ConfigurationElementCollection<TElement> : ConfigurationElementCollection where TElement : ConfigurationElement, IKeyedElement, new()
    {
        /// <summary>
        /// Gets the type name by which the collection is keyed.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // AddRemoveClearMap lets the config file use add/remove/clear elements, keyed by
                // IKeyedElement.Key.
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        /// <summary>
        /// Creates a new keyed collection element.
        /// </summary>
        /// <returns>The keyed collection element created.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new TElement();
        }

        /// <summary>
        /// Gets element key for a specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Key of the element.</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TElement)element).Key;
        }

        /// <summary>
        /// Gets an element in the configuration element collection.
        /// </summary>
        /// <param name="index">Element index.</param>
        public new TElement this[int index]
        {
            get
            {
                return (TElement)this.BaseGet(index);
            }

            set
            {
                // The setter replaces the element rather than inserting, so the count stays the
                // same when the index is occupied.
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Gets an element in the configuration element collection.
        /// </summary>
        /// <param name="name">Element name.</param>
        public new TElement this[string name]
        {
            get
            {
                // Returns null when no element has that key.
                return (TElement)this.BaseGet(name);
            }
        }

        /// <summary>
        /// Gets the index of the speciifed element in the collection.
        /// </summary>
        public int IndexOf(TElement element)
        {
            return this.BaseIndexOf(element);
        }

        /// <summary>
        /// Adds a new element in the collection.
        /// </summary>
        /// <param name="element">Element.</param>
        public void Add(TElement element)
        {
            this.BaseAdd(element);
        }

        /// <summary>
        /// See base class.
        /// </summary>
        /// <param name="element"></param>
        protected override void BaseAdd(ConfigurationElement element)
        {
            // Passing false means an element whose key is already present does not throw.
            this.BaseAdd(element, false);
        }

        /// <summary>
        /// Removes en element from the collection.
        /// </summary>
        /// <param name="element">Element.</param>
        public void Remove(TElement element)
        {
            // Removing an element that is not in the collection does nothing. The actual removal
            // is by key, not by reference.
            if (this.BaseIndexOf(element) >= 0)
            {
                this.BaseRemove(element.Key);
            }
        }

        /// <summary>
        /// Removes an element from the collection which resides under the specified index.
        /// </summary>
        /// <param name="index">Element index.</param>
        public void RemoveAt(int index)
        {
            this.BaseRemoveAt(index);
        }

        /// <summary>
        /// Removes an element with the specified name.
        /// </summary>
        /// <param name="name">Element name.</param>
        public void Remove(string name)
        {
            this.BaseRemove(name);
        }

        /// <summary>
        /// Clears elements in the collection.
        /// </summary>
        public void Clear()
        {
            this.BaseClear();
        }
    }
}
