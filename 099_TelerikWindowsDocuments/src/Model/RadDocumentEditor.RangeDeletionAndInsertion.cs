/*
 * Extends the document editor with deletion of a selection under track changes and with the ways
 * content enters the document. A deletion goes through DeleteRangeWithTrackChanges. It widens the
 * range over nearby revision markers and settles the end first, then the start, through the two
 * Fix…Intersections helpers. Text that the deletion finds inside insert-revision ranges is removed
 * outright. The rest is wrapped in a delete-revision range, which is merged with an existing one
 * when RevisionInfo.ShouldMerge allows it. Inserts run inside an UndoGroupScope, call
 * ExecuteCommandsBeforeInsert, execute a DocumentCommands command at the caret, and hand the start
 * and end positions of the inserted content to ExecuteCommandsAfterInsert.
 */
namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;

    using Telerik.Windows.Documents;
    using Telerik.Windows.Documents.Commands;
    using Telerik.Windows.Documents.Commands.Annotations;
    using Telerik.Windows.Documents.Commands.Annotations.Revisions;
    using Telerik.Windows.Documents.History;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model.Revisions;
    using Telerik.Windows.Documents.Selection;
    using Telerik.Windows.Documents.UI;
    using Telerik.Windows.Documents.Utils;

    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        #region Safe editor stuff

        /// <summary>
        /// Collects the annotations that a deletion of the given ranges must remove. An annotation
        /// qualifies when its start and end markers both appear, start first, inside the same
        /// selection range, or when any of its markers is selected and has DeleteSelectedBehavior
        /// set to RemoveAnnotation. The set of open starts is reset for each range, so an
        /// annotation whose start is in one range and whose end is in another qualifies only
        /// through the RemoveAnnotation rule. The HashSet keeps an annotation that matches several
        /// times to one entry.
        /// </summary>
        private static HashSet<AnnotationRangeStart> GetAnnotationRangesToDeleteAndSplitBy(SelectionRangeCollection selectionRanges)
        {
            var result = new HashSet<AnnotationRangeStart>();
            foreach (var selectionRange in selectionRanges)
            {
                var currentActiveAnnotationRanges = new HashSet<AnnotationRangeStart>();
                foreach (var markerBox in DocumentSelection.GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(selectionRange, null))
                {
                    AnnotationMarkerBase annotationMarker = markerBox.AssociatedAnnotationMarker;
                    AnnotationRangeStart startMarker = annotationMarker as AnnotationRangeStart;
                    AnnotationRangeEnd endMarker = annotationMarker as AnnotationRangeEnd;

                    if (startMarker != null)
                    {
                        currentActiveAnnotationRanges.Add(startMarker);
                    }
                    // The end counts only if its own start was already seen in this range; an end
                    // whose start lies before the range is not added here.
                    if (endMarker != null && currentActiveAnnotationRanges.Contains(endMarker.Start))
                    {
                        result.Add(endMarker.Start);
                        currentActiveAnnotationRanges.Remove(endMarker.Start);
                    }
                    if (markerBox.AssociatedAnnotationMarker.DeleteSelectedBehavior == AnnotationMarkerDeleteBehavior.RemoveAnnotation)
                    {
                        // Whichever marker was hit, the annotation is keyed by its start marker,
                        // so hitting the start and the end of one annotation gives a single entry.
                        AnnotationRangeStart startOfRange = startMarker ?? (endMarker != null ? endMarker.Start : null);
                        if (startOfRange != null)
                        {
                            result.Add(startOfRange);
                        }
                        // We don't have to wait for the annotation end range, because the annotation is already selected
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Does the same walk as GetAnnotationRangesToDeleteAndSplitBy, but leaves out revision
        /// ranges and maps each annotation start to the flag returned by
        /// IsInAnnotationRange&lt;InsertRangeStart&gt; for the marker that was hit. A true flag is
        /// never replaced: it overwrites any earlier value, while false is stored only when the key
        /// is still absent. For example, a value of false from the end marker followed by true from
        /// a RemoveAnnotation start gives true, and the reverse order also gives true.
        /// </summary>
        private static Dictionary<AnnotationRangeStart, bool> GetAnnotationRangesToSplitByAndDeleteTrackChanges(RadDocument document, SelectionRangeCollection selectionRanges)
        {
            var result = new Dictionary<AnnotationRangeStart, bool>();
            foreach (var selectionRange in selectionRanges)
            {
                var currentActiveAnnotationRanges = new HashSet<AnnotationRangeStart>();
                foreach (var markerBox in DocumentSelection.GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(selectionRange, null))
                {
                    AnnotationMarkerBase annotationMarker = markerBox.AssociatedAnnotationMarker;
                    AnnotationRangeStart startMarker = annotationMarker as AnnotationRangeStart;
                    AnnotationRangeEnd endMarker = annotationMarker as AnnotationRangeEnd;

                    if (startMarker != null && !(startMarker is RevisionRangeStart))
                    {
                        currentActiveAnnotationRanges.Add(startMarker);
                    }
                    if (endMarker != null && !(endMarker is RevisionRangeEnd) && currentActiveAnnotationRanges.Contains(endMarker.Start))
                    {
                        bool isRangeOutsideOfInsert = document.IsInAnnotationRange<InsertRangeStart>(endMarker, false);
                        if (isRangeOutsideOfInsert || !result.ContainsKey(endMarker.Start))
                        {
                            result[endMarker.Start] = isRangeOutsideOfInsert;
                        }
                        currentActiveAnnotationRanges.Remove(endMarker.Start);
                    }
                    if (markerBox.AssociatedAnnotationMarker.DeleteSelectedBehavior == AnnotationMarkerDeleteBehavior.RemoveAnnotation)
                    {
                        AnnotationRangeStart startOfRange = startMarker ?? (endMarker != null ? endMarker.Start : null);
                        if (startOfRange != null && !(startOfRange is RevisionRangeStart))
                        {
                            bool isRangeOutsideOfInsert = document.IsInAnnotationRange<InsertRangeStart>(annotationMarker, false);
                            if (isRangeOutsideOfInsert || !result.ContainsKey(startOfRange))
                            {
                                result[startOfRange] = isRangeOutsideOfInsert;
                            }
                        }
                        // We don't have to wait for the annotation end range, because the annotation is already selected
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Marks the range as deleted under track changes. The range is first widened, then the end
        /// is settled, which may remove content outright and stop here. The range is widened again,
        /// and the existing insert and delete revision ranges inside it are processed from last to
        /// first. Next the start is settled, and the remaining start..end span is wrapped in a new
        /// delete-revision range. The range's own start position can be moved by this method, while
        /// start and end are separate copies that track the final bounds of the new delete range.
        /// </summary>
        private void DeleteRangeWithTrackChanges(SelectionRange selectionRange, Telerik.Windows.Documents.Model.Revisions.RevisionInfo revisionInfo)
        {
            ExpandSelectionRange(selectionRange);
            DocumentPosition start = new DocumentPosition(selectionRange.StartPosition, true);
            DocumentPosition end = new DocumentPosition(selectionRange.EndPosition, true);

            // A false result means the end handling has already dealt with the whole selection,
            // because it lay inside an existing delete range or insertion.
            bool applyTrackChanges = FixEndRangeIntersections(selectionRange, end, revisionInfo);

            // Widened again because the end handling may have deleted content and moved the
            // range's positions.
            ExpandSelectionRange(selectionRange);

            if (applyTrackChanges)
            {
                foreach (var annotationMarkerBox in DocumentSelection.GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(selectionRange, null).Reverse())
                {
                    var marker = annotationMarkerBox.AssociatedAnnotationMarker;

                    if (marker is InsertRangeStart)
                    {
                        // The range runs from the insert start marker to just past its end marker;
                        // it is deleted only when it lies wholly before the selection end.
                        SelectionRange insertRange = this.CreateRangeFormAnnotationEnd((InsertRangeStart)marker);
                        if (insertRange.EndPosition <= selectionRange.EndPosition)
                        {
                            DeleteRangeCommandContext context = new DeleteRangeCommandContext(this.Document, insertRange);

                            // Both start positions are moved past the insertion before it is
                            // removed, so that neither one is left pointing at content that no
                            // longer exists.
                            if (start == insertRange.StartPosition)
                            {
                                start.MoveToPosition(insertRange.EndPosition);
                            }

                            if (selectionRange.StartPosition == insertRange.StartPosition)
                            {
                                selectionRange.StartPosition.MoveToPosition(insertRange.EndPosition);
                            }

                            DocumentCommands.DeleteRange.Execute(context);
                        }
                    }
                    else if (marker is DeleteRangeStart)
                    {
                        DeleteRangeStart deleteRangeStart = (DeleteRangeStart)marker;

                        // Position just after this delete range's end marker, compared with the
                        // selection end to check that the old delete range lies wholly inside the
                        // selection.
                        DocumentPosition deleteEndPos = new DocumentPosition(this.Document);
                        deleteEndPos.MoveToInline(deleteRangeStart.End);
                        deleteEndPos.MoveToNext();
                        if (deleteEndPos <= selectionRange.EndPosition)
                        {
                            // When the revision infos may merge, the old delete range's markers
                            // are dropped and its content becomes part of the new, larger delete
                            // range. Any start position resting on the dropped start marker is
                            // stepped past it first.
                            if (Telerik.Windows.Documents.Model.Revisions.RevisionInfo.ShouldMerge(revisionInfo, deleteRangeStart.RevisionInfo))
                            {
                                DeleteRevisionRangeCommandContext context = new DeleteRevisionRangeCommandContext(this.Document, (DeleteRangeStart)marker);

                                if (start.GetCurrentInline() == deleteRangeStart)
                                {
                                    start.MoveToNext();
                                }

                                if (selectionRange.StartPosition.GetCurrentInline() == deleteRangeStart)
                                {
                                    selectionRange.StartPosition.MoveToNext();
                                }

                                DocumentCommands.DeleteDeleteRevisionRange.Execute(context);
                            }
                            else
                            {
                                // With revision infos that may not merge, the span from the old
                                // range's end up to the current end is marked deleted now. end is
                                // then pulled back to the old range's start, so the next marker in
                                // the reverse walk handles the text before it and the old range is
                                // kept separate.
                                DocumentPosition insertDeleteRangeStart = new DocumentPosition(deleteEndPos, true);
                                DocumentPosition insertDeleteRangeEnd = new DocumentPosition(end, true);
                                if (insertDeleteRangeStart < insertDeleteRangeEnd)
                                {
                                    InsertRevisionRangeCommandContext context = new InsertRevisionRangeCommandContext(this.Document, insertDeleteRangeStart, insertDeleteRangeEnd, revisionInfo);
                                    DocumentCommands.InsertDeleteRevisionRange.Execute(context);
                                }
                                end.MoveToInline(deleteRangeStart);
                            }
                        }
                    }
                }

                // Run after the walk, so that the start is settled last and can take into account
                // any merge or deletion the walk already made near it.
                FixStartRangeIntersections(selectionRange, start, revisionInfo);

                // Bare position markers are not wrapped; the bounds step inward past them.
                if (start.GetCurrentInline() is PositionMarker)
                {
                    start.MoveToNext();
                }

                if (end.GetCurrentInline() is PositionMarker)
                {
                    end.MoveToPrevious();
                }

                if (start <= end)
                {
                    // The paragraph mark itself is marked deleted only when the last paragraph
                    // symbol is selected and the span covers the whole paragraph: the position
                    // before start is at the paragraph start, and end is at the paragraph end.
                    bool markParagraphAsDeleted = false;

                    bool isParagraphStart = false;
                    bool isParagraphEnd = false;
                    using (var previousPosition = new DocumentPosition(start, false))
                    {
                        previousPosition.MoveToPrevious();
                        isParagraphStart = DocumentPosition.IsAtParagraphStart(previousPosition);
                        isParagraphEnd = DocumentPosition.IsAtParagraphEnd(end);

                        if (selectionRange.IsLastParagraphSymbolSelected)
                        {
                            if (isParagraphStart)
                            {
                                if (isParagraphEnd)
                                {
                                    markParagraphAsDeleted = true;
                                }
                            }
                        }
                    }

                    // An equal start and end wrap no inline content, but the paragraph may still
                    // be marked below.
                    if (start < end)
                    {
                        var insertDeleteContext = new InsertRevisionRangeCommandContext(this.Document, start, end, revisionInfo);
                        DocumentCommands.InsertDeleteRevisionRange.Execute(insertDeleteContext);
                    }

                    if (markParagraphAsDeleted)
                    {
                        var paragraph = end.GetCurrentParagraphBox().AssociatedParagraph;
                        // A copy of the revision info with IsDeleted set, applied to the paragraph
                        // through a command.
                        var info = new DocumentElementRevisionInfo(revisionInfo)
                        {
                            IsDeleted = true
                        };

                        ChangeDocumentElementRevisionInfoCommandContext<Paragraph> changeParagraph = new ChangeDocumentElementRevisionInfoCommandContext<Paragraph>(this.Document, paragraph, info);
                        DocumentCommands.ChangeParagraphRevisionInfo.Execute(changeParagraph);
                    }
                }
            }
        }

        /// <summary>
        /// Moves finalDeleteRangeStart when the selection start lies inside a revision range.
        /// Inside a delete range whose revision info may merge, the final start is placed just
        /// after that range's start marker and the old range's markers are removed, so the new
        /// deletion absorbs it. With info that may not merge, the final start goes past the old
        /// range's end marker. Inside an insert range that does not begin at the current inline,
        /// the inserted text from the selection start to the insert end marker is deleted for real,
        /// and the final start is placed after that marker.
        /// </summary>
        private void FixStartRangeIntersections(SelectionRange selectionRange, DocumentPosition finalDeleteRangeStart, Telerik.Windows.Documents.Model.Revisions.RevisionInfo revisionInfo)
        {
            Inline currentInline = selectionRange.StartPosition.GetCurrentInline();
            DeleteRangeStart deleteRangeBeforeStart = this.Document.GetCurrentRevisionRangeInBlockContainer<DeleteRangeStart>(currentInline, true);
            InsertRangeStart insertRangeBeforeStart = this.Document.GetCurrentRevisionRangeInBlockContainer<InsertRangeStart>(currentInline, true);

            if (deleteRangeBeforeStart != null)
            {
                finalDeleteRangeStart.MoveToInline(deleteRangeBeforeStart);
                if (Telerik.Windows.Documents.Model.Revisions.RevisionInfo.ShouldMerge(revisionInfo, deleteRangeBeforeStart.RevisionInfo))
                {
                    finalDeleteRangeStart.MoveToNext();

                    DeleteRevisionRangeCommandContext context = new DeleteRevisionRangeCommandContext(this.Document, deleteRangeBeforeStart);
                    DocumentCommands.DeleteDeleteRevisionRange.Execute(context);
                }
                else
                {
                    finalDeleteRangeStart.MoveToInline(deleteRangeBeforeStart.End);
                    finalDeleteRangeStart.MoveToNext();
                }
            }
            else if (insertRangeBeforeStart != null && insertRangeBeforeStart != currentInline)
            {
                InsertRangeEnd insertRangeEnd = (InsertRangeEnd)insertRangeBeforeStart.End;

                DocumentPosition start = new DocumentPosition(selectionRange.StartPosition);
                DocumentPosition end = new DocumentPosition(this.Document);
                end.MoveToInline(insertRangeEnd);

                SelectionRange insertSelectionRange = new SelectionRange
                {
                    StartPosition = start,
                    EndPosition = end
                };
                // A start at or after the insert end marker leaves nothing inserted to remove, so
                // no command runs.
                if (insertSelectionRange.StartPosition < insertSelectionRange.EndPosition)
                {
                    DeleteRangeCommandContext context = new DeleteRangeCommandContext(this.Document, insertSelectionRange);
                    DocumentCommands.DeleteRange.Execute(context);
                }

                finalDeleteRangeStart.MoveToPosition(end);
                finalDeleteRangeStart.MoveToNext();
            }
        }

        /// <summary>
        /// Moves finalDeleteRangeEnd when the selection end lies inside a revision range, and
        /// returns whether the caller still has to apply track changes. It returns false when a
        /// delete range containing the end starts at or before the selection start, since the
        /// selection is already deleted. It also returns false when the selection sits inside an
        /// insertion, because the text is then removed outright. Otherwise a mergeable delete range
        /// is absorbed by moving the end past it, and an insert range starting inside the selection
        /// loses its selected part.
        /// </summary>
        private bool FixEndRangeIntersections(SelectionRange selectionRange, DocumentPosition finalDeleteRangeEnd, Telerik.Windows.Documents.Model.Revisions.RevisionInfo revisionInfo)
        {
            Inline currentInline = selectionRange.EndPosition.GetCurrentInline();
            DeleteRangeStart deleteRangeAfterEnd = this.Document.GetCurrentRevisionRangeInBlockContainer<DeleteRangeStart>(currentInline, true);
            InsertRangeStart insertRangeAfterEnd = this.Document.GetCurrentRevisionRangeInBlockContainer<InsertRangeStart>(currentInline, true);

            if (deleteRangeAfterEnd != null)
            {
                finalDeleteRangeEnd.MoveToInline(deleteRangeAfterEnd);
                DocumentPosition rangeStart = new DocumentPosition(this.Document);
                rangeStart.MoveToInline(deleteRangeAfterEnd);
                if (rangeStart <= selectionRange.StartPosition)
                {
                    return false;
                }
                if (Revisions.RevisionInfo.ShouldMerge(revisionInfo, deleteRangeAfterEnd.RevisionInfo))
                {
                    finalDeleteRangeEnd.MoveToInline(deleteRangeAfterEnd.End);
                    finalDeleteRangeEnd.MoveToNext();

                    DeleteRevisionRangeCommandContext context = new DeleteRevisionRangeCommandContext(this.Document, deleteRangeAfterEnd);
                    DocumentCommands.DeleteDeleteRevisionRange.Execute(context);

                }
                else
                {
                    finalDeleteRangeEnd.MoveToInline(deleteRangeAfterEnd);
                }
            }
            else if (insertRangeAfterEnd != null)
            {
                DocumentPosition insertRangeAfterEndStart = new DocumentPosition(finalDeleteRangeEnd, true);
                insertRangeAfterEndStart.MoveToInline(insertRangeAfterEnd);

                // The insertion began before the selection, so every selected character is
                // inserted text and the whole selection is deleted.
                if (insertRangeAfterEndStart < selectionRange.StartPosition)
                {
                    DeleteRangeCommandContext context = new DeleteRangeCommandContext(this.Document, selectionRange);
                    DocumentCommands.DeleteRange.Execute(context);
                    return false;
                }

                // The selection starts exactly on the insert start marker. The copy starts one
                // step later, so the marker itself is not part of the deletion.
                if (insertRangeAfterEndStart == selectionRange.StartPosition)
                {
                    SelectionRange startSelectionPlus = selectionRange.CreateCopy();
                    startSelectionPlus.StartPosition.MoveToNext();

                    DeleteRangeCommandContext startPlusContext = new DeleteRangeCommandContext(this.Document, startSelectionPlus);
                    DocumentCommands.DeleteRange.Execute(startPlusContext);
                    return false;
                }

                // Otherwise the insertion starts inside the selection: the inserted text from just
                // after its start marker to the selection end is deleted, and the tracked deletion
                // then stops at the insert start marker.
                DocumentPosition insertRangeAfterEndEnd = new DocumentPosition(this.Document);
                insertRangeAfterEndEnd.MoveToInline(insertRangeAfterEnd);
                insertRangeAfterEndEnd.MoveToNext();
                DocumentPosition selectionRangeEnd = new DocumentPosition(selectionRange.EndPosition);

                if (insertRangeAfterEndEnd < selectionRangeEnd)
                {
                    SelectionRange insertSelectionRange = new SelectionRange
                    {
                        StartPosition = insertRangeAfterEndEnd,
                        EndPosition = selectionRangeEnd
                    };

                    DeleteRangeCommandContext insertContext = new DeleteRangeCommandContext(this.Document, insertSelectionRange);
                    DocumentCommands.DeleteRange.Execute(insertContext);
                }

                finalDeleteRangeEnd.MoveToInline(insertRangeAfterEnd);
            }

            return true;
        }

        /// <summary>
        /// Widens the range over revision markers at its edges. A start at offset 0 of a span that
        /// directly follows a DeleteRangeEnd marker is moved back onto that marker, so an adjacent
        /// earlier delete range is found by the start handling. An end resting on an InsertRangeEnd
        /// is moved past it.
        /// </summary>
        private void ExpandSelectionRange(SelectionRange range)
        {
            if (range.StartPosition.GetCurrentPositionInSpan() == 0)
            {
                AnnotationMarkerLayoutBox annotationMarkerLayoutBox = range.StartPosition.GetPreviousInlineBox() as AnnotationMarkerLayoutBox;
                if (annotationMarkerLayoutBox != null && annotationMarkerLayoutBox.AssociatedInline is DeleteRangeEnd)
                {
                    range.StartPosition.MoveToPrevious();
                }
            }

            if (range.EndPosition.GetCurrentInline() is InsertRangeEnd)
            {
                range.EndPosition.MoveToNext();
            }
        }

        /// <summary>
        /// Builds a range from the revision range's start marker to the position just after its end
        /// marker, so the whole range, markers included, lies inside it.
        /// </summary>
        private SelectionRange CreateRangeFormAnnotationEnd(RevisionRangeStart startRange)
        {
            DocumentPosition start = new DocumentPosition(this.Document.DocumentLayoutBox, true);
            start.MoveToInline(startRange);

            DocumentPosition end = new DocumentPosition(this.Document.DocumentLayoutBox, true);
            end.MoveToInline(startRange.End);
            end.MoveToNext();

            SelectionRange range = new SelectionRange
            {
                StartPosition = start,
                EndPosition = end
            };

            return range;
        }

        /// <summary>
        /// Selects from before any annotation markers directly preceding the caret to one position
        /// past the caret. The backward walk stops when MoveToPrevious fails at the document start.
        /// </summary>
        private void CreateSelectionAroundAnnotationMarker(RadDocument document)
        {
            DocumentPosition startPosition = new DocumentPosition(document.CaretPosition, true);
            startPosition.MoveToPrevious();
            while (startPosition.GetCurrentInline() is AnnotationMarkerBase)
            {
                if (!startPosition.MoveToPrevious())
                {
                    break;
                }
            }

            DocumentPosition endPosition = new DocumentPosition(document.CaretPosition, true);
            endPosition.MoveToNext();

            CreateSelectionRespectingTableCellEnd(document.Selection, startPosition, endPosition);
        }

        /// <summary>
        /// When the position just before the end is the end of a table cell, the whole cell is
        /// selected instead of a text span.
        /// </summary>
        private void CreateSelectionRespectingTableCellEnd(DocumentSelection selection, DocumentPosition startPosition, DocumentPosition endPosition)
        {
            var beforeEnd = new DocumentPosition(endPosition);
            beforeEnd.MoveToPrevious();
            if (DocumentPosition.IsAtCellEnd(beforeEnd))
            {
                selection.AddTableCellToSelection(beforeEnd.GetCurrentTableCellBox().AssociatedTableCell);
            }
            else
            {
                selection.SetSelectionStart(startPosition);
                selection.AddSelectionEnd(endPosition);
            }
        }

        #endregion

        #region ITextInputCommandsHandler

        /// <summary>
        /// Inserts a specified DocumentFragment at the specified position.
        /// </summary>
        public void InsertFragment(DocumentFragment documentFragment)
        {
            // Inserts at the current caret through the overload that takes a position.
            this.InsertFragment(documentFragment, this.CaretPosition);
        }

        /// <summary>
        /// Inserts a specified fragment at the specified position.
        /// </summary>
        public void InsertFragment(DocumentFragment documentFragment, DocumentPosition documentPosition)
        {
            Guard.ThrowExceptionIfNull(documentPosition, "documentPosition");
            Guard.ThrowExceptionIfNull(documentFragment, "documentFragment");

            // Layout is brought up to date before inserting, since the insert path works with
            // layout boxes and box indexes.
            this.Document.EnsureDocumentMeasuredAndArranged();
            this.InsertFragmentInternal(documentFragment, documentPosition);
        }

        public bool Insert(string text)
        {
            // Typed text takes the span style of the current caret context.
            Span currentSpanStyle = this.document.GetCurrentSpanStyle();
            return this.InsertTextInternal(text, currentSpanStyle);
        }

        /// <summary>
        /// Inserts an image from a given stream and with the specified extension.
        /// </summary>
        public void InsertImage(Stream imageStream, string extension)
        {
            DocumentFragment fragment = new DocumentFragment();
            // Size.Empty is passed as the image size, so the stream and the extension are all that
            // describe the image.
            ImageInline image = new ImageInline(imageStream, Size.Empty, extension);
            fragment.Add(image);

            this.InsertFragmentInternal(fragment);
        }

        /// <summary>
        /// Insert inline to the caret position.
        /// </summary>
        public void InsertInline(Inline inline)
        {
            this.InsertInline(inline, this.CaretPosition);
        }

        /// <summary>
        /// Inserts specified inline at the specified position in the document.
        /// </summary>
        public void InsertInline(Inline inline, DocumentPosition documentPosition)
        {
            Guard.ThrowExceptionIfNull(documentPosition, "documentPosition");
            Guard.ThrowExceptionIfNull(inline, "inline");

            // The single inline is wrapped in a fragment so that it goes through the same
            // validation, permission and undo path as any fragment insert.
            DocumentFragment documentFragment = new DocumentFragment();
            documentFragment.Add(inline);

            this.InsertFragmentInternal(documentFragment, documentPosition);
        }

        /// <summary>
        /// Inserts paragraph break.
        /// </summary>
        public void InsertParagraph()
        {
            // Text made of a carriage return and a line feed is inserted through Insert, which
            // splits the paragraph.
            this.Insert("\r\n");
        }

        /// <summary>
        /// Inserts a given text on a single line.
        /// </summary>
        public void InsertLine(string text)
        {
            // One undo group, so the text and the paragraph break are undone together.
            using (new UndoGroupScope(this.Document, this.GetInsertTextDisplayText(text)))
            {
                this.Insert(text);
                this.InsertParagraph();
            }
        }

        /// <summary>
        /// Inserts a line break at the caret position.
        /// </summary>
        public void InsertLineBreak()
        {
            Break breakElement = new Break(BreakType.LineBreak);
            this.InsertBreakWithCurrentSpanStyle(breakElement);
        }

        /// <summary>
        /// Inserts a page break at the caret position.
        /// </summary>
        public void InsertPageBreak()
        {
            // Inside a table a page break is replaced by a paragraph break.
            if (!this.CaretPosition.IsPositionInsideTable)
            {
                Break breakElement = new Break(BreakType.PageBreak);

                this.InsertBreakWithCurrentSpanStyle(breakElement);
            }
            else
            {
                this.InsertParagraph();
            }
        }

        /// <summary>
        /// Inserts a column break at the caret position.
        /// </summary>
        public void InsertColumnBreak()
        {
            // Inside a table a column break request does nothing.
            if (!this.CaretPosition.IsPositionInsideTable)
            {
                this.InsertInline(new Break(BreakType.ColumnBreak));
            }
        }

        /// <summary>
        /// Inserts a section break and starts a new page.
        /// </summary>
        public void InsertSectionBreak()
        {
            this.InsertSectionBreak(SectionBreakType.NextPage);
        }

        /// <summary>
        /// Inserts a section break at the caret position.
        /// </summary>
        public void InsertSectionBreak(SectionBreakType sectionBreakType)
        {
            this.InsertSectionBreak(sectionBreakType, this.Document.GetCurrentSpanStyle());
        }

        /// <summary>
        /// Inserts a code block.
        /// </summary>
        public void InsertCodeBlock(string code, Telerik.Windows.Documents.Model.Code.CodeFormattingSettings settings)
        {
            // Layout is updated before the permission check, which may need it.
            this.Document.EnsureDocumentMeasuredAndArranged();

            if (!this.permissionChecker.HasEditingPermissions(true))
            {
                return;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertCodeBlockCommand_Name")))
            {
                // When the caret is in a fixed-structure table holding a code annotation, that
                // existing code block is deleted first, so the new one replaces it.
                if (this.Document.CaretPosition.IsPositionInsideTable)
                {
                    TableLayoutBox tableLayoutBox = this.Document.CaretPosition.GetCurrentTableBox();
                    if (tableLayoutBox != null && tableLayoutBox.AssociatedTable != null && tableLayoutBox.AssociatedTable.HasFixedStructure)
                    {
                        CodeAnnotationRangeStart codeStart = tableLayoutBox.AssociatedTable.EnumerateChildrenOfType<CodeAnnotationRangeStart>().FirstOrDefault();
                        this.DeleteCodeBlock(codeStart);
                    }
                }

                DocumentFragment formattedFragment = this.Document.CodeFormatter.GetFormattedFragment(code, settings);
                this.Document.FixStyleDefinitions(formattedFragment);
                // The list-id mapping on the shared ListManager is set only for this insert:
                // FixListStyles and FixListForParagraph fill it and use it, and it is cleared to
                // null after the table is inserted.
                this.Document.ListManager.UsedDocumentListIdToNewDocumentListIds = new Dictionary<int, int>();
                this.Document.FixListStyles(formattedFragment);
                // The formatted fragment is expected to contain a table; a deep copy of the first
                // one becomes the inserted code block.
                Table table = formattedFragment.DocumentElementsList.Where(i => i is Table).First() as Table;
                Table codeBlock = table.CreateDeepCopy() as Table;

                foreach (Paragraph paragraph in codeBlock.EnumerateChildrenOfType<Paragraph>())
                {
                    this.Document.FixListForParagraph(paragraph);
                }

                this.InsertTable(codeBlock);

                this.Document.ListManager.UsedDocumentListIdToNewDocumentListIds = null;
            }
        }
        #endregion

        #region Helper editor methods

        /// <summary>
        /// Inserts section break at the caret position and keeps the document properties from the <see cref="RadDocument.GetCurrentSpanStyle" />.
        /// </summary>
        internal bool InsertSectionBreak(SectionBreakType type, Span currentSpanStyle)
        {
            // Returns false without changes when a section break may not go at the caret, when the
            // editor does not accept returns, or when editing permission is missing.
            if (!Telerik.Windows.Documents.Commands.CommandHelper.CanExecuteInsertSectionBreak(this.Document.CaretPosition) ||
                !this.AcceptsReturn ||
                !this.permissionChecker.HasEditingPermissions(true))
            {
                return false;
            }

            using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertSectionBreak_Name")))
            {
                this.ExecuteCommandsBeforeInsert();

                // The insert position is anchored to its box index before the command changes the
                // document, and restored afterwards, so that it still marks where the break went
                // in.
                DocumentPosition insertPosition = new DocumentPosition(this.Document.CaretPosition);
                insertPosition.AnchorToCurrentBoxIndex();

                // The break carries only the style that comes from the current span's local
                // properties.
                InsertSectionBreakCommandContext context = new InsertSectionBreakCommandContext(this.Document, type, currentSpanStyle.ExtractStyleFromLocalProperties());
                DocumentCommands.InsertSectionBreak.Execute(context);

                insertPosition.RestorePositionFromBoxIndex();

                // After the command the caret sits after the break, which gives the end of the
                // inserted content.
                DocumentPosition sectionBreakEndPosition = new DocumentPosition(this.Document.CaretPosition);
                this.ExecuteCommandsAfterInsert(insertPosition, sectionBreakEndPosition);

                return true;
            }
        }

        private void InsertBreakWithCurrentSpanStyle(Break breakElement)
        {
            Span currentSpanStyle = this.document.GetCurrentSpanStyle();
            // The break takes the current span's properties, so its formatting matches the
            // surrounding text.
            breakElement.CopyPropertiesFrom(currentSpanStyle);

            this.InsertInline(breakElement);
        }

        private bool InsertFragmentInternal(DocumentFragment fragment)
        {
            return this.InsertFragmentInternal(fragment, this.CaretPosition);
        }

        /// <summary>
        /// Core fragment insert, which returns whether the insert command ran. The insert command
        /// works at the caret, so a different target position is reached by moving the caret there
        /// for the duration and then restoring the saved caret. After a successful insert, the
        /// start that the command recorded as a box index is restored, copied and re-anchored. The
        /// copy and the caret then give the inserted span to ExecuteCommandsAfterInsert.
        /// </summary>
        private bool InsertFragmentInternal(DocumentFragment fragment, DocumentPosition insertPosition)
        {
            Guard.ThrowExceptionIfNull(insertPosition, "position");
            Guard.ThrowExceptionIfNull(fragment, "fragment");
            this.ValidateInsertPositionAndSelection(insertPosition);

            // The permission check covers both the current selection and the target position; on
            // failure nothing is changed and false is returned.
            if (!this.permissionChecker.HasEditingPermissions(true, this.Selection, insertPosition))
            {
                return false;
            }

            using (DocumentPosition initialCaretPosition = new DocumentPosition(this.CaretPosition, true))
            {
                using (new UndoGroupScope(this.Document, this.GetDisplayText("Documents_Commands_InsertSubDocumentCommand_Name")))
                {
                    // Runs before the caret moves, so that a non-empty selection is deleted and
                    // the revision range is split around the caret's original place.
                    this.ExecuteCommandsBeforeInsert();

                    bool caretTemporaryChanged = insertPosition != this.CaretPosition;
                    if (caretTemporaryChanged)
                    {
                        this.document.CaretPosition.MoveToPosition(insertPosition);
                    }

                    InsertFragmentCommandContext context = new InsertFragmentCommandContext(this.Document, fragment);
                    bool isCommandExecuted = DocumentCommands.InsertFragment.Execute(context);

                    if (isCommandExecuted)
                    {
                        context.StartPosition.RestorePositionFromBoxIndex();

                        DocumentPosition insertStartPosition = new DocumentPosition(context.StartPosition);
                        context.StartPosition.AnchorToCurrentBoxIndex();

                        DocumentPosition insertEndPosition = new DocumentPosition(this.Document.CaretPosition);
                        this.ExecuteCommandsAfterInsert(insertStartPosition, insertEndPosition);
                    }

                    // The caret is put back and the position and selection are saved through a
                    // command, which records the restore in the undo group.
                    if (insertPosition != this.CaretPosition)
                    {
                        this.document.CaretPosition.MoveToPosition(initialCaretPosition);
                        DocumentCommands.SavePositionAndSelection.Execute(new SavePositionAndSelectionCommandContext(this.Document));
                    }

                    return isCommandExecuted;
                }
            }
        }

        /// <summary>
        /// Prepares an insert at the caret, in this order. It first saves the paragraph style, then
        /// deletes a non-empty selection so the new content replaces it. Last, it splits any
        /// revision range that holds the caret through SplitRevisionRange, so the inserted content
        /// does not land inside that existing revision range.
        /// </summary>
        private void ExecuteCommandsBeforeInsert()
        {
            DocumentCommands.SaveParagraphStyle.Execute(new Commands.Styles.Paragraphs.SaveParagraphStyleCommandContext(this.Document, false));

            if (!this.Document.Selection.IsEmpty)
            {
                this.DeleteSelection(false);
            }

            Inline current = this.Document.CaretPosition.GetCurrentInline();
            var currentAnnotation = this.Document.GetCurrentRevisionRangeInBlockContainer<RevisionRangeStart>(current, false);
            if (currentAnnotation != null)
            {
                var context = new SplitAnnotationRangeCommandContext<RevisionRangeStart>(this.Document, currentAnnotation);
                DocumentCommands.SplitRevisionRange.Execute(context);
            }
        }
        #endregion
    }
}
