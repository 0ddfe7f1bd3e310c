/*
 * Carries the execute and undo delegates, which are set only by the constructor; either one may be
 * null.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    class DelegateCommandContext : DocumentCommandContextBase
    {
        public Action<RadDocument> ExecuteAction { get; private set; }

        public Action<RadDocument> UndoAction { get; private set; }

        public DelegateCommandContext(RadDocument document, Action<RadDocument> executeAction, Action<RadDocument> undoAction)
            : base(document)
        {
            this.ExecuteAction = executeAction;
            this.UndoAction = undoAction;
        }
    }
}
