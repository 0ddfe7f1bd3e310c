/*
 * Rebuilds the list of tracked changes in a RadDocument from scratch and keeps that list in
 * document order. Recalculate clears the list and then adds, in turn, structure revisions from
 * insert and delete range markers, one revision per revisioned paragraph, table revisions from
 * runs of inserted or deleted rows, and formatting revisions from a depth-first walk over the
 * element tree. It then sorts the list by selection range. AssureValid and Invalidate form a lazy
 * cache: callers mark the list stale, and the next AssureValid call rebuilds it once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Model.Revisions
{
    internal class RevisionCollection
    {
        private readonly RadDocument document;
        private readonly List<Revision> revisionList;
        /// <summary>
        /// False from construction and after Invalidate; only AssureValid sets it back to true,
        /// after rebuilding.
        /// </summary>
        private bool isValid;

        public IEnumerable<Revision> Revisions
        {
            get
            {
                // Returns the internal list itself, so its contents are replaced in place by the
                // next Recalculate.
                return this.revisionList;
            }
        }

        public RadDocument Document
        {
            get
            {
                return this.document;
            }
        }

        public RevisionCollection(RadDocument document)
        {
            this.document = document;
            this.revisionList = new List<Revision>();
        }

        public void AssureValid()
        {
            if (!this.isValid)
            {
                this.Recalculate();
                this.isValid = true;
            }
        }

        public void Invalidate()
        {
            this.isValid = false;
        }

        public void Recalculate()
        {
            // The list is cleared first so that nothing from a previous pass survives.
            this.revisionList.Clear();

            this.RecalculateStructureRevisions();
            this.RecalculateParagraphRevisions();
            this.RecalculateTableRevisions();

            this.RecalculateFormattingRevisions();

            // Sorting reads each revision's SelectionRange, which computes and caches its range
            // and selection; ties on both start and end fall back to RevisionType order.
            this.revisionList.Sort(this.RevisionComparison);
        }

        private void RecalculateStructureRevisions()
        {
            IEnumerable<RevisionRangeStart> startAnnotations = this.document.GetAnnotationMarkersOfType<RevisionRangeStart>();
            // Each marker yields its own single-range revision, and adjacent markers are not
            // merged here.
            foreach (RevisionRangeStart start in startAnnotations)
            {
                // exclude rows revisions
                if ((start is InsertRangeStart && !this.IsInInsertedRow(start)) ||
                    (start is DeleteRangeStart && !this.IsInDletedRow(start)))
                {
                    // Only InsertRangeStart and DeleteRangeStart markers reach this point; an
                    // insert inside an inserted row or a delete inside a deleted row is left to
                    // the table pass.
                    Revision revision = new Revision(RevisionType.Structure);
                    revision.AddLastRevisionRange(start);
                    this.revisionList.Add(revision);
                }
            }
        }

        private void RecalculateParagraphRevisions()
        {
            // Each paragraph whose HasRevisions is true becomes its own Paragraph revision.
            IEnumerable<Paragraph> paragraphs = this.document.EnumerateChildrenOfType<Paragraph>()
                .Where(p => p.HasRevisions);

            foreach (Paragraph paragraph in paragraphs)
            {
                Revision revision = new Revision(RevisionType.Paragraph);
                revision.AddRevisionedParagraph(paragraph);
                this.revisionList.Add(revision);
            }
        }

        private bool IsInDletedRow(Inline inline)
        {
            // Looks only at the inline's grandparent; when that is not a TableCell, the result is
            // false.
            TableCell tableCell = inline.Parent.Parent as TableCell;
            if (tableCell == null)
            {
                return false;
            }

            return tableCell.Row.IsDeleted;
        }

        private bool IsInInsertedRow(Inline inline)
        {
            TableCell tableCell = inline.Parent.Parent as TableCell;
            if (tableCell == null)
            {
                return false;
            }

            return tableCell.Row.IsInserted;
        }

        private void RecalculateTableRevisions()
        {
            IEnumerable<Table> tables = this.Document.EnumerateChildrenOfType<Table>();

            foreach (Table table in tables)
            {
                bool isInInsertedRows, isInDeletedRows;

                // A table that fails this check adds no table revisions.
                if (this.ShouldCheckTableRowsForRevisions(table))
                {
                    isInInsertedRows = false;
                    isInDeletedRows = false;
                    Revision revision = new Revision(RevisionType.Table);

                    // Consecutive rows of the same kind are grouped into one run. For example,
                    // rows inserted, inserted, deleted, unchanged, deleted produce [inserted,
                    // inserted] when the deleted row arrives, [deleted] at the unchanged row, and
                    // a final [deleted] after the loop.
                    foreach (TableRow row in table.Rows)
                    {
                        if (row.IsInserted)
                        {
                            // A switch from deleted rows to an inserted row closes the deleted run
                            // before the new run starts.
                            if (isInDeletedRows)
                            {
                                revision = this.FlushTableRevision(revision);
                                isInDeletedRows = false;
                            }

                            revision.AddLastRevisionedRow(row);
                            isInInsertedRows = true;
                        }
                        else if (row.IsDeleted)
                        {
                            if (isInInsertedRows)
                            {
                                revision = this.FlushTableRevision(revision);
                                isInInsertedRows = false;
                            }

                            revision.AddLastRevisionedRow(row);
                            isInDeletedRows = true;
                        }
                        else
                        {
                            // An unchanged row ends any open run; flushing an empty revision
                            // changes nothing.
                            revision = this.FlushTableRevision(revision);
                        }
                    }

                    // Emits the run that is still open after the last row.
                    this.FlushTableRevision(revision);
                }
            }
        }

        /// <summary>
        /// Adds a non-empty revision to the list and returns a fresh one to keep filling; an empty
        /// revision is returned unchanged and reused.
        /// </summary>
        private Revision FlushTableRevision(Revision revision)
        {
            if (!revision.IsEmpty)
            {
                this.revisionList.Add(revision);
                revision = new Revision(RevisionType.Table);
            }

            return revision;
        }

        private bool ShouldCheckTableRowsForRevisions(Table table)
        {
            // Steps to just before the table and inspects the inline there.
            DocumentPosition position = new DocumentPosition(this.Document);
            position.MoveToStartOfDocumentElement(table);
            position.MoveToPrevious();
            Inline inline = position.GetCurrentInline();
            // When there is no inline before the table, its rows are not checked.
            if (inline == null)
            {
                return false;
            }

            RevisionRangeStart currentRevision = this.Document.GetCurrentRevisionRangeInBlockContainer<RevisionRangeStart>(inline, false);
            // When GetCurrentRevisionRangeInBlockContainer returns a range for that inline, the
            // rows are not reported as table revisions.
            if (currentRevision != null)
            {
                return false;
            }

            return true;
        }

        private void RecalculateFormattingRevisions()
        {
            // There is one accumulator per element kind, so elements of another kind visited in
            // between do not break a run. For example, spans with the same change in two
            // consecutive paragraphs land in one revision, even though a Paragraph is visited
            // between them.
            Revision spanRevision = new Revision(RevisionType.Formatting);
            Revision paragraphRevision = new Revision(RevisionType.Formatting);
            Revision cellRevision = new Revision(RevisionType.Formatting);
            Revision rowRevision = new Revision(RevisionType.Formatting);
            Revision tableRevision = new Revision(RevisionType.Formatting);
            Revision sectionRevision = new Revision(RevisionType.Formatting);

            // Starts at the document root and visits every element in depth-first pre-order.
            DocumentElement currentElement = this.Document;
            while (currentElement != null)
            {
                if (currentElement is Span)
                {
                    this.ProcessDocumentElement(currentElement, ref spanRevision);
                }
                else if (currentElement is Paragraph)
                {
                    this.ProcessDocumentElement(currentElement, ref paragraphRevision);
                }
                else if (currentElement is TableCell)
                {
                    this.ProcessDocumentElement(currentElement, ref cellRevision);
                }
                else if (currentElement is TableRow)
                {
                    this.ProcessDocumentElement(currentElement, ref rowRevision);
                }
                else if (currentElement is Table)
                {
                    this.ProcessDocumentElement(currentElement, ref tableRevision);
                }
                else if (currentElement is Section)
                {
                    this.ProcessDocumentElement(currentElement, ref sectionRevision);
                }

                currentElement = this.GetNextElementForRevision(currentElement);
            }

            // Emits whatever each accumulator still holds after the walk ends.
            this.FlushRevision(ref spanRevision);
            this.FlushRevision(ref paragraphRevision);
            this.FlushRevision(ref cellRevision);
            this.FlushRevision(ref rowRevision);
            this.FlushRevision(ref tableRevision);
            this.FlushRevision(ref sectionRevision);
        }

        /// <summary>
        /// The ref parameter lets FlushRevision's fresh instance replace the caller's accumulator.
        /// </summary>
        private void ProcessDocumentElement(DocumentElement currentElement, ref Revision revision)
        {
            if (currentElement.Properties.HasRevisions)
            {
                // A different change closes the current group before this element starts a new
                // one.
                if (!revision.IsSameFromattingRevision(currentElement))
                {
                    this.FlushRevision(ref revision);
                }

                revision.AddLastFormattedElement(currentElement);
            }
            else
            {
                // An element of this kind with no revisions ends the current group.
                this.FlushRevision(ref revision);
            }
        }

        private void FlushRevision(ref Revision revision)
        {
            if (!revision.IsEmpty)
            {
                this.revisionList.Add(revision);
                revision = new Revision(RevisionType.Formatting);
            }
        }

        private DocumentElement GetNextElementForRevision(DocumentElement de)
        {
            // Children are visited before siblings.
            if (de.Children != null && de.Children.Any())
            {
                return de.Children.First();
            }

            DocumentElement nextElement = de.NextSibling;
            // A sibling with a different parent is not treated as the next element.
            if (nextElement != null && de.Parent != nextElement.Parent)
            {
                nextElement = null;
            }

            // With no usable sibling, the walk climbs through the ancestors and takes the first
            // next sibling it finds; reaching the root returns null and ends the walk.
            while (nextElement == null && de.Parent != null)
            {
                de = de.Parent;
                nextElement = de.NextSibling;
            }

            return nextElement;
        }

        public void RecalculateRange(DocumentPosition start, DocumentPosition end)
        {
            // Both positions are ignored and the whole document is rebuilt.
            this.Recalculate();
        }

        /// <summary>
        /// Orders revisions by start position, then by end position, then by RevisionType.
        /// </summary>
        int RevisionComparison(Revision r1, Revision r2)
        {
            int result = r1.SelectionRange.StartPosition.CompareTo(r2.SelectionRange.StartPosition);
            if (result != 0)
            {
                return result;
            }

            result = r1.SelectionRange.EndPosition.CompareTo(r2.SelectionRange.EndPosition);
            if (result != 0)
            {
                return result;
            }

            return r1.Type.CompareTo(r2.Type);
        }
    }
}
