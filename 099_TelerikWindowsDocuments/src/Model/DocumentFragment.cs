using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Lists;

namespace Telerik.Windows.Documents.Model
{ 
    /// <summary>
    /// Represents a part of a telerik RadDocument.
    /// </summary>
    public class DocumentFragment
    {
        /// <summary>
        /// When true, SplitAndAddSelectionRange copies the delete or insert range marker that
        /// encloses a range's start and end into the first and last copied paragraphs, so a
        /// selection cut inside a revision still carries that revision. Only the internal
        /// constructors can set it; otherwise it stays false.
        /// </summary>
        bool expandPartialRevisionRanges;
        /// <summary>
        /// Top-level copied elements in order. These may be paragraphs, tables, section copies
        /// added by AddSectionIfLastParagraphInSection, or a bare inline from CreateFromInline.
        /// First, Last, IsEmpty and the index-based annotation pairing all read this list.
        /// </summary>
        internal IList<DocumentElement> DocumentElementsList { get; private set; }
        /// <summary>
        /// Keyed by style name. It is filled either with every style of a source document or, by
        /// AddStyleRecursive, with only the styles that copied elements reference plus their linked
        /// and base styles.
        /// </summary>
        internal Dictionary<string, StyleDefinition> Styles { get; private set; }
        /// <summary>
        /// Keyed by list style ID; filled wholesale from a document or per paragraph by
        /// AddListsFromElement.
        /// </summary>
        internal Dictionary<int, ListStyle> ListStyles { get; private set; }
        /// <summary>
        /// Keyed by list ID; each paragraph's ListId is looked up here to decide whether its list
        /// still has to be brought over.
        /// </summary>
        internal Dictionary<int, DocumentList> DocumentLists { get; private set; }
        /// <summary>
        /// Numbering styles reached through a list style's NumStyleLink, added by
        /// AddListsFromElement when the linked style is not already in Styles.
        /// </summary>
        internal Dictionary<string, StyleDefinition> NumberingStyles { get; set; }

        /// <summary>
        /// Gets a value indicating whether the last paragraph in the fragment is a paragraph that ends with a closed paragraph symbol('\r').
        /// Used to indicate whether a paragraph should be added or not when inserting new content.
        /// </summary>
        public bool IsLastParagraphClosed { get; internal set; }

        /// <summary>
        /// Null on an empty fragment. AddRangeSelectedElement uses this to decide whether a copied
        /// cell or row continues the table added last or starts a new one.
        /// </summary>
        internal DocumentElement Last
        {
            get
            {
                if (!IsEmpty)
                {
                    return this.DocumentElementsList[this.DocumentElementsList.Count - 1];
                }

                return null;
            }
        }

        /// <summary>
        /// Null on an empty fragment.
        /// </summary>
        internal DocumentElement First
        {
            get
            {
                if (!IsEmpty)
                {
                    return this.DocumentElementsList[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the fragment is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // The constructors always create the list, so in practice only a count of zero
                // makes this true; the null check covers the list being absent.
                return this.DocumentElementsList == null || this.DocumentElementsList.Count == 0;
            }
        }

        /// <summary>
        /// Defaults to true; the selection constructors overwrite it. When false,
        /// FixUncopyableElements and FixAnnotationRanges remove inlines and markers whose
        /// IsCopyable is false.
        /// </summary>
        bool includeNonCopyableAnnotationMarkers = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFragment"/> class.
        /// </summary>
        internal DocumentFragment()
        {
            // Every other constructor chains to this one, so the five collections are never null
            // once construction finishes.
            this.DocumentElementsList = new List<DocumentElement>();
            this.Styles = new Dictionary<string, StyleDefinition>();
            this.ListStyles = new Dictionary<int, ListStyle>();
            this.DocumentLists = new Dictionary<int, DocumentList>();
            this.NumberingStyles = new Dictionary<string, StyleDefinition>();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DocumentFragment" /> class.
        /// </summary>
        /// <param name="document">The document which content will be copied to the DocumentFragment.</param>
        public DocumentFragment(RadDocument document)
            : this()
        {
            // Only blocks are copied, not the sections themselves, so section boundaries of the
            // source do not appear as section elements in the fragment.
            foreach (Section section in document.Sections)
            {
                foreach (Block block in section.Blocks)
                {
                    this.Add(block.CreateDeepCopy());
                }
            }

            // Unlike the selection constructors, which collect only the styles and lists used by
            // copied elements, this copies every style, list style and list the document has.
            this.AddAllStylesFromDocument(document);
            this.AddAllListStylesFromDocument(document);
            this.AddAllDocumentListsFromDocument(document);
            // Every element is new, so markers are paired across the whole list starting at index
            // 0.
            this.PairAnnotationRanges(0);

            Section documentLastSection = document.Sections.Last;
            // True only when the last block of the last section is a Paragraph. A document that
            // ends in a table, or has no sections, gives false.
            this.IsLastParagraphClosed = documentLastSection != null && documentLastSection.Blocks.Last is Paragraph;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFragment"/> class.
        /// </summary>
        /// <param name="documentSelection">The document selection.</param>
        public DocumentFragment(DocumentSelection documentSelection)
            : this(documentSelection, true, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFragment"/> class.
        /// </summary>
        /// <param name="documentSelection">The document selection.</param>
        /// <param name="includeNonCopyableAnnotationMarkers">Whether to include non-copyable annotation markers</param>.
        public DocumentFragment(DocumentSelection documentSelection, bool includeNonCopyableAnnotationMarkers)
            : this(documentSelection, includeNonCopyableAnnotationMarkers, false)
        {
        }

        /// <summary>
        /// Order matters: content is copied first, then table spans are capped, and only then are
        /// styles and lists collected, because AddUsedDocumentStyles walks the copied elements.
        /// </summary>
        internal DocumentFragment(DocumentSelection documentSelection, bool includeNonCopyableAnnotationMarkers, bool expandPartialRevisionRanges)
            : this()
        {
            this.expandPartialRevisionRanges = expandPartialRevisionRanges;
            this.includeNonCopyableAnnotationMarkers = includeNonCopyableAnnotationMarkers;
            this.AddDocumentSelection(documentSelection);
            this.FixTableRowsAndColumnsCount();
            // Styles and lists are resolved against the document of the first range only.
            SelectionRange firstSelectionRange = documentSelection.Ranges.First;
            RadDocument document = this.GetDocumentFromSelectionRange(firstSelectionRange);
            this.AddUsedDocumentStyles(document);
        }

        /// <summary>
        /// No neighbouring ranges are passed, so a range that selects a single table cell ends up
        /// with its paragraphs copied flat (ShouldCopyOnlyTableCellChildren returns true when both
        /// neighbours are null).
        /// </summary>
        internal DocumentFragment(SelectionRange selectionRange, bool includeNonCopyableAnnotationMarkers, bool expandPartialRevisionRanges)
            : this()
        {
            this.expandPartialRevisionRanges = expandPartialRevisionRanges;
            this.includeNonCopyableAnnotationMarkers = includeNonCopyableAnnotationMarkers;
            this.SplitAndAddSelectionRange(selectionRange, null, null);
            this.FixTableRowsAndColumnsCount();
            RadDocument document = this.GetDocumentFromSelectionRange(selectionRange);
            this.AddUsedDocumentStyles(document);
        }

        /// <summary>
        /// Each range is given its previous and next ranges so that cell and row ranges can decide
        /// whether to join the table already built. previousDocumentElementsCount marks where this
        /// range's new elements begin; with ranges A adding 2 elements and B adding 1, B's markers
        /// are paired from index 2.
        /// </summary>
        void AddDocumentSelection(DocumentSelection documentSelection)
        {
            if (!documentSelection.IsEmpty)
            {
                int previousDocumentElementsCount = 0;
                SelectionRange[] selectionRanges = documentSelection.Ranges.ToArray();

                for (int rangeIndex = 0; rangeIndex < selectionRanges.Length; rangeIndex++)
                {
                    SelectionRange previousRange = rangeIndex > 0 ? selectionRanges[rangeIndex - 1] : null;
                    SelectionRange nextRange = rangeIndex + 1 < selectionRanges.Length ? selectionRanges[rangeIndex + 1] : null;

                    this.SplitAndAddSelectionRange(selectionRanges[rangeIndex], previousRange, nextRange);

                    // A row range is often appended to an existing table rather than added as a
                    // new list element, so the count-based slice could be empty; instead, only the
                    // last row of the last table is paired.
                    if (selectionRanges[rangeIndex].SelectedElement is TableRow)
                    {
                        this.PairAnnotationRangesForLastRow();
                    }
                    else
                    {
                        this.PairAnnotationRanges(previousDocumentElementsCount);
                    }

                    previousDocumentElementsCount = this.DocumentElementsList.Count;
                }

                // These fix-ups run once over the whole list after every range has been added and
                // paired, so a marker is judged unpaired only after pairing across all ranges.
                this.FixUncopyableElements();
                this.FixAnnotationRanges();
            }
        }

        internal void Add(DocumentElement element)
        {
            // A style is collected here only when the element still reaches a root document. The
            // selection constructors collect styles afterwards through AddUsedDocumentStyles,
            // using the source document.
            this.DocumentElementsList.Add(element);
            RadDocument root = element.GetRootDocument();
            if(root != null)
            {
                this.AddStyleFromElement(element, root);
            }
        }

        internal void AddRange(IEnumerable<DocumentElement> range)
        {
            foreach (DocumentElement documentElement in range)
            {
                this.Add(documentElement);
            }
        }

        void RemoveLast()
        {
            // Removes the final entry. List.RemoveAt throws ArgumentOutOfRangeException when the
            // list is empty, since the index becomes -1.
            this.DocumentElementsList.RemoveAt(this.DocumentElementsList.Count - 1);
        }

        internal DocumentFragment CreateDeepCopy()
        {
            // Styles are rebuilt with the StyleDefinition copy constructor. List styles, lists and
            // numbering styles put the same object references into the copy.
            DocumentFragment copy = new DocumentFragment();

            copy.IsLastParagraphClosed = this.IsLastParagraphClosed;

            foreach (KeyValuePair<string, StyleDefinition> style in this.Styles)
            {
                copy.Styles[style.Key] = new StyleDefinition(style.Value);
            }

            foreach (KeyValuePair<int, ListStyle> listStyle in this.ListStyles)
            {
                copy.ListStyles[listStyle.Key] = listStyle.Value;
            }

            foreach (KeyValuePair<int, DocumentList> list in this.DocumentLists)
            {
                copy.DocumentLists[list.Key] = list.Value;
            }

            foreach (KeyValuePair<string, StyleDefinition> numberingStyle in this.NumberingStyles)
            {
                copy.NumberingStyles[numberingStyle.Key] = numberingStyle.Value;
            }

            foreach (DocumentElement documentElement in this.DocumentElementsList)
            {
                // Elements go straight into the list rather than through Add, so no style lookup
                // happens; the copy's markers are then paired among themselves from index 0.
                copy.DocumentElementsList.Add(documentElement.CreateDeepCopy());
            }

            copy.PairAnnotationRanges(0);

            return copy;
        }

        /// <summary>
        /// Converts the DocumentFragment to a RadDocument.
        /// </summary>
        public RadDocument ToDocument()
        {
            RadDocument document = new RadDocument();
            // The fragment is inserted into a fresh empty document, so the result contains only
            // this fragment's content.
            document.InsertFragmentPublicSubstitute(this);
            return document;
        }

        /// <summary>
        /// Enumerates the children elements of the specified type in the fragment in pre-order.
        /// </summary>
        public IEnumerable<T> EnumerateChildrenOfType<T>() where T : DocumentElement
        {
            foreach (DocumentElement element in this.DocumentElementsList)
            {
                foreach (T child in element.EnumerateChildrenOfType<T>())
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Gets the text of the document fragment.
        /// </summary>
        public string GetText()
        {
            // A full RadDocument is built and fully selected on every call, so the cost grows with
            // the size of the fragment.
            RadDocument document = this.ToDocument();
            document.Selection.SelectAll();
            return document.Selection.GetSelectedText();
        }

        /// <summary>
        /// Creates a <see cref="DocumentFragment"/> containing an Inline element.
        /// </summary>
        /// <param name="inline">The inline that will be inserted.</param>
        public static DocumentFragment CreateFromInline(Inline inline)
        {
            if (inline == null)
            {
                throw new ArgumentNullException("inline");
            }

            // The inline becomes the only top-level element and is not wrapped in a paragraph;
            // IsLastParagraphClosed stays false.
            DocumentFragment documentFragment = new DocumentFragment();
            documentFragment.Add(inline);
            return documentFragment;
        }

        void SplitAndAddSelectionRange(SelectionRange range, SelectionRange previousRange, SelectionRange nextRange)
        {
            // Records the list size before the range so revision expansion knows where this
            // range's copies start and whether anything was added.
            int before = this.DocumentElementsList.Count;

            if (range.SelectedElement == null)
            {
                // A range with no SelectedElement is a text range. It is split into paragraph and
                // table pieces, and only the last piece is flagged, so AddSelectionRange can treat
                // an empty trailing end paragraph differently from one in the middle.
                List<SelectionRange> rangesSplitBySections = SelectionRangeCollection.SplitRangeToParagraphsAndTables(range, false);
                // Enumerable.Last throws InvalidOperationException if the split yields no pieces.
                SelectionRange last = rangesSplitBySections.Last();

                foreach (SelectionRange splitRange in rangesSplitBySections)
                {
                    this.AddSelectionRange(splitRange, last == splitRange);
                }
            }
            else
            {
                // A whole-element range (cell, row, table or other block) takes the element path,
                // which needs the neighbours for table grouping.
                this.AddRangeSelectedElement(range.SelectedElement, previousRange, nextRange);
            }

            // Skipped when the range added nothing, since index before would then point past the
            // end of the list.
            if (this.expandPartialRevisionRanges && DocumentElementsList.Count > before)
            {
                this.ExpandRevisionRanges(range, before);
            }
        }

        private void ExpandRevisionRanges(SelectionRange range, int index)
        {
            // The first copied element of this range gets the start marker, and the last element
            // of the whole list gets the end marker. Either step is skipped when that element is
            // not a Paragraph, for example a table.
            RadDocument document = range.StartPosition.DocumentBox.AssociatedDocument;

            Inline startInline = range.StartPosition.GetCurrentInline();
            Inline endInline = range.EndPosition.GetCurrentInline();

            Paragraph firstCopyParagraph = this.DocumentElementsList[index] as Paragraph;
            if (firstCopyParagraph != null)
            {
                this.AddRevisionsRangesAtStartIfNeeded(startInline, firstCopyParagraph, document);
            }

            Paragraph lastCopyParagraph = this.DocumentElementsList.Last() as Paragraph;
            if (lastCopyParagraph != null)
            {
                this.AddRevisionsRangesAtEndIfNeeded(endInline, lastCopyParagraph, document);
            }
        }

        void AddRevisionsRangesAtStartIfNeeded(Inline startInline, Paragraph parent, RadDocument document)
        {
            // The flag is checked again so the method adds nothing when called with expansion off.
            if(!this.expandPartialRevisionRanges)
            {
                return;
            }

            // Finds the revision range that encloses the start inline. If both kinds are found,
            // the delete range is used and the insert range is ignored.
            DeleteRangeStart deleteRangeStart = document.GetCurrentRevisionRangeInBlockContainer<DeleteRangeStart>(startInline, false);
            InsertRangeStart insertRangeStart = document.GetCurrentRevisionRangeInBlockContainer<InsertRangeStart>(startInline, false);

            if (deleteRangeStart != null)
            {
                // A shallow copy of the marker is placed before the paragraph's first inline, so
                // the source document keeps its own marker.
                parent.Children.AddBefore(parent.Inlines.First, deleteRangeStart.CreateShallowCopy());
            }
            else if (insertRangeStart != null)
            {
                parent.Children.AddBefore(parent.Inlines.First, insertRangeStart.CreateShallowCopy());
            }
        }

        void AddRevisionsRangesAtEndIfNeeded(Inline endInline, Paragraph parent, RadDocument document)
        {
            if (!this.expandPartialRevisionRanges)
            {
                return;
            }

            // Same lookup as at the start, but for the inline at the range end; the matching End
            // marker is copied.
            DeleteRangeStart deleteRangeStart = document.GetCurrentRevisionRangeInBlockContainer<DeleteRangeStart>(endInline, false);
            InsertRangeStart insertRangeStart = document.GetCurrentRevisionRangeInBlockContainer<InsertRangeStart>(endInline, false);

            if (deleteRangeStart != null)
            {
                // Appended after all inlines, so the copied revision range closes at the end of
                // the last copied paragraph.
                parent.Children.Add(deleteRangeStart.End.CreateShallowCopy());
            }
            else if (insertRangeStart != null)
            {
                parent.Children.Add(insertRangeStart.End.CreateShallowCopy());
            }
        }

        void AddSelectionRange(SelectionRange range, bool isLastRangeFromSecondarySplit)
        {
            // Pieces produced by the split may themselves be whole elements such as tables; these
            // are copied without neighbour information.
            if (range.SelectedElement != null)
            {
                this.AddRangeSelectedElement(range.SelectedElement, null, null);
                return;
            }

            DocumentPosition startPosition = range.StartPosition;
            DocumentPosition endPosition = range.EndPosition;

            Inline startInline = startPosition.GetCurrentInline();
            Inline endInline = endPosition.GetCurrentInline();

            // A collapsed range on a section's last paragraph copies no text, only a section break
            // if one applies.
            if (startPosition == endPosition && range.IsLastParagraphInSectionSelected)
            {
                this.AddSectionIfLastParagraphInSection(startInline.Parent);
                return;
            }

            // The start paragraph copy is added to the list before it is filled. Because it is a
            // reference, the inlines added below still land in the listed element.
            DocumentElement element = startInline.Parent.CreateShallowCopy();
            this.Add(element);
            // Copies the part of the start inline from the start position to the end of that
            // inline, or up to the end position when both lie in the same inline.
            Inline startInlineCopy = startInline.CopyFromPositionToEndOfInline(startPosition, endPosition);
            if (startInlineCopy != null)
            {
                AddInlineToParent(element, startInlineCopy);
            }

            // When the whole range lies inside one inline, the paragraph counts as closed when the
            // copied text ends with "\r\n" or the range reaches a section's last paragraph.
            if (startInline == endInline)
            {
                if (CheckIfInlineEndsWithNewLine(startInlineCopy) || range.IsLastParagraphInSectionSelected)
                {
                    this.IsLastParagraphClosed = true;
                    this.AddSectionIfLastParagraphInSection(startInline.Parent);
                }

                return;
            }

            // A range that crosses sections may begin in a section's last paragraph, so a section
            // copy may follow the start paragraph.
            if (startPosition.GetCurrentSectionBox().AssociatedSection != endPosition.GetCurrentSectionBox().AssociatedSection)
            {
                this.AddSectionIfLastParagraphInSection(startInline.Parent);
            }

            Inline sibling = startInline.NextSibling as Inline;
            // Copies whole inlines that come after the start inline. The loop stops at the end of
            // the start paragraph or at the end inline, whichever comes first.
            while (sibling != null && sibling.Parent == startInline.Parent && sibling != endInline)
            {
                this.AddInlineToParent(element, sibling.CreateShallowCopy());
                sibling = (Inline)sibling.NextSibling;
            }

            if (startInline.Parent != endInline.Parent)
            {
                // Blocks strictly between the start and end paragraphs are deep-copied whole, each
                // followed by a section copy if it closes a section. The walk follows NextSibling
                // until it reaches the end inline's paragraph.
                Block middleParagraph = (Block)startInline.Parent.NextSibling;
                while (middleParagraph != endInline.Parent)
                {
                    this.Add(middleParagraph.CreateDeepCopy());

                    this.AddSectionIfLastParagraphInSection(middleParagraph);
                    middleParagraph = (Block)middleParagraph.NextSibling;
                }

                // element now refers to a new shallow copy of the end paragraph that is not yet in
                // the list. The inlines before the end inline are copied whole.
                element = endInline.Parent.CreateShallowCopy();
                sibling = ((Paragraph)endInline.Parent).Inlines.First;

                while (sibling != endInline)
                {
                    this.AddInlineToParent(element, sibling.CreateShallowCopy());
                    sibling = (Inline)sibling.NextSibling;
                }
            }

            // Copies the end inline only up to the end position; a copy ending in "\r\n" marks the
            // fragment's last paragraph as closed.
            Inline endInlineCopy = endInline.CopyFromStartOfInlineToEndPosition(endPosition);
            if (endInlineCopy != null)
            {
                this.AddInlineToParent(element, endInlineCopy);
                if (CheckIfInlineEndsWithNewLine(endInlineCopy))
                {
                    this.IsLastParagraphClosed = true;
                }
            }

            // && binds tighter than ||. The end paragraph copy is added when it has content and
            // differs from the start paragraph, or when it is empty and more split pieces follow.
            if (!element.Children.IsEmpty && startInline.Parent != endInline.Parent || !isLastRangeFromSecondarySplit && element.Children.IsEmpty)
            {
                this.Add(element);
                if (this.IsLastParagraphClosed || range.IsLastParagraphInSectionSelected)
                {
                    this.AddSectionIfLastParagraphInSection(endInline.Parent);
                }
            }
            else
            {
                // An empty end paragraph on the last piece is added only when the range ends at a
                // section's last paragraph but is not the last range, or, below, when the
                // paragraph mark itself is selected right after a section copy.
                if (this.IsLastParagraphClosed || range.IsLastParagraphInSectionSelected && !range.IsLastRange)
                {
                    if(range.IsLastParagraphInSectionSelected && !range.IsLastRange)
                    {
                        this.Add(element);
                    }

                    this.AddSectionIfLastParagraphInSection(endInline.Parent);
                }
                else if (element.Children.IsEmpty && range.IsLastParagraphSymbolSelected && this.DocumentElementsList.Last() is Section)
                {
                    this.Add(element);
                }

                // An empty end copy means the selection stopped at the very start of a paragraph,
                // so the preceding paragraph is treated as closed.
                this.IsLastParagraphClosed = element.Children.IsEmpty;
            }
        }

        void AddInlineToParent(DocumentElement parent, DocumentElement inline)
        {
            // Spans with null or empty text are dropped, so cutting exactly at an inline boundary
            // leaves no empty run; every other inline is always added.
            Span span = inline as Span;
            if (span != null)
            {
                if (!string.IsNullOrEmpty(span.Text))
                {
                    parent.Children.Add(span);
                }
            }
            else
            {
                parent.Children.Add(inline);
            }
        }

        void AddRangeSelectedElement(DocumentElement element, SelectionRange previousRange, SelectionRange nextRange)
        {
            // A cell is either copied as loose content or placed in a table at the end of the
            // list. For cells A1 and A2 of row 1 followed by B1 of row 2 in the same table: A1
            // creates a table and row, A2 joins that row, and B1 adds a new row to the same table.
            if (element is TableCell)
            {
                var actualCell = (TableCell)element;
                var copyCell = (TableCell)actualCell.CreateDeepCopy();

                bool copyTableCellChildrenOnly = this.ShouldCopyOnlyTableCellChildren(actualCell, previousRange, nextRange);

                if (copyTableCellChildrenOnly)
                {
                    // The flattened blocks come from the deep copy, so the source cell is left
                    // untouched; empty spans are cleaned from each flattened paragraph.
                    foreach (DocumentElement child in copyCell.Children)
                    {
                        var paragraph = child as Paragraph;
                        if (paragraph != null)
                        {
                            paragraph.CleanEmptySpans();
                        }

                        this.Add(child);
                    }
                }
                else
                {
                    var table = this.Last as Table;

                    // Brand new table
                    if (table == null)
                    {
                        // A new table and row take their properties from the source table and row,
                        // so the single copied cell keeps its table formatting.
                        table = new Table();
                        table.CopyPropertiesFrom(actualCell.Row.Table);

                        var newRow = new TableRow();
                        newRow.Cells.Add(copyCell);
                        newRow.CopyPropertiesFrom(actualCell.Row);

                        table.AddRow(newRow);

                        this.Add(table);
                    }
                    else
                    {
                        // Single previous range
                        if (previousRange != null)
                        {
                            var previousCell = previousRange.SelectedElement as TableCell;

                            // The parent checks make sure both cells are still attached to a row
                            // and a table before their tables and rows are compared.
                            if (previousCell != null && previousCell.Parent != null && previousCell.Parent.Parent != null)
                            {
                                // Cells from a different table than the previous cell start a new
                                // table; cells from a different row start a new row; the cell then
                                // goes into the last row.
                                if (actualCell.Parent.Parent != previousCell.Parent.Parent)
                                {
                                    table = new Table();
                                    table.CopyPropertiesFrom(actualCell.Row.Table);
                                    this.Add(table);
                                }

                                if (actualCell.Parent != previousCell.Parent)
                                {
                                    var newRow = new TableRow();
                                    newRow.CopyPropertiesFrom(actualCell.Row);

                                    table.Rows.Add(newRow);
                                }

                                table.Rows.Last.Cells.Add(copyCell);
                            }
                        }
                    }
                }
            }
            else if (element is TableRow)
            {
                var actualRow = (TableRow)element;
                var copyRow = (TableRow)actualRow.CreateDeepCopy();

                var table = this.Last as Table;

                // A row that does not follow a table in the list starts a new table with the
                // source table's properties.
                if (table == null)
                {
                    table = new Table();
                    table.AddRow(copyRow);
                    table.CopyPropertiesFrom(actualRow.Table);

                    this.Add(table);
                }
                else
                {
                    if (previousRange != null && previousRange.SelectedElement != null)
                    {
                        var previousRow = previousRange.SelectedElement as TableRow;
                        var previousTable = previousRange.SelectedElement as Table;

                        // && binds tighter than ||. A new table starts when the previous range was
                        // a different whole table, or a row attached to a different table;
                        // otherwise the row extends the last table.
                        if (previousTable != null && previousTable != actualRow.Parent || previousRow != null && previousRow.Parent != null && actualRow.Parent != previousRow.Parent)
                        {
                            table = new Table();
                            table.CopyPropertiesFrom(actualRow.Table);
                            this.Add(table);
                        }
                    }

                    table.AddRow(copyRow);
                }
            }
            else if (element is Table)
            {
                // A whole selected table becomes its own top-level element and is not merged with
                // a preceding table.
                var copyTable = (Table)element.CreateDeepCopy();
                this.Add(copyTable);
            }
            else
            {
                this.Add(element.CreateDeepCopy());
            }
        }

        /// <summary>
        /// Returns true, meaning the cell's content is copied as loose blocks, when the cell is the
        /// only range, or when a neighbouring range is a whole table, a whole row, or a cell of
        /// another table. Only runs of cells from the same table keep table structure; for example,
        /// selecting a single cell pastes its paragraphs alone.
        /// </summary>
        private bool ShouldCopyOnlyTableCellChildren(TableCell actualCell, SelectionRange previousRange, SelectionRange nextRange)
        {
            var isFullySelected = previousRange == null && nextRange == null;
            if (isFullySelected)
            {
                return true;
            }

            if (previousRange != null)
            {
                // A TableCell range type is cast to TableCell, so such a range must select a cell
                // element.
                if (previousRange.RangeType == SelectionRangeType.Table || previousRange.RangeType == SelectionRangeType.TableRow
                    || (previousRange.RangeType == SelectionRangeType.TableCell
                        && actualCell.Row.Table != ((TableCell)previousRange.SelectedElement).Row.Table))
                {
                    return true;
                }
            }

            if (nextRange != null)
            {
                if (nextRange.RangeType == SelectionRangeType.Table || nextRange.RangeType == SelectionRangeType.TableRow
                    || (nextRange.RangeType == SelectionRangeType.TableCell
                        && actualCell.Row.Table != ((TableCell)nextRange.SelectedElement).Row.Table))
                {
                    return true;
                }
            }

            return false;
        }

        void AddSectionIfLastParagraphInSection(DocumentElement paragraph)
        {
            // Adds a copy of the section element only when the paragraph sits directly in a
            // section, that section is not the last child of its parent's first layout box, and
            // the paragraph is the last child of the section's last layout box. This keeps breaks
            // between sections but adds none after the final section.
            Section associatedSection = paragraph.Parent as Section;

            if (associatedSection != null &&
                DocumentStructureCollection.GetLastChild(associatedSection.Parent.FirstLayoutBox).AssociatedDocumentElement != associatedSection &&
                DocumentStructureCollection.GetLastChild(associatedSection.LastLayoutBox).AssociatedDocumentElement == paragraph)
            {
                this.Add(associatedSection.CreateElementCopy());
            }
        }

        static bool CheckIfInlineEndsWithNewLine(Inline inline)
        {
            // Non-span inlines, including null, never count as ending a paragraph.
            Span span = inline as Span;

            if (span == null)
            {
                return false;
            }

            // Only a trailing "\r\n" counts; text ending in a lone "\r" returns false.
            return span.Text.EndsWith("\r\n");
        }

        void FixUncopyableElements()
        {
            // Runs only when non-copyable markers are excluded. Inlines are first collected into a
            // list, because removing them while EnumerateChildrenOfType is running would change
            // the collection being walked.
            if(!this.includeNonCopyableAnnotationMarkers)
            {
                for (int i = this.DocumentElementsList.Count - 1; i >= 0 ; i--)
                {
                    var documentElement = this.DocumentElementsList[i];
                    var nonCopyableInlines = new List<Inline>();
                    nonCopyableInlines.AddRange(documentElement.EnumerateChildrenOfType<Inline>());

                    foreach (Inline inline in nonCopyableInlines)
                    {
                        if (!inline.IsCopyable)
                        {
                            inline.Parent.Children.Remove(inline);
                        }
                    }
                }
            }
        }

        void FixAnnotationRanges()
        {
            // Handles each marker as follows. When exclusion is on, non-copyable markers are
            // removed. Unpaired starts are removed. An unpaired end is removed unless
            // CreatePairedStartOnCopy is set, in which case it gets a new ID and a matching start
            // inserted just before it. An end whose start lay outside the selection therefore
            // becomes an empty range at that point.
            for (int i = this.DocumentElementsList.Count - 1; i >= 0 ; i--)
            {
                var documentElement = this.DocumentElementsList[i];
                var annotationRanges = new List<AnnotationRangeMarkerBase>();
                // Markers are collected into a list first so that removing or inserting siblings
                // does not disturb the enumeration.
                annotationRanges.AddRange(documentElement.EnumerateChildrenOfType<AnnotationRangeMarkerBase>());

                foreach (AnnotationRangeMarkerBase annotationRangePoint in annotationRanges)
                {
                    if (!this.includeNonCopyableAnnotationMarkers && !annotationRangePoint.IsCopyable)
                    {
                        annotationRangePoint.Parent.Children.Remove(annotationRangePoint);
                    }
                    else if (!annotationRangePoint.IsPaired)
                    {
                        if (annotationRangePoint is AnnotationRangeStart)
                        {
                            annotationRangePoint.Parent.Children.Remove(annotationRangePoint);
                        }
                        else
                        {
                            var annotationRangeEnd = (AnnotationRangeEnd)annotationRangePoint;
                            if (!annotationRangeEnd.CreatePairedStartOnCopy)
                            {
                                annotationRangeEnd.Parent.Children.Remove(annotationRangeEnd);
                            }
                            else
                            {
                                annotationRangeEnd.UpdateAnnotationID();
                                var pairedStart = annotationRangeEnd.CreatePairedStart();

                                annotationRangeEnd.Parent.Children.AddBefore(annotationRangeEnd, pairedStart);
                            }
                        }
                    }
                }
            }
        }

        internal void PairAnnotationRanges(int firstIndexInRange)
        {
            // Returns early when nothing was added since firstIndexInRange. For example, with 5
            // elements and firstIndexInRange 3, only the markers inside elements 3 and 4 are
            // gathered and passed to RadDocument.PairAnnotationRanges.
            if (firstIndexInRange == this.DocumentElementsList.Count)
            {
                return;
            }

            var annotationRanges = new List<AnnotationRangeMarkerBase>();
            for (int i = firstIndexInRange; i < this.DocumentElementsList.Count; i++)
            {
                DocumentElement addedDocumentElement = this.DocumentElementsList[i];
                annotationRanges.AddRange(addedDocumentElement.EnumerateChildrenOfType<AnnotationRangeMarkerBase>());
            }

            RadDocument.PairAnnotationRanges(annotationRanges);
        }

        void PairAnnotationRangesForLastRow()
        {
            // Only the last row of the last table is scanned, since a row range adds its copy
            // there.
            Table table = this.DocumentElementsList.LastOrDefault() as Table;
            if(table == null)
            {
                return;
            }

            TableRow row = table.Rows.LastOrDefault();
            if (row == null)
            {
                return;
            }
                
            List<AnnotationRangeMarkerBase> annotationRanges = new List<AnnotationRangeMarkerBase>(row.EnumerateChildrenOfType<AnnotationRangeMarkerBase>());
            RadDocument.PairAnnotationRanges(annotationRanges);
        }

        void AddUsedDocumentStyles(RadDocument document)
        {
            // A null document, for example from an empty selection with no range, leaves styles
            // and lists empty.
            if (document == null)
            {
                return;
            }

            // Visits each top-level element and all of its descendants; styles and lists are added
            // only when not already present.
            foreach (DocumentElement element in this.DocumentElementsList)
            {
                this.AddStyleFromElement(element, document);
                this.AddListsFromElement(element, document);

                foreach (DocumentElement childElement in element.EnumerateChildrenOfType<DocumentElement>())
                {
                    this.AddStyleFromElement(childElement, document);
                    this.AddListsFromElement(childElement, document);
                }
            }
        }

        void AddAllListStylesFromDocument(RadDocument document)
        {
            // Entries are keyed by ID, so a later value with the same ID replaces an earlier one.
            foreach (ListStyle listStyle in document.ListStylesInUse.Values)
            {
                this.ListStyles[listStyle.ID] = listStyle;
            }
        }

        void AddAllDocumentListsFromDocument(RadDocument document)
        {
            foreach (DocumentList list in document.DocumentLists.Values)
            {
                // Lists are stored by their own ID; the same list instances as the document's are
                // kept.
                this.DocumentLists[list.ID] = list;
            }
        }

        void AddAllStylesFromDocument(RadDocument document)
        {
            // Every style is rebuilt with the copy constructor and keyed by name; a later style
            // with the same name replaces an earlier one.
            foreach (StyleDefinition style in document.StyleRepository)
            {
                this.Styles[style.Name] = new StyleDefinition(style);
            }
        }

        void AddListsFromElement(DocumentElement element, RadDocument document)
        {
            Paragraph paragraph = element as Paragraph;
            if (paragraph != null)
            {
                int paragraphListId = paragraph.ListId;
                // Only paragraphs with a ListId of 0 or more whose list exists in the source and
                // is not yet here are handled, so each list is processed once.
                if (paragraphListId > -1 && !this.DocumentLists.ContainsKey(paragraphListId) && document.DocumentLists.ContainsKey(paragraphListId))
                {
                    DocumentList documentList = document.DocumentLists[paragraphListId];

                    if (!this.ListStyles.ContainsKey(documentList.StyleId))
                    {
                        this.ListStyles[documentList.StyleId] = new ListStyle(documentList.StyleId, documentList.Style);
                    }

                    // When a list's actual style differs from its declared style, the declared
                    // style must link to a numbering style by NumStyleLink; an empty link throws
                    // ArgumentException.
                    if (documentList.Style != documentList.ActualStyle && !this.ListStyles.ContainsKey(documentList.ActualStyle.ID))
                    {
                        if (string.IsNullOrEmpty(documentList.Style.NumStyleLink))
                        {
                            throw new ArgumentException("numStyleLink cannot be empty on a List Style");
                        }
                        if (!this.Styles.ContainsKey(documentList.Style.NumStyleLink))
                        {
                            // The linked numbering style is found by name with the flag set to
                            // true, and the list behind it is found through that style's paragraph
                            // ListId.
                            StyleDefinition linkedNumStyle = document.StyleRepository.GetValueOrNull(documentList.Style.NumStyleLink, true);
                            this.NumberingStyles.Add(linkedNumStyle.Name, linkedNumStyle);

                            DocumentList linkedList = document.DocumentLists[linkedNumStyle.ParagraphProperties.ListId];
                            this.DocumentLists[linkedList.ID] = new DocumentList(linkedList.Style, null, linkedList.ID, linkedList.NewListOnInsert);
                        }

                        if (!this.ListStyles.ContainsKey(documentList.ActualStyle.ID))
                        {
                            this.ListStyles[documentList.ActualStyle.ID] = new ListStyle(documentList.ActualStyle.ID, documentList.ActualStyle); 
                        }
                    }

                    // The stored list is built from the source list's style, ID and
                    // NewListOnInsert, with null passed as the second argument.
                    this.DocumentLists[documentList.ID] = new DocumentList(documentList.Style, null, documentList.ID, documentList.NewListOnInsert);
                }
            }
        }

        void AddStyleFromElement(DocumentElement element, RadDocument document)
        {
            // Elements with no style name, or a style already collected, are skipped. An unknown
            // name gives null, and AddStyleRecursive then adds nothing.
            if (!string.IsNullOrEmpty(element.StyleName) && !this.Styles.ContainsKey(element.StyleName))
            {
                var style = document.StyleRepository.GetValueOrNull(element.StyleName, true);
                this.AddStyleRecursive(style);
            }
        }

        void AddStyleRecursive(StyleDefinition style)
        {
            // The ContainsKey check stops repeats and cycles. For example, a Heading style based
            // on Normal and linked to a character style adds three entries, each followed once.
            if (style != null && !this.Styles.ContainsKey(style.Name))
            {
                this.Styles[style.Name] = new StyleDefinition(style);
                this.AddStyleRecursive(style.LinkedStyle);
                this.AddStyleRecursive(style.BasedOn);
            }
        }

        RadDocument GetDocumentFromSelectionRange(SelectionRange range)
        {
            // Prefers the root document of the selected element and falls back to the document
            // behind the start position's document box; a null range gives null.
            RadDocument document = null;
            if (range != null)
            {
                if (range.SelectedElement != null)
                {
                    document = range.SelectedElement.GetRootDocument();
                }

                if (document == null && range.StartPosition != null)
                {
                    document = range.StartPosition.DocumentBox.AssociatedDocument;
                }
            }

            return document;
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed unless DEBUG is
        /// defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        void PrintDebug()
        {

        }

        /// <summary>
        /// Also compiled away outside DEBUG builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        static void PrintDebugDocumentElement(DocumentElement element, string spaces = "")
        {
            foreach (DocumentElement child in element.Children)
            {
            }
        }

        internal IEnumerable<Inline> GetInlines()
        {
            // Despite its name, this flag is true when the previous element was a Paragraph. It
            // makes a Span("\r\n") appear between a paragraph and whatever follows. For [P1, P2,
            // Table, P3] the output is P1's inlines, "\r\n", P2's inlines, "\r\n", the table's
            // inlines, then P3's inlines, with no break after the table.
            bool isFirstElement = false;
            foreach (DocumentElement element in this.DocumentElementsList)
            {
                if (isFirstElement)
                {
                    yield return new Span("\r\n");
                }

                foreach (Inline inline in DocumentFragment.GetInlinesElement(element))
                {
                    yield return inline;
                }

                isFirstElement = element is Paragraph;
            }
        }

        /// <summary>
        /// A depth-first walk that yields an inline itself or recurses into children; an element
        /// with null Children yields nothing.
        /// </summary>
        static IEnumerable<Inline> GetInlinesElement(DocumentElement element)
        {
            if (element is Inline)
            {
                yield return (Inline)element;
            }
            else if (element.Children != null)
            {
                foreach (DocumentElement child in element.Children)
                {
                    foreach (Inline inline in GetInlinesElement(child))
                    {
                        yield return inline;
                    }
                }
            }
        }

        internal static void VerifyAnnotationRanges(DocumentFragment fragment)
        {
        }

        internal DocumentFragment CreateFragmentWithoutRevisions()
        {
            // With no revision info, surviving table rows keep whatever revision data remains
            // after clearing.
            return this.CreateFragmentWithoutRevisions(null);
        }

        internal DocumentFragment CreateFragmentForInsert(RevisionInfo insertInfoForTableRows)
        {
            // With revision info, every table row that survives is marked as an inserted row
            // carrying that info.
            return this.CreateFragmentWithoutRevisions(insertInfoForTableRows);
        }

        DocumentFragment CreateFragmentWithoutRevisions(RevisionInfo insertInfoForTableRows = null)
        {
            RadDocument doc = new RadDocument();
            // Track changes is switched off so the deletions below do not record new revisions.
            doc.IsTrackChangesEnabled = false;
            RadDocumentEditor editor = new RadDocumentEditor(doc);

            doc.InsertFragmentPublicSubstitute(this);

            // Delete Delete_Range_Start
            List<DeleteRangeStart> deleteRangeStarts = doc.GetAnnotationMarkersOfType<DeleteRangeStart>().Where(r => !doc.IsInAnnotationRange<DeleteRangeStart>(r, false)).ToList();
            // Only outermost delete ranges are listed. A range whose first layout box is already
            // removed was deleted along with an earlier range and is skipped. Layout is updated
            // after each deletion so later selections see current positions.
            foreach (DeleteRangeStart deleteRangeStart in deleteRangeStarts)
            {
                if (deleteRangeStart.FirstLayoutBox.IsRemoved)
                {
                    continue;
                }

                doc.Selection.Clear();
                doc.Selection.SelectAnnotationRange(deleteRangeStart);
                editor.Delete(true);
                doc.UpdateLayout();
            }

            // Accept Insert_Range_Start
            List<InsertRangeStart> insertRangeStarts = doc.GetAnnotationMarkersOfType<InsertRangeStart>().ToList();
            foreach (InsertRangeStart insertRangeStart in insertRangeStarts)
            {
                doc.DeleteAnnotationRangePublicSubstitute(insertRangeStart);
            }

            foreach (var element in doc.EnumerateChildrenOfType<DocumentElement>())
	        {
                // Element-level revision info is cleared on every element in the temporary
                // document.
                if (element.Properties.HasRevisions)
                {
                    element.Properties.ClearRevisionInfo();
                }
	        }

            // Delete Table rows
            foreach (Section section in doc.Sections)
            {
                // The blocks are copied to an array because tables may be removed from the section
                // while it is being walked. A table whose rows are all deleted is removed whole;
                // otherwise only its deleted rows go.
                foreach (var block in section.Blocks.ToArray())
                {
                    Table table = block as Table;
                    if (table != null)
                    {
                        if (table.Rows.All(r => r.IsDeleted))
                        {
                            section.Blocks.Remove(table);
                        }
                        else
                        {
                            foreach (var row in table.Rows.ToArray())
                            {
                                if (row.IsDeleted)
                                {
                                    table.Rows.Remove(row);
                                }
                                else if (insertInfoForTableRows != null)
                                {
                                    // Each surviving row gets its own new
                                    // DocumentElementRevisionInfo built from the same info and is
                                    // flagged as inserted.
                                    row.ElementRevisionInfo = new Model.Revisions.DocumentElementRevisionInfo(insertInfoForTableRows);
                                    row.ElementRevisionInfo.IsInserted = true;
                                }
                            }
                        }
                    }
                }
            }

            doc.Selection.SelectAll();
            // The result is a new fragment copied from the temporary document, not this instance.
            var fragment = doc.Selection.CopySelectedDocumentElements(false);
            return fragment;
        }

        void FixTableRowsAndColumnsCount()
        {
            // Only top-level tables are visited here; each has its cell row and column spans
            // capped by FixTableCellRowAndColumnSpanMaxValue.
            foreach (var documentElement in this.DocumentElementsList)
            {
                Table table = documentElement as Table;
                if (table != null)
                {
                    table.FixTableCellRowAndColumnSpanMaxValue();
                }
            }
        }
    }
}
