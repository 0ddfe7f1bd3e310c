/*
 * Implements the document's low-level editing operations, working directly on layout boxes and
 * document elements. Text is split on vertical tabs, and each tab becomes a line-break inline
 * placed at the caret. Each piece of text then either grows an adjacent span box whose style
 * matches or becomes a new span box. Fragment insertion merges the first paragraph's children into
 * the current paragraph and inserts whole blocks after it; the last paragraph is merged or
 * inserted whole depending on whether it is closed, and annotation markers are re-paired in a
 * finally block. Section breaks insert a newline and then split the section container, while deep
 * copies and list fixing rebind lists and styles to the target document.
 */
#pragma warning disable 1591
namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using Telerik.Windows.Documents.Commands;
    using Telerik.Windows.Documents.DocumentStructure;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Lists;
    using Telerik.Windows.Documents.Model.Notes;
    using Telerik.Windows.Documents.Model.Styles;
    using Telerik.Windows.Documents.Selection;
    using Telerik.Windows.Documents.UI.TextDecorations;

    /// <summary>
    /// A rich text document.
    /// </summary>
    public partial class RadDocument : DocumentElement, ISupportShouldSerialize, ISupportInitialize, INotifyPropertyChanged
    {
        /// <summary>
        /// Inserts an inline before the layout box at the caret. If the caret is inside a span box,
        /// the box is first split at the caret offset so the inline lands between the two halves.
        /// All of the inline's layout boxes are then added before the current box, measurement is
        /// invalidated up to the root, and a span is merged with neighbouring spans of the same
        /// style.
        /// </summary>
        private void InsertInlineInternal(Inline inline)
        {
            // Merges the layout containers from the document's first child box before the caret's
            // boxes are looked up; the text and fragment paths do the same.
            this.DocumentLayoutBox.DocumentCollection.MergeContainers(this.DocumentLayoutBox.ChildLayoutBoxes.First);

            // Works on a separate position built from the caret, so the lookups below do not move
            // the caret itself.
            DocumentPosition position = new DocumentPosition(this.CaretPosition);
            InlineLayoutBox currInline = position.GetCurrentInlineBox();
            SpanLayoutBox currInlineAsSpan = currInline as SpanLayoutBox;

            if (currInlineAsSpan != null)
            {
                SpanLayoutBox prevInlineParent = currInlineAsSpan;
                // An offset above zero means the caret is inside the span's text. For example,
                // with the caret after "ab" in "abcd" the offset is 2, the box is split into "ab"
                // and "cd", and the "cd" box becomes the box the inline is inserted before.
                if (position.GetCurrentPositionInSpan() > 0)
                {
                    currInlineAsSpan.SplitSpanByIndex(position.GetCurrentPositionInSpan(), false);
                    currInlineAsSpan = currInline.GetNextSiblingForDocumentElement(currInline.Parent.AssociatedDocumentElement) as SpanLayoutBox;
                    prevInlineParent = currInline.GetNextSiblingForDocumentElement(currInline.Parent.AssociatedDocumentElement) as SpanLayoutBox;
                    currInline = currInlineAsSpan;
                }

                // When this holds, the target box and the boxes after it that still share its Span
                // get a separate Span copy, so the inserted inline separates two distinct Span
                // elements.
                if (prevInlineParent != null && currInlineAsSpan.AssociatedSpan == prevInlineParent.AssociatedSpan)
                {
                    this.LinkSpanLayoutBoxesWithSameAssociatedSpan(prevInlineParent);
                }
            }

            // Makes sure the inline has a first layout box before its associated boxes are
            // collected.
            inline.EnsureFirstLayoutBox();

            IEnumerable<InlineLayoutBox> linkedLayoutBoxes = inline.GetAssociatedLayoutBoxes().Cast<InlineLayoutBox>();

            foreach (InlineLayoutBox layoutBox in linkedLayoutBoxes)
            {
                // Every box is added before the same currInline, so the boxes keep their
                // enumeration order: adding A and then B before C yields A, B, C.
                layoutBox.DocumentCollection.AddLeafSiblingBefore(currInline, layoutBox);
            }

            currInline.InvalidateMeasureUpToTheRoot();

            // Only spans take part in merging; the cast relies on a Span's first layout box being
            // a SpanLayoutBox.
            if (inline is Span)
            {
                this.MergeSpansWithSameStyle((SpanLayoutBox)inline.FirstLayoutBox);
            }
        }

        /// <summary>
        /// Inserts the text at the caret, styled from selectedSpanStyle, into a fresh Span when a
        /// new span box is needed.
        /// </summary>
        private void InsertInternal(string text, Span selectedSpanStyle)
        {
            this.InsertInternal(text, selectedSpanStyle, this.CaretPosition);
        }

        /// <summary>
        /// Passes the span both as the instance to attach and as the style source, so a new box
        /// created for the text is associated with this same Span object.
        /// </summary>
        private void InsertSpanInternal(Span span, DocumentPosition positionToInsert)
        {
            this.InsertInternal(span.Text, span, span, positionToInsert);
        }

        private void InsertInternal(string text, Span selectedSpanStyle, DocumentPosition positionToInsert)
        {
            this.InsertInternal(text, new Span(), selectedSpanStyle, positionToInsert);
        }

        /// <summary>
        /// Splits the text on the vertical tab character (U+000B). Each tab between pieces becomes
        /// a line break, and empty pieces are skipped. For example, "ab", tab, "cd" inserts "ab", a
        /// line break and then "cd", while a lone tab inserts only a line break. The line break is
        /// inserted at the caret through InsertInlineInternal, not at positionToInsert. The same
        /// newSpanInstance is passed for every piece.
        /// </summary>
        private void InsertInternal(string text, Span newSpanInstance, Span selectedSpanStyle, DocumentPosition positionToInsert)
        {
            string[] splittedText = text.Split('\u000B');

            for (int i = 0; i < splittedText.Length; i++)
            {
                string currentText = splittedText[i];

                if (i > 0)
                {
                    this.InsertVerticalTabAsLineBreak();
                }

                if (!string.IsNullOrEmpty(currentText))
                {
                    this.InsertTextInternal(currentText, newSpanInstance, selectedSpanStyle, positionToInsert);
                }
            }
        }

        /// <summary>
        /// Inserts text without line-break handling, choosing among four outcomes in order. Inside
        /// a span whose style matches, the text goes straight into that box. Otherwise it is
        /// appended to a writable previous span box of the same style, or prepended to a writable
        /// current span box of the same style. If neither applies, a new span box is created before
        /// the current box. On the normal paths, positionToInsert ends up just after the inserted
        /// text.
        /// </summary>
        private void InsertTextInternal(string text, Span newSpanInstance, Span selectedSpanStyle, DocumentPosition positionToInsert)
        {
            this.DocumentLayoutBox.DocumentCollection.MergeContainers(this.DocumentLayoutBox.ChildLayoutBoxes.First);

            DocumentPosition position = new DocumentPosition(positionToInsert);

            // From here on the method works with a copy of the style span. A null style stays null
            // and is resolved later from neighbouring boxes.
            if (selectedSpanStyle != null)
            {
                selectedSpanStyle = new Span(selectedSpanStyle);
            }

            InlineLayoutBox currInline = position.GetCurrentInlineBox();
            SpanLayoutBox currInlineAsSpan = currInline as SpanLayoutBox;

            // The previous sibling inside the same parent element, or null when there is none or
            // it is not a span box.
            SpanLayoutBox prevInline = currInline.GetPreviousSiblingForDocumentElement(currInline.Parent.AssociatedDocumentElement) as SpanLayoutBox;
            SpanLayoutBox newInline = currInlineAsSpan;

            // Hyperlink text may not contain paragraph ENTER symbols. If nothing is left after
            // removing them, the method returns without inserting anything and leaves
            // positionToInsert where it was.
            if (selectedSpanStyle != null && selectedSpanStyle.IsHyperlinkInternal)
            {
                text = text.Replace(FormattingSymbolLayoutBox.ENTER, string.Empty);

                if (string.IsNullOrEmpty(text))
                {
                    return;
                }
            }

            // The caret is inside a span. A different requested style splits the box, so the text
            // falls through to the later branches with the left half as prevInline. Otherwise the
            // text is written into the box at the caret offset; for example, inserting "X" at
            // offset 2 of "abcd" gives "abXcd". This path is also taken when no style was given.
            if (currInlineAsSpan != null && position.GetCurrentPositionInSpan() > 0)
            {
                if (selectedSpanStyle != null && !currInlineAsSpan.AssociatedSpan.HasSameStyleIgnoreStyle(selectedSpanStyle))
                {
                    currInlineAsSpan.SplitSpanByIndex(position.GetCurrentPositionInSpan(), false);
                    prevInline = currInlineAsSpan;
                    currInlineAsSpan = (SpanLayoutBox)currInlineAsSpan.GetNextSibling();
                    newInline = currInlineAsSpan;
                    currInline = currInlineAsSpan;
                }
                else
                {
                    newInline = currInlineAsSpan;
                    // The position is anchored to the next formatting symbol while the box's text
                    // changes, then released and used to move positionToInsert after the new text.
                    position.AnchorToNextFormattingSymbol();
                    newInline.Update(newInline.Text.Insert(position.GetCurrentPositionInSpan(), text));
                    position.RemoveAnchorFromNextFormattingSymbol();
                    positionToInsert.MoveToInline(position.GetCurrentSpanBox(), position.GetCurrentPositionInSpan(), false);
                    return;
                }
            }

            // No style was requested, so the text inherits the previous span box's Span or,
            // failing that, the current one's.
            if (selectedSpanStyle == null)
            {
                if (prevInline != null)
                {
                    selectedSpanStyle = prevInline.AssociatedSpan;
                }
                else
                {
                    selectedSpanStyle = currInlineAsSpan.AssociatedSpan;
                }
            }

            position.AnchorToNextFormattingSymbol();

            bool prevHasSameStyle = prevInline != null ? prevInline.AssociatedSpan.HasSameStyleIgnoreStyle(selectedSpanStyle) : false;
            bool currHasSameStyle = currInlineAsSpan != null ? currInlineAsSpan.AssociatedSpan.HasSameStyleIgnoreStyle(selectedSpanStyle) : false;
            // Unlike the two flags above, this compares the previous and current boxes with each
            // other, not with the requested style.
            bool isSelectedSameAsBefore = prevInline != null && currInlineAsSpan != null && prevInline.AssociatedSpan.HasSameStyleIgnoreStyle(currInlineAsSpan.AssociatedSpan);

            // Appends to the previous span box, for example "ab" + "cd" gives "abcd". The current
            // box is then merged with any neighbours of the same style.
            if (prevInline != null && !prevInline.IsReadonly && prevHasSameStyle != false)
            {
                prevInline.Update(prevInline.Text + text);

                this.MergeSpansWithSameStyle(currInlineAsSpan);

                // Text ending with a formatting symbol clears the stored spell-check result of the
                // following span box. When the current box is an annotation marker, the result of
                // the box after that marker is cleared instead.
                if (FormattingSymbolsDetector.TextEndsWithFormattingSymbol(text))
                {
                    if (currInlineAsSpan != null)
                    {
                        currInlineAsSpan.SpellCheckResult = null;
                    }
                    else if (currInline is AnnotationMarkerLayoutBox)
                    {
                        SpanLayoutBox nextBox = currInline.GetNextSibling() as SpanLayoutBox;

                        if (nextBox != null)
                        {
                            nextBox.SpellCheckResult = null;
                        }
                    }

                    // A lone ENTER also takes the requested style as the paragraph symbol
                    // properties of the paragraph holding the previous span.
                    if (text == FormattingSymbolLayoutBox.ENTER)
                    {
                        SetParagraphSymbolProperties(prevInline.AssociatedSpan, selectedSpanStyle);
                    }
                }
            }
            else if (currInlineAsSpan != null && !currInlineAsSpan.IsReadonly && currHasSameStyle != false)
            {
                // Prepends to the current box, for example "ab" before "cd" gives "abcd". Merging
                // then starts from the box now before it.
                currInlineAsSpan.Update(text + currInlineAsSpan.Text);
                currInlineAsSpan = currInlineAsSpan.GetPreviousSibling() as SpanLayoutBox;

                this.MergeSpansWithSameStyle(currInlineAsSpan);
            }
            else
            {
                // A new span box is needed. A style flag that is true at this point means the
                // matching neighbour was read-only, so the new box shares that neighbour's Span.
                // Otherwise it gets newSpanInstance with the requested style's properties and
                // becomes that Span's first layout box.
                newInline = new SpanLayoutBox(null, currInline.DocumentCollection);

                if (prevHasSameStyle)
                {
                    newInline.AssociatedSpan = prevInline.AssociatedSpan;
                }
                else if (currHasSameStyle)
                {
                    newInline.AssociatedSpan = currInlineAsSpan.AssociatedSpan;
                }
                else
                {
                    // The neighbours match each other but not the new text, so the current run
                    // gets its own Span copy before the new box is placed between them.
                    if (isSelectedSameAsBefore)
                    {
                        this.LinkSpanLayoutBoxesWithSameAssociatedSpan(currInlineAsSpan);
                    }

                    newInline.AssociatedSpan = newSpanInstance;
                    newSpanInstance.CopyPropertiesFrom(selectedSpanStyle);
                    newSpanInstance.FirstLayoutBox = newInline;
                }

                currInline.DocumentCollection.AddLeafSiblingBefore(currInline, newInline);

                // The text is set only after the box has been placed in the collection.
                newInline.Update(text, true);
            }

            position.RemoveAnchorFromNextFormattingSymbol();
            // Moves positionToInsert to the recalculated spot after the inserted text.
            positionToInsert.MoveToInline(position.GetCurrentInlineBox(), position.GetCurrentPositionInSpan(), false);
        }

        /// <summary>
        /// Builds a line-break Break whose layout box shows the vertical-tab formatting symbol, and
        /// inserts it at the caret.
        /// </summary>
        private void InsertVerticalTabAsLineBreak()
        {
            Break verticalTabAsBreak = new Break(BreakType.LineBreak);
            verticalTabAsBreak.FirstLayoutBox = new FormattingSymbolLayoutBox(verticalTabAsBreak, null, FormattingSymbols.VerticalTab);

            this.InsertInlineInternal(verticalTabAsBreak);
        }

        /// <summary>
        /// Replaces the paragraph symbol properties with the span's properties. An ImeLine
        /// underline is not carried over: its decoration and colour values are cleared again. A
        /// null parent is skipped, and the cast expects any non-null parent to be a Paragraph.
        /// </summary>
        private static void SetParagraphSymbolProperties(Span span, Span selectedSpanStyle)
        {
            Paragraph par = (Paragraph)span.Parent;

            if (par != null)
            {
                par.ParagraphProperties.ParagraphSymbolProperties.ClearProperties();
                par.ParagraphProperties.ParagraphSymbolProperties.CopyPropertiesFrom(selectedSpanStyle.Properties);

                if (selectedSpanStyle.UnderlineDecoration == Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders.UnderlineTypes.ImeLine)
                {
                    par.ParagraphProperties.ParagraphSymbolProperties.underlineDecorationProperty.ClearValue();
                    par.ParagraphProperties.ParagraphSymbolProperties.underlineColorProperty.ClearValue();
                }
            }
        }

        /// <summary>
        /// Gives currentSpanBox and the sibling boxes after it a new copy of their shared Span. The
        /// walk stops at the first box that has another Span, is not a span box, or is associated
        /// with a break. For example, with boxes B1, B2 and B3 all on Span S, calling this on B2
        /// moves B2 and B3 to a new Span S2 while B1 keeps S. The old Span is then asked to drop a
        /// first layout box that no longer refers to it.
        /// </summary>
        private void LinkSpanLayoutBoxesWithSameAssociatedSpan(SpanLayoutBox currentSpanBox)
        {
            Span oldSpan = currentSpanBox.AssociatedSpan;
            Span newSpan = new Span(oldSpan);
            newSpan.FirstLayoutBox = currentSpanBox;

            SpanLayoutBox currFragment = currentSpanBox;
            while (currFragment != null && currFragment.AssociatedSpan == oldSpan && !SpanLayoutBox.IsAssociatedWithBreak(currFragment))
            {
                currFragment.AssociatedSpan = newSpan;
                currFragment = currFragment.GetNextSibling() as SpanLayoutBox;
            }

            oldSpan.UnassociateFromFirstLayoutBoxIfNecessary();
        }

        /// <summary>
        /// Splits the paragraph at the caret by inserting a paragraph end. The paragraph found at
        /// position before the split then takes the template's properties, a remapped list id and
        /// the template's paragraph symbol properties.
        /// </summary>
        private void SplitCurrentParagraph(DocumentPosition position, Paragraph paragraphToCopyPropertiesFrom)
        {
            Paragraph currentParagraph = position.GetCurrentParagraphBox().AssociatedParagraph;
            this.SplitCurrentParagraph();
            currentParagraph.CopyPropertiesFrom(paragraphToCopyPropertiesFrom);
            this.FixListForParagraph(currentParagraph);

            currentParagraph.ParagraphProperties.ParagraphSymbolProperties.ClearProperties();
            currentParagraph.ParagraphProperties.CopyParagraphSymbolProperties(paragraphToCopyPropertiesFrom.ParagraphProperties.ParagraphSymbolProperties);
        }

        private void SplitCurrentParagraph()
        {
            // Uses a fresh, non-null Span as style, so no style is inherited from the neighbouring
            // boxes.
            this.InsertInternal("\r\n", new Span());
        }

        internal void MergeFragment(DocumentPosition position, DocumentFragment fragment)
        {
            // Merging mode only changes how Section elements are handled, in
            // InsertDocumentElementInternal.
            this.InsertFragmentInternal(position, fragment, true);
        }

        /// <summary>
        /// Inserts a fragment's elements at the position. An empty fragment returns before the try,
        /// so it skips marker pairing. For example, with elements [P1, T, P2] and P2 not closed:
        /// P1's children are merged at the caret, the paragraph is split, T is inserted whole, and
        /// P2's children are merged into the paragraph after the split. The finally block pairs
        /// annotation markers left without a partner even when insertion throws.
        /// </summary>
        private void InsertFragmentInternal(DocumentPosition position, DocumentFragment fragment, bool isMerging = false)
        {
            if (fragment.IsEmpty)
            {
                return;
            }

            try
            {
                using (DocumentPosition currentPosition = new DocumentPosition(position, false))
                {
                    this.DocumentLayoutBox.DocumentCollection.MergeContainers(this.DocumentLayoutBox.ChildLayoutBoxes.First);

                    int currentIndex = 0;

                    // The first element's treatment depends on its type. A paragraph has its
                    // children merged into the current paragraph, a table needs its own block, and
                    // anything else is inserted whole.
                    Paragraph firstParagraph = fragment.DocumentElementsList[0] as Paragraph;
                    if (firstParagraph != null)
                    {
                        foreach (var child in firstParagraph.Children)
                        {
                            // Children are deep-copied because a Span passed on becomes the
                            // associated element of the new box, and must not be the fragment's
                            // own Span.
                            this.InsertDocumentElementInternal(currentPosition, child.CreateDeepCopy());
                        }

                        currentIndex++;
                    }
                    else if (fragment.DocumentElementsList[0] is Table)
                    {
                        // The table is added before the paragraph at the insert position. A
                        // mid-paragraph caret therefore first splits the paragraph, keeping the
                        // text before the caret above the table.
                        if (!DocumentPosition.IsAtParagraphStart(this.CaretPosition))
                        {
                            this.SplitCurrentParagraph();
                        }

                        currentPosition.MoveToPosition(this.CaretPosition);
                        this.InsertDocumentElementInternal(currentPosition, fragment.DocumentElementsList[currentIndex]);
                        currentIndex++;
                    }
                    else
                    {
                        this.InsertDocumentElementInternal(currentPosition, fragment.DocumentElementsList[currentIndex], isMerging);
                        currentIndex++;
                    }

                    // A single-paragraph fragment stays in the current paragraph. Only a closed
                    // last paragraph adds a paragraph break after its content.
                    if (fragment.DocumentElementsList.Count == 1 && firstParagraph != null)
                    {
                        if (fragment.IsLastParagraphClosed)
                        {
                            this.SplitCurrentParagraph(this.CaretPosition, firstParagraph);
                            currentPosition.MoveToPosition(this.CaretPosition);
                        }

                        return;
                    }

                    // After the first paragraph is merged, a split ends it, so the middle elements
                    // go in as whole blocks.
                    if (firstParagraph != null)
                    {
                        this.SplitCurrentParagraph(this.CaretPosition, firstParagraph);
                        currentPosition.MoveToPosition(this.CaretPosition);
                    }

                    // Elements strictly between the first and the last are inserted whole.
                    while (currentIndex < fragment.DocumentElementsList.Count - 1)
                    {
                        this.InsertDocumentElementInternal(currentPosition, fragment.DocumentElementsList[currentIndex], isMerging);
                        currentIndex++;
                    }

                    // This happens when the first element was also the last one, such as a
                    // fragment made of one table.
                    if (currentIndex >= fragment.DocumentElementsList.Count)
                    {
                        return;
                    }

                    Paragraph lastParagraph = fragment.DocumentElementsList[currentIndex] as Paragraph;
                    // An unclosed last paragraph is merged into the paragraph at the caret, like
                    // the first one. Otherwise it is inserted whole.
                    if (lastParagraph != null && !fragment.IsLastParagraphClosed)
                    {
                        foreach (var child in lastParagraph.Children)
                        {
                            this.InsertDocumentElementInternal(currentPosition, child.CreateDeepCopy());
                        }
                    }
                    else
                    {
                        this.InsertDocumentElementInternal(currentPosition, fragment.DocumentElementsList[currentIndex], isMerging);
                    }
                }
            }
            finally
            {
                List<AnnotationRangeMarkerBase> unpairedMarkers = this.GetUnpairedAnnotationMarkers();
                PairAnnotationRanges(unpairedMarkers);
            }
        }

        /// <summary>
        /// Inserts a newline in the given style at the position, then splits the section before the
        /// paragraph that follows. startOfNewSection is kept by box index so it can be restored
        /// after the newline changes the boxes. Each step runs inside its own begin/end
        /// structure-change pair.
        /// </summary>
        private void InsertSectionBreakInternal(DocumentPosition position, StyleDefinition style, SectionBreakType sectionBreakType)
        {
            DocumentPosition startOfNewSection = new DocumentPosition(position);
            startOfNewSection.AnchorToCurrentBoxIndex();
            startOfNewSection.RemoveAnchorFromNextFormattingSymbol();

            this.BeginStructureChange();
            this.InsertInternal(Environment.NewLine, style, position);
            this.EndStructureChange(true);

            startOfNewSection.RestorePositionFromBoxIndex();
            startOfNewSection.GetCurrentParagraphBox().InvalidateMeasureUpToTheRoot();
            // After the newline, moving forward one position reaches the new paragraph, which is
            // where the section split is made.
            startOfNewSection.MoveToNext();
            startOfNewSection.AnchorToNextFormattingSymbol();

            this.BeginStructureChange();

            ParagraphLayoutBox paragraphBox = position.GetCurrentParagraphBox();
            this.SplitSection(startOfNewSection, paragraphBox, sectionBreakType);
            this.EndStructureChange(true);
        }

        /// <summary>
        /// Splits using the current section's own previous break type.
        /// </summary>
        internal void SplitSection(DocumentPosition position, LayoutBox splitBeforeLayoutBox)
        {
            SectionBreakType sectionBreakType = position.GetCurrentSectionBox().AssociatedSection.PreviousSectionBreakType;
            this.SplitSection(position, splitBeforeLayoutBox, sectionBreakType);
        }

        /// <summary>
        /// Splits the section box at the position before splitBeforeLayoutBox, moving boxes into a
        /// new Section. The new Section copies the original's properties and takes the given break
        /// type. Boxes that still point at the original section are re-pointed along the chain from
        /// the new layout box. Its headers and footers are linked to the previous section.
        /// </summary>
        internal void SplitSection(DocumentPosition position, LayoutBox splitBeforeLayoutBox, SectionBreakType sectionBreakType)
        {
            DocumentStructureCollection collection = this.DocumentLayoutBox.DocumentCollection;
            collection.MergeContainers();

            SectionLayoutBox secondPartOfCurrentSectionLayoutBox = position.GetCurrentSectionBox();
            Section newFisrtPartOfCurerntSection = new Section();
            newFisrtPartOfCurerntSection.CopyPropertiesFrom(secondPartOfCurrentSectionLayoutBox.AssociatedSection);
            newFisrtPartOfCurerntSection.PreviousSectionBreakType = sectionBreakType;

            LayoutBox layoutBox = newFisrtPartOfCurerntSection.CreateLayoutBox(collection);
            newFisrtPartOfCurerntSection.FirstLayoutBox = layoutBox;

            collection.SplitContainer(secondPartOfCurrentSectionLayoutBox, splitBeforeLayoutBox, layoutBox);
            AssociateBoxesWithNewSection(layoutBox, secondPartOfCurrentSectionLayoutBox.AssociatedSection, newFisrtPartOfCurerntSection);
            splitBeforeLayoutBox.InvalidateMeasureUpToTheRoot();

            newFisrtPartOfCurerntSection.LinkAllHeadersFootersToPrevious();
        }

        internal void InsertSectionPublicSubstitute(DocumentPosition position, StyleDefinition style, SectionBreakType sectionBreakType)
        {
            // The undo stack is cleared first. If a section break is not allowed at the position,
            // nothing is inserted.
            this.ClearStackIfDirectChange(false);

            if (!CommandHelper.CanExecuteInsertSectionBreak(position))
            {
                return;
            }

            this.InsertSectionBreakInternal(position, style, sectionBreakType);
        }

        /// <summary>
        /// Rebinds paragraphs whose list belongs to another document. One new list is created per
        /// foreign list, and the dictionary makes paragraphs of the same foreign list share it. For
        /// example, three paragraphs from one foreign list end up in a single new list, each at its
        /// own level.
        /// </summary>
        private void FixLists()
        {
            Dictionary<DocumentList, DocumentList> newLists = new Dictionary<DocumentList, DocumentList>();

            foreach (Paragraph paragraph in this.EnumerateChildrenOfType<Paragraph>())
            {
                this.FixParagraphList(paragraph, newLists);
            }
        }

        /// <summary>
        /// Returns false as soon as a list paragraph's root document, or its list's document, is
        /// not this document. A document without list paragraphs is valid.
        /// </summary>
        private bool CheckIfListsAreValid()
        {
            foreach (Paragraph paragraph in this.EnumerateChildrenOfType<Paragraph>())
            {
                if (paragraph.IsInList)
                {
                    RadDocument paragraphRoot = paragraph.GetRootDocument();
                    RadDocument listRoot = this.ListManager.GetDocumentListById(paragraph.ListId).Document;
                    if (!object.ReferenceEquals(paragraphRoot, listRoot) || !object.ReferenceEquals(paragraphRoot, this))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void FixParagraphList(Paragraph par, Dictionary<Telerik.Windows.Documents.Lists.DocumentList, Telerik.Windows.Documents.Lists.DocumentList> newLists)
        {
            // Paragraphs whose list already belongs to this document are left unchanged.
            if (par.IsInList && this.ListManager.GetDocumentListById(par.ListId).Document != this)
            {
                if (!newLists.ContainsKey(this.ListManager.GetDocumentListById(par.ListId)))
                {
                    newLists[this.ListManager.GetDocumentListById(par.ListId)] = new Telerik.Windows.Documents.Lists.DocumentList(this.ListManager.GetDocumentListById(par.ListId).Style, this);
                }

                newLists[this.ListManager.GetDocumentListById(par.ListId)].AddParagraphInternal(par, par.ListLevel);
            }
        }

        /// <summary>
        /// Collects range starts without an end and range ends without a start. Every marker that
        /// is not a start is treated as an end.
        /// </summary>
        private List<AnnotationRangeMarkerBase> GetUnpairedAnnotationMarkers()
        {
            List<AnnotationRangeMarkerBase> markers = new List<AnnotationRangeMarkerBase>();
            markers.AddRange(this.EnumerateChildrenOfType<AnnotationRangeMarkerBase>());

            List<AnnotationRangeMarkerBase> unpairedMarkers = new List<AnnotationRangeMarkerBase>();
            for (int i = 0; i < markers.Count; i++)
            {
                AnnotationRangeMarkerBase marker = markers[i];
                AnnotationRangeStart annotationRangeStart = marker as AnnotationRangeStart;

                if (annotationRangeStart != null)
                {
                    if (annotationRangeStart.End == null)
                    {
                        unpairedMarkers.Add(annotationRangeStart);
                    }
                }
                else
                {
                    AnnotationRangeEnd annotationEnd = marker as AnnotationRangeEnd;
                    if (annotationEnd.Start == null)
                    {
                        unpairedMarkers.Add(annotationEnd);
                    }
                }
            }

            return unpairedMarkers;
        }

        /// <summary>
        /// Numbers annotation ranges from 1 in paragraph order, giving each start and its end the
        /// same ID. For example, three ranges get 1, 2 and 3. Comment bodies, note bodies and
        /// header/footer documents are renumbered by the recursive calls, each starting again from
        /// 1. Every start is expected to have an End.
        /// </summary>
        internal void ReindexAnnotationMarkers()
        {
            int lastIndex = 1;

            foreach (Paragraph paragraph in this.EnumerateChildrenOfType<Paragraph>())
            {
                foreach (AnnotationRangeStart start in paragraph.EnumerateChildrenOfType<AnnotationRangeStart>())
                {
                    start.End.AnnotationID = lastIndex;
                    start.AnnotationID = lastIndex;
                    lastIndex++;
                }

                foreach (CommentRangeEnd commentRangeEnd in paragraph.EnumerateChildrenOfType<CommentRangeEnd>())
                {
                    if (commentRangeEnd.Comment != null && commentRangeEnd.Comment.Body != null)
                    {
                        commentRangeEnd.Comment.Body.ReindexAnnotationMarkers();
                    }
                }

                foreach (NoteRangeEndBase noteRangeEnd in paragraph.EnumerateChildrenOfType<NoteRangeEndBase>())
                {
                    if (noteRangeEnd.Note != null && noteRangeEnd.Note.Body != null)
                    {
                        noteRangeEnd.Note.Body.ReindexAnnotationMarkers();
                    }
                }
            }

            foreach (RadDocument subDocument in this.GetAllHeaderFooterDocuments())
            {
                subDocument.ReindexAnnotationMarkers();
            }
        }

        /// <summary>
        /// Pairs markers by AnnotationID. The first marker seen for an ID waits in the dictionary,
        /// and the next marker with that ID is paired with it. The first must be a start and the
        /// second an end, as the casts require. For example, IDs [5 start, 7 start, 5 end] pair the
        /// two 5s and leave 7 unpaired. The end's ID is updated before pairing.
        /// </summary>
        internal static void PairAnnotationRanges(IEnumerable<AnnotationRangeMarkerBase> annotationMarkers)
        {
            Dictionary<int, AnnotationRangeMarkerBase> markersDictionary = new Dictionary<int, AnnotationRangeMarkerBase>();

            foreach (AnnotationRangeMarkerBase item in annotationMarkers)
            {
                AnnotationRangeMarkerBase firstMarker;
                if (markersDictionary.TryGetValue(item.AnnotationID, out firstMarker))
                {
                    AnnotationRangeStart start = (AnnotationRangeStart)firstMarker;
                    AnnotationRangeEnd end = (AnnotationRangeEnd)item;
                    end.UpdateAnnotationID();
                    end.PairWithStart(start);
                    markersDictionary.Remove(item.AnnotationID);
                }
                else
                {
                    markersDictionary.Add(item.AnnotationID, item);
                }
            }
        }

        /// <summary>
        /// Dispatches on element type. Break and Span are tested before the general Inline case,
        /// which they would otherwise also match. A break is inserted as given at the caret. A span
        /// goes in at the caret, and position then follows the caret. Other inlines are copied
        /// first. Paragraphs and tables are deep-copied by their own helpers.
        /// </summary>
        private void InsertDocumentElementInternal(DocumentPosition position, DocumentElement elementToCopy, bool isElementForMerge = false)
        {
            if (elementToCopy is Break)
            {
                this.InsertInlineInternal((Break)elementToCopy);
            }
            else if (elementToCopy is Span)
            {
                this.InsertSpanInternal((Span)elementToCopy, this.CaretPosition);
                position.MoveToPosition(this.CaretPosition);
            }
            else if (elementToCopy is Inline)
            {
                Inline inline = (Inline)elementToCopy.CreateElementCopy();
                inline.CopyContentFrom(elementToCopy);
                this.InsertInlineInternal(inline);
            }
            else if (elementToCopy is Paragraph)
            {
                Paragraph paragraph = (Paragraph)elementToCopy;
                this.InsertParagraphInternal(position, paragraph);
            }
            else if (elementToCopy is Table)
            {
                this.InsertTableInternal(position, (Table)elementToCopy);
            }
            else if (elementToCopy is Section)
            {
                // Sections are inserted only when the current paragraph sits directly in a section
                // box. Inside a table cell the element is ignored without error.
                ParagraphLayoutBox cell = position.GetCurrentParagraphBox();
                if (cell != null && !(cell.Parent is SectionLayoutBox))
                {
                    // can insert section only on root level
                    return;
                }

                Section section = (Section)elementToCopy;

                this.BeginStructureChange();

                ParagraphLayoutBox paragraphLayout = position.GetCurrentParagraphBox();
                this.SplitSection(position, paragraphLayout);

                // Stepping back one position from the split point selects the section whose
                // properties are replaced when not merging. When merging, the section after it
                // takes the inserted section's properties instead.
                DocumentPosition positionAfter = new DocumentPosition(position, false);
                positionAfter.MoveToPrevious();
                Section beforeCurrentSectionOrCurrentSection = positionAfter.GetCurrentSectionBox().AssociatedSection;

                if (!isElementForMerge)
                {
                    beforeCurrentSectionOrCurrentSection.Properties.ClearProperties();
                    beforeCurrentSectionOrCurrentSection.CopyPropertiesFrom(section);
                }
                else
                {
                    Section secondSection = (Section)beforeCurrentSectionOrCurrentSection.NextSibling;

                    secondSection.Properties.ClearProperties();
                    secondSection.CopyPropertiesFrom(section);
                }

                beforeCurrentSectionOrCurrentSection.InvalidateAssociatedBoxesLayout();

                this.EndStructureChange(true);
            }
        }

        /// <summary>
        /// Follows the chain returned by GetNextAssociatedLayoutBox for the original section,
        /// starting at currFirstBox. Each box in the chain is pointed at the new section until the
        /// chain ends.
        /// </summary>
        private static void AssociateBoxesWithNewSection(LayoutBox currFirstBox, Section originalSection, Section newSection)
        {
            LayoutBox tempFirstLayoutBox = currFirstBox.GetNextAssociatedLayoutBox(originalSection);
            while (tempFirstLayoutBox != null)
            {
                tempFirstLayoutBox.AssociatedDocumentElement = newSection;
                tempFirstLayoutBox = tempFirstLayoutBox.GetNextAssociatedLayoutBox(originalSection);
            }
        }

        /// <summary>
        /// Inserts a deep copy of the table into the parent element of the paragraph at the
        /// position, directly before that paragraph. The copy's paragraphs have their list ids
        /// remapped, and empty formatting spans are removed afterwards.
        /// </summary>
        private void InsertTableInternal(DocumentPosition position, Table table)
        {
            DocumentPosition tableInsertPosition = new DocumentPosition(position);
            Block blockAtInsertPosition = tableInsertPosition.GetCurrentParagraphBox().AssociatedParagraph;
            Table newTable = (Table)table.CreateDeepCopy();

            foreach (Paragraph p in newTable.EnumerateChildrenOfType<Paragraph>())
            {
                this.FixListForParagraph(p);
            }

            LayoutBox parentLayoutBoxOfCurParagraphOrTableBox = blockAtInsertPosition.FirstLayoutBox.GetParent();
            parentLayoutBoxOfCurParagraphOrTableBox.AssociatedDocumentElement.Children.AddBefore(blockAtInsertPosition, newTable);
            RadDocument.CleanBlockFormEmptySpans(newTable);
        }

        /// <summary>
        /// Remaps a paragraph's list id using the list manager's map of old to new list ids. With
        /// no map, or no entry for the id, the paragraph keeps its id.
        /// </summary>
        internal void FixListForParagraph(Paragraph paragraph)
        {
            if (this.ListManager.UsedDocumentListIdToNewDocumentListIds != null)
            {
                if (this.ListManager.UsedDocumentListIdToNewDocumentListIds.ContainsKey(paragraph.ListId))
                {
                    paragraph.ListId = this.ListManager.UsedDocumentListIdToNewDocumentListIds[paragraph.ListId];
                    return;
                }
            }
        }

        /// <summary>
        /// Creates a new document with same contents.
        /// </summary>
        public override DocumentElement CreateDeepCopy()
        {
            return this.CreateDeepCopy(true);
        }

        /// <summary>
        /// Lays out the document first, then copies it element by element. Empty formatting spans
        /// are removed from each top-level block of the copy, and lists are rebound to the copy.
        /// Styles are cloned only when copyStyles is true and the repositories are different
        /// objects, and lists are cloned whenever copyStyles is true. Bibliographic sources are
        /// always copied one by one, and the selected style is assigned by reference.
        /// </summary>
        internal RadDocument CreateDeepCopy(bool copyStyles)
        {
            this.EnsureDocumentMeasuredAndArranged();

            RadDocument result = (RadDocument)base.CreateDeepCopy();
            foreach (Section section in result.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    block.CleanEmptyFormattingSpan();
                }
            }

            result.FixLists();

            if (copyStyles)
            {
                if (!object.ReferenceEquals(result.StyleRepository, this.StyleRepository))
                {
                    result.CloneStylesFrom(this);
                }

                result.CloneDocumentListsFrom(this);
            }

            foreach (Telerik.Windows.Documents.Model.BibliographicReferences.BibliographicSource item in this.BibliographicSources)
            {
                result.BibliographicSources.Add(new Telerik.Windows.Documents.Model.BibliographicReferences.BibliographicSource(item));
            }

            result.SelectedBibliographicStyle = this.SelectedBibliographicStyle;

            return result;
        }

        /// <summary>
        /// Removes empty formatting spans from every paragraph inside the block, including nested
        /// ones.
        /// </summary>
        internal static void CleanBlockFormEmptySpans(DocumentElement block)
        {
            foreach (Paragraph p in block.EnumerateChildrenOfType<Paragraph>())
            {
                p.CleanEmptyFormattingSpan();
            }
        }

        /// <summary>
        /// Inserts a deep copy of the paragraph as a sibling block. At the start of a paragraph
        /// with a previous sibling, the copy goes after that sibling, which means before the
        /// current paragraph. At the start of the first block it goes before that block. Anywhere
        /// else it goes after the current paragraph. For example, with the caret mid-P2 the copy
        /// follows P2.
        /// </summary>
        private void InsertParagraphInternal(DocumentPosition position, Paragraph paragraph)
        {
            Block blockAtInsertPosition = position.GetCurrentParagraphBox().AssociatedParagraph;
            bool isInsertAtStartOfParagraph = false;

            if (DocumentPosition.IsAtParagraphStart(position))
            {
                LayoutBox previousSiblingBlock = blockAtInsertPosition.FirstLayoutBox.GetPreviousSiblingForDocumentElementOnSamelevel(blockAtInsertPosition.Parent);
                if (previousSiblingBlock != null)
                {
                    blockAtInsertPosition = (Block)previousSiblingBlock.AssociatedDocumentElement;
                }
                else
                {
                    isInsertAtStartOfParagraph = true;
                }
            }

            Paragraph paragraphToInsert = (Paragraph)paragraph.CreateDeepCopy();
            this.FixListForParagraph(paragraphToInsert);

            DocumentElement parentDocumentElement = blockAtInsertPosition.FirstLayoutBox.GetParent().AssociatedDocumentElement;

            if (isInsertAtStartOfParagraph)
            {
                parentDocumentElement.Children.AddBefore(blockAtInsertPosition, paragraphToInsert);
            }
            else
            {
                parentDocumentElement.Children.AddAfter(blockAtInsertPosition, paragraphToInsert);
            }

            paragraphToInsert.CleanEmptyFormattingSpan();
        }

        /// <summary>
        /// With no selection, deletes next to the caret in the given direction. Otherwise ranges
        /// are deleted last-first in document order. The end of the last range is tracked across
        /// the deletions by anchoring to a formatting symbol. The caret then moves to that tracked
        /// spot and the selection is cleared.
        /// </summary>
        private void DeleteInternal(bool deletePrevious)
        {
            if (this.Selection.IsEmpty)
            {
                this.DeleteInternal(this.CaretPosition, deletePrevious);
            }
            else
            {
                DocumentPosition lastRangeEndPosition = null;

                // A copy of the range list is iterated, so the deletions do not change the
                // collection being enumerated.
                foreach (SelectionRange range in this.Selection.Ranges.GetCopy().SortDescending())
                {
                    if (range.EndPosition == this.Selection.Ranges.Last.EndPosition)
                    {
                        lastRangeEndPosition = new DocumentPosition(range.EndPosition, false);
                        lastRangeEndPosition.AnchorToNextFormattingSymbol();
                    }

                    this.DeleteRangeInternal(range);
                }

                if (lastRangeEndPosition != null)
                {
                    lastRangeEndPosition.RemoveAnchorFromNextFormattingSymbol();
                    this.CaretPosition.MoveToPosition(lastRangeEndPosition);
                }

                this.Selection.Clear();
            }
        }
    }
}
