/*
 * A SelectionRange holds the two DocumentPosition ends and the flags for one piece of a selection.
 * It listens to both positions, so any move drops its cached split list and its computed range
 * type. RangeType is computed lazily: a range whose SelectedElement is a Table, TableRow or
 * TableCell gets that type, and every other range is Composite. Static factories build part ranges
 * that copy another range's flags, and ranges that span one document element. AnchorPositions
 * saves the ends and the selected element as layout indexes, and RestorePositions rebuilds them
 * from those indexes, so the two calls are used as a pair.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Selection
{
    public class SelectionRange
    {
        /// <summary>
        /// Lookup uses the exact runtime type, so a type derived from Table would not be found and
        /// falls back to Composite.
        /// </summary>
        private static readonly Dictionary<System.Type, SelectionRangeType> documentElementToSelectionRangeType;

        private DocumentPosition startPosition;
        private DocumentPosition endPosition;
        private bool containsParagraphSymbolBeforeTable;
        /// <summary>
        /// Cleared whenever either end is replaced or moves.
        /// </summary>
        private List<SelectionRange> rangeSplitToParagraphsAndTablesCache;
        /// <summary>
        /// Written by AnchorPositions and read back by RestorePositions.
        /// </summary>
        private HierarchicalIndex selectedElementIndex;
        /// <summary>
        /// Null until first computed or after invalidation. Copies and parts set it explicitly.
        /// </summary>
        private SelectionRangeType? rangeType;

        static SelectionRange()
        {
            documentElementToSelectionRangeType = new Dictionary<System.Type, SelectionRangeType>();
            documentElementToSelectionRangeType.Add( typeof( Table ), SelectionRangeType.Table );
            documentElementToSelectionRangeType.Add( typeof( TableRow ), SelectionRangeType.TableRow );
            documentElementToSelectionRangeType.Add( typeof( TableCell ), SelectionRangeType.TableCell );
        }

        /// <summary>
        /// A new range has no ends and is invalid until a factory or caller marks it valid.
        /// </summary>
        public SelectionRange()
        {
            this.IsValid = false;
        }

        public DocumentPosition StartPosition
        {
            get
            {
                return this.startPosition;
            }
            // Assigning the same instance does nothing. A different instance moves the
            // PositionChanged subscription from the old position to the new one and clears the
            // caches. Assigning null just unsubscribes.
            set
            {
                if( !object.ReferenceEquals( this.startPosition, value ) )
                {
                    this.UnsubscribeFromDocumentPositionEvents( this.startPosition );
                    this.startPosition = value;
                    this.InvalidateCache();
                    this.SubscribeToDocumentPositionEvents( this.startPosition );
                }
            }
        }

        public DocumentPosition EndPosition
        {
            get
            {
                return this.endPosition;
            }
            set
            {
                if( !object.ReferenceEquals( this.endPosition, value ) )
                {
                    this.UnsubscribeFromDocumentPositionEvents( this.endPosition );
                    this.endPosition = value;
                    this.InvalidateCache();
                    this.SubscribeToDocumentPositionEvents( this.endPosition );
                }
            }
        }

        public bool IsReversed
        {
            get;
            internal set;
        }

        public bool IsValid
        {
            get;
            internal set;
        }

        public bool IsEmpty
        {
            get
            {
                // Collapsed ends are not enough to be empty. A range on a selected element such as
                // a table, or one with the last paragraph symbol selected, still counts as
                // non-empty.
                return this.StartPosition == this.EndPosition && this.SelectedElement == null && !this.IsLastParagraphSymbolSelected;
            }
        }

        public SelectionRangeType RangeType
        {
            get
            {
                if( this.rangeType.HasValue )
                {
                    return this.rangeType.Value;
                }

                // With an end missing, Composite is returned but not cached, so the real type is
                // computed once both ends are set.
                if( this.StartPosition == null || this.EndPosition == null )
                {
                    return SelectionRangeType.Composite;
                }

                this.rangeType = GetRangeType( this.SelectedElement );
                return this.rangeType.Value;
            }
            internal set
            {
                this.rangeType = value;
            }
        }

        internal bool ContainsParagraphSymbolBeforeTable
        {
            get
            {
                return this.containsParagraphSymbolBeforeTable;
            }
            set
            {
                this.containsParagraphSymbolBeforeTable = value;
            }
        }

        internal DocumentElement SelectedElement
        {
            get;
            set;
        }

        internal bool IsFragment
        {
            get
            {
                return this.ParentRange != null;
            }
        }

        internal SelectionRange ParentRange
        {
            get;
            set;
        }

        internal bool IsLastParagraphSymbolSelected
        {
            get;
            set;
        }

        internal bool IsLastParagraphInSectionSelected
        {
            get;
            set;
        }

        internal bool IsLastRange
        {
            get;
            set;
        }

        internal List<SelectionRange> RangeSplitToParagraphsAndTablesCache
        {
            get
            {
                return this.rangeSplitToParagraphsAndTablesCache;
            }
            // Each part in a new split list gets a cache holding only itself, so a part's own
            // split list is just that part.
            set
            {
                this.rangeSplitToParagraphsAndTablesCache = value;

                if( this.rangeSplitToParagraphsAndTablesCache != null )
                {
                    foreach( SelectionRange range in this.rangeSplitToParagraphsAndTablesCache )
                    {
                        range.rangeSplitToParagraphsAndTablesCache = new List<SelectionRange>() { range };
                    }
                }
            }
        }

        /// <summary>
        /// Inclusive at both ends, so a collapsed range contains the position it sits on.
        /// </summary>
        public bool ContainsPosition( DocumentPosition position )
        {
            bool startIncluded = position >= this.StartPosition;
            bool result = startIncluded && position <= this.EndPosition;
            return result;
        }

        /// <summary>
        /// The given positions are used as they are, not copied, and the part is marked valid. It
        /// takes the original's ParentRange rather than the original itself. RangeType is assigned
        /// after both ends, because setting an end invalidates the cached type.
        /// </summary>
        internal static SelectionRange CreateRangePart( DocumentPosition startPosition, DocumentPosition endPosition, SelectionRange origianlRange )
        {
            SelectionRange newRange = new SelectionRange()
            {
                StartPosition = startPosition,
                EndPosition = endPosition,
                IsValid = true,
                SelectedElement = origianlRange.SelectedElement,
                RangeType = origianlRange.RangeType,
                IsReversed = origianlRange.IsReversed,
                ParentRange = origianlRange.ParentRange,
                ContainsParagraphSymbolBeforeTable = origianlRange.ContainsParagraphSymbolBeforeTable,
                IsLastParagraphSymbolSelected = origianlRange.IsLastParagraphSymbolSelected,
                IsLastParagraphInSectionSelected = origianlRange.IsLastParagraphInSectionSelected,
                IsLastRange = origianlRange.IsLastRange
            };

            return newRange;
        }

        /// <summary>
        /// One untracked position walks from the element's start to its end, or one step past the
        /// end when moveEndToNext is set. A tracked copy is taken at each stop. Reversal is
        /// inherited from the parent, or false without one, and IsValid stays false.
        /// </summary>
        internal static SelectionRange CreateSelectionRangeForDocumentElement( DocumentElement element, SelectionRange parentRange, bool moveEndToNext )
        {
            DocumentPosition position = new DocumentPosition( element.GetRootDocument().DocumentLayoutBox, false );
            position.MoveToStartOfDocumentElement( element );
            SelectionRange tableRange = new SelectionRange();
            tableRange.StartPosition = new DocumentPosition( position, trackDocumentChangeEvents: true );

            position.MoveToEndOfDocumentElement( element );
            if( moveEndToNext )
            {
                position.MoveToNext();
            }
            tableRange.EndPosition = new DocumentPosition( position, trackDocumentChangeEvents: true );
            tableRange.ParentRange = parentRange;
            tableRange.IsReversed = parentRange != null ? parentRange.IsReversed : false;
            tableRange.SelectedElement = element;
            return tableRange;
        }

        /// <summary>
        /// Disposes the start position if there is one; the field still refers to it afterwards.
        /// </summary>
        internal void UnsubscribeStartPositionFromEvents()
        {
            if( this.startPosition == null )
            {
                return;
            }

            this.startPosition.Dispose();
        }

        internal void UnsubscribeEndPositionFromEvents()
        {
            if( this.EndPosition == null )
            {
                return;
            }

            this.EndPosition.Dispose();
        }

        internal void UnsubscribeFromEvents()
        {
            this.UnsubscribeStartPositionFromEvents();
            this.UnsubscribeEndPositionFromEvents();
        }

        /// <summary>
        /// Each end is copied into a new tracking position, so the copy moves independently.
        /// ParentRange, IsValid and the split cache are not carried over.
        /// </summary>
        internal SelectionRange CreateCopy()
        {
            SelectionRange copy = new SelectionRange();
            copy.StartPosition = new DocumentPosition( this.StartPosition, trackDocumentChangeEvents: true );
            copy.EndPosition = new DocumentPosition( this.EndPosition, trackDocumentChangeEvents: true );
            if( this.SelectedElement != null )
            {
                copy.SelectedElement = this.SelectedElement;
            }
            // Reading RangeType computes and caches it on this range if needed. It is set on the
            // copy only after both ends, because the end setters clear it.
            copy.RangeType = this.RangeType;

            copy.ContainsParagraphSymbolBeforeTable = this.ContainsParagraphSymbolBeforeTable;
            copy.IsLastParagraphSymbolSelected = this.IsLastParagraphSymbolSelected;
            copy.IsLastParagraphInSectionSelected = this.IsLastParagraphInSectionSelected;
            copy.IsReversed = this.IsReversed;
            copy.IsLastRange = this.IsLastRange;

            return copy;
        }

        /// <summary>
        /// If the selected element has no layout box now, selectedElementIndex keeps whatever an
        /// earlier call stored.
        /// </summary>
        internal void AnchorPositions()
        {
            this.StartPosition.AnchorToCurrentBoxIndex();
            this.EndPosition.AnchorToCurrentBoxIndex();

            if( this.SelectedElement != null && this.SelectedElement.FirstLayoutBox != null )
            {
                this.selectedElementIndex = HierarchicalIndex.GetHierarchicalIndexByBox( this.SelectedElement.FirstLayoutBox, indexInInline: 0 );
            }
        }

        /// <summary>
        /// The selected element is found again by walking the stored index down from the start
        /// position's document box.
        /// </summary>
        internal void RestorePositions()
        {
            this.StartPosition.RestorePositionFromBoxIndex();
            this.EndPosition.RestorePositionFromBoxIndex();

            if( this.selectedElementIndex != null )
            {
                this.SelectedElement = HierarchicalIndex.GetBoxByHierarchicalIndex( this.StartPosition.DocumentBox, this.selectedElementIndex ).AssociatedDocumentElement;
            }
        }

        /// <summary>
        /// A null element or an unmapped type gives Composite.
        /// </summary>
        static SelectionRangeType GetRangeType( DocumentElement selectionElement )
        {
            SelectionRangeType type;

            if( selectionElement != null && documentElementToSelectionRangeType.TryGetValue( selectionElement.GetType(), out type ) )
            {
                return type;
            }

            return SelectionRangeType.Composite;
        }

        private void SubscribeToDocumentPositionEvents( DocumentPosition documentPosition )
        {
            if( documentPosition != null )
            {
                documentPosition.PositionChanged += this.DocumentPositionChanged;
            }
        }

        private void UnsubscribeFromDocumentPositionEvents( DocumentPosition documentPosition )
        {
            if( documentPosition != null )
            {
                documentPosition.PositionChanged -= this.DocumentPositionChanged;
            }
        }

        private void DocumentPositionChanged( object sender, EventArgs e )
        {
            this.InvalidateCache();
        }

        /// <summary>
        /// Going through the property with null skips its per-part loop, so the parts keep their
        /// own caches.
        /// </summary>
        private void InvalidateCache()
        {
            this.RangeSplitToParagraphsAndTablesCache = null;
            this.rangeType = null;
        }
    }
}
