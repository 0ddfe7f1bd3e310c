namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// Removes the markers of a delete revision range (the change is accepted or rejected); undo puts copies back.
    /// </summary>
    internal class DeleteDeleteRevisionRangeCommand : DeleteAnnotationRangeCommand
    {
    }
}
