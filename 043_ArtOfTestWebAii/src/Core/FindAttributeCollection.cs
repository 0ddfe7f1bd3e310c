using System.Collections.Generic;
using System.Collections.ObjectModel;

using ArtOfTest.WebAii.TestAttributes;


namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Collection of Name/Value objects.
    /// This class is used internally by the Find class.
    /// </summary>
    internal class FindAttributeCollection : KeyedCollection<string, FindAttribute>
    {
        /// <summary>
        /// Copies the attributes in list order. A null list throws NullReferenceException in the
        /// loop.
        /// </summary>
        public FindAttributeCollection(IList<FindAttribute> feAttributes)
        {
            foreach (FindAttribute f in feAttributes)
            {
                // Add throws ArgumentException on a repeated Key, so lookup by name stays
                // unambiguous.
                this.Add(f);
            }
        }

        // The parameter is also the key
        // Key for collection is the attribute name.
        protected override string GetKeyForItem(FindAttribute item)
        {
            return item.Key;
        }
    }
}
