using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Represents the ordered list of identification descriptors used for an element type.
    /// </summary>
    [Serializable]
    [CollectionDataContract(Namespace = "http://schemas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    public class IdentificationDescriptorList : BindingList<IIdentificationDescriptor>, IXmlPersistable, ICloneable
    {
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public IdentificationDescriptorList(): base()
        {
        }
        /// <summary>
        /// Creates a new instance of this identification descriptor list given a list of IIdentification descriptors
        /// </summary>
        /// <param name="list"></param>
        public IdentificationDescriptorList(IList<IIdentificationDescriptor> list) : base(list)
        {
        }
        /// <summary>
        /// Moves the item at the specified currentIndex to the item at the specified new
        /// Index.
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <param name="newIndex"></param>
        public void Move(int currentIndex, int newIndex)
        {
            // Only the upper bound is checked, so a negative index reaches the indexer and throws.
            // Moving index 0 to 2 in a list of three removes the item first, so it lands at the
            // end.
            int maxIndex = Count - 1;
            if (currentIndex <= maxIndex && newIndex <= maxIndex)
            {
                IIdentificationDescriptor cacheItem = this[currentIndex];
                // RemoveItem and InsertItem are the BindingList overrides, so a bound view sees an
                // ItemDeleted change and then an ItemAdded change rather than a single move.
                RemoveItem(currentIndex);
                InsertItem(newIndex, cacheItem);
            }
        }
   
        #region [ IXMLPersistable Impl ]

        string IXmlPersistable.RootName
        {
            get { return "IdentificationDescriptorList"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // Saving in this format always throws; only loading from an XmlStoreNode is supported
            // here.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            // Descriptors are appended to whatever the list already holds, so loading into a
            // non-empty list keeps the earlier entries ahead of the loaded ones.
            foreach (IIdentificationDescriptor descriptor in store.GetValue<List<IIdentificationDescriptor>>("List"))
            {
                    Add(descriptor);
            }
        }

        public XmlBlob XmlBlob
        {
            get; set;
        }
        #endregion

        #region [ ICloneable Impl ]
        public object Clone()
        {
            // The copy is shallow: the clone is a new list, but it holds the same descriptor
            // instances, so editing a descriptor shows up in both lists.
            IdentificationDescriptorList clone = new IdentificationDescriptorList();
            foreach (IIdentificationDescriptor item in this)
            {
                clone.Add(item);
            }
            return clone; 
        }
        #endregion
    }
}
