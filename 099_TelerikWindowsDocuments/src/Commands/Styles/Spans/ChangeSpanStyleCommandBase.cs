/*
 * Applies a span style change, which subclasses supply as a delegate, to the selection and to the
 * code, display and result fragments of fields whose start lies in the selection, and undoes it.
 * An empty selection is first widened to the word at the caret, or to the formatting symbol there.
 * On a first execution with history enabled, it saves document copies of the ranges, split around
 * annotations whose markers are not paired inside the selection. Undo deletes the restyled ranges
 * and inserts those copies back in the same descending order, then restores the saved field
 * fragments. The context carries all state between execute and undo.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    internal abstract partial class ChangeSpanStyleCommandBase<T> : UndoableDocumentCommandBase<T>
        where T : ChangeSpanStyleCommandBaseContext
    {
        /// <summary>
        /// Returns the change applied to every selected span and, through temporary documents, to
        /// the spans inside field fragments.
        /// </summary>
        protected abstract UpdateDocumentElementDelegate<Span> GetUpdateSpanDelegate(T context);

        /// <summary>
        /// Returns the change applied to the span at the caret when undo runs with an empty
        /// selection at a paragraph end; a null result skips that step.
        /// </summary>
        protected abstract UpdateDocumentElementDelegate<Span> GetUndoWithEmptySelectionDelegate(T context);

        protected override void PreserveStateBeforeExecute(T context)
        {
        }

        protected override void ExecuteOverride(T context)
        {
            // Recorded before the selection is widened below, so the temporary selection can be
            // cleared at the end.
            bool isEmptySelection = context.Document.Selection.IsEmpty;
            if (context.Document.Selection.IsEmpty)
            {
                InlineLayoutBox currentBox = context.Document.CaretPosition.GetCurrentInlineBox();

                var selectionStartPosition = new DocumentPosition(context.Document.CaretPosition);
                var selectionEndPosition = new DocumentPosition(context.Document.CaretPosition);

                // At a formatting symbol such as a paragraph end, both positions sit on that box
                // and the range is empty. Otherwise the range runs from the word's first box to
                // just past its last, so a caret inside "hello" selects all five letters.
                if (currentBox is FormattingSymbolLayoutBox)
                {
                    selectionStartPosition.MoveToInline(currentBox, 0);
                    selectionEndPosition.MoveToInline(currentBox, 0);
                }
                else
                {
                    InlineLayoutBox firstBox = DocumentPosition.FindFirstBoxForWord(currentBox);
                    InlineLayoutBox lastBox = DocumentPosition.FindLastBoxForWord(currentBox);

                    selectionStartPosition.MoveToInline(firstBox, 0);
                    selectionEndPosition.MoveToInline(lastBox, 0);
                    selectionEndPosition.MoveToNextInline();
                }

                context.Document.Selection.AddSelectionStart(selectionStartPosition);
                context.Document.Selection.AddSelectionEnd(selectionEndPosition);
            }

            // Rows are split before fields and copies are gathered, and undo splits its own copy
            // of the ranges the same way.
            context.Document.Selection.Ranges.SplitRowRanges();

            // Field fragments are styled before the main selection; on redo, the field list saved
            // by the first run is reused.
            this.ExecuteChangeFieldFragmentsStyle(context);

            // Copies are taken only once, and redo reuses them; with history off, no undo data is
            // kept.
            if (context.IsFirstExecution && context.IsHistoryEnabled)
            {
                SelectionRangeCollection selectionRanges = context.Document.Selection.Ranges;

                // Undo splits its ranges the same way, so the number and order of copies match the
                // ranges it processes.
                selectionRanges = this.SplitRangesByAnnotations(selectionRanges, context.Document);

                context.DeletedDocumentRanges = new List<DocumentFragment>(selectionRanges.Count);

                // Take a copy of the deleted ranges
                foreach (SelectionRange range in selectionRanges.SortDescending())
                {
                    // Copies are added in descending document order. Undo walks its ranges in that
                    // same order and indexes this list with a running counter.
                    this.AddSelectionRangeToDeletedDocmentRanges(range, context);
                }
            }

            this.ExecuteChangeStyle(context);

            // Layout is refreshed before the caret and selection are preserved, so they are saved
            // against the restyled boxes.
            context.Document.UpdateLayout();

            this.PreserveCaretPositionAndSelectionAfterExecute(context);

            // The word selection made above existed only for the styling and is removed.
            if (isEmptySelection)
            {
                context.Document.Selection.Clear();
            }
        }

        private void AddSelectionRangeToDeletedDocmentRanges(SelectionRange selectionRange, T context)
        {
            // When a table cell is the selected element, the symbol properties of its last
            // paragraph are saved, because undo copies them back onto the paragraph after
            // re-inserting the content.
            TableCell tableCell = selectionRange.SelectedElement as TableCell;
            if (tableCell != null)
            {
                Paragraph paragraph = tableCell.Blocks.Last as Paragraph;
                if (paragraph != null)
                {
                    // Copying into a fresh paragraph gives a snapshot that later edits to the
                    // cell's paragraph do not change.
                    Paragraph clonedParagraph = new Paragraph();
                    clonedParagraph.ParagraphProperties.CopyParagraphSymbolProperties(paragraph.ParagraphProperties.ParagraphSymbolProperties);

                    context.TableCelEndSymbolProperties.Add(tableCell, clonedParagraph.ParagraphProperties.ParagraphSymbolProperties);
                }
            }

            context.DeletedDocumentRanges.Add(DocumentSelection.CopySelectedDocumentElements(selectionRange));
        }

        protected override void UndoOverride(T context)
        {
            context.Document.Selection.BeginUpdate();

            this.RestoreCaretPositionAndSelectionBeforeUndo(context);

            // This case takes the span-at-caret path instead of deleting ranges and re-inserting
            // the copies.
            if (context.Document.Selection.IsEmpty && DocumentPosition.IsAtParagraphEnd(context.Document.CaretPosition))
            {
                this.ExecuteUndoWithEmptySelection(context);
            }
            else
            {
                this.ExecuteUndoWithSelection(context);
            }

            context.Document.Selection.EndUpdate();

            context.Document.UpdateGlobalProperties();

            this.RestoreOriginalCaretPositionAndSelection(context);

            // Field fragments are put back last, after the caret and selection are restored.
            this.UndoChangeFieldFragmentsStyle(context);
        }

        internal void ExecuteUndoWithSelection(T context)
        {
            // Works on a copy so the document's own selection ranges are not split or reordered.
            // The same row and annotation splits as in execution make this list line up with
            // DeletedDocumentRanges.
            SelectionRangeCollection selectionRangeCollection = context.Document.Selection.Ranges.GetCopy();
            selectionRangeCollection.SplitRowRanges();

            selectionRangeCollection = this.SplitRangesByAnnotations(selectionRangeCollection, context.Document);

            // Index into DeletedDocumentRanges. Both lists are walked in descending order, so the
            // i-th range gets the i-th copy.
            int i = 0;
            // Anchoring every range before any edit lets each one be restored after other ranges
            // were deleted and refilled.
            foreach (SelectionRange range in selectionRangeCollection)
            {
                range.AnchorPositions();
            }

            foreach (SelectionRange range in selectionRangeCollection.SortDescending())
            {
                context.Document.CaretPosition.MoveToPosition(range.StartPosition);

                // The end is anchored to the next formatting symbol, so the caret can be placed
                // right after the range once its content is deleted.
                DocumentPosition selectionEndDocPos = new DocumentPosition(range.EndPosition);
                selectionEndDocPos.AnchorToNextFormattingSymbol();

                range.RestorePositions();

                context.Document.Selection.Clear();
                context.Document.Selection.AddSelectionStart(range.StartPosition);
                context.Document.Selection.AddSelectionEnd(range.EndPosition);

                // Tracking is switched off so that deleting the restyled content is not recorded
                // as a revision. The finally block restores the previous setting even if Delete
                // throws.
                if (range.StartPosition != range.EndPosition)
                {
                    bool isTrackChangesEnabled = context.Document.IsTrackChangesEnabled;
                    context.Document.IsTrackChangesEnabled = false;
                    try
                    {
                        RadDocumentEditor editor = new RadDocumentEditor(context.Document);
                        editor.Delete(true);
                    }
                    finally
                    {
                        context.Document.IsTrackChangesEnabled = isTrackChangesEnabled;
                    }

                    selectionEndDocPos.RemoveAnchorFromNextFormattingSymbol();
                    context.Document.CaretPosition.MoveToPosition(selectionEndDocPos);
                }
                else
                {
                    // An empty range has nothing to delete, so the copy is inserted at its end.
                    context.Document.CaretPosition.MoveToPosition(range.EndPosition);
                }

                context.Document.InsertFragmentPublicSubstitute(context.DeletedDocumentRanges[i++]);

                // If the range ends on a formatting symbol and its selected element is a table
                // cell with saved properties, those properties are copied back onto that symbol's
                // paragraph.
                FormattingSymbolLayoutBox box = range.EndPosition.GetCurrentInlineBox() as FormattingSymbolLayoutBox;
                TableCell tableCell = range.SelectedElement as TableCell;
                if (tableCell != null && box != null && context.TableCelEndSymbolProperties.ContainsKey(tableCell))
                {
                    SpanProperties spanProperties = context.TableCelEndSymbolProperties[tableCell];
                    if (spanProperties != null)
                    {
                        Paragraph parentParagraph = box.AssociatedSpan.Parent as Paragraph;
                        parentParagraph.ParagraphProperties.ParagraphSymbolProperties.ClearProperties();
                        parentParagraph.ParagraphProperties.CopyParagraphSymbolProperties(spanProperties);
                    }
                }
            }
        }

        internal void ExecuteUndoWithEmptySelection(T context)
        {
            InlineLayoutBox currentBox = context.Document.CaretPosition.GetCurrentInlineBox();

            // The span under the caret gets the subclass's undo change. Unless its paragraph is in
            // a list, the span's properties then become the paragraph symbol's properties.
            if (DocumentPosition.IsAtParagraphEnd(context.Document.CaretPosition))
            {
                Span currentSpan = currentBox.AssociatedDocumentElement as Span;
                if (currentSpan != null)
                {
                    UpdateDocumentElementDelegate<Span> updateCurrentSpanStyleDelegate = this.GetUndoWithEmptySelectionDelegate(context);
                    if (updateCurrentSpanStyleDelegate != null)
                    {
                        updateCurrentSpanStyleDelegate(currentSpan);
                    }

                    Paragraph paragraph = context.Document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
                    if (!paragraph.IsInList)
                    {
                        paragraph.ParagraphProperties.ParagraphSymbolProperties.ClearProperties();
                        paragraph.ParagraphProperties.CopyParagraphSymbolProperties(currentSpan.SpanProperties);
                    }

                    // Revision info is cleared only when tracking was on and the span reports that
                    // it should be cleared.
                    if (context.ShouldTrackChanges && currentSpan.Properties.ShouldClearRevisionInfo())
                    {
                        currentSpan.Properties.ClearRevisionInfo();
                    }
                }
            }
        }

        private void ExecuteChangeFieldFragmentsStyle(T context)
        {
            // Field starts are found only on the first run, from the selection at that time, and
            // stored as hierarchical indexes that are looked up again on every run.
            bool isFirstExecution = context.IsFirstExecution;
            bool shouldSaveChangedStylesForUndo = context.IsFirstExecution && context.IsHistoryEnabled;

            if (isFirstExecution)
            {
                context.FieldStyleInfos = new List<FieldStyleInfo>();

                foreach (HierarchicalIndex fieldStartIndex in this.GetSelectedSelectedFieldRangeStartIndexesSorted(context))
                {
                    context.FieldStyleInfos.Add(new FieldStyleInfo(fieldStartIndex));
                }
            }

            var updateSpanDelegate = this.GetUpdateSpanDelegate(context);

            foreach (FieldStyleInfo fieldStyleInfo in context.FieldStyleInfos)
            {
                FieldRangeStart fieldRangeStart = fieldStyleInfo.FieldStartIndex.GetElement<FieldRangeStart>(context.Document);

                // The pre-change fragments are saved only on a first run with history on, and
                // UndoChangeFieldFragmentsStyle restores from these saved copies.
                if (shouldSaveChangedStylesForUndo)
                {
                    fieldStyleInfo.PreserveStyleInfo(fieldRangeStart);
                }

                // Each fragment is replaced by a restyled copy rather than changed in place.
                fieldRangeStart.Field.CodeFragment = ChangeSpanStyleCommandBase<T>.UpdateFragmentSpansStyle(fieldRangeStart.Field.CodeFragment, updateSpanDelegate);
                fieldRangeStart.Field.DisplayNameFragment = ChangeSpanStyleCommandBase<T>.UpdateFragmentSpansStyle(fieldRangeStart.Field.DisplayNameFragment, updateSpanDelegate);
                fieldRangeStart.Field.ResultFragment = ChangeSpanStyleCommandBase<T>.UpdateFragmentSpansStyle(fieldRangeStart.Field.ResultFragment, updateSpanDelegate);
            }
        }

        protected void UndoChangeFieldFragmentsStyle(T context)
        {
            foreach (FieldStyleInfo fieldStyleInfo in context.FieldStyleInfos)
            {
                FieldRangeStart fieldRangeStart = fieldStyleInfo.FieldStartIndex.GetElement<FieldRangeStart>(context.Document);

                // Deep copies keep the saved fragments unchanged, so the same undo data can be
                // used again after a redo.
                fieldRangeStart.Field.CodeFragment = fieldStyleInfo.OldCodeFragment.CreateDeepCopy();
                fieldRangeStart.Field.DisplayNameFragment = fieldStyleInfo.OldDisplayNameFragment.CreateDeepCopy();
                fieldRangeStart.Field.ResultFragment = fieldStyleInfo.OldResultFragment.CreateDeepCopy();
            }
        }

        /// <summary>
        /// The fragment is loaded into a temporary document, all of it is selected and styled with
        /// the delegate, and the selection is copied out as a new fragment.
        /// </summary>
        private static DocumentFragment UpdateFragmentSpansStyle(DocumentFragment fragment, UpdateDocumentElementDelegate<Span> updateSpanDelegate)
        {
            RadDocument document = fragment.ToDocument();

            document.Selection.SelectAll();

            document.UpdateSelectedSpansStylePublicSubstitute(updateSpanDelegate);

            return document.Selection.CopySelectedDocumentElements(false);
        }

        /// <summary>
        /// A field counts as selected when its start marker lies inside a selection range; the
        /// indexes are sorted to give a fixed order.
        /// </summary>
        private List<HierarchicalIndex> GetSelectedSelectedFieldRangeStartIndexesSorted(T context)
        {
            List<HierarchicalIndex> selectedFieldIndexes = new List<HierarchicalIndex>();

            DocumentPosition position = new DocumentPosition(context.Document);
            foreach (FieldRangeStart fieldRangeStart in context.Document.GetAnnotationMarkersOfType<FieldRangeStart>())
            {
                position.MoveToInline(fieldRangeStart);

                foreach (SelectionRange selectionRange in context.Document.Selection.Ranges)
                {
                    if (selectionRange.ContainsPosition(position))
                    {
                        selectedFieldIndexes.Add(HierarchicalIndex.GetHierarchicalIndexByBox(fieldRangeStart.FirstLayoutBox));
                    }
                }
            }

            selectedFieldIndexes.Sort();

            return selectedFieldIndexes;
        }

        /// <summary>
        /// Returns the ranges unchanged unless some annotation has a marker in the selection that
        /// is left unpaired. In that case each range is cut at such markers, and the markers
        /// themselves are left out. For example, a range over "ab[S]cd", where the end of start S
        /// lies outside the selection, becomes "ab" and "cd".
        /// </summary>
        private SelectionRangeCollection SplitRangesByAnnotations(SelectionRangeCollection selectionRanges, RadDocument document)
        {
            Dictionary<SelectionRange, List<AnnotationMarkerLayoutBox>> annotationMarkers = new Dictionary<SelectionRange, List<AnnotationMarkerLayoutBox>>();

            DocumentPosition position = new DocumentPosition(document);
            // Collects, for each range, the layout boxes of the annotation markers whose position
            // falls inside it.
            foreach (AnnotationMarkerBase marker in document.GetAnnotationMarkersOfType<AnnotationMarkerBase>())
            {
                foreach (SelectionRange selectionRange in selectionRanges)
                {
                    position.MoveToInline(marker);
                    if (selectionRange.ContainsPosition(position))
                    {
                        List<AnnotationMarkerLayoutBox> annotationMarkersList;
                        if (!annotationMarkers.TryGetValue(selectionRange, out annotationMarkersList))
                        {
                            annotationMarkersList = new List<AnnotationMarkerLayoutBox>();
                            annotationMarkers.Add(selectionRange, annotationMarkersList);
                        }

                        annotationMarkersList.Add(marker.FirstLayoutBox as AnnotationMarkerLayoutBox);
                    }
                }
            }

            HashSet<AnnotationMarkerBase> overlappingAnnotations = new HashSet<AnnotationMarkerBase>();
            HashSet<AnnotationMarkerBase> unpairedMarkers = new HashSet<AnnotationMarkerBase>();

            // Pairs markers across all ranges. A start is held until its end appears; an end only
            // pairs with a start held earlier in this walk. An end with no held start, and any
            // start still held afterwards, count as unpaired.
            foreach (List<AnnotationMarkerLayoutBox> boxes in annotationMarkers.Values)
            {
                foreach (AnnotationMarkerLayoutBox box in boxes)
                {
                    if (box.AssociatedAnnotationMarker is AnnotationRangeStart)
                    {
                        overlappingAnnotations.Add((AnnotationRangeStart)box.AssociatedAnnotationMarker);
                    }
                    else
                    {
                        AnnotationRangeEnd annotationRangeEnd = box.AssociatedAnnotationMarker as AnnotationRangeEnd;
                        if (annotationRangeEnd != null)
                        {
                            if (overlappingAnnotations.Contains(annotationRangeEnd.Start))
                            {
                                overlappingAnnotations.Remove(annotationRangeEnd.Start);
                            }
                            else
                            {
                                unpairedMarkers.Add(annotationRangeEnd);
                            }
                        }
                    }
                }
            }

            unpairedMarkers.UnionWith(overlappingAnnotations);
            if (unpairedMarkers.Count == 0)
            {
                return selectionRanges;
            }

            SelectionRangeCollection newRanges = new SelectionRangeCollection();

            foreach (SelectionRange range in selectionRanges)
            {
                DocumentPosition currentPosition = range.StartPosition;
                List<AnnotationMarkerLayoutBox> rangeMarkers;
                if (!annotationMarkers.TryGetValue(range, out rangeMarkers))
                {
                    rangeMarkers = new List<AnnotationMarkerLayoutBox>();
                }

                // currentPosition moves past each unpaired marker, and the text before the marker
                // becomes a part; empty parts are dropped.
                foreach (InlineLayoutBox box in rangeMarkers)
                {
                    AnnotationMarkerLayoutBox annotationMarkerBox = box as AnnotationMarkerLayoutBox;
                    if (annotationMarkerBox != null && unpairedMarkers.Contains(annotationMarkerBox.AssociatedAnnotationMarker))
                    {
                        DocumentPosition startPosition = new DocumentPosition(currentPosition, trackDocumentChangeEvents: true);
                        DocumentPosition endPosition = new DocumentPosition(currentPosition, trackDocumentChangeEvents: true);
                        endPosition.MoveToInline(box, 0);

                        if (startPosition < endPosition)
                        {
                            SelectionRange newRange = SelectionRange.CreateRangePart(startPosition, endPosition, range);
                            newRanges.AddSelectionRange(newRange);
                        }

                        currentPosition = new DocumentPosition(endPosition);
                        currentPosition.MoveToNext();
                    }
                }

                // Marker boxes at the start of the tail are skipped, so the last part does not
                // begin on one.
                DocumentPosition lastStartPosition = new DocumentPosition(currentPosition, trackDocumentChangeEvents: true);
                DocumentPosition lastEndPosition = new DocumentPosition(range.EndPosition, trackDocumentChangeEvents: true);
                while (lastStartPosition < lastEndPosition && lastStartPosition.GetCurrentInlineBox() is AnnotationMarkerLayoutBox)
                {
                    lastStartPosition.MoveToNext();
                }

                if (lastStartPosition < lastEndPosition)
                {
                    SelectionRange newRange = SelectionRange.CreateRangePart(lastStartPosition, lastEndPosition, range);
                    newRanges.AddSelectionRange(newRange);
                }
            }

            return newRanges;
        }

        /// <summary>
        /// By default, the span delegate is applied to every selected span; subclasses can override
        /// this.
        /// </summary>
        protected virtual void ExecuteChangeStyle(T context)
        {
            context.Document.UpdateSelectedSpansStylePublicSubstitute(this.GetUpdateSpanDelegate(context));
        }
    }
}
