/*
 * Event data that carries the history action an undo or redo event refers to; the constructor
 * rejects a null action.
 */
using System;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.History
{
    internal class DocumentHistoryEventArgs : EventArgs
    {
        public DocumentHistoryAction HistoryAction { get; private set; }

        public DocumentHistoryEventArgs(DocumentHistoryAction historyAction)
        {
            Guard.ThrowExceptionIfNull(historyAction, "historyAction");
            this.HistoryAction = historyAction;
        }
    }
}
