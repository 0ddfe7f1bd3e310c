/*
 * Holds IIdentificationDescriptor items in a BindingList and persists them through the
 * IXmlPersistable store as one "List" value that is read back and re-added on load. Move reorders
 * an item with RemoveItem followed by InsertItem, so bound listeners see a removal and then an
 * insertion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Custom collection class for IIdentificationDescriptor interface to split the results into DataMember properties so
    /// we can avoid xml serialization error for non-public enumerables. This also helps for serializing to XAML.
    /// </summary>
    [Serializable]
    [CollectionDataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class IdentificationDescriptorList : BindingList<IIdentificationDescriptor>, IXmlPersistable
    {
        public IdentificationDescriptorList()
        {
        }

        public IdentificationDescriptorList(IList<IIdentificationDescriptor> list) : base(list)
        {
        }

        /// <summary>
        /// Only the upper bounds are checked; an index past the end makes the call do nothing.
        /// newIndex applies to the list after the removal: [A, B, C] with Move(0, 2) becomes [B, C]
        /// and then [B, C, A].
        /// </summary>
        public void Move(int currentIndex, int newIndex)
        {
            int maxIndex = Count - 1;
            if (currentIndex > maxIndex) return;
            if (newIndex > maxIndex) return;

            IIdentificationDescriptor identificationDescriptor = this[currentIndex];
            RemoveItem(currentIndex);
            InsertItem(newIndex, identificationDescriptor);
        }

        #region IXmlPersistable Members
        string IXmlPersistable.RootName
        {
            get { return "IdentificationDescriptorList"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            get { return new Version("2011.1.502.0"); }
        }

        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // The items are copied into a new List, so the stored value does not follow later
            // changes to this collection.
            store.AddValue("List", new List<IIdentificationDescriptor>(this));
        }

        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            var list = store.GetValue<List<IIdentificationDescriptor>>("List");

            // Loaded items are appended to whatever the list already holds; nothing is cleared
            // first.
            foreach (var item in list)
            {
                this.Add(item);
            }
        }
        #endregion

        #region IXmlPersistable Members

        public XmlBlob XmlBlob { get; set; }

        #endregion
    }
}
