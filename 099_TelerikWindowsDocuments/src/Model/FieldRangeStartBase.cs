namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Base class for the starts of ranges that behave like fields: fields, hyperlinks, read-only
    /// ranges and note marks. The caret stops before the start marker.
    /// </summary>
    public abstract class FieldRangeStartBase : AnnotationRangeStart
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Base class for the ends of ranges that behave like fields. The position before the end
    /// marker is the same place as the one after the last inline of the range, so it is skipped.
    /// </summary>
    public abstract class FieldRangeEndBase : AnnotationRangeEnd
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Marks the start and end of a field range.
    /// </summary>
    public interface IFieldRangeMarker
    {
    }

    /// <summary>
    /// Marks the start and end of a read-only range.
    /// </summary>
    public interface IReadOnlyRangeMarker
    {
    }

    /// <summary>
    /// Marks the start and end of a hyperlink range.
    /// </summary>
    public interface IHyperlinkRangeMarker
    {
    }
}
