/*
 * Holds DescriptorValueStore instances in insertion order behind the ICollection interface,
 * handing every operation to an inner list. AddPairs is the only member beyond that interface: it
 * builds a fresh store from flat name/value arguments and appends it, so each successful call adds
 * exactly one entry.
 */
namespace ArtOfTest.Common.Design.Extensibility
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Linq;
 


   /// <summary>
   /// Represents a collection of DescriptorValueStore instances.
   /// </summary>
   public class DescriptorValueStoreCollection : ICollection<DescriptorValueStore>
   {
       #region Fields

       /// <summary>
       /// Backing list, created in the constructor and never replaced; duplicates and null entries
       /// are accepted.
       /// </summary>
       private List<DescriptorValueStore> _collection;

       #endregion

       #region Ctors

       public DescriptorValueStoreCollection()
       {
           _collection = new List<DescriptorValueStore>();
       }
       #endregion

       #region Methods

       /// <summary>
       /// An odd argument count makes the new store's AddPairs throw before Add runs, leaving the
       /// collection unchanged; an empty argument list still appends an empty store.
       /// </summary>
       public void AddPairs(params object[] nameValuePairs)
       {
           DescriptorValueStore store = new DescriptorValueStore();
           store.AddPairs(nameValuePairs);
           Add(store);
       }
       #endregion

       #region ICollection<DescriptorValueStore> Members

       public void Add(DescriptorValueStore item)
       {
           _collection.Add(item);
       }

       public void Clear()
       {
           _collection.Clear();
       }

       public bool Contains(DescriptorValueStore item)
       {
           // DescriptorValueStore does not override Equals, so this matches and Remove deletes by
           // reference, not by contents.
           return _collection.Contains(item);
       }

       public void CopyTo(DescriptorValueStore[] array, int arrayIndex)
       {
           _collection.CopyTo(array, arrayIndex);
       }

       public int Count
       {
           get { return _collection.Count; }
       }

       public bool IsReadOnly
       {
           get { return false; }
       }

       public bool Remove(DescriptorValueStore item)
       {
           return _collection.Remove(item);
       }

       #endregion

       #region IEnumerable<DescriptorValueStore> Members

       /// <summary>
       /// Enumerates the live list, so adding or removing during a foreach over this collection
       /// makes the enumerator throw.
       /// </summary>
       public IEnumerator<DescriptorValueStore> GetEnumerator()
       {
           return _collection.GetEnumerator();
       }

       #endregion

       #region IEnumerable Members

       IEnumerator IEnumerable.GetEnumerator()
       {
           return _collection.GetEnumerator();
       }

       #endregion
   }
}
