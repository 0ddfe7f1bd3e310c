using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ArtOfTest.WebAii.TestAttributes;


namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Collection of Parameter Attribute objects.
    /// This class is used internally by the Find class when FindUsingParams is used.
    /// </summary>
    internal class FindParamAttributeCollection : KeyedCollection<string, FindParamAttribute>
    {
        /// <summary>
        /// Copies the attributes in list order. A null list throws NullReferenceException in the
        /// loop.
        /// </summary>
        public FindParamAttributeCollection(IList<FindParamAttribute> attributes)
        {
            foreach (FindParamAttribute f in attributes)
            {
                // Two attributes with the same Key make Add throw ArgumentException, so each name
                // appears once.
                this.Add(f);
            }
        }

        // The parameter is also the key
        // Key for collection is the attribute name.
        protected override string GetKeyForItem(FindParamAttribute item)
        {
            return item.Key;
        }
    }
}
