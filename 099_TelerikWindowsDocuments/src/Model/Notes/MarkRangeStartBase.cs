namespace Telerik.Windows.Documents.Model.Notes
{
    using System;

    /// <summary>
    /// Represents the start of range of mark (footnote, endnote, etc.).
    /// </summary>
    public abstract class MarkRangeStartBase : FieldRangeStartBase
    {
        /// <summary>
        /// Mark text used when no number can be worked out, for example before the element is in a
        /// document.
        /// </summary>
        internal static readonly string DEFAULT_TEXT = "*";
        
        /// <summary>
        /// Update the association inner span.
        /// </summary>
        public abstract void UpdateAssociatedSpan();

        /// <summary>
        /// Gets the SkipPositionsInRange feature. This feature indicates whether positions in this annotation should be skipped by the <see cref="DocumentNavigator"/>, set to <c>true</c> to skip by default.
        /// </summary>
        public override bool SkipPositionsInRange
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the SkipPositionBefore feature. This feature indicates whether this annotation marker should be skipped in as a stop position in the <see cref="DocumentNavigator"/> or in the visual positioning of the caret.
        /// </summary>
        public override bool SkipPositionBefore
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the behavior of deleting the mark.
        /// </summary>
        public override AnnotationMarkerDeleteBehavior DeleteBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.PreserveAnnotation;
            }
        }

        /// <summary>
        /// Gets the behavior of deleting the mark using the backspace key.
        /// </summary>
        public override AnnotationMarkerDeleteBehavior BackspaceBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.PreserveAnnotation;
            }
        }

        /// <summary>
        /// Gets the behavior of deleting the mark using the delete selection action.
        /// </summary>
        public override AnnotationMarkerDeleteBehavior DeleteSelectedBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.PreserveAnnotation;
            }
        }

        internal Span AssociadedSpan
        {
            get
            {
                // The mark text is the span right after the start marker; any other sibling gives
                // null.
                return this.NextSibling as Span;
            }
        }
    }
}
