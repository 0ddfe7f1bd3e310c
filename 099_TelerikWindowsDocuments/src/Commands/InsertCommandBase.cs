/*
 * Base for undoable insertions. Execution records the caret as the start, lets the subclass
 * insert, then records the caret as the end; undo selects that span and deletes it. Both positions
 * are anchored to box indexes and restored from them before reuse, because the document structure
 * changes between the two recordings and again between execute and undo.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    internal abstract class InsertCommandBase<T> : UndoableDocumentCommandBase<T>
        where T : InsertCommandBaseContext
    {
        protected override void PreserveStateBeforeExecute(T context)
        {
            // nothing
        }

        protected virtual void OnInsertCoreExecuting(T context)
        {
            context.StartPosition = new DocumentPosition(context.Document.CaretPosition);
            context.StartPosition.AnchorToCurrentBoxIndex();
        }

        protected abstract void ExecuteInsertCore(T context);

        protected override void ExecuteOverride(T context)
        {
            // The order matters: the start must be recorded before the subclass moves the caret,
            // and the end after.
            this.OnInsertCoreExecuting(context);

            this.ExecuteInsertCore(context);

            this.OnInsertCoreExecuted(context);

            context.Document.UpdateGlobalProperties();
        }

        protected virtual void OnInsertCoreExecuted(T context)
        {
            // The insertion may rebuild the layout, so the start is taken back from its box index
            // and anchored again.
            context.StartPosition.RestorePositionFromBoxIndex();
            context.StartPosition.AnchorToCurrentBoxIndex();

            // The caret after insertion marks the end of the inserted content.
            context.EndPosition = new DocumentPosition(context.Document.CaretPosition);
            context.EndPosition.AnchorToCurrentBoxIndex();
        }

        protected override void PrepareUndoExecute(T context)
        {
            // Both ends are rebuilt from their box indexes, because other edits may have changed
            // the layout since execution.
            context.StartPosition.RestorePositionFromBoxIndex();
            context.EndPosition.RestorePositionFromBoxIndex();
        }

        protected override void UndoOverride(T context)
        {
            context.Document.CaretPosition.MoveToPosition(context.StartPosition);

            context.Document.Selection.Clear();

            context.Document.Selection.AddSelectionStart(context.StartPosition);
            context.Document.Selection.AddSelectionEnd(context.EndPosition);

            // Nothing is deleted when start and end coincide.
            if (!context.Document.Selection.IsEmpty)
            {
                // Track changes is turned off so the removal deletes content instead of recording
                // a tracked deletion. Read-only, protection and non-deletable range checks are
                // also bypassed. The flag is restored in finally, even if Delete throws.
                bool oldValue = context.Document.IsTrackChangesEnabled;

                context.Document.IsTrackChangesEnabled = false;
                try
                {
                    new RadDocumentEditor(context.Document) { RespectReadOnlyRanges = false, RespectDocumentProtection = false, RespectNonDeletableRanges = false }.Delete(true);
                }
                finally
                {
                    context.Document.IsTrackChangesEnabled = oldValue;
                }
            }
        }
    }
}
