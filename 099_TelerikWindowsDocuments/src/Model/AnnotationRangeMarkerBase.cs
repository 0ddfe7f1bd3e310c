/*
 * Adds to annotation markers whether their counterpart is linked.
 */
namespace Telerik.Windows.Documents.Model
{
    public abstract class AnnotationRangeMarkerBase : AnnotationMarkerBase
    {
        public abstract bool IsPaired { get; }
    }
}
