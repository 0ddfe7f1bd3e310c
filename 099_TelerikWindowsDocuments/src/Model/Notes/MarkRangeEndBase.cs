namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Represents the end of range of an mark (footnote, endnote, etc.).
    /// </summary>
    public abstract class MarkRangeEndBase : FieldRangeEndBase
    {
        /// <summary>
        /// Gets the SkipPositionBefore feature. This feature indicates whether this annotation marker should be skipped in as a stop position in the <see cref="DocumentNavigator"/> or in the visual positioning of the caret.
        /// </summary>
        public override bool SkipPositionBefore
        {
            get
            {
                return true;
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
                return AnnotationMarkerDeleteBehavior.SelectAnnotation;
            }
        }
    }
}
