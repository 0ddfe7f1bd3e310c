/*
 * Keeps an ordered linked list of selection ranges and counts how many of them are invalid, so
 * that the public views (First, Last, Count and enumeration) skip invalid entries while the
 * Internal* views see every node. The public ICollection mutators throw, and all changes go
 * through AddSelectionRange, RemoveSelectionRange and SetBlockValid, which keep invalidItemsCount
 * in step with the list. SplitSelectionRanges rebuilds the list by cutting each free-form range at
 * the lowest common parent of its start and end paragraphs into text, table, row and cell ranges.
 * MergeSelectionRanges folds each run of child ranges back into the ParentRange they share. A
 * static helper separately cuts one range into paragraph and table pieces and caches the result on
 * that range. After UnsubscribeFromDocumentChangeEvents is called, every split, row split and
 * merge also detaches the positions of the valid ranges from document change events.
 */
namespace Telerik.Windows.Documents.Selection
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.DocumentStructure;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Utils;

    using DocumentChild = System.Func<Telerik.Windows.Documents.Model.DocumentElement, Telerik.Windows.Documents.Model.DocumentElement>;

    #endregion

    /// <summary>
    /// Represents a list of <see cref="SelectionRange" />.
    /// </summary>
    public class SelectionRangeCollection : ICollection<SelectionRange>
    {
        /// <summary>
        /// Holds every range in order, valid or not; invalid ranges stay in the list and are
        /// counted in invalidItemsCount, which Count subtracts from the node count.
        /// </summary>
        private readonly LinkedList<SelectionRange> innerList;

        /// <summary>
        /// Gets the count of invalid ranges in the collection.
        /// </summary>
        private int invalidItemsCount;
        /// <summary>
        /// Set only by UnsubscribeFromDocumentChangeEvents and never cleared here; once set,
        /// CheckForDocumentChangeEventsSubscription detaches positions after each split, row split
        /// or merge.
        /// </summary>
        private bool shouldUnsubscribeFromDocumentChangeEvents;

        /// <summary>
        /// Passed as the split predicate so GetSplitedRangesBeforeTable always emits its extra
        /// leading range.
        /// </summary>
        private static Func<bool> alwaysTrue = () => { return true; };

        /// <summary>
        /// Replaces a row by one range per cell, each added to newRanges with no parent range and
        /// without moving the end to the next position.
        /// </summary>
        private static Action<TableRow, SelectionRangeCollection> transformSelectionForTableRow = (row, newRanges) =>
            {
                foreach (TableCell cell in row.Cells)
                {
                    SelectionRange cellSelectionRange = SelectionRange.CreateSelectionRangeForDocumentElement(cell, null, false);
                    newRanges.AddSelectionRange(cellSelectionRange);
                    // Validity is recomputed after the add because SetBlockValid only adjusts
                    // invalidItemsCount for a range already in the list; in the reverse order the
                    // counter would miss the change.
                    newRanges.UpdateBlockIsValid(cellSelectionRange);
                }
            };

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionRangeCollection"/> class.
        /// </summary>
        public SelectionRangeCollection()
        {
            this.innerList = new LinkedList<SelectionRange>();
        }

        /// <summary>
        /// Gets the first <see cref="SelectionRange"/> in the collection or null if the collection is empty.
        /// </summary>
        /// <value>The first.</value>
        public SelectionRange First
        {
            get
            {
                LinkedListNode<SelectionRange> firstNode = this.innerList.First;
                // Skips invalid nodes from the head. For [invalid A, valid B] the result is B; an
                // empty list or one whose nodes are all invalid gives null.
                while (firstNode != null && !firstNode.Value.IsValid)
                {
                    firstNode = firstNode.Next;
                }

                if (firstNode == null)
                {
                    return null;
                }

                return firstNode.Value;
            }
        }

        /// <summary>
        /// Gets the last <see cref="SelectionRange"/> in the collection or null if the collection is empty.
        /// </summary>
        /// <value>The last.</value>
        public SelectionRange Last
        {
            get
            {
                LinkedListNode<SelectionRange> lastNode = this.innerList.Last;
                // Mirrors First from the tail, walking Previous links past invalid nodes.
                while (lastNode != null && !lastNode.Value.IsValid)
                {
                    lastNode = lastNode.Previous;
                }

                if (lastNode == null)
                {
                    return null;
                }

                return lastNode.Value;
            }
        }

        /// <summary>
        /// Gets the count of all valid <see cref="SelectionRange"/> in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                // Relies on every internal mutator keeping invalidItemsCount accurate: with 5
                // nodes of which 2 are invalid, Count is 3.
                return this.innerList.Count - this.invalidItemsCount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SelectionRangeCollection" /> is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                // Reported as read-only because Add and Remove throw; changes are made through the
                // internal AddSelectionRange and RemoveSelectionRange.
                return true;
            }
        }

        /// <summary>
        /// Set to true by MergeSelectionRanges and to false by SplitSelectionRanges; while it is
        /// true, RemoveSelectionRange also unsubscribes the removed range from its events.
        /// </summary>
        internal bool AreRangesMerged { get; set; }

        /// <summary>
        /// Gets the count of all <see cref="SelectionRange"/> in the collection.
        /// </summary>
        internal int InternalCount
        {
            get
            {
                // Unlike Count, includes invalid ranges.
                return this.innerList.Count;
            }
        }

        /// <summary>
        /// Gets the first <see cref="SelectionRange"/> in the collection or null if the collection is empty.
        /// </summary>
        /// <value>The first.</value>
        internal SelectionRange InternalFirst
        {
            get
            {
                // Unlike First, returns the head node even when it is invalid.
                if (this.innerList.First == null)
                {
                    return null;
                }

                return this.innerList.First.Value;
            }
        }

        /// <summary>
        /// Gets the last <see cref="SelectionRange"/> in the collection or null if the collection is empty.
        /// </summary>
        /// <value>The last.</value>
        internal SelectionRange InternalLast
        {
            get
            {
                if (this.innerList.Last == null)
                {
                    return null;
                }

                return this.innerList.Last.Value;
            }
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(SelectionRange item)
        {
            // Always throws; internal code uses AddSelectionRange so the invalid counter is kept.
            throw new InvalidOperationException("SelectionRangeCollection is readonly!");
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the selection range was removed.</returns>
        public bool Remove(SelectionRange item)
        {
            // Always throws; internal code uses RemoveSelectionRange.
            throw new InvalidOperationException("SelectionRangeCollection is readonly!");
        }

        /// <summary>
        /// Removes all items from the <see cref="SelectionRangeCollection"/> and unsubscribes and clears all the events.
        /// </summary>
        public void Clear()
        {
            // Parent ranges are gathered first because a parent may not be in the list itself and
            // so would otherwise stay subscribed; Contains keeps each parent once so it is
            // unsubscribed a single time.
            List<SelectionRange> parentBlocks = new List<SelectionRange>();
            foreach (SelectionRange block in this.innerList)
            {
                if (block.ParentRange != null && !parentBlocks.Contains(block.ParentRange))
                {
                    parentBlocks.Add(block.ParentRange);
                }
            }

            // Reset before the list is emptied so Count cannot go negative against an empty list.
            this.invalidItemsCount = 0;

            foreach (SelectionRange block in this.innerList)
            {
                block.UnsubscribeFromEvents();
            }

            this.innerList.Clear();

            // Parents are unsubscribed after their children have been detached and removed.
            foreach (SelectionRange block in parentBlocks)
            {
                block.UnsubscribeFromEvents();
            }
        }

        /// <summary>
        /// Determines whether the <see cref="SelectionRangeCollection"/> contains a specific value in the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is located in the collection.</returns>
        public bool Contains(SelectionRange item)
        {
            // Searches every node, including invalid ones that enumeration would hide.
            return this.innerList.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the <see cref="SelectionRangeCollection"/> to an Array, starting at a particular Array index.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional Array that is the destination of the elements copied from <see cref="SelectionRangeCollection"/>.
        /// The Array must have zero-based indexing.
        /// </param>
        /// <param name="arrayIndex">Index at which copying begins.</param>
        public void CopyTo(SelectionRange[] array, int arrayIndex)
        {
            // The check compares only the number of valid ranges with the array length.
            if (this.Count > array.Length)
            {
                throw new ArgumentException("Insufficient space in the target location to copy the information.");
            }

            // count is the next slot written in the array; index counts valid ranges seen so far.
            // arrayIndex is therefore the number of valid ranges skipped, not a target offset:
            // with valid A, B, C and arrayIndex 1, array[0] gets a copy of B and array[1] a copy
            // of C.
            int count = 0;
            int index = 0;

            foreach (SelectionRange block in this.innerList)
            {
                if (block.IsValid)
                {
                    if (index >= arrayIndex)
                    {
                        // Writes copies made by CreateCopy, not the stored instances.
                        array[count] = block.CreateCopy();
                        count++;
                    }

                    index++;
                }
            }

        }

        /// <summary>
        /// Sorts the elements of the <see cref="SelectionRangeCollection"/> using decreasing ordering from the last to the first ranges.
        /// </summary>
        /// <returns>The sorted <see cref="SelectionRangeCollection"/>.</returns>
        public SelectionRangeCollection SortDescending()
        {
            // The arguments are swapped so the latest start comes first. Invalid ranges are sorted
            // too, and this collection is reordered in place and returned for chaining.
            this.Sort((a, b) => b.StartPosition.CompareTo(a.StartPosition));
            return this;
        }

        /// <summary>
        /// Gets an enumerator that iterates through the <see cref="SelectionRangeCollection" />.
        /// </summary>
        /// <returns>An <see cref="IEnumerator{SelectionRange}"/> that can be used to iterate through the <see cref="SelectionRangeCollection" />.</returns>
        public IEnumerator<SelectionRange> GetEnumerator()
        {
            // Yields lazily and only valid ranges; changing innerList while this runs makes the
            // LinkedList enumerator throw, which is why RemoveWhere and ClearInvalidBlocks collect
            // their targets first.
            foreach (SelectionRange block in this.innerList)
            {
                if (block.IsValid)
                {
                    yield return block;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Cuts a range into paragraph runs and whole-table ranges. A cached result is returned as
        /// it stands, so splitForDeleteOperation only affects the first call for a given range.
        /// </summary>
        internal static List<SelectionRange> SplitRangeToParagraphsAndTables(SelectionRange selectionRange, bool splitForDeleteOperation = false)
        {
            if (selectionRange.RangeSplitToParagraphsAndTablesCache != null)
            {
                return selectionRange.RangeSplitToParagraphsAndTablesCache;
            }

            List<SelectionRange> newRangesList = new List<SelectionRange>();
            LayoutBox startLayoutBox = selectionRange.StartPosition.GetCurrentParagraphBox();
            LayoutBox endLayoutBox = selectionRange.EndPosition.GetCurrentParagraphBox();
            // The lowest common element of the start and end paragraph boxes chooses the path;
            // when both lie in one paragraph, no table can sit between them.
            DocumentElement commonParent = LowestCommonParent(startLayoutBox, endLayoutBox);
            if (commonParent is Paragraph)
            {
                // Mutates the input range: the flag can only be turned on here, when a delete
                // split covers the last paragraph symbol and ends at a section end.
                selectionRange.IsLastParagraphInSectionSelected = selectionRange.IsLastParagraphInSectionSelected || (selectionRange.IsLastParagraphSymbolSelected && splitForDeleteOperation && DocumentPosition.IsAtSectionEnd(selectionRange.EndPosition));
                // For a non-empty delete range that covers the final paragraph or section symbol,
                // the range is split so the symbol gets its own empty range.
                Func<bool> shouldSplitRangeFunc = () =>
                {
                    if (splitForDeleteOperation)
                    {
                        bool result = selectionRange.IsLastParagraphInSectionSelected || selectionRange.IsLastParagraphSymbolSelected;
                        return result && selectionRange.StartPosition != selectionRange.EndPosition;
                    }

                    return false;
                };

                IEnumerable<SelectionRange> splitedRanges = SelectionRangeCollection.GetSplitedRangesBeforeTable(shouldSplitRangeFunc, selectionRange);
                newRangesList.AddRange(splitedRanges);
                return newRangesList;
            }

            // Tracked copies, so the caller's range positions are left unchanged while these are
            // moved.
            DocumentPosition startPos = new DocumentPosition(selectionRange.StartPosition, trackDocumentChangeEvents: true);
            DocumentPosition endPos = new DocumentPosition(selectionRange.EndPosition, trackDocumentChangeEvents: true);
            InlineLayoutBox searchLimitInlineBox = endPos.GetCurrentInlineBox();
            searchLimitInlineBox = (InlineLayoutBox)DocumentStructureCollection.GetNextSiblingForDocumentElement(searchLimitInlineBox, null);
            // movingPos walks from the start toward the end inline box; each loop pass either
            // skips a whole table or advances past the current element.
            DocumentPosition movingPos = new DocumentPosition(startPos);
            Func<LayoutBox, bool> canMoveTo = null;
            // A paragraph counts as a direct child of the common parent when its box sits right
            // under that element's box; when the common parent is the document, paragraph boxes
            // sit one level deeper, so the check looks two levels up.
            if (commonParent is RadDocument)
            {
                canMoveTo = (layoutBox) => { return layoutBox.Parent.Parent.AssociatedDocumentElement == commonParent; };
            }
            else
            {
                canMoveTo = (layoutBox) => { return layoutBox.Parent.AssociatedDocumentElement == commonParent; };
            }

            while (movingPos.GetCurrentInlineBox() != endPos.GetCurrentInlineBox())
            {
                LayoutBox layoutBox = movingPos.GetCurrentParagraphBox();

                // A paragraph that is not a direct child lies inside a table under the common
                // parent, so the text before the table is closed off and the table is taken as one
                // range.
                if (!canMoveTo(layoutBox))
                {
                    // Text before the table is emitted only if the walk has moved past the start
                    // of the current piece.
                    if (startPos != movingPos)
                    {
                        using (DocumentPosition positionBeforeTable = new DocumentPosition(movingPos, trackDocumentChangeEvents: true))
                        {
                            // Steps back one inline so the position lies in the paragraph just
                            // before the table.
                            positionBeforeTable.MoveToPreviousInline();
                            Paragraph startParagraph = startPos.GetCurrentParagraphBox().AssociatedParagraph;
                            Paragraph paragraphBeforeTable = positionBeforeTable.GetCurrentParagraphBox().AssociatedParagraph;
                            Section startSection = startParagraph.GetParentOfType<Section>();
                            Section currentSection = movingPos.GetCurrentSectionBox().AssociatedSection;
                            Paragraph lastParagraphInSection = startSection.Blocks.Last as Paragraph;

                            // When that paragraph is the last block of the start section, and
                            // either the range already covers the section's last paragraph or the
                            // table is in a different section, the preceding text is split with
                            // forced flags.
                            if ((selectionRange.IsLastParagraphInSectionSelected || startSection != currentSection) && lastParagraphInSection == paragraphBeforeTable)
                            {
                                DocumentPosition rangeStart = new DocumentPosition(startPos, trackDocumentChangeEvents: true);
                                DocumentPosition rangeEnd = new DocumentPosition(startPos, trackDocumentChangeEvents: true);
                                rangeEnd.MoveToEndOfDocumentElement(paragraphBeforeTable);
                                // With alwaysTrue the helper yields a text range plus an empty
                                // flagged range at the paragraph end; passing
                                // splitForDeleteOperation as the reverse flag puts the empty range
                                // first for deletes and second otherwise.
                                IEnumerable<SelectionRange> rangesBeforeTable = SelectionRangeCollection.GetSplitedRangesBeforeTable(rangeStart, rangeEnd, alwaysTrue, selectionRange, true, splitForDeleteOperation);
                                newRangesList.AddRange(rangesBeforeTable);
                            }
                            else
                            {
                                // Otherwise a single range runs from the piece start to one inline
                                // before the table and is flagged as holding the paragraph symbol
                                // before it.
                                SelectionRange rangeBeforeTable = new SelectionRange();
                                rangeBeforeTable.StartPosition = new DocumentPosition(startPos, trackDocumentChangeEvents: false);
                                rangeBeforeTable.EndPosition = new DocumentPosition(movingPos, trackDocumentChangeEvents: false);
                                rangeBeforeTable.EndPosition.MoveToPreviousInline();
                                rangeBeforeTable.IsReversed = selectionRange.IsReversed;
                                rangeBeforeTable.ContainsParagraphSymbolBeforeTable = true;
                                rangeBeforeTable.IsLastParagraphSymbolSelected = true;
                                rangeBeforeTable.IsLastParagraphInSectionSelected = selectionRange.IsLastParagraphInSectionSelected;
                                newRangesList.Add(rangeBeforeTable);
                            }
                        }
                    }

                    // Climbs from the paragraph box to the box that does sit directly under the
                    // common parent, which is then taken as the outermost table's box.
                    while (!canMoveTo(layoutBox))
                    {
                        layoutBox = layoutBox.Parent;
                    }

                    Table table = (Table)layoutBox.AssociatedDocumentElement;

                    // The table range runs from the current position to one step past the table's
                    // end; SelectedElement makes SplitRange pass it through whole.
                    SelectionRange tableRange = new SelectionRange();
                    tableRange.StartPosition = new DocumentPosition(movingPos, trackDocumentChangeEvents: false);
                    movingPos.MoveToEndOfDocumentElement(table);
                    movingPos.MoveToNext();
                    tableRange.EndPosition = new DocumentPosition(movingPos, trackDocumentChangeEvents: false);
                    tableRange.IsReversed = selectionRange.IsReversed;
                    tableRange.SelectedElement = table;
                    newRangesList.Add(tableRange);
                    // The next piece starts right after the table.
                    startPos.MoveToPosition(movingPos);
                }
                else
                {
                    // When the current inline's parent element differs from the end's, the
                    // position jumps to that element's end; the following MoveToNext then enters
                    // the next element instead of stepping one inline at a time.
                    if (movingPos.GetCurrentInlineBox().Parent.AssociatedDocumentElement != endPos.GetCurrentInlineBox().Parent.AssociatedDocumentElement)
                    {
                        movingPos.MoveToEndOfDocumentElement(movingPos.GetCurrentInlineBox().Parent.AssociatedDocumentElement);
                    }

                    movingPos.MoveToNext();
                }
            }

            // Whatever remains after the last table (or the whole range when no table was met) is
            // emitted if it is not empty.
            if (startPos != endPos)
            {
                // Here the delete split happens only when endPos is at a paragraph end.
                Func<bool> shouldSplitRangeFunc = () =>
                    {
                        if (splitForDeleteOperation)
                        {
                            bool result = selectionRange.IsLastParagraphSymbolSelected || selectionRange.IsLastParagraphInSectionSelected;

                            if (result)
                            {
                                return DocumentPosition.IsAtParagraphEnd(endPos);
                            }
                        }

                        return false;
                    };

                // Uses the default reverse flag of true, so when the split happens the empty
                // flagged range comes before the text range.
                IEnumerable<SelectionRange> splitedRanges = SelectionRangeCollection.GetSplitedRangesBeforeTable(startPos, endPos, shouldSplitRangeFunc, selectionRange);
                newRangesList.AddRange(splitedRanges);
            }

            // The cache is a new list, but it holds the same range objects as the returned list.
            selectionRange.RangeSplitToParagraphsAndTablesCache = new List<SelectionRange>(newRangesList);

            // Marked after caching; because the objects are shared, the cached last piece carries
            // the flag as well.
            if (selectionRange.IsLastRange)
            {
                if (newRangesList.Count > 0)
                {
                    newRangesList[newRangesList.Count - 1].IsLastRange = true;
                }
            }

            return newRangesList;
        }

        /// <summary>
        /// Builds untracked copies of both positions of the range and forwards them with the
        /// default flags.
        /// </summary>
        private static IEnumerable<SelectionRange> GetSplitedRangesBeforeTable(Func<bool> shouldSplitRangeFunc, SelectionRange rangeToSplit)
        {
            DocumentPosition startPosition = new DocumentPosition(rangeToSplit.StartPosition, false);
            DocumentPosition endPosition = new DocumentPosition(rangeToSplit.EndPosition, false);

            return SelectionRangeCollection.GetSplitedRangesBeforeTable(
                startPosition, endPosition, shouldSplitRangeFunc, rangeToSplit);
        }

        /// <summary>
        /// Yields one or two ranges. When the predicate holds, the first covers start to end
        /// without flags and the passed startPosition is then moved onto endPosition, which leaves
        /// the second, flagged range empty at the end. A null reverse flag reverses only when a
        /// split happened; true always reverses; false never does. For example, split true with the
        /// default flag gives [empty flagged range at end, full range].
        /// </summary>
        private static IEnumerable<SelectionRange> GetSplitedRangesBeforeTable(
            DocumentPosition startPosition,
            DocumentPosition endPosition,
            Func<bool> shouldSplitRangeFunc,
            SelectionRange rangeToSplit,
            bool forceIsLastSectionSymbolSelected = false,
            bool? shouldReverseResultRanges = true)
        {
            List<SelectionRange> ranges = new List<SelectionRange>();

            // Evaluated once, before any position is moved.
            bool shouldSplitRanges = shouldSplitRangeFunc();

            if (shouldSplitRanges)
            {
                var newBlock = new SelectionRange();
                newBlock.StartPosition = new DocumentPosition(startPosition, trackDocumentChangeEvents: false);
                newBlock.EndPosition = new DocumentPosition(endPosition, trackDocumentChangeEvents: false);
                newBlock.IsReversed = rangeToSplit.IsReversed;
                ranges.Add(newBlock);
                // Mutates the caller's position object.
                startPosition.MoveToPosition(endPosition);
            }

            var newBlock2 = new SelectionRange();
            newBlock2.StartPosition = new DocumentPosition(startPosition, trackDocumentChangeEvents: false);
            newBlock2.EndPosition = new DocumentPosition(endPosition, trackDocumentChangeEvents: false);
            newBlock2.IsReversed = rangeToSplit.IsReversed;
            // Forcing sets all three flags; otherwise each one is copied from rangeToSplit.
            newBlock2.ContainsParagraphSymbolBeforeTable = forceIsLastSectionSymbolSelected ||
                                                           rangeToSplit.ContainsParagraphSymbolBeforeTable;
            newBlock2.IsLastParagraphSymbolSelected = forceIsLastSectionSymbolSelected ||
                                                      rangeToSplit.IsLastParagraphSymbolSelected;
            newBlock2.IsLastParagraphInSectionSelected = forceIsLastSectionSymbolSelected ||
                                                         rangeToSplit.IsLastParagraphInSectionSelected;
            ranges.Add(newBlock2);

            bool shouldReverseRanges = shouldReverseResultRanges.HasValue
                                           ? shouldReverseResultRanges.Value
                                           : shouldSplitRanges;
            if (shouldReverseRanges)
            {
                ranges.Reverse();
            }

            return ranges;
        }

        /// <summary>
        /// Brings the deeper box up to the other's TreeLevel, then climbs both in lockstep until
        /// they map to the same element. For a paragraph box at level 5 inside a table cell and
        /// another at level 3, the first climbs two levels and then both climb together. Returns
        /// the element, not the box.
        /// </summary>
        private static DocumentElement LowestCommonParent(LayoutBox first, LayoutBox second)
        {
            // Fast path for two boxes of the same element, such as one paragraph.
            if (first.AssociatedDocumentElement == second.AssociatedDocumentElement)
            {
                return first.AssociatedDocumentElement;
            }

            while (first.TreeLevel > second.TreeLevel)
            {
                first = first.Parent;
            }

            while (second.TreeLevel > first.TreeLevel)
            {
                second = second.Parent;
            }

            while (first.AssociatedDocumentElement != second.AssociatedDocumentElement)
            {
                first = first.Parent;
                second = second.Parent;
            }

            return first.AssociatedDocumentElement;
        }

        /// <summary>
        /// When every valid range selects a row, returns a new collection of cell ranges; when
        /// every one selects a table, returns a new collection with a range for each cell of each
        /// row; otherwise returns the input instance. For an empty input both counts are 0, so a
        /// new empty collection is returned.
        /// </summary>
        internal static SelectionRangeCollection GetTransfromedSelectionElementsFromTableOrTableRowToTableCell(SelectionRangeCollection selectionRanges)
        {
            SelectionRangeCollection newRanges = new SelectionRangeCollection();

            // The LINQ Count and the Count property both see only valid ranges, so invalid ranges
            // are left out of the comparison.
            if (selectionRanges.Count(range => range.SelectedElement is TableRow) == selectionRanges.Count)
            {
                foreach (SelectionRange selectionRange in selectionRanges)
                {
                    TableRow row = selectionRange.SelectedElement as TableRow;
                    transformSelectionForTableRow(row, newRanges);
                }
                
                return newRanges;
            }

            if (selectionRanges.Count(range => range.SelectedElement is Table) == selectionRanges.Count)
            {
                foreach (SelectionRange selectionRange in selectionRanges)
                {
                    Table table = selectionRange.SelectedElement as Table;

                    foreach (TableRow row in table.Rows)
                    {
                        transformSelectionForTableRow(row, newRanges);
                    }
                }

                return newRanges;
            }

            return selectionRanges;
        }

        /// <summary>
        /// Widens the given range in place so that it covers whole children of the lowest common
        /// parent, and returns that parent. Positions in one paragraph are left as they are; with
        /// the document as common parent, no branch applies and they are left unchanged too.
        /// </summary>
        DocumentElement ExpandRange(SelectionRange selectionBlock)
        {
            LayoutBox startLayoutBox = selectionBlock.StartPosition.GetCurrentParagraphBox();
            LayoutBox endLayoutBox = selectionBlock.EndPosition.GetCurrentParagraphBox();
            if (startLayoutBox.AssociatedDocumentElement == endLayoutBox.AssociatedDocumentElement)
            {
                return startLayoutBox.AssociatedDocumentElement;
            }

            DocumentElement commonParent = LowestCommonParent(startLayoutBox, endLayoutBox);
            // Climbs each box until its grandparent is the table, which is the cell level beneath
            // the table's row boxes.
            if (commonParent is Table)
            {
                while (startLayoutBox.Parent.Parent.AssociatedDocumentElement != commonParent)
                {
                    startLayoutBox = startLayoutBox.Parent;
                }

                while (endLayoutBox.Parent.Parent.AssociatedDocumentElement != commonParent)
                {
                    endLayoutBox = endLayoutBox.Parent;
                }

                selectionBlock.StartPosition.MoveToStartOfDocumentElement(startLayoutBox.AssociatedDocumentElement);
                // The end is not pushed to the cell's end when it already sits at a cell start.
                if (!DocumentPosition.IsAtCellStart(selectionBlock.EndPosition))
                {
                    selectionBlock.EndPosition.MoveToEndOfDocumentElement(endLayoutBox.AssociatedDocumentElement);
                }
            }
            else if (commonParent is TableRow)
            {
                while (startLayoutBox.Parent.AssociatedDocumentElement != commonParent)
                {
                    startLayoutBox = startLayoutBox.Parent;
                }

                while (endLayoutBox.Parent.AssociatedDocumentElement != commonParent)
                {
                    endLayoutBox = endLayoutBox.Parent;
                }

                selectionBlock.StartPosition.MoveToStartOfDocumentElement(startLayoutBox.AssociatedDocumentElement);
                if (!DocumentPosition.IsAtCellStart(selectionBlock.EndPosition))
                {
                    selectionBlock.EndPosition.MoveToEndOfDocumentElement(endLayoutBox.AssociatedDocumentElement);
                }
            }
            else if (commonParent is Section || commonParent is TableCell)
            {
                if (startLayoutBox.Parent.AssociatedDocumentElement != commonParent)
                {
                    while (startLayoutBox.Parent.Parent.AssociatedDocumentElement != commonParent)
                    {
                        startLayoutBox = startLayoutBox.Parent;
                    }

                    selectionBlock.StartPosition.MoveToStartOfDocumentElement(startLayoutBox.AssociatedDocumentElement);
                }

                if (endLayoutBox.Parent.AssociatedDocumentElement != commonParent)
                {
                    while (endLayoutBox.Parent.Parent.AssociatedDocumentElement != commonParent)
                    {
                        endLayoutBox = endLayoutBox.Parent;
                    }

                    selectionBlock.EndPosition.MoveToEndOfDocumentElement(endLayoutBox.AssociatedDocumentElement);
                }
            }

            return commonParent;
        }

        /// <summary>
        /// Copies the nodes into a List, sorts them and rebuilds the linked list. The set of ranges
        /// is unchanged, so invalidItemsCount stays valid; List.Sort does not keep the order of
        /// equal items.
        /// </summary>
        private void Sort(Comparison<SelectionRange> comparison)
        {
            List<SelectionRange> selectionRanges = new List<SelectionRange>();
            selectionRanges.AddRange(this.innerList);
            selectionRanges.Sort(comparison);

            this.innerList.Clear();

            foreach (SelectionRange selectionRange in selectionRanges)
            {
                this.innerList.AddLast(selectionRange);
            }
        }

        /// <summary>
        /// The row range itself is dropped; each cell range takes the row's ParentRange as its own
        /// parent.
        /// </summary>
        private void SplitRowRange(SelectionRange rowRange, LinkedList<SelectionRange> selectionRanges)
        {
            TableRow row = (TableRow)rowRange.SelectedElement;

            foreach (TableCell cell in row.Cells)
            {
                SelectionRange selectionBlock = this.CreateSelectionRangeForDocumentElement(cell, parentRange: rowRange.ParentRange, moveEndToNext: false);
                selectionRanges.AddLast(selectionBlock);
            }
        }

        /// <summary>
        /// Null input adds nothing. Invalid ranges and ranges bound to an element are passed
        /// through unchanged. Others are widened on a tracked temporary copy, so their own
        /// positions stay put, and are dispatched on the type of the common parent.
        /// </summary>
        private void SplitRange(SelectionRange selectionRange, LinkedList<SelectionRange> ranges)
        {
            if (selectionRange == null)
            {
                return;
            }

            if (!selectionRange.IsValid)
            {
                ranges.AddLast(selectionRange);
                return;
            }

            if (selectionRange.SelectedElement != null)
            {
                ranges.AddLast(selectionRange);
                return;
            }

            SelectionRange tempBlock = new SelectionRange();
            tempBlock.StartPosition = new DocumentPosition(selectionRange.StartPosition, trackDocumentChangeEvents: true);
            tempBlock.EndPosition = new DocumentPosition(selectionRange.EndPosition, trackDocumentChangeEvents: true);

            DocumentElement commonParent = this.ExpandRange(tempBlock);

            if (commonParent is Paragraph)
            {
                // A range within one paragraph needs no split and is kept as it is.
                ranges.AddLast(selectionRange);
            }
            else if (commonParent is TableRow)
            {
                SplitRangeWhenCommonParentIsTableRow(commonParent, selectionRange, tempBlock, ranges);
            }
            else if (commonParent is Table)
            {
                SplitRangeWhenCommonParentIsTable(commonParent, selectionRange, tempBlock, ranges);
            }
            else if (commonParent is Section || commonParent is TableCell)
            {
                SplitRangeWhenCommonParentIsSectionOrCell(commonParent, selectionRange, tempBlock, ranges);
            }
            else if (commonParent is RadDocument)
            {
                SplitRangeWhenCommonParentIsRadDocument(commonParent, selectionRange, tempBlock, ranges);
            }

            // The temporary copy was created with tracking, so its subscriptions are released
            // here.
            tempBlock.UnsubscribeFromEvents();
        }

        /// <summary>
        /// A range spanning cells of one row is handled with the row's whole table as the common
        /// parent.
        /// </summary>
        private void SplitRangeWhenCommonParentIsTableRow(DocumentElement commonParent, SelectionRange selectionRange, SelectionRange expandedRange, LinkedList<SelectionRange> selectionRanges)
        {
            TableRow row = commonParent as TableRow;
            Table table = row.Table;

            this.SplitRangeWhenCommonParentIsTable(table, selectionRange, expandedRange, selectionRanges);
        }

        /// <summary>
        /// Works out a rectangle of grid cells from the cells holding the widened start and end,
        /// and emits the whole table, full rows or single cells as child ranges of selectionRange.
        /// </summary>
        private void SplitRangeWhenCommonParentIsTable(DocumentElement commonParent, SelectionRange selectionRange, SelectionRange expandedRange, LinkedList<SelectionRange> selectionRanges)
        {
            DocumentPosition startPosition = new DocumentPosition(expandedRange.StartPosition, false);
            DocumentPosition endPosition = new DocumentPosition(expandedRange.EndPosition, false);

            TableCellLayoutBox firstCellBox = startPosition.GetCurrentTableCellBox();
            TableCellLayoutBox lastCellBox = endPosition.GetCurrentTableCellBox();

            TableCell firsCell = firstCellBox.AssociatedTableCell;

            // In nested tables the cell is lifted to the enclosing cell, one table level at a
            // time, until it belongs to the common table.
            while (firsCell.Row.Table != commonParent)
            {
                firsCell = (TableCell)firsCell.Row.Table.Parent;
            }

            TableCell lastCell = lastCellBox.AssociatedTableCell;

            while (lastCell.Row.Table != commonParent)
            {
                lastCell = (TableCell)lastCell.Row.Table.Parent;
            }

            int firstColumnIndex = firsCell.GridColumnIndex;
            int firstRowIndex = firsCell.GridRowIndex;
            // The last column includes the end cell's span. Example: start cell at row 2, column 3
            // and end cell at row 0, column 1 with span 2 gives columns 3 and 2, swapped to 2..3,
            // and rows 2 and 0, swapped to 0..2.
            int lastColumnIndex = lastCell.GridColumnIndex + lastCell.ColumnSpan - 1;
            int lastRowIndex = lastCell.GridRowIndex;

            if (firstColumnIndex > lastColumnIndex)
            {
                TelerikUtils.Swap<int>(ref firstColumnIndex, ref lastColumnIndex);
            }

            if (firstRowIndex > lastRowIndex)
            {
                TelerikUtils.Swap<int>(ref firstRowIndex, ref lastRowIndex);
            }

            Table table = firsCell.Row.Table;

            bool isSameColumn = false;
            // Despite its name, isSameColumn means the rectangle covers every grid column, and
            // isSameRow means it also covers every grid row.
            if (firstColumnIndex == 0 && lastColumnIndex == table.Grid.Columns.Count - 1)
            {
                isSameColumn = true;
            }

            bool isSameRow = false;
            if (isSameColumn && firstRowIndex == 0 && lastRowIndex == table.Grid.Rows.Count - 1)
            {
                isSameRow = true;
            }

            // A rectangle covering the whole grid becomes one table range.
            if (isSameRow)
            {
                //partial selection is complete.
                SelectionRange tableBlock = this.CreateSelectionRangeForDocumentElement(table, selectionRange, false);
                selectionRanges.AddLast(tableBlock);
                return;
            }

            foreach (TableRow row in table.Rows)
            {
                // Rows are filtered by ChildIndex against the grid row bounds.
                if (row.ChildIndex < firstRowIndex)
                {
                    continue;
                }

                if (row.ChildIndex > lastRowIndex)
                {
                    break;
                }

                // Rows spanning all columns are taken whole; otherwise only cells whose own grid
                // position falls in the rectangle are added.
                if (isSameColumn)
                {
                    SelectionRange rowBlock = this.CreateSelectionRangeForDocumentElement(row, selectionRange, false);
                    selectionRanges.AddLast(rowBlock);
                    continue;
                }

                foreach (TableCell cell in row.Cells)
                {
                    if (cell.GridColumnIndex >= firstColumnIndex && cell.GridColumnIndex <= lastColumnIndex
                        && cell.GridRowIndex >= firstRowIndex && cell.GridRowIndex <= lastRowIndex)
                    {
                        SelectionRange cellBlock = this.CreateSelectionRangeForDocumentElement(cell, selectionRange, false);
                        selectionRanges.AddLast(cellBlock);
                    }
                }
            }
        }

        /// <summary>
        /// For a section or cell, a block is a direct child when its parent is the common parent.
        /// </summary>
        private void SplitRangeWhenCommonParentIsSectionOrCell(DocumentElement commonParent, SelectionRange parentRange, SelectionRange expandedRange, LinkedList<SelectionRange> selectionRanges)
        {
            DocumentChild getParentToCheck = delegate(DocumentElement child)
                {
                    return child.Parent;
                };

            SplitRangeWhenCommonParentIsDocOrCellOrSection(commonParent, parentRange, expandedRange, selectionRanges, getParentToCheck);
        }

        /// <summary>
        /// For the document, blocks sit inside sections, so their parent's parent is checked.
        /// </summary>
        private void SplitRangeWhenCommonParentIsRadDocument(DocumentElement commonParent, SelectionRange parentRange, SelectionRange expandedRange, LinkedList<SelectionRange> selectionRanges)
        {
            DocumentChild getParentToCheck = delegate(DocumentElement child)
            {
                return child.Parent.Parent;
            };

            SplitRangeWhenCommonParentIsDocOrCellOrSection(commonParent, parentRange, expandedRange, selectionRanges, getParentToCheck);
        }

        /// <summary>
        /// Walks forward from the start's top-level block while it is not a paragraph and is not
        /// the block holding the end. For the first table, it finds the row holding the start under
        /// the table that is a direct child; if that is the first row, the whole table is emitted,
        /// otherwise rows from it to the table's last row. Later blocks are emitted whole.
        /// startBlock and startPosition are left at the first block after them.
        /// </summary>
        private IEnumerable<SelectionRange> GetSelectionRangesWhenStartIsInTable(DocumentPosition startPosition, DocumentChild getParentToCheck, DocumentElement commonParent, SelectionRange parentRange, ref Block startBlock,
                                                                                     Block endBlock)
        {
            LinkedList<SelectionRange> returnList = new LinkedList<SelectionRange>();
            Table actualTable = null;
            TableRow actualRow = null;
            bool isRowFirst = true;
            bool isStart = true;
            while (!(startBlock is Paragraph) && startBlock != endBlock)
            {
                if (isStart)
                {
                    LayoutBox tempBox = startPosition.GetCurrentTableCellBox();

                    // Climbs until the box's element is a row whose table has the common parent as
                    // its parent; the cast below relies on reaching a row box.
                    while (getParentToCheck(tempBox.AssociatedDocumentElement).Parent != commonParent)
                    {
                        tempBox = tempBox.Parent;
                    }

                    actualRow = ((TableRowLayoutBox)tempBox).AssociatedTableRow;
                    actualTable = (Table)actualRow.Parent;
                    isRowFirst = actualTable.Rows.First == actualRow;
                }
                else
                {
                    isRowFirst = true;
                }

                if (isRowFirst)
                {
                    SelectionRange rowBlock = CreateSelectionRangeForDocumentElement(startBlock, parentRange: parentRange, moveEndToNext: false);
                    returnList.AddLast(rowBlock);
                }
                else
                {
                    while (actualRow != null && actualRow.Parent == actualTable)
                    {
                        SelectionRange rowBlock = CreateSelectionRangeForDocumentElement(actualRow, parentRange: parentRange, moveEndToNext: false);
                        returnList.AddLast(rowBlock);
                        actualRow = actualRow.NextSibling as TableRow;
                    }
                }

                // Moves to the next block and recomputes which top-level block holds the new
                // position.
                startPosition.MoveToStartOfNextDocumentElement(startBlock);
                startBlock = GetChildBlockForCommonParent(startPosition, commonParent, getParentToCheck);
                isStart = false;
            }
            return returnList;
        }

        /// <summary>
        /// Mirror of the start walk, going backward from the end block. Rows are collected with
        /// AddFirst and the list is returned reversed: for tables T0 and T1 with the end in row r1
        /// of T1, it is built as [T0, r0, r1] and returned as [r1, r0, T0], and the caller's stack
        /// pops them back as T0, r0, r1.
        /// </summary>
        private IEnumerable<SelectionRange> GetSelectionRangesWhenEndIsInTable(DocumentPosition startPosition, DocumentPosition endPosition, DocumentChild getParentToCheck, DocumentElement commonParent, SelectionRange parentRange, ref Block endBlock,
                                                                               bool shouldSelectOnlyEndingTable)
        {
            LinkedList<SelectionRange> returnList = new LinkedList<SelectionRange>();
            Table actualTable = null;
            TableRow actualRow = null;
            bool isRowLast = true;
            bool isStart = true;
            while (!(endBlock is Paragraph) && startPosition < endPosition)
            {
                if (isStart)
                {
                    LayoutBox tempBox = endPosition.GetCurrentTableCellBox();
                    while (getParentToCheck(tempBox.AssociatedDocumentElement).Parent != commonParent)
                    {
                        tempBox = tempBox.Parent;
                    }
                    actualRow = ((TableRowLayoutBox)tempBox).AssociatedTableRow;
                    actualTable = (Table)actualRow.Parent;
                    // If the end is in the table's last row, the whole table is taken; otherwise
                    // rows from the table start up to that row.
                    isRowLast = actualTable.Rows.Last == actualRow;
                }
                else
                {
                    isRowLast = true;
                }

                if (isRowLast)
                {
                    SelectionRange rowBlock = this.CreateSelectionRangeForDocumentElement(endBlock, parentRange: parentRange, moveEndToNext: false);
                    returnList.AddFirst(rowBlock);
                }
                else
                {
                    while (actualRow != null && actualRow.Parent == actualTable)
                    {
                        SelectionRange rowBlock = this.CreateSelectionRangeForDocumentElement(actualRow, parentRange: parentRange, moveEndToNext: false);
                        returnList.AddFirst(rowBlock);
                        actualRow = actualRow.PreviousSibling as TableRow;
                    }
                }
                // Moves the end to just before the block just handled, then recomputes the
                // top-level block.
                endPosition.MoveToStartOfDocumentElement(endBlock);
                endPosition.MoveToPrevious();
                endBlock = GetChildBlockForCommonParent(endPosition, commonParent, getParentToCheck);
                isStart = false;
                // When start and end share one block, only that table is taken.
                if (shouldSelectOnlyEndingTable)
                {
                    break;
                }
            }
            return returnList.Reverse();
        }

        /// <summary>
        /// Splits into up to three parts in document order: table ranges at the head when the start
        /// lies inside a table, a middle text range, and table ranges at the tail when the end lies
        /// inside a table. The widened range's own positions are moved as the head and tail are
        /// consumed.
        /// </summary>
        private void SplitRangeWhenCommonParentIsDocOrCellOrSection(DocumentElement commonParent, SelectionRange parentRange, SelectionRange expandedRange, LinkedList<SelectionRange> selectionRanges,
                                                                    DocumentChild getParentToCheck)
        {
            DocumentPosition startPosition = expandedRange.StartPosition;
            DocumentPosition endPosition = expandedRange.EndPosition;
            // Maps an element to its ancestor that is a direct child block of the common parent,
            // as judged by getParentToCheck.
            Func<DocumentElement, Block> getElementOrChildBlock =
                (DocumentElement element) =>
                    {
                        DocumentElement tempElement = element;
                        if (getParentToCheck(tempElement) != commonParent)
                        {
                            while (getParentToCheck(tempElement) != commonParent)
                            {
                                tempElement = tempElement.Parent;
                            }
                        }
                        return tempElement as Block;
                    };

            Paragraph actualParagraph = startPosition.GetCurrentParagraphBox().AssociatedParagraph;
            Paragraph endParagraph = endPosition.GetCurrentParagraphBox().AssociatedParagraph;
            Block startBlock = getElementOrChildBlock(actualParagraph);
            Block endBlock = getElementOrChildBlock(endParagraph);
            Stack<SelectionRange> endBlockPackStack = new Stack<SelectionRange>();
            // The head walk runs only when the start paragraph is nested below the common parent
            // and the range is not empty.
            if (getParentToCheck(actualParagraph) != commonParent && startPosition != endPosition && actualParagraph != startBlock)
            {
                IEnumerable<SelectionRange> blockStackRange = this.GetSelectionRangesWhenStartIsInTable(startPosition, getParentToCheck, commonParent, parentRange, ref startBlock, endBlock);
                foreach (SelectionRange blockToAdd in blockStackRange)
                {
                    selectionRanges.AddLast(blockToAdd);
                }
            }

            if (getParentToCheck(endParagraph) != commonParent && startPosition < endPosition && endParagraph != endBlock)
            {
                // The head walk stops before the block holding the end, so when that block is all
                // that is left, the tail walk takes just that one table.
                bool shouldSelectOnlyEndingTable = startBlock == endBlock;
                IEnumerable<SelectionRange> blockStackRange = this.GetSelectionRangesWhenEndIsInTable(startPosition, endPosition, getParentToCheck, commonParent, parentRange, ref endBlock, shouldSelectOnlyEndingTable);
                foreach (SelectionRange blockToAdd in blockStackRange)
                {
                    endBlockPackStack.Push(blockToAdd);
                }
            }

            // A middle range is made when some text remains, or when the range is empty but its
            // start lies in a paragraph.
            if (startPosition < endPosition || (startPosition == endPosition && startBlock is Paragraph))
            {
                SelectionRange tempBlock = new SelectionRange();
                tempBlock.StartPosition = new DocumentPosition(startPosition, trackDocumentChangeEvents: false);
                tempBlock.EndPosition = new DocumentPosition(endPosition, trackDocumentChangeEvents: false);

                // The middle range counts as selecting its last paragraph symbol when the original
                // range goes past its end, or ends there with that flag set.
                if (parentRange.EndPosition > endPosition || (parentRange.EndPosition == endPosition && parentRange.IsLastParagraphSymbolSelected))
                {
                    tempBlock.IsLastParagraphSymbolSelected = true;
                }

                // An original range ending in a different section means the middle range covers
                // its section's last paragraph.
                if (parentRange.EndPosition.GetCurrentSectionBox().AssociatedSection != endPosition.GetCurrentSectionBox().AssociatedSection)
                {
                    tempBlock.IsLastParagraphInSectionSelected = true;
                }

                tempBlock.ParentRange = parentRange;
                tempBlock.IsReversed = parentRange.IsReversed;

                // An empty middle range is kept only if it carries one of the flags; otherwise it
                // is dropped and unsubscribed.
                if (tempBlock.IsLastParagraphSymbolSelected || tempBlock.IsLastParagraphInSectionSelected || startPosition < endPosition)
                {
                    selectionRanges.AddLast(tempBlock);
                }
                else
                {
                    tempBlock.UnsubscribeFromEvents();
                }
            }

            // Tail ranges are popped so they are appended after the middle range in document
            // order.
            while (endBlockPackStack.Count > 0)
            {
                SelectionRange blockToAdd = endBlockPackStack.Pop();
                selectionRanges.AddLast(blockToAdd);
            }
        }

        /// <summary>
        /// Climbs from the paragraph at pos to the block that is a direct child of the common
        /// parent, as judged by getParentToCheck.
        /// </summary>
        private Block GetChildBlockForCommonParent(DocumentPosition pos, DocumentElement commonParent, DocumentChild getParentToCheck)
        {
            DocumentElement actualElement = pos.GetCurrentParagraphBox().AssociatedDocumentElement;

            while (getParentToCheck(actualElement) != commonParent)
            {
                actualElement = actualElement.Parent;
            }

            return actualElement as Block;
        }

        /// <summary>
        /// Sets the flag and adjusts invalidItemsCount only when the value changes and the range is
        /// in the list: a valid range in the list set invalid adds 1, set valid again subtracts 1,
        /// and a repeat of the same value adds 0. A range outside the list is counted later by
        /// AddSelectionRange, which reads its flag.
        /// </summary>
        internal void SetBlockValid(SelectionRange block, bool valid)
        {
            bool valueChanged = block.IsValid != valid;

            int validityChanger = valid ? (valueChanged ? -1 : 0) : (valueChanged ? 1 : 0);


            block.IsValid = valid;

            // A linear search over every node.
            if (this.innerList.Contains(block))
            {
                this.invalidItemsCount += validityChanger;
            }
        }

        internal void ClearInvalidBlocks()
        {
            // Materialized first because removing nodes while enumerating the linked list would
            // throw; removal goes through RemoveSelectionRange so the counter and unsubscription
            // stay consistent.
            var invalidBlocks = this.innerList.Where(range => !range.IsValid).ToList();
            foreach (var block in invalidBlocks)
            {
                this.RemoveSelectionRange(block);
            }
        }

        /// <summary>
        /// Appends at the tail and counts the item if it is invalid; there is no duplicate check,
        /// so an item added twice takes two nodes.
        /// </summary>
        internal void AddSelectionRange(SelectionRange item)
        {
            if (!item.IsValid)
            {
                this.invalidItemsCount++;
            }

            this.innerList.AddLast(item);
        }

        internal bool RemoveSelectionRange(SelectionRange item)
        {
            // LinkedList.Remove drops the first matching node; the counter and events are touched
            // only when a node was removed.
            bool result = this.innerList.Remove(item);

            if (result)
            {
                if (!item.IsValid)
                {
                    this.invalidItemsCount--;
                }

                // Removed ranges are unsubscribed only in merged state.
                if (this.AreRangesMerged)
                {
                    item.UnsubscribeFromEvents();
                }
            }

            return result;
        }
        /// <summary>
        /// Copies only valid ranges via CreateCopy; AreRangesMerged and the unsubscribe flag of the
        /// new collection keep their defaults.
        /// </summary>
        internal SelectionRangeCollection GetCopy()
        {
            SelectionRangeCollection newInstance = new SelectionRangeCollection();

            foreach (SelectionRange selectionBlock in this)
            {
                SelectionRange selectionRange = selectionBlock.CreateCopy();
                newInstance.AddSelectionRange(selectionRange);
                // Added before validation so SetBlockValid finds the copy in the list.
                newInstance.UpdateBlockIsValid(selectionRange);
            }

            return newInstance;
        }

        /// <summary>
        /// The predicate sees only valid ranges; matches are collected before removal so the list
        /// is not changed during enumeration.
        /// </summary>
        internal void RemoveWhere(Func<SelectionRange, bool> predicate)
        {
            var rangesToRemove = new List<SelectionRange>();
            foreach (SelectionRange range in this)
            {
                if (predicate(range))
                {
                    rangesToRemove.Add(range);
                }
            }

            foreach (var range in rangesToRemove)
            {
                this.RemoveSelectionRange(range);
            }
        }

        /// <summary>
        /// Splits every range into a scratch list, then clears the list and refills it, rebuilding
        /// invalidItemsCount from zero. Add precedes UpdateBlockIsValid so SetBlockValid sees
        /// membership.
        /// </summary>
        internal void SplitSelectionRanges()
        {
            this.AreRangesMerged = false;
            LinkedList<SelectionRange> ranges = new LinkedList<SelectionRange>();

            foreach (SelectionRange range in this.innerList)
            {
                this.SplitRange(range, ranges);
            }

            this.innerList.Clear();
            this.invalidItemsCount = 0;
            
            foreach (SelectionRange range in ranges)
            {
                // Only the final range of the new list is marked last; an empty scratch list skips
                // the loop, so its null Last is never read.
                range.IsLastRange = ranges.Last.Value == range;
                this.AddSelectionRange(range);
                this.UpdateBlockIsValid(range);
            }

            // Detaches the new ranges' positions if unsubscription has been requested.
            this.CheckForDocumentChangeEventsSubscription();
        }

        /// <summary>
        /// Replaces each row range with its cell ranges, keeps all others, and rebuilds the counter
        /// the same way SplitSelectionRanges does.
        /// </summary>
        internal void SplitRowRanges()
        {
            LinkedList<SelectionRange> ranges = new LinkedList<SelectionRange>();

            foreach (SelectionRange range in this.innerList)
            {
                if (range.SelectedElement != null && range.SelectedElement is TableRow)
                {
                    this.SplitRowRange(range, ranges);
                }
                else
                {
                    ranges.AddLast(range);
                }
            }

            this.innerList.Clear();
            this.invalidItemsCount = 0;

            foreach (SelectionRange range in ranges)
            {
                this.AddSelectionRange(range);
                this.UpdateBlockIsValid(range);
            }

            this.CheckForDocumentChangeEventsSubscription();
        }

        /// <summary>
        /// Walks the list once. Ranges with no parent stay. At the start of each run of consecutive
        /// children with one ParentRange, that parent is inserted once before the run, and every
        /// child is removed. Example: [A, c1(P), c2(P), B] becomes [A, P, B].
        /// </summary>
        internal void MergeSelectionRanges()
        {
            this.AreRangesMerged = true;
            LinkedListNode<SelectionRange> currentNode = this.innerList.First;

            SelectionRange lastCompositeRange = null;
            while (currentNode != null)
            {
                if (currentNode.Value.ParentRange == null)
                {
                    currentNode = currentNode.Next;
                    continue;
                }

                if (currentNode.Value.ParentRange != lastCompositeRange)
                {
                    lastCompositeRange = currentNode.Value.ParentRange;
                    // The parent is inserted directly, not through AddSelectionRange.
                    this.innerList.AddBefore(currentNode, lastCompositeRange);
                }

                // Children not bound to an element are retyped as Composite and revalidated while
                // still in the list, so the counter reflects their final state before they are
                // removed.
                if (currentNode.Value.RangeType != SelectionRangeType.DocumentElement)
                {
                    currentNode.Value.RangeType = SelectionRangeType.Composite;
                    this.UpdateBlockIsValid(currentNode.Value);
                }

                // Removing an invalid child lowers the counter to match.
                if (!currentNode.Value.IsValid)
                {
                    this.invalidItemsCount--;
                }

                currentNode.Value.UnsubscribeFromEvents();
                LinkedListNode<SelectionRange> toRemove = currentNode;
                // The next node is taken before removal so the walk can continue.
                currentNode = currentNode.Next;
                this.innerList.Remove(toRemove);
            }

            this.CheckForDocumentChangeEventsSubscription();
        }

        internal void UpdateBlockIsValid(SelectionRange selectionRange)
        {
            // A range is valid only with both positions set and a non-empty span.
            bool isValid = selectionRange.StartPosition != null && selectionRange.EndPosition != null && !selectionRange.IsEmpty;

            this.SetBlockValid(selectionRange, isValid);
        }

        internal SelectionRange CreateSelectionRangeForDocumentElement(DocumentElement element, SelectionRange parentRange, bool moveEndToNext)
        {
            // Instance wrapper around the static factory on SelectionRange.
            return SelectionRange.CreateSelectionRangeForDocumentElement(element, parentRange, moveEndToNext);
        }

        internal void UnsubscribeFromDocumentChangeEvents()
        {
            // The request is permanent; it applies to the current ranges immediately and to those
            // produced by later splits and merges.
            this.shouldUnsubscribeFromDocumentChangeEvents = true;
            this.CheckForDocumentChangeEventsSubscription();
        }

        private void CheckForDocumentChangeEventsSubscription()
        {
            if (!this.shouldUnsubscribeFromDocumentChangeEvents)
            {
                return;
            }

            // Detaches both positions of each valid range, and the parent of the last valid range,
            // which the list may not hold itself.
            foreach (var range in this)
            {
                range.StartPosition.UnsubscribeFromDocumentChangeEvents();
                range.EndPosition.UnsubscribeFromDocumentChangeEvents();
            }

            if (this.Last != null && this.Last.ParentRange != null)
            {
                this.Last.ParentRange.StartPosition.UnsubscribeFromDocumentChangeEvents();
                this.Last.ParentRange.EndPosition.UnsubscribeFromDocumentChangeEvents();
            }
        }
    }
}
