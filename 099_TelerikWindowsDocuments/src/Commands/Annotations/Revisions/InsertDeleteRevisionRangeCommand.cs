using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// Marks the context's range as deleted by the context's revision; undo removes the markers.
    /// </summary>
    internal class InsertDeleteRevisionRangeCommand : InsertAnnotationRangeCommand
    {
        protected override void ExecuteOverride(InsertAnnotationRangeCommandContext context)
        {
            if (context.RangeStart == null)
            {
                DeleteRangeStart rangeStart = new DeleteRangeStart();
                rangeStart.RevisionInfo = ((InsertRevisionRangeCommandContext)context).RangeRevisionInfo;
                context.RangeStart = rangeStart;
                context.RangeEnd = rangeStart.CreatePairedEnd();
            }

            base.ExecuteOverride(context);
        }
    }
}
