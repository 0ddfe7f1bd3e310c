/*
 * Specializes the children cache for layout boxes and provides a typed, lazily validated view of
 * one cached child-box list.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Cache
{
    /// <summary>
    /// Represents a base cache of <see cref="Layout.LayoutBox.ChildLayoutBoxes"/> caches.
    /// </summary>
    internal abstract class LayoutBoxChildrenCacheBase : RadChildrenCacheBase<Layout.LayoutBox>
    {
        public LayoutBoxChildrenCacheBase( Layout.LayoutBox owner )
            : base( owner )
        {
        }

        protected virtual IEnumerable<T> GetLayoutBoxOfType<T>()
            where T : Layout.LayoutBox
        {
            this.EnsureValid();
            Type type = typeof( T );
            // T must be one of the types from GetTypesToCache, since the dictionary lookup throws
            // KeyNotFoundException for any other type.
            List<Layout.LayoutBox> cache = this.GetCacheOfType( type );

            foreach( Layout.LayoutBox layoutBox in cache )
            {
                if( layoutBox is T )
                {
                    yield return (T)layoutBox;
                }
            }
        }
    }
}
