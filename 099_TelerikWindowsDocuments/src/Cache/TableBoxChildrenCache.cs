/*
 * Gathers the note start marker layout boxes found inside a table layout box. Rebuild walks rows,
 * then cells, then each cell's child boxes, taking note boxes from paragraph boxes and from nested
 * table boxes through their GetChildNoteBoxes. GetNoteLayoutBoxes reads that cached list back
 * through the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Cache
{
    internal class TableBoxChildrenCache : LayoutBoxChildrenCacheBase
    {
        /// <summary>
        /// This is the only type cached for tables; GetTypesToCache hands this set to the base
        /// class.
        /// </summary>
        protected static readonly HashSet<Type> TypesToCache = new HashSet<Type>()
        {
            typeof(NoteStartMarkerLayoutBox)
        };

        public TableBoxChildrenCache(TableLayoutBox owner)
            : base(owner)
        {
        }

        public IEnumerable<NoteStartMarkerLayoutBox> GetNoteLayoutBoxes()
        {
            return this.GetLayoutBoxOfType<NoteStartMarkerLayoutBox>();
        }

        protected override HashSet<Type> GetTypesToCache()
        {
            return TableBoxChildrenCache.TypesToCache;
        }

        /// <summary>
        /// The walk goes exactly three levels: the owner's children are treated as rows, a row's
        /// children as cells, and a cell's children as paragraph or table boxes. Any other box kind
        /// at the third level is skipped. A nested table is not recursed into here; its own
        /// GetChildNoteBoxes supplies its notes. CastCovariant turns the typed sequences into
        /// LayoutBox items for the shared list.
        /// </summary>
        protected override void Rebuild()
        {
            //// This code is needed because the table adds runs to its own cache, but the column layout boxes do not know about this cache.
            //// and need to be requeried as well.
            var annotationMarkerCache = this.GetCacheOfType(typeof(NoteStartMarkerLayoutBox));

            foreach (var rowLayoutBox in this.Owner.ChildLayoutBoxes)
            {
                foreach (var cellLayoutBox in rowLayoutBox.ChildLayoutBoxes)
                {
                    foreach (var paragraphLayoutBox in cellLayoutBox.ChildLayoutBoxes)
                    {
                        ParagraphLayoutBox typedBox = paragraphLayoutBox as ParagraphLayoutBox;
                        if (typedBox != null)
                        {
                            annotationMarkerCache.AddRange(typedBox.GetChildNoteBoxes().CastCovariant<LayoutBox>());
                        }
                        else if (paragraphLayoutBox is TableLayoutBox)
                        {
                            var innerTable = (TableLayoutBox)paragraphLayoutBox;
                            annotationMarkerCache.AddRange(innerTable.GetChildNoteBoxes().CastCovariant<LayoutBox>());
                        }
                    }
                }
            }
        }
    }
}
