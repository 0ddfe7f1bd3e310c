/*
 * Opening marker of a read-only range. It makes the range neither editable nor deletable, cannot
 * itself be copied, and copies no content. When a selection that holds it is deleted, the
 * annotation is selected. Unlike the end marker, the caret does not skip the position before it.
 */
namespace Telerik.Windows.Documents.Model
{
    public class ReadOnlyRangeStart : FieldRangeStartBase, IReadOnlyRangeMarker
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return false;
            }
        }

        public override bool IsCopyable
        {
            get
            {
                return false;
            }
        }

        public override bool IsRangeEditable
        {
            get
            {
                return false;
            }
        }

        public override bool IsRangeDeletable
        {
            get
            {
                return false;
            }
        }

        public override AnnotationMarkerDeleteBehavior DeleteSelectedBehavior
        {
            get
            {
                return AnnotationMarkerDeleteBehavior.SelectAnnotation;
            }
        }

        public ReadOnlyRangeStart()
        {
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new ReadOnlyRangeStart();
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
