/*
 * Splits one annotation range into two at a given position by inserting a copied end marker and a
 * copied start marker there, and joins them back on undo. The original start is found through a
 * hierarchical index kept in the context. The split point is restored from its box index before
 * use. After insertion, the position of the new start is saved as SplitPositionAfter, and that
 * saved position is all undo reads to find both inserted markers.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Annotations
{
    internal class SplitAnnotationRangeCommand<T> : UndoableDocumentCommandBase<SplitAnnotationRangeCommandContext<T>>
        where T : AnnotationRangeStart
    {
        /// <summary>
        /// Nothing is captured here, because the context already holds the start's index and the
        /// anchored split position.
        /// </summary>
        protected override void PreserveStateBeforeExecute(SplitAnnotationRangeCommandContext<T> context)
        {
        }

        protected override void ExecuteOverride(SplitAnnotationRangeCommandContext<T> context)
        {
            T rangeStart = context.RangeStartIndex.GetElement<T>(context.Document);
            AnnotationRangeEnd rangeEnd = rangeStart.End;

            // The split point is taken back from its box index and anchored again, so it matches
            // the document as it is now.
            context.SplitPosition.RestorePositionFromBoxIndex();
            context.SplitPosition.AnchorToCurrentBoxIndex();

            context.SplitPosition.GetCurrentInline();

            DocumentPosition oldCaretPosition = null;
            // The insertion below works by moving the caret to the split point. The caret is
            // therefore saved first, but only when the context asks for it and the split point is
            // somewhere else.
            bool shouldMoveCaretPosition = context.ShouldPreserveCaretPosition && context.SplitPosition != context.Document.CaretPosition;
            if (shouldMoveCaretPosition)
            {
                oldCaretPosition = new DocumentPosition(context.Document.CaretPosition, true);
            }

            // Copies give the new pair the same kind and data as the range being split.
            T newStart = (T)rangeStart.CreateElementCopy();
            AnnotationRangeEnd newEnd = (AnnotationRangeEnd)rangeStart.End.CreateElementCopy();

            // The pairs are crossed: the original start now closes at the new end, and the new
            // start takes over the original end. This gives two ranges that meet at the split
            // point.
            newEnd.PairWithStart(rangeStart);
            rangeEnd.PairWithStart(newStart);

            context.Document.BeginStructureChange();
            context.Document.CaretPosition.MoveToPosition(context.SplitPosition);

            context.Document.InsertAnnotationMarker(newEnd);
            context.Document.InsertAnnotationMarker(newStart);
            // The caret is not moved by the structure change, so the step just below can locate
            // the inserted markers from where the caret was left.
            context.Document.EndStructureChange(shouldMoveCaret: false);

            context.Document.UpdateGlobalProperties();

            // Undo relies on this position having the new start as its current inline and the new
            // end just before it.
            context.Document.CaretPosition.MoveToPrevious();
            context.SplitPositionAfter = new DocumentPosition(context.Document.CaretPosition);
            context.SplitPositionAfter.AnchorToCurrentBoxIndex();

            if (shouldMoveCaretPosition)
            {
                context.Document.CaretPosition.MoveToPosition(oldCaretPosition);
                oldCaretPosition.Dispose();
            }
        }

        protected override void UndoOverride(SplitAnnotationRangeCommandContext<T> context)
        {
            context.SplitPositionAfter.RestorePositionFromBoxIndex();
            // Both inserted markers are found from the saved position: the new start at it and the
            // new end right before it.
            T newStart = context.SplitPositionAfter.GetCurrentInline() as T;
            AnnotationRangeEnd rangeEnd = newStart.End;

            AnnotationRangeEnd annotationRangeEnd = context.SplitPositionAfter.GetPreviousInline() as AnnotationRangeEnd;
            T rangeStart = (T)annotationRangeEnd.Start;
            // The original end goes back to the original start, so one range remains once the two
            // inserted markers are deleted.
            rangeEnd.PairWithStart(rangeStart);

            context.Document.BeginStructureChange();

            context.Document.DeleteAnnotationMarker(annotationRangeEnd);
            context.Document.DeleteAnnotationMarker(newStart);
            context.Document.EndStructureChange(shouldMoveCaret: false);

            context.Document.UpdateGlobalProperties();
        }
    }
}
