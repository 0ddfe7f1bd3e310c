/*
 * Caches a paragraph layout box's floating-block and note-start-marker children in separate lists
 * so callers can enumerate each kind without scanning every child box. Rebuild fills those lists
 * from the owner's ChildLayoutBoxes when the base cache finds itself invalid, and the two getters
 * read them through the base class's typed accessor.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Cache
{
    /// <summary>
    /// Represents a cache of the <see cref="Telerik.Windows.Documents.Layout.LayoutBox.ChildLayoutBoxes"/> of <see cref="ParagraphLayoutBox"/>.
    /// </summary>
    internal class ParagraphBoxChildrenCache : LayoutBoxChildrenCacheBase
    {
        /// <summary>
        /// Static because the base constructor reads this set before instance fields are set; the
        /// getters below can only ask for types listed here.
        /// </summary>
        protected static readonly HashSet<Type> TypesToCache = new HashSet<Type>()
        {
            typeof( FloatingBlockLayoutBox ),
            typeof( NoteStartMarkerLayoutBox ),
        };

        public ParagraphBoxChildrenCache( Layout.LayoutBox owner )
            : base( owner )
        {
        }

        public IEnumerable<FloatingBlockLayoutBox> GetFloatingBlockLayoutBoxes()
        {
            return this.GetLayoutBoxOfType<FloatingBlockLayoutBox>();
        }

        public IEnumerable<NoteStartMarkerLayoutBox> GetNoteLayoutBoxes()
        {
            return this.GetLayoutBoxOfType<NoteStartMarkerLayoutBox>();
        }

        protected override HashSet<Type> GetTypesToCache()
        {
            return TypesToCache;
        }

        /// <summary>
        /// Runs with empty lists, after construction or Invalidate; a child box assignable to both
        /// cached types is added to both lists.
        /// </summary>
        protected override void Rebuild()
        {
            foreach( Layout.LayoutBox layoutBox in this.Owner.ChildLayoutBoxes )
            {
                Type itemType = layoutBox.GetType();

                foreach( Type type in this.GetTypesToCache() )
                {
                    if( type.IsAssignableFrom( itemType ) )
                    {
                        this.GetCacheOfType( type ).Add( layoutBox );
                    }
                }
            }
        }
    }
}
