/*
 * Caches a document element's annotation-marker children in one list keyed by
 * AnnotationMarkerBase, and serves typed views by filtering that list after making sure the cache
 * is current.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Cache
{
    /// <summary>
    /// Represents a base cache of <see cref="DocumentElement.Children"/> caches.
    /// </summary>
    internal abstract class DocumentElementChildrenCacheBase : RadChildrenCacheBase<DocumentElement>
    {
        /// <summary>
        /// Static so the base constructor, which asks for this set before subclass fields exist,
        /// gets a ready value.
        /// </summary>
        protected static readonly HashSet<Type> TypesToCache = new HashSet<Type>()
        {
            typeof( AnnotationMarkerBase ),
        };

        public DocumentElementChildrenCacheBase( DocumentElement owner )
            : base( owner )
        {
        }

        protected override HashSet<Type> GetTypesToCache()
        {
            return TypesToCache;
        }

        public IEnumerable<T> GetAnnotationMarkersOfType<T>()
            where T : AnnotationMarkerBase
        {
            // As this is an iterator, the validity check and any rebuild run when enumeration
            // starts, not when the method is called.
            this.EnsureValid();
            List<DocumentElement> cache = this.GetCacheOfType( typeof( AnnotationMarkerBase ) );

            foreach( DocumentElement element in cache )
            {
                if( element is T )
                {
                    yield return (T)element;
                }
            }
        }
    }
}
