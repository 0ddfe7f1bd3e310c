/*
 * Merges a paragraph into the one after it by moving its inlines in front of the next paragraph's
 * content and removing it. Undo deletes a span at the start of the merged paragraph and inserts a
 * saved deep copy of the removed paragraph. The merge applies only at a collapsed selection on a
 * paragraph mark that is not the document end, and only when no paired annotation marker in the
 * paragraph has its partner in another paragraph. The removed paragraph's index and the anchored
 * selection are saved before execution. The caret position after execution, saved by
 * PreserveCaretPositionAndSelectionAfterExecute, is where undo ends its deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    internal class MergeParagraphsCommand : UndoableDocumentCommandBase<MergeParagraphsCommandContext>
    {
        protected override bool CanExecuteOverride(MergeParagraphsCommandContext context)
        {
            if (context.SelectionRange.IsLastParagraphSymbolSelected
                && context.SelectionRange.StartPosition == context.SelectionRange.EndPosition
                && !DocumentPosition.IsAtDocumentEnd(context.SelectionRange.EndPosition))
            {
                // True here means every paired annotation marker in this paragraph has its partner
                // in the same paragraph, so moving all the inlines keeps each pair together.
                bool canMergeParagraphs = this.HasAnnotationPairedToAnotherAnnotationInDifferentParagraph(context.SelectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph);
                return canMergeParagraphs;
            }

            return false;
        }

        protected override void PreserveStateBeforeExecute(MergeParagraphsCommandContext context)
        {
            ParagraphLayoutBox paragraphLayoutBox = context.SelectionRange.EndPosition.GetCurrentParagraphBox();

            context.DeletedParagraph = paragraphLayoutBox.AssociatedParagraph.CreateDeepCopy() as Paragraph;

            context.DeletedParagraphHierarchicalIndex = HierarchicalIndex.GetHierarchicalIndexByBox(paragraphLayoutBox);

            // Anchored positions do not follow document changes; PrepareRedoExecute restores them
            // from the anchors.
            context.SelectionRange.AnchorPositions();
            context.SelectionRange.StartPosition.UnsubscribeFromDocumentChangeEvents();
            context.SelectionRange.EndPosition.UnsubscribeFromDocumentChangeEvents();
        }

        protected override void ExecuteOverride(MergeParagraphsCommandContext context)
        {
            context.Document.Selection.Clear();

            context.Document.BeginStructureChange();

            context.Document.DocumentLayoutBox.DocumentCollection.MergeContainers(context.Document.DocumentLayoutBox.ChildLayoutBoxes.First);

            Paragraph paragraphToRemove;
            Paragraph resultParagraph;
            // A temporary copy of the end position, disposed after use, finds the paragraph to
            // remove. One step further it finds the following paragraph, which receives that
            // content.
            using (DocumentPosition position = new DocumentPosition(context.SelectionRange.EndPosition, false))
            {
                paragraphToRemove = position.GetCurrentParagraphBox().AssociatedParagraph;
                position.MoveToNext();
                resultParagraph = position.GetCurrentParagraphBox().AssociatedParagraph;
            }

            context.Document.CaretPosition.MoveToStartOfDocumentElement(resultParagraph);

            ////New paragraph should inherite the settings from the paragraph removed
            Paragraph newParagraph = paragraphToRemove.CreateDeepCopy() as Paragraph;
            // Empty spans are dropped from the copy before its inlines are moved.
            newParagraph.CleanEmptySpans();

            // The original is removed from the document, and the inlines that get moved come from
            // the copy.
            paragraphToRemove.Remove();

            // Inserting each inline at the front in reverse order keeps the original order. For A,
            // B, C the loop adds C, then B before it, then A, giving A, B, C followed by the old
            // content.
            var newParagraphInlines = newParagraph.Inlines.ToArray().Reverse().ToArray();
            foreach (Inline inline in newParagraphInlines)
            {
                Break breakInline = inline as Break;
                // Page breaks are not moved into the merged paragraph; the deep copy kept for undo
                // still has them.
                if (breakInline == null || breakInline.BreakType != BreakType.PageBreak)
                {
                    resultParagraph.Children.AddBefore(resultParagraph.Children.First.AssociatedDocumentElement, inline);
                }

                Span spanInline = inline as Span;
                if (spanInline != null)
                {
                    // The span's layout box is refreshed with its text once the span is in the
                    // merged paragraph.
                    SpanLayoutBox layoutBox = spanInline.FirstLayoutBox as SpanLayoutBox;
                    string text = spanInline.Text;
                    layoutBox.Update(text, true);
                }
            }

            // The spans are copied to a list first because merging changes the paragraph's
            // children.
            List<Span> spans = new List<Span>(resultParagraph.EnumerateChildrenOfType<Span>());
            foreach (Span span in spans)
            {
                context.Document.MergeSpansWithSameStyle((SpanLayoutBox)span.FirstLayoutBox, true);
            }

            context.Document.EndStructureChange(shouldMoveCaret: true);

            this.PreserveCaretPositionAndSelectionAfterExecute(context);
        }

        protected override void UndoOverride(MergeParagraphsCommandContext context)
        {
            if (context.DeletedParagraph == null)
            {
                throw new InvalidOperationException("No DeletedParagraph");
            }

            this.RestoreCaretPositionAndSelectionBeforeUndo(context);

            context.Document.BeginStructureChange();

            // The range runs from the first position in the paragraph up to the caret position
            // saved after execution.
            SelectionRange selectionToRemove =
                new SelectionRange()
                    {
                        EndPosition = new DocumentPosition(context.CaretPositionAfter)
                    };
            selectionToRemove.StartPosition = new DocumentPosition(selectionToRemove.EndPosition);
            selectionToRemove.StartPosition.MoveToFirstPositionInParagraph();

            context.Document.DeleteRangePublicSubstitute(selectionToRemove);
            // The temporary selection's positions stop listening to document events once the
            // deletion is done.
            selectionToRemove.UnsubscribeFromEvents();

            // The saved copy is copied again, so it stays usable for later undo cycles.
            Paragraph newParagraph = (Paragraph)context.DeletedParagraph.CreateDeepCopy();
            context.Document.FixListForParagraph(newParagraph);

            // The box now at the saved index is the merged paragraph, so the copy goes back in
            // front of it.
            LayoutBox existingParagraphBox = HierarchicalIndex.GetBoxByHierarchicalIndex(context.Document.DocumentLayoutBox, context.DeletedParagraphHierarchicalIndex);
            DocumentStructureCollection.GetParent(existingParagraphBox).AssociatedDocumentElement.Children.AddBefore(existingParagraphBox.AssociatedDocumentElement, newParagraph);
            newParagraph.CleanEmptyFormattingSpan();

            context.Document.EndStructureChange(shouldMoveCaret: true);

            context.Document.UpdateGlobalProperties();
        }

        protected override void PrepareRedoExecute(MergeParagraphsCommandContext context)
        {
            base.PrepareRedoExecute(context);
            context.SelectionRange.RestorePositions();
            context.SelectionRange.AnchorPositions();
        }

        /// <summary>
        /// Scans the paragraph's inlines and returns false at the first paired start or end marker
        /// whose partner's parent is another paragraph. It returns true when there is none,
        /// including for an empty paragraph.
        /// </summary>
        private bool HasAnnotationPairedToAnotherAnnotationInDifferentParagraph(Paragraph paragraph)
        {
            foreach (Inline inline in paragraph.Inlines)
            {
                AnnotationRangeStart annotationRangeStart = inline as AnnotationRangeStart;
                if (annotationRangeStart != null && annotationRangeStart.IsPaired && annotationRangeStart.End.Parent != paragraph)
                {
                    return false;
                }

                AnnotationRangeEnd annotationRangeEnd = inline as AnnotationRangeEnd;
                if (annotationRangeEnd != null && annotationRangeEnd.IsPaired && annotationRangeEnd.Start.Parent != paragraph)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
