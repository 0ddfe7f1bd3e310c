namespace Telerik.Windows.Documents.Model
{
    public enum AnnotationMarkerDeleteBehavior
    {
        RemoveAnnotation,
        PreserveAnnotation,
        SelectAnnotation,
        SelectAnnotationMarker,
        SelectToStart
    }
}
