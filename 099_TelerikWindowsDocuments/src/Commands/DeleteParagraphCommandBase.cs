/*
 * Base for commands that remove one paragraph and put a saved copy back on undo. Before execution
 * it deep copies the paragraph, records its hierarchical index and anchors the selection.
 * Execution removes the paragraph's layout boxes and the paragraph itself. Undo inserts a fresh
 * copy through AddDeletedParagraphToDocument. Each phase calls a hook that subclasses fill in:
 * after the base has captured state, before the removal, and before the restore.
 */
using System;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    internal abstract class DeleteParagraphCommandBase<T> : UndoableDocumentCommandBase<T>
        where T : DeleteParagraphCommandContext
    {
        protected override void PreserveStateBeforeExecute(T context)
        {
            // The deep copy is what undo rebuilds the paragraph from.
            context.DeletedParagraph = (Paragraph)context.SelectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph.CreateDeepCopy();

            // The positions are anchored and no longer follow document changes; PrepareRedoExecute
            // restores them from the anchors instead.
            context.SelectionRange.AnchorPositions();
            context.SelectionRange.StartPosition.UnsubscribeFromDocumentChangeEvents();
            context.SelectionRange.EndPosition.UnsubscribeFromDocumentChangeEvents();

            LayoutBox paragraphLayoutBox = context.SelectionRange.EndPosition.GetCurrentParagraphBox();
            // The index locates the insertion point on undo, after the layout has been rebuilt.
            context.DeletedParagraphHierarchicalIndex = HierarchicalIndex.GetHierarchicalIndexByBox(paragraphLayoutBox);

            this.PreserveStateBeforeExecuteCoreOverride(context);
        }

        protected abstract void PreserveStateBeforeExecuteCoreOverride(T context);

        protected override void ExecuteOverride(T context)
        {
            context.Document.Selection.Clear();
            // The caret is parked at the selection end before the removal, and MoveToNext below
            // steps it on once the paragraph is gone.
            context.Document.CaretPosition.MoveToPosition(context.SelectionRange.EndPosition);

            this.ExecuteCoreOverride(context);

            context.Document.BeginStructureChange();

            Paragraph paragraphToRemove = context.SelectionRange.StartPosition.GetCurrentParagraphBox().AssociatedParagraph;
            // Each layout box of the paragraph is taken out of its collection and its layout
            // invalidated before the paragraph model itself is finalized.
            foreach (var box in paragraphToRemove.GetAssociatedLayoutBoxes())
            {
                box.DocumentCollection.RemoveChild(box);
                box.InvalidateLayoutAfterEdit();
            }

            paragraphToRemove.FinalizeRemoval();

            context.Document.CaretPosition.MoveToNext();
            context.Document.EndStructureChange(shouldMoveCaret: true);

            context.Document.UpdateGlobalProperties();
        }

        protected abstract void ExecuteCoreOverride(T context);

        protected override void UndoOverride(T context)
        {
            // Undo needs the copy saved in PreserveStateBeforeExecute; without it there is nothing
            // to restore.
            if (context.DeletedParagraph == null)
            {
                throw new InvalidOperationException("No DeletedParagraph");
            }

            this.UndoCoreOverride(context);

            context.Document.BeginStructureChange();

            // The saved paragraph is copied again, so the stored copy stays unchanged for a later
            // undo after redo.
            Paragraph newParagraph = (Paragraph)context.DeletedParagraph.CreateDeepCopy();
            context.Document.FixListForParagraph(newParagraph);

            this.AddDeletedParagraphToDocument(context, newParagraph);
            newParagraph.CleanEmptyFormattingSpan();

            context.Document.EndStructureChange(shouldMoveCaret: true);
            context.Document.UpdateGlobalProperties();
        }

        protected abstract void UndoCoreOverride(T context);

        protected abstract void AddDeletedParagraphToDocument(T context, Paragraph newParagraph);

        protected override void PrepareRedoExecute(T context)
        {
            base.PrepareRedoExecute(context);
            // The selection is restored from the anchors saved earlier and then anchored again for
            // the next cycle.
            context.SelectionRange.RestorePositions();
            context.SelectionRange.AnchorPositions();
        }
    }
}
