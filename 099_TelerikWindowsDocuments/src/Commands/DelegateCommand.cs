/*
 * Runs caller-supplied delegates on the document for execute and for undo. A null delegate turns
 * that step into a no-op that still reports success.
 */
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    class DelegateCommand : UndoableDocumentCommandBase<DelegateCommandContext>
    {
        /// <summary>
        /// Nothing is saved here; undo relies entirely on the supplied UndoAction.
        /// </summary>
        protected override void PreserveStateBeforeExecute(DelegateCommandContext context)
        {
        }

        protected override void ExecuteOverride(DelegateCommandContext context)
        {
            if (context.ExecuteAction != null)
            {
                context.ExecuteAction(context.Document);
            }
        }

        protected override void UndoOverride(DelegateCommandContext context)
        {
            if (context.UndoAction != null)
            {
                context.UndoAction(context.Document);
            }
        }
    
    }
}
