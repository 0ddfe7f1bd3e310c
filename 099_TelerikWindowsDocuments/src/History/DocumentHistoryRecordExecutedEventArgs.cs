/*
 * Event data for ActionRecorded that adds whether the recorded action was merged into the previous
 * undo entry.
 */
namespace Telerik.Windows.Documents.History
{
    internal class DocumentHistoryRecordExecutedEventArgs : DocumentHistoryEventArgs
    {
        public bool IsMerged { get; private set; }

        public DocumentHistoryRecordExecutedEventArgs(DocumentHistoryAction historyAction, bool isMerged)
            : base(historyAction)
        {
            this.IsMerged = isMerged;
        }
    }
}
