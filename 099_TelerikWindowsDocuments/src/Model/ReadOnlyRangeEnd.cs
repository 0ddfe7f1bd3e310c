/*
 * Closing marker of a read-only range. It cannot be copied, copies no content from another
 * element, lets the caret skip the position before it, and pairs with a new ReadOnlyRangeStart
 * when a start is needed.
 */
namespace Telerik.Windows.Documents.Model
{
    public class ReadOnlyRangeEnd : FieldRangeEndBase, IReadOnlyRangeMarker
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        public override bool IsCopyable
        {
            get
            {
                return false;
            }
        }

        public ReadOnlyRangeEnd()
        {
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }

        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new ReadOnlyRangeStart();
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new ReadOnlyRangeEnd();
        }
    }
}
