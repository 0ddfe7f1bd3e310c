/*
 * Caches a paragraph's annotation-marker children by walking its Children and filing each child
 * under every cached type it is assignable to.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Cache
{
    /// <summary>
    /// Represents a cache of the <see cref="Telerik.Windows.Documents.Model.DocumentElement.Children"/> of <see cref="Paragraph"/>.
    /// </summary>
    internal class ParagraphChildrenCache : DocumentElementChildrenCacheBase
    {
        public ParagraphChildrenCache( DocumentElement owner )
            : base( owner )
        {
        }

        /// <summary>
        /// Assumes the per-type lists are empty, as Init and Invalidate leave them; otherwise
        /// entries would be appended twice.
        /// </summary>
        protected override void Rebuild()
        {
            foreach( DocumentElement documentElement in this.Owner.Children )
            {
                Type itemType = documentElement.GetType();

                foreach( Type type in this.GetTypesToCache() )
                {
                    if( type.IsAssignableFrom( itemType ) )
                    {
                        this.GetCacheOfType( type ).Add( documentElement );
                    }
                }
            }
        }
    }
}
