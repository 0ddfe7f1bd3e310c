using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.DocumentStructure;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The base class for all layout boxes that are conteined in an <see cref="LayoutElement"/>
    /// </summary>
    public abstract class FlowOrderedLayoutBox : LayoutBox
    {
        /// <summary>
        /// Gets the previous layout box.
        /// </summary>
        public FlowOrderedLayoutBox PreviousBox { get; internal set; }

        /// <summary>
        /// Gets the next layout box.
        /// </summary>
        public FlowOrderedLayoutBox NextBox { get; internal set; }

        internal bool ShouldMoveToNextPage { get; set; }

        /// <summary>
        /// Gets the previous layout box which has the same <see cref="LayoutBox.AssociatedDocumentElement"/>.
        /// </summary>
        public FlowOrderedLayoutBox PreviousAssociatedBox
        {
            get
            {
                // Returns null at the boundary where the neighbour belongs to a different document
                // element, so walking through associated boxes stops at the edge of this element's
                // fragments.
                if (this.PreviousBox == null || this.PreviousBox.AssociatedDocumentElement != this.AssociatedDocumentElement)
                {
                    return null;
                }
                return this.PreviousBox;
            }
        }

        /// <summary>
        /// Gets the next layout box which has the same <see cref="LayoutBox.AssociatedDocumentElement"/>.
        /// </summary>
        public FlowOrderedLayoutBox NextAssociatedBox
        {
            get
            {
                if (this.NextBox == null || this.NextBox.AssociatedDocumentElement != this.AssociatedDocumentElement)
                {
                    return null;
                }
                return this.NextBox;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is last.
        /// </summary>
        /// <value><c>true</c> if this instance is last; otherwise, <c>false</c>.</value>
        public override bool IsLastBox
        {
            get
            {
                // A box is last when no following fragment shares its document element, even if
                // the list continues beyond it.
                return this.NextAssociatedBox == null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the FlowOrderedLayoutBox class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        /// <param name="collection">The collection.</param>
        /// <param name="isFragment">Whether the layout element will be used as a fragment or not.</param>
        public FlowOrderedLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool isFragment) : base(associatedDocumentElement, collection, isFragment)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FlowOrderedLayoutBox class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        /// <param name="collection">The collection.</param>
        public FlowOrderedLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection) : this(associatedDocumentElement, collection, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FlowOrderedLayoutBox class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        public FlowOrderedLayoutBox(DocumentElement associatedDocumentElement)
            : this(associatedDocumentElement, null)
        {
        }

        /// <summary>
        /// Unlinks this instance from the double linked list.
        /// </summary>
        public void Unlink()
        {
            // Neighbours are joined before this box's links are cleared. Reversing the order would
            // lose the references needed to close the gap.
            if (this.PreviousBox != null)
            {
                this.PreviousBox.NextBox = this.NextBox;
            }

            if (this.NextBox != null)
            {
                this.NextBox.PreviousBox = this.PreviousBox;
            }

            this.NextBox = null;
            this.PreviousBox = null;
        }

        /// <summary>
        /// Links the specified box after the specified existing box.
        /// </summary>
        /// <param name="existingBox">The existing box.</param>
        public void LinkAfter(FlowOrderedLayoutBox existingBox)
        {
            // The old successor is taken before existingBox.NextBox is overwritten; otherwise the
            // rest of the list would be detached. This box should be unlinked first, because its
            // old neighbours are not updated here.
            this.NextBox = existingBox.NextBox;
            if (this.NextBox != null)
            {
                this.NextBox.PreviousBox = this;
            }

            existingBox.NextBox = this;
            this.PreviousBox = existingBox;
        }

        /// <summary>
        /// Pairs the specified first box and second box.
        /// </summary>
        /// <param name="firstBox">Firstlayout box.</param>
        /// <param name="secondBox">The second layout box.</param>
        public static void Pair(FlowOrderedLayoutBox firstBox, FlowOrderedLayoutBox secondBox)
        {
            // Either side may be null to mark a list end. Links already held by the other ends are
            // left untouched.
            if (firstBox != null)
            {
                firstBox.NextBox = secondBox;
            }

            if (secondBox != null)
            {
                secondBox.PreviousBox = firstBox;
            }
        }
    }
}
