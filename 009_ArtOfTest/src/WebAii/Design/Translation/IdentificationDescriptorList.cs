/*
 * Bindable, serializable list of identification descriptors that adds Move to reorder a single
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.ProjectDom;

namespace ArtOfTest.WebAii.Design.Translation
{
    [Serializable]
    [CollectionDataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    public class IdentificationDescriptorList : BindingList<IdentificationDescriptor>
    {
        #region Ctors

        public IdentificationDescriptorList() : base() { }


        public IdentificationDescriptorList(IList<IdentificationDescriptor> list) : base(list) { }


        #endregion Ctors

        /// <summary>
        /// Does nothing if either index is past the last entry. newIndex is taken after removal:
        /// for [A,B,C], Move(0,2) removes A to give [B,C], then inserts it at 2, giving [B,C,A].
        /// </summary>
        public void Move(int currentIndex, int newIndex)
        {
            int lastIndex = this.Count - 1;
            if ((currentIndex <= lastIndex) && (newIndex <= lastIndex))
            {
                IdentificationDescriptor templ = this[currentIndex];
                this.RemoveItem(currentIndex);
                this.InsertItem(newIndex, templ);
            }
        }
    }
}
