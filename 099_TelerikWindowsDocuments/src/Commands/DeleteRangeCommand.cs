/*
 * Undoable command that deletes the context's range. Before executing, it copies the content into
 * DeletedFragment and anchors the range. Execute clears the selection, moves the caret to the
 * range end, deletes and updates global properties. Undo puts the caret and selection back and
 * reinserts the fragment; redo restores and then re-anchors the range positions.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    class DeleteRangeCommand : UndoableDocumentCommandBase<DeleteRangeCommandContext>
    {
        protected override bool CanExecuteOverride(DeleteRangeCommandContext context)
        {
            // An empty range has nothing to delete, so the command is disabled.
            return context.SelectionRange.StartPosition != context.SelectionRange.EndPosition;
        }

        protected override void PreserveStateBeforeExecute(DeleteRangeCommandContext context)
        {
            // The copy uses SelectionRangeForDeletedFragment, which can end one position before
            // the range that is deleted.
            context.DeletedFragment = DocumentSelection.CopySelectedDocumentElements(context.SelectionRangeForDeletedFragment);

            context.SelectionRange.AnchorPositions();
        }

        protected override void ExecuteOverride(DeleteRangeCommandContext context)
        {
            context.Document.Selection.Clear();
            context.Document.CaretPosition.MoveToPosition(context.SelectionRange.EndPosition);
            context.Document.DeleteRangePublicSubstitute(context.SelectionRange);
            context.Document.UpdateGlobalProperties();

            PreserveCaretPositionAndSelectionAfterExecute(context);
        }

        protected override void UndoOverride(DeleteRangeCommandContext context)
        {
            // Undo needs the fragment saved by PreserveStateBeforeExecute; without it an
            // InvalidOperationException is thrown.
            if (context.DeletedFragment == null)
            {
                throw new System.InvalidOperationException(
                    @"No DeleteFragment");
            }

            RestoreCaretPositionAndSelectionBeforeUndo(context);
            context.Document.InsertFragmentPublicSubstitute(context.DeletedFragment);
            context.Document.UpdateGlobalProperties();
        }

        protected override void PrepareRedoExecute(DeleteRangeCommandContext context)
        {
            base.PrepareRedoExecute(context);
            context.SelectionRange.RestorePositions();
            context.SelectionRange.AnchorPositions();
        }
    }
}
