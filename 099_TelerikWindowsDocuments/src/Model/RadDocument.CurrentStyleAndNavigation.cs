/*
 * Implements RadDocument's editing entry points for inserting text, single inlines and fragments,
 * deleting content, and adding or removing annotation markers; most of them call
 * ClearStackIfDirectChange and then bracket the edit between BeginStructureChange and
 * EndStructureChange. It also computes the formatting reported for the caret or selection. A
 * single inline is cloned with its extracted style, while selections spanning several inlines or
 * paragraphs merge property values and clear the ones that disagree. Fragment insertion first
 * merges the fragment's styles, numbering styles and lists into the document, using the static
 * ListManager.UsedDocumentListIdToNewDocumentListIds map only for that call. The remaining methods
 * find comments, footnotes, endnotes and revisions by walking annotation marker layout boxes or
 * the revisions cache, then move the caret and selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocument
    {
        /// <summary>
        /// Inserts text at position as a new Span formatted from a copy of style, so the caller's
        /// StyleDefinition is never modified. The span overload of InsertInternal does the actual
        /// insertion inside one structure change.
        /// </summary>
        private void InsertInternal(string text, StyleDefinition style, DocumentPosition position)
        {
            this.ClearStackIfDirectChange(false);

            // The copy has BasedOn cleared, so the span receives only the values this definition
            // holds itself and nothing inherited from a parent style.
            style = new StyleDefinition(style);
            style.BasedOn = null;
            Span span = new Span();
            span.CopyPropertiesFromStyle(style);

            this.BeginStructureChange();
            // At offset 0, a hyperlink-formatted span keeps its link only if the box at position
            // is a span of the same hyperlink (same URL and target) and a previous sibling span
            // exists. In every other case the hyperlink style is stripped. Example: typing at the
            // very start of a link whose box has no previous sibling span produces plain text.
            if (position.GetCurrentPositionInSpan() == 0 && span.IsHyperlinkInternal)
            {
                SpanLayoutBox spanBefore = position.GetCurrentInlineBox() as SpanLayoutBox;
                SpanLayoutBox spanAfter = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(position.GetCurrentInlineBox(), position.GetCurrentParagraphBox().AssociatedParagraph) as SpanLayoutBox;

                if (spanBefore == null ||
                    spanBefore.AssociatedSpan == null ||
                    !spanBefore.AssociatedSpan.IsHyperlinkInternal ||
                    !(spanBefore.AssociatedSpan.URLInternal == span.URLInternal) ||
                    spanBefore.AssociatedSpan.TargetInternal != span.TargetInternal ||
                    spanAfter == null)
                {
                    span.RemoveHyperlinkStyle();
                }
            }

            this.InsertInternal(text, span, position);
            this.EndStructureChange(true);
        }

        /// <summary>
        /// Wraps one inline in a DocumentFragment so it goes through the same style and list
        /// merging as a full fragment insertion at the caret.
        /// </summary>
        internal void InsertInlinePublicSubstitute(Inline inline)
        {
            this.ClearStackIfDirectChange(false);

            DocumentFragment fragment = new DocumentFragment();
            fragment.Add(inline);

            this.InsertFragmentPublicSubstitute(fragment);
        }

        /// <summary>
        /// Inserts a fragment at the caret after copying the fragment's missing styles and lists
        /// into this document.
        /// </summary>
        internal void InsertFragmentPublicSubstitute(DocumentFragment fragment)
        {
            this.ClearStackIfDirectChange(false);

            // The map is created fresh before FixListStyles fills it and set back to null after
            // the insertion and caret update, so it only holds list id remappings for the current
            // call.
            ListManager.UsedDocumentListIdToNewDocumentListIds = new Dictionary<int, int>();

            // Lists are merged before style definitions. FixListStyles also rewrites ListId on
            // numbering styles using the map it has just filled.
            this.FixListStyles(fragment);
            this.FixStyleDefinitions(fragment);

            this.ClearStackIfDirectChange(false);

            BeginStructureChange();

            InsertFragmentInternal(CaretPosition, fragment, false);
            EndStructureChange(true);

            // Re-anchors the caret to the inline box and in-span offset it reports once the
            // inserted content is in place.
            this.CaretPosition.MoveToInline(this.CaretPosition.GetCurrentInlineBox(), this.CaretPosition.GetCurrentPositionInSpan(), true);

            ListManager.UsedDocumentListIdToNewDocumentListIds = null;
        }

        /// <summary>
        /// Adds a copy of each fragment style whose name the repository lacks. When a style of the
        /// same name already exists, the document's version is kept and the fragment's definition
        /// is dropped. The additions are grouped between BeginStylesUpdate and EndStylesUpdate.
        /// </summary>
        internal void FixStyleDefinitions(DocumentFragment fragment)
        {
            this.BeginStylesUpdate();
            foreach (StyleDefinition style in fragment.Styles.Values)
            {
                StyleDefinition existingStyle = this.StyleRepository.GetValueOrNull(style.Name, true);
                if (existingStyle == null)
                {
                    this.StyleRepository.Add(new StyleDefinition(style));
                }
            }
            this.EndStylesUpdate();
        }

        /// <summary>
        /// Works in three passes: copy missing numbering styles, create or map document lists, then
        /// retarget numbering styles at any lists that were renumbered.
        /// </summary>
        internal void FixListStyles(DocumentFragment fragment)
        {
            foreach (StyleDefinition numberingStyle in fragment.NumberingStyles.Values)
            {
                StyleDefinition existingStyle = this.StyleRepository.GetValueOrNull(numberingStyle.Name, true);

                if (existingStyle == null)
                {
                    this.StyleRepository.Add(new StyleDefinition(numberingStyle));
                }
            }

            // For each fragment list, a NewListOnInsert list gets a brand-new document list built
            // from a copy of its ListStyle, and the id change is recorded. Example: fragment list
            // 3 receives new id 7, so the map becomes {3 → 7}.
            foreach (DocumentList documentList in fragment.DocumentLists.Values)
            {
                ListStyle listStyle = fragment.ListStyles[documentList.StyleId];

                if (documentList.NewListOnInsert)
                {
                    DocumentList list = new DocumentList(new ListStyle(listStyle.ID, listStyle), this, null, true);
                    ListManager.UsedDocumentListIdToNewDocumentListIds.Add(documentList.ID, list.ID);
                }
                else if (!this.DocumentLists.ContainsKey(documentList.ID) || (this.DocumentLists.ContainsKey(documentList.ID) && !this.DocumentLists[documentList.ID].Style.Equals(documentList.Style)))
                {
                    new DocumentList(new ListStyle(listStyle.ID, listStyle), this, documentList.ID);
                }
            }

            // The repository lookup finds the style by name, so this covers numbering styles added
            // in the first pass and also pre-existing ones with the same name. With the map {3 →
            // 7}, a style whose ListId is 3 becomes 7; ids not in the map are left alone.
            foreach (StyleDefinition numberingStyle in fragment.NumberingStyles.Values)
            {
                StyleDefinition existingStyle = this.StyleRepository.GetValueOrNull(numberingStyle.Name, true);
                if (existingStyle != null)
                {
                    if (ListManager.UsedDocumentListIdToNewDocumentListIds.ContainsKey(existingStyle.ParagraphProperties.ListId))
                    {
                        existingStyle.ParagraphProperties.ListId = ListManager.UsedDocumentListIdToNewDocumentListIds[existingStyle.ParagraphProperties.ListId];
                    }
                }
            }
        }

        /// <summary>
        /// Deletes relative to the caret inside one structure change. The deletePrevious flag is
        /// passed through to DeleteInternal unchanged.
        /// </summary>
        internal void DeletePublicSubstitute(bool deletePrevious)
        {
            this.ClearStackIfDirectChange(false);

            BeginStructureChange();

            this.DeleteInternal(deletePrevious );
            EndStructureChange(true);
        }

        internal void DeleteRangePublicSubstitute(SelectionRange range)
        {
            this.ClearStackIfDirectChange(false);

            BeginStructureChange();
            DeleteRangeInternal(range);
            EndStructureChange(true);
        }

        /// <summary>
        /// Builds a temporary selection between the two positions, then deletes each range it
        /// produces through the range overload, one structure change per range.
        /// </summary>
        internal void DeleteRangePublicSubstitute(DocumentPosition fromPosition, DocumentPosition toPosition)
        {
            DocumentSelection selection = new DocumentSelection(this);
            selection.AddSelectionStart(fromPosition);
            selection.AddSelectionEnd(toPosition);

            // The last range's parent start and end positions stop listening for document change
            // events, so they no longer react to the changes the following deletions make.
            if (selection.Ranges.Last != null && selection.Ranges.Last.ParentRange != null)
            {
                selection.Ranges.Last.ParentRange.StartPosition.UnsubscribeFromDocumentChangeEvents();
                selection.Ranges.Last.ParentRange.EndPosition.UnsubscribeFromDocumentChangeEvents();
            }

            // Iterates a copy of the ranges sorted in descending order, so later ranges are
            // deleted before earlier ones and the loop does not enumerate the live collection
            // while deleting.
            foreach (SelectionRange range in selection.Ranges.GetCopy().SortDescending())
            {
                this.DeleteRangePublicSubstitute(range);
            }
        }

        /// <summary>
        /// Finds the inline whose formatting applies at the caret. Annotation markers are skipped:
        /// first backward, and if that runs out, forward from the caret box. When the caret box is
        /// a span, the result is usually that span. The exception is an empty selection, or a caret
        /// at the end of the last range, with the caret at offset 0: the previous sibling span
        /// (markers skipped) is used instead. Example: with the caret at the start of "world" after
        /// "Hello ", the span "Hello " is returned.
        /// </summary>
        private Inline GetCaretInline()

        {

            InlineLayoutBox inlineLayoutBox = this.CaretPosition.GetCurrentInlineBox();
            if (inlineLayoutBox is AnnotationMarkerLayoutBox)
            {
                while (inlineLayoutBox is AnnotationMarkerLayoutBox)
                {
                    inlineLayoutBox = (InlineLayoutBox)DocumentStructureCollection.GetPreviousSiblingForDocumentElement(inlineLayoutBox, inlineLayoutBox.Parent.AssociatedDocumentElement);
                }
                // If no non-marker box exists before the caret, the search restarts at the caret
                // box and goes forward instead.
                if (inlineLayoutBox == null)
                {
                    inlineLayoutBox = this.CaretPosition.GetCurrentInlineBox();
                    while (inlineLayoutBox is AnnotationMarkerLayoutBox)
                    {
                        inlineLayoutBox = (InlineLayoutBox)DocumentStructureCollection.GetNextSiblingForDocumentElement(inlineLayoutBox, inlineLayoutBox.Parent.AssociatedDocumentElement);
                    }
                }
                if (inlineLayoutBox is SpanLayoutBox)
                {
                    return inlineLayoutBox.AssociatedInline;
                }
            }


            // When the box found is not a span (or the search ended at null), the inline of the
            // caret's own current box is returned, whatever its type.
            SpanLayoutBox spanLayoutBox = inlineLayoutBox as SpanLayoutBox;
            if (spanLayoutBox == null)
            {
                InlineLayoutBox box = this.CaretPosition.GetCurrentInlineBox();
                return box.AssociatedInline;
            }



            Span span = (Span)spanLayoutBox.AssociatedDocumentElement;
            //if there is no overwriting and the caret is at the beggining of the span we get the previous span.
            if (this.Selection.IsEmpty || this.Selection.Ranges.Last.EndPosition == this.CaretPosition)
            {
                if (this.CaretPosition.GetCurrentPositionInSpan() == 0)
                {
                    DocumentElement parent = spanLayoutBox.Parent.AssociatedDocumentElement;
                    InlineLayoutBox previousSpan = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(spanLayoutBox, parent) as InlineLayoutBox;
                    while (previousSpan is AnnotationMarkerLayoutBox)
                    {
                        previousSpan = (InlineLayoutBox)DocumentStructureCollection.GetPreviousSiblingForDocumentElement(previousSpan, parent);
                    }
                    if (previousSpan != null && previousSpan is SpanLayoutBox)
                    {
                        span = (Span)previousSpan.AssociatedDocumentElement;
                    }
                }
            }

            return span;
        }


        /// <summary>
        /// This method sets the style, which will be applied on the next inserted element instead of the current style.
        /// </summary>
        /// <param name="styleName">The name of the style.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetCurrentEditingSpanStyleName(string styleName)
        {
            // A non-null name set here replaces CurrentStyleName on the style returned by
            // GetCurrentSpanStyleSingleInline. Passing null stops the override.
            this.currentEditingStyleName = styleName;
        }

        /// <summary>
        /// Layout is measured and arranged first because both paths read layout boxes. The
        /// single-inline path is used when the selection is empty, or when every range starts and
        /// ends in the same inline. Any range crossing inlines switches to the merged path.
        /// </summary>
        internal Span GetCurrentSpanStyle()
        {
            this.EnsureDocumentMeasuredAndArranged();
            bool useCaretPosition = false;
            if (this.Selection.IsEmpty)
            {
                useCaretPosition = true;
            }
            else
            {
                useCaretPosition = true;
                foreach (SelectionRange range in this.Selection.Ranges)
                {
                    useCaretPosition &= range.StartPosition.GetCurrentInline() == range.EndPosition.GetCurrentInline();
                }
            }
            if (useCaretPosition)
            {
                return this.GetCurrentSpanStyleSingleInline();
            }
            else
            {
                return this.GetCurrentSpanStyleMultipleInlines();
            }
        }

        private Span GetCurrentSpanStyleSingleInline()
        {
            // Falls back to a blank span when the caret inline is not a Span. The result is always
            // a new Span copied from the source, so changes to it do not touch the document.
            Span span = (this.GetCaretInline() as Span) ?? new Span();

            Span result = new Span(span);
            StyleDefinition spanStyle;

            Paragraph paragraph = span.Parent as Paragraph;
            // In an empty paragraph, or when the caret inline is a Break, there is no text to read
            // formatting from. The paragraph's symbol properties (the paragraph mark formatting)
            // supply both the style values and the style name instead.
            if (paragraph != null && (paragraph.IsEmpty || span is Break))
            {
                spanStyle = new StyleDefinition(span);
                spanStyle.SpanProperties.CopyAllPropertiesFrom(paragraph.ParagraphProperties.ParagraphSymbolProperties, null, null);
                spanStyle.CurrentStyleName = paragraph.ParagraphProperties.ParagraphSymbolProperties.StyleName;
                result.Properties.CopyPropertiesFrom(paragraph.ParagraphProperties.ParagraphSymbolProperties);
            }
            else
            {
                spanStyle = span.ExtractStyleFromProperties();
            }

            result.Style = spanStyle;
            // The reported style name is the source span's StyleName, even when the values came
            // from the paragraph symbol properties.
            result.Style.Name = span.StyleName;

            if (this.currentEditingStyleName != null)
            {
                result.Style.CurrentStyleName = this.currentEditingStyleName;
            }

            // At the start of a HyperlinkRangeStart, or directly after a HyperlinkRangeEnd, the
            // caret sits outside the link. Its style is dropped and the hyperlink formatting
            // removed.
            DocumentPosition caretPosition = this.CaretPosition;
            if (caretPosition.GetCurrentPositionInSpan() == 0)
            {
                if (caretPosition.GetCurrentInline() is HyperlinkRangeStart)
                {
                    result.Style = null;
                    result.RemoveHyperlinkStyle();
                }
            }

            InlineLayoutBox prevBox = caretPosition.GetPreviousInlineBox();
            if (prevBox != null)
            {
                if (prevBox.AssociatedInline is HyperlinkRangeEnd)
                {
                    result.Style = null;
                    result.RemoveHyperlinkStyle();
                }
            }
           
            // Repeats the boundary check used by InsertInternal, so the formatting reported here
            // matches what inserting text at offset 0 would produce.
            if (caretPosition.GetCurrentPositionInSpan() == 0 && result.IsHyperlinkInternal)
            {
                SpanLayoutBox spanBefore = caretPosition.GetCurrentInlineBox() as SpanLayoutBox;
                SpanLayoutBox spanAfter = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(caretPosition.GetCurrentInlineBox(), caretPosition.GetCurrentParagraphBox().AssociatedParagraph) as SpanLayoutBox;

                if (spanBefore == null ||
                    spanBefore.AssociatedSpan == null ||
                    !spanBefore.AssociatedSpan.IsHyperlinkInternal ||
                    !(spanBefore.AssociatedSpan.URLInternal == result.URLInternal) ||
                    spanBefore.AssociatedSpan.TargetInternal != result.TargetInternal ||
                    spanAfter == null)
                {
                    result.RemoveHyperlinkStyle();
                }
            }

            return result;
        }

        /// <summary>
        /// Merges span formatting across the selected layout boxes. For each property, the first
        /// value seen is kept. A later disagreeing value marks the property as mixed, and mixed
        /// properties are cleared in the result.
        /// </summary>
        private Span GetCurrentSpanStyleMultipleInlines()
        {
            DocumentSelection selection = this.Selection;

            int j = 0;
            bool isLarge = false;

            Span result = new Span();

            Dictionary<IStylePropertyDefinition, object> compiledStyleProperty = new Dictionary<IStylePropertyDefinition, object>();
            HashSet<IStylePropertyDefinition> visitedStyleProperties = new HashSet<IStylePropertyDefinition>();

            Span prevSpan = null;

            // Stops after 1000 boxes and flags the selection as large. In that case every property
            // of the result is cleared rather than reporting a partial merge.
            foreach (InlineLayoutBox inlineLayoutBox in selection.GetSelectedBoxes())
            {
                j++;
                if (j > 1000)
                {
                    isLarge = true;
                    break;
                }

                Span span = inlineLayoutBox.AssociatedDocumentElement as Span;
                if (span != null)
                {
                    // Consecutive boxes of the same span, for example one span wrapped over
                    // several lines, are compared only once.
                    if (span != prevSpan)
                    {
                        foreach (StylePropertyBase stylePropertyBase in span.Properties.StyleProperties)
                        {
                            IStylePropertyDefinition propertyDefinition = stylePropertyBase.PropertyDefinition;

                            if (visitedStyleProperties.Contains(propertyDefinition))
                            {
                                continue;
                            }

                            object propertyValue = stylePropertyBase.GetValueAsObject(null);
                            if (compiledStyleProperty.ContainsKey(propertyDefinition))
                            {
                                object compiledPropertyValue;

                                if (compiledStyleProperty.TryGetValue(propertyDefinition, out compiledPropertyValue))
                                {
                                    // Values differ when exactly one is null, or when they are
                                    // unequal, except that doubles within DoubleUtil.AreClose
                                    // tolerance count as equal. Example: font sizes 12 and
                                    // 12.0000001 merge to 12, while 12 and 14 mark the size as
                                    // mixed.
                                    if ((compiledPropertyValue == null && propertyValue != null || compiledPropertyValue != null && propertyValue == null) ||
                                        compiledPropertyValue != null && !compiledPropertyValue.Equals(propertyValue) && !(compiledPropertyValue is double && DoubleUtil.AreClose((double)compiledPropertyValue, (double)propertyValue)))
                                    {
                                        visitedStyleProperties.Add(propertyDefinition);
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                compiledStyleProperty.Add(propertyDefinition, propertyValue);
                            }
                        }
                    }
                }
                prevSpan = span;
            }

            // With no spans in the selection nothing was compiled, and a default Span is returned.
            // Otherwise each result property is set to its shared value, or cleared if mixed or if
            // the scan stopped early.
            if (compiledStyleProperty.Count != 0)
            {
                foreach (StylePropertyBase stylePropertyBase in result.Properties.StyleProperties)
                {
                    if (!isLarge && !visitedStyleProperties.Contains(stylePropertyBase.PropertyDefinition))
                    {
                        stylePropertyBase.SetValue(compiledStyleProperty[stylePropertyBase.PropertyDefinition]);
                    }
                    else
                    {
                        stylePropertyBase.ClearValue();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reports paragraph formatting. With no selection, it returns a copy of the caret's
        /// paragraph carrying its extracted style. With a selection, property values are merged
        /// across paragraphs the same way as for spans, but without a tolerance for doubles.
        /// </summary>
        internal Paragraph GetCurrentParagraphStyle()
        {
            this.EnsureDocumentMeasuredAndArranged();

            DocumentSelection selection = this.Selection;
            if (selection.IsEmpty)
            {
                Paragraph paragraph = this.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
                Paragraph result = new Paragraph(paragraph);
                result.Style = paragraph.ExtractStyleFromProperties();
                return result;
            }
            int j = 0;
            bool isLarge = false;

            Paragraph result2 = new Paragraph();
            Dictionary<IStylePropertyDefinition, object> compiledStyle = new Dictionary<IStylePropertyDefinition, object>();

            HashSet<IStylePropertyDefinition> visitedStyles = new HashSet<IStylePropertyDefinition>();

            foreach (SelectionRange selectionRange in selection.Ranges)
            {
                Paragraph startParagraph = selectionRange.StartPosition.GetCurrentParagraphBox().AssociatedParagraph;
                Paragraph endParagraph = selectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph;
                // The walk runs from each range's start paragraph through NextSibling up to, but
                // excluding, the paragraph after the end paragraph. It also stops when the sibling
                // chain ends in null.
                endParagraph = endParagraph.NextSibling as Paragraph;

                while (startParagraph != endParagraph && startParagraph != null)
                {
                    j++;
                    // The limit of 30 paragraphs is shared by all ranges. Once exceeded, each
                    // remaining range breaks on its first paragraph and all merged values are
                    // cleared.
                    if (j > 30)
                    {
                        isLarge = true;
                        break;
                    }
                    foreach (StylePropertyBase stylePropertyBase in startParagraph.Properties.StyleProperties)
                    {
                        IStylePropertyDefinition propertyDefinition = stylePropertyBase.PropertyDefinition;
                        if (visitedStyles.Contains(propertyDefinition))
                        {
                            continue;
                        }

                        object propertyValue = stylePropertyBase.GetValueAsObject(null);

                        object compiledStyleValue;
                        if (compiledStyle.TryGetValue(propertyDefinition, out compiledStyleValue))
                        {
                            if ((compiledStyleValue == null && propertyValue != null || compiledStyleValue != null && propertyValue == null) ||
                                compiledStyleValue != null && !compiledStyleValue.Equals(propertyValue))
                            {
                                visitedStyles.Add(propertyDefinition);
                            }
                        }
                        else
                        {
                            compiledStyle.Add(stylePropertyBase.PropertyDefinition, propertyValue);
                        }
                    }

                    // Once ListId is mixed, a paragraph that belongs to a different list sets the
                    // recorded id to -1. A paragraph outside any list (-1) does not change it.
                    // Example: list 2 then list 5 gives -1, while list 2 then a plain paragraph
                    // keeps 2.
                    int listId = startParagraph.ListId;
                    if (visitedStyles.Contains(Paragraph.ListIdProperty) && listId != -1 && listId != (int)compiledStyle[Paragraph.ListIdProperty])
                    {
                        compiledStyle[Paragraph.ListIdProperty] = -1;
                    }
                    startParagraph = startParagraph.NextSibling as Paragraph;
                }
            }

            if (compiledStyle.Count != 0)
            {
                foreach (StylePropertyBase stylePropertyBase in result2.Properties.StyleProperties)
                {
                    if (!isLarge && !visitedStyles.Contains(stylePropertyBase.PropertyDefinition))
                    {
                        stylePropertyBase.SetValue(compiledStyle[stylePropertyBase.PropertyDefinition]);
                    }
                    else
                    {
                        stylePropertyBase.ClearValue();
                    }
                }
            }

            // ListId is written from the recorded value even when it was cleared as mixed or the
            // scan stopped early, so the result reports -1 or the single list id found.
            result2.SetPropertyValue(Paragraph.ListIdProperty, compiledStyle[Paragraph.ListIdProperty]);

            return result2;
        }


        /// <summary>
        /// Inserts a standalone marker at the caret as one structure change.
        /// </summary>
        internal void InsertAnnotationMarker(AnnotationMarkerBase marker)
        {
            this.ClearStackIfDirectChange(false);

            BeginStructureChange();

            InsertInlineInternal(marker);

            EndStructureChange(false);
        }

        internal void DeleteAnnotationMarker(AnnotationMarkerBase marker)
        {
            this.ClearStackIfDirectChange(false);

            BeginStructureChange();
            this.RemoveAnnotationMarkerLayoutBox((AnnotationMarkerLayoutBox)marker.FirstLayoutBox);

            EndStructureChange(false);
        }

        /// <summary>
        /// Inserts a paired start and end marker around a range, as one structure change. The end
        /// is paired with the start before either is inserted.
        /// </summary>
        internal void InsertAnnotationRange(DocumentPosition startPosition, DocumentPosition endPosition, AnnotationRangeStart annotationStart, AnnotationRangeEnd annotationEnd)
        {
            this.ClearStackIfDirectChange(false);

            this.BeginStructureChange();
            annotationEnd.PairWithStart(annotationStart);

            // Positions are put in document order, so callers may pass them either way round.
            if (startPosition > endPosition)
            {
                TelerikUtils.Swap(ref startPosition, ref endPosition);
            }

            // New DocumentPosition instances are used, so the caret moves and insertions below do
            // not act on the caller's objects.
            startPosition = new DocumentPosition(startPosition, true);
            endPosition = new DocumentPosition(endPosition, true);

            // The start marker goes in first. Position validation is suspended while the caret
            // moves to the end position and the end marker is inserted, then resumed.
            CaretPosition.MoveToPosition(startPosition);
            InsertInlineInternal(annotationStart);
            CaretPosition.SuspendPositionValidation();

            CaretPosition.MoveToPosition(endPosition);
            InsertInlineInternal(annotationEnd);
            CaretPosition.ResumePositionValidation();

            EndStructureChange(true);
        }

        /// <summary>
        /// Removes a marker's layout box. The previous sibling span is captured before removal, so
        /// same-style spans that the marker separated can then be merged.
        /// </summary>
        private void RemoveAnnotationMarkerLayoutBox(AnnotationMarkerLayoutBox annotationMarkerBox)
        {
            SpanLayoutBox previous = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(annotationMarkerBox, null) as SpanLayoutBox;
            annotationMarkerBox.Remove();

            if (previous != null)
            {
                this.MergeSpansWithSameStyle(previous);
            }
        }

        /// <summary>
        /// Removes both markers of a range. The end is read from the start before anything is
        /// removed.
        /// </summary>
        internal void DeleteAnnotationRangePublicSubstitute(AnnotationRangeStart annotationStart)
        {
            this.ClearStackIfDirectChange(false);

            this.BeginStructureChange();

            AnnotationRangeEnd annotationEnd = annotationStart.End;

            this.RemoveAnnotationMarkerLayoutBox((AnnotationMarkerLayoutBox)annotationStart.FirstLayoutBox);
            this.RemoveAnnotationMarkerLayoutBox((AnnotationMarkerLayoutBox)annotationEnd.FirstLayoutBox);
            this.EndStructureChange(true);
        }

        /// <summary>
        /// The Comment object is attached to the end marker, while the start marker is returned to
        /// the caller as the handle for the range.
        /// </summary>
        internal CommentRangeStart InsertCommentPublicSubstitute(DocumentPosition startPosition, DocumentPosition endPosition, Comment comment)
        {
            CommentRangeStart start = new CommentRangeStart();
            CommentRangeEnd end = new CommentRangeEnd();
            end.Comment = comment;

            this.InsertAnnotationRange(startPosition, endPosition, start, end);

            return start;
        }

        /// <summary>
        /// With no selection, the range is the word around the caret. Otherwise it is the last
        /// selection range, or that range's parent when it has one. Both outputs are new positions,
        /// so the caller can move them freely.
        /// </summary>
        internal void GetCommentStartEndPosition(out DocumentPosition startPosition, out DocumentPosition endPosition)
        {
            startPosition = null;
            endPosition = null;
            if (this.Selection.IsEmpty)
            {
                startPosition = new DocumentPosition(this.CaretPosition, true);
                endPosition = new DocumentPosition(this.CaretPosition, true);
                startPosition.MoveToCurrentWordStart();
                endPosition.MoveToCurrentWordEnd();
            }
            else
            {
                SelectionRange range = this.Selection.Ranges.Last;
                if (range.ParentRange != null)
                {
                    range = range.ParentRange;
                }
                startPosition = new DocumentPosition(range.StartPosition, true);
                endPosition = new DocumentPosition(range.EndPosition, true);
            }
        }

        /// <summary>
        /// Finds the next comment, starting from the caret, or from the end of the last selection
        /// range, to which the caret is actually moved. The box at the caret is checked first, so a
        /// comment end right there is found. The start of the matching comment is returned, or null
        /// if there is none. Validation is resumed in finally, on every return path.
        /// </summary>
        public CommentRangeStart GetNextComment()
        {
            this.CaretPosition.SuspendPositionValidation();
            try
            {
                if (!this.Selection.IsEmpty)
                {
                    this.CaretPosition.MoveToPosition(this.Selection.Ranges.Last.EndPosition);
                }

                InlineLayoutBox inlineBox = this.CaretPosition.GetCurrentInlineBox();
                while (inlineBox != null)
                {
                    if (inlineBox.AssociatedInline is CommentRangeEnd)
                    {
                        break;
                    }

                    inlineBox = (InlineLayoutBox)DocumentStructureCollection.GetNextElementOfType(inlineBox, typeof(AnnotationMarkerLayoutBox));
                }

                if (inlineBox == null)
                {
                    return null;
                }

                CommentRangeEnd comment = inlineBox.AssociatedInline as CommentRangeEnd;
                if (comment == null)
                {
                    return null;
                }

                return (CommentRangeStart)comment.Start;
            }
            finally
            {
                this.CaretPosition.ResumePositionValidation();
            }
        }

        /// <summary>
        /// Searches backward for a CommentRangeStart. The do-while skips the box at the caret, or
        /// at the start of the last selection range, to which the caret is moved first. Returns
        /// null when no earlier comment start exists.
        /// </summary>
        public CommentRangeStart GetPreviousComment()
        {
            this.CaretPosition.SuspendPositionValidation();
            try
            {
                if (!this.Selection.IsEmpty)
                {
                    this.CaretPosition.MoveToPosition(this.Selection.Ranges.Last.StartPosition);
                }


                InlineLayoutBox inlineBox = this.CaretPosition.GetCurrentInlineBox();

                do
                {
                    inlineBox = (InlineLayoutBox)DocumentStructureCollection.GetPreviousElementOfType(inlineBox, typeof(AnnotationMarkerLayoutBox));
                }
                while (inlineBox != null && !(inlineBox.AssociatedInline is CommentRangeStart));

                if (inlineBox == null)
                {
                    return null;
                }

                CommentRangeStart comment = inlineBox.AssociatedInline as CommentRangeStart;
                return comment;
            }
            finally
            {
                this.CaretPosition.ResumePositionValidation();
            }
        }

        /// <summary>
        /// Scans every CommentRangeEnd in the document and returns the start paired with the first
        /// one holding this comment, or null if none does.
        /// </summary>
        public CommentRangeStart GetCommentRangeStartByComment(Comment comment)
        {
            CommentRangeStart commentRangeStart = null;
            foreach (CommentRangeEnd commentRangeEnd in this.EnumerateChildrenOfType<CommentRangeEnd>())
            {
                if (commentRangeEnd.Comment == comment)
                {
                    commentRangeStart = (CommentRangeStart)commentRangeEnd.Start;
                    break;
                }
            }

            return commentRangeStart;
        }

        public void GoToComment(Comment comment)
        {
            CommentRangeStart commentStart = this.GetCommentRangeStartByComment(comment);
            if (commentStart != null)
            {
                this.GoToComment(commentStart);
            }
        }

        /// <summary>
        /// The caret goes to the comment's end marker and one step past it, so it sits just after
        /// the range. The selection is then replaced by the whole annotation range.
        /// </summary>
        public void GoToComment(CommentRangeStart commentRangeStart)
        {
            this.CaretPosition.SuspendPositionValidation();
            try
            {
                this.CaretPosition.MoveToStartOfDocumentElement(commentRangeStart.End);
                this.CaretPosition.MoveToNext();
            }
            finally
            {
                this.CaretPosition.ResumePositionValidation();
            }

            this.Selection.Clear();
            this.Selection.SelectAnnotationRange(commentRangeStart);
        }

        /// <summary>
        /// Returns the comment found, or null with the caret and selection left unchanged.
        /// </summary>
        public CommentRangeStart GoToPreviousComment()
        {
            CommentRangeStart commentStart = this.GetPreviousComment();
            if (commentStart != null)
            {
                this.GoToComment(commentStart);
            }
            return commentStart;
        }

        public CommentRangeStart GoToNextComment()
        {
            CommentRangeStart commentStart = this.GetNextComment();
            if (commentStart != null)
            {
                this.GoToComment(commentStart);
            }
            return commentStart;
        }

        

        /// <summary>
        /// Each note insertion runs through ExecuteDirectChange as a lambda that calls the editor
        /// and returns true.
        /// </summary>
        internal void InsertFootnotePublicSubstitute()
        {
            this.ExecuteDirectChange(() =>
            {
                this.documentEditor.InsertFootnote();

                return true;
            });
        }

        internal void InsertFootnotePublicSubstitute(Note footnote)
        {
            this.ExecuteDirectChange(() =>
            {
                this.documentEditor.InsertFootnote(footnote);

                return true;
            });
        }

        internal void InsertEndnotePublicSubstitute()
        {
            this.ExecuteDirectChange(() =>
            {

                this.documentEditor.InsertEndnote();

                return true;
            });
        }

        internal void InsertEndnotePublicSubstitute(Note endnote)
        {
            this.ExecuteDirectChange(() =>
            {

                this.documentEditor.InsertEndnote(endnote);

                return true;
            });
        }

        public void GoToNextFootnote()
        {
            this.GoToNextAnnotation<FootnoteRangeStart>();
        }

        public void GoToPreviousFootnote()
        {
            this.GoToPreviousAnnotation<FootnoteRangeStart>();
        }

        public void GoToNextEndnote()
        {
            this.GoToNextAnnotation<EndnoteRangeStart>();
        }

        public void GoToPreviousEndnote()
        {
            this.GoToPreviousAnnotation<EndnoteRangeStart>();
        }

        /// <summary>
        /// Steps through annotation marker boxes until one whose inline is a T. The do-while skips
        /// the box at the caret itself. When a match is found, the caret moves to its offset 0;
        /// otherwise the caret stays where it was.
        /// </summary>
        private void GoToNextAnnotation<T>()
        {
            InlineLayoutBox inlineBox = this.CaretPosition.GetCurrentInlineBox();

            do
            {
                inlineBox = (InlineLayoutBox)DocumentStructureCollection.GetNextElementOfType(inlineBox, typeof(AnnotationMarkerLayoutBox));
            }
            while (inlineBox != null && !(inlineBox.AssociatedInline is T));

            if (inlineBox != null)
            {
                this.CaretPosition.MoveToInline(inlineBox, 0);
            }
        }

        private void GoToPreviousAnnotation<T>()
        {
            InlineLayoutBox inlineBox = this.CaretPosition.GetCurrentInlineBox();

            do
            {
                inlineBox = (InlineLayoutBox)DocumentStructureCollection.GetPreviousElementOfType(inlineBox, typeof(AnnotationMarkerLayoutBox));
            }
            while (inlineBox != null && !(inlineBox.AssociatedInline is T));

            if (inlineBox != null)
            {
                this.CaretPosition.MoveToInline(inlineBox, 0);
            }
        }

        /// <summary>
        /// Moves the caret to the end of the revision's range with validation suspended. It then
        /// replaces the selection with that range and splits it with SplitSelectionRanges.
        /// </summary>
        public void GoToRevision(Revision revision)
        {
            this.CaretPosition.SuspendPositionValidation();
            try
            {
                this.CaretPosition.MoveToPosition(revision.SelectionRange.EndPosition);
            }
            finally
            {
                this.CaretPosition.ResumePositionValidation();
            }

            this.Selection.Clear();
            this.Selection.AddSelectionRange(revision.SelectionRange);
            this.Selection.Ranges.SplitSelectionRanges();
        }

        public Revision GoToPreviousRevision()
        {
            Revision revision = this.GetPreviousRevision();
            if (revision != null)
            {
                this.GoToRevision(revision);
            }
            return revision;
        }

        public Revision GoToNextRevision()
        {
            Revision revision = this.GetNextRevision();
            if (revision != null)
            {
                this.GoToRevision(revision);
            }
            return revision;
        }

        /// <summary>
        /// Returns the revision under the caret, or under the start of the last selection range.
        /// The early break relies on the cache listing revisions in start order. A paragraph
        /// revision matches only at its exact start, and a table revision matches anywhere in its
        /// inclusive range. Any revision that RevisionMatchesSelection accepts is returned at once.
        /// Failing all that, the last revision seen that contains the position is returned, or
        /// null.
        /// </summary>
        public Revision GetCurrentRevision()
        {
            this.revisionsCache.AssureValid();
            DocumentPosition position = this.CaretPosition;
            if (!this.Selection.IsEmpty)
            {
                position = this.Selection.Ranges.Last.StartPosition;
            }

            List<Revision> parentRevisions = new List<Revision>();

            foreach (Revision revision in this.revisionsCache.Revisions)
            {
                if (revision.SelectionRange.StartPosition > position)
                {
                    break;
                }
                if (revision.Type == RevisionType.Paragraph)
                {
                    if (revision.SelectionRange.StartPosition == position)
                    {
                        return revision;
                    }
                }
                else if (revision.Type == RevisionType.Table)
                {
                    if (position >= revision.SelectionRange.StartPosition && position <= revision.SelectionRange.EndPosition)
                    {
                        return revision;
                    }
                }

                if (this.RevisionMatchesSelection(revision))
                {
                    return revision;
                }
                if (revision.SelectionRange.ContainsPosition(position))
                {
                    parentRevisions.Add(revision);
                }
            }

            Revision lastRevision = parentRevisions.LastOrDefault();
            return lastRevision;
        }

        /// <summary>
        /// Returns the first cached revision starting at or after the caret, or after the start of
        /// the last selection range. It skips any revision RevisionMatchesSelection accepts, and
        /// returns null when no such revision exists.
        /// </summary>
        public Revision GetNextRevision()
        {
            Revision nextRevision = null;
            this.revisionsCache.AssureValid();
            DocumentPosition position = this.CaretPosition;
            if (!this.Selection.IsEmpty)
            {
                position = this.Selection.Ranges.Last.StartPosition;
            }

            foreach (Revision revision in this.revisionsCache.Revisions)
            {
                SelectionRange selectionRange = revision.SelectionRange;
                if (position <= selectionRange.StartPosition && !this.RevisionMatchesSelection(revision))
                {
                    nextRevision = revision;
                    break;
                }
            }

            return nextRevision;
        }
    }
}
