using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// Marks the context's range as inserted by the context's revision; undo removes the markers.
    /// </summary>
    internal class InsertInsertRevisionRangeCommand : InsertAnnotationRangeCommand
    {
        protected override void ExecuteOverride(InsertAnnotationRangeCommandContext context)
        {
            if (context.RangeStart == null)
            {
                InsertRangeStart rangeStart = new InsertRangeStart();
                rangeStart.RevisionInfo = ((InsertRevisionRangeCommandContext)context).RangeRevisionInfo;
                context.RangeStart = rangeStart;
                context.RangeEnd = rangeStart.CreatePairedEnd();
            }

            base.ExecuteOverride(context);
        }
    }
}
