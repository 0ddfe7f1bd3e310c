namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// Removes the markers of an insert revision range (the change is accepted or rejected); undo puts copies back.
    /// </summary>
    internal class DeleteInsertRevisionRangeCommand : DeleteAnnotationRangeCommand
    {
    }
}
