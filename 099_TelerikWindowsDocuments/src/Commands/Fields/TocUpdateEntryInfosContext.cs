/*
 * Keeps what the table of contents update command needs across execute, undo and redo: the saved
 * entry list, a map from paragraph hierarchical indexes to bookmark names, the tab stop position,
 * and the field. Paragraphs are turned into indexes at construction. The field reference is turned
 * into the field start's index on the first lookup where the start is attached. After that, both
 * are found in the current document by position rather than through object references. Before
 * redo, the bookmark names can be refreshed from the paragraphs now found at those indexes.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;

namespace Telerik.Windows.Documents.Commands.Fields
{
    internal class TocUpdateEntryInfosContext : DocumentCommandContextBase
    {
        public TocUpdateEntryInfosContext(RadDocument document, TableOfContentsField tocField, Dictionary<Paragraph, string> paragraphToBookmark, double tabStopPosition)
            : base(document)
        {
            this.TocField = tocField;
            this.EntryInfos = new List<TableOfContentsEntryInfo>();
            this.TabStopPosition = tabStopPosition;
            // Each paragraph is keyed by the index of its first layout box.
            this.InitializeHierarchicalIndexesToBookmark(paragraphToBookmark);
        }

        public List<TableOfContentsEntryInfo> EntryInfos { get; private set; }

        public Dictionary<HierarchicalIndex, string> HierarchicalIndexesToBookmark { get; private set; }

        public double TabStopPosition { get; private set; }

        private HierarchicalIndex FieldStartIndex { get; set; }

        private TableOfContentsField TocField { get; set; }

        public void UpdateParagraphToBookmarkCollection()
        {
            // The keys are copied to a list because the loop writes values back into the same
            // dictionary.
            foreach (HierarchicalIndex hierarchicalIndex in this.HierarchicalIndexesToBookmark.Keys.ToList())
            {
                ParagraphLayoutBox paragraphLayoutBox = HierarchicalIndex.GetBoxByHierarchicalIndex(this.Document.DocumentLayoutBox, hierarchicalIndex) as ParagraphLayoutBox;

                DocumentPosition startPosition = new DocumentPosition(this.Document);
                startPosition.MoveToStartOfDocumentElement(paragraphLayoutBox.AssociatedParagraph);

                DocumentPosition endPosition = new DocumentPosition(this.Document);
                endPosition.MoveToEndOfDocumentElement(paragraphLayoutBox.AssociatedParagraph);

                string newHyperlink = null;
                // When no suitable bookmark is found, the previous name stays in the map.
                if (FieldsHelperMethods.TryFindAppropriateBookmark(startPosition, endPosition, out newHyperlink, false))
                {
                    this.HierarchicalIndexesToBookmark[hierarchicalIndex] = newHyperlink;
                }
            }
        }

        public TableOfContentsField GetTocField()
        {
            // While the index is unknown, the method tries to compute it. If the field is still
            // detached, it falls back to the held reference.
            if (this.FieldStartIndex == null)
            {
                this.UpdateFieldStartIndex();

                if (this.FieldStartIndex == null)
                {
                    return this.TocField;
                }
            }

            // Once the index is known, the field is always resolved from the document, so a field
            // object replaced by undo or redo is still found.
            FieldRangeStart fieldStart = this.FieldStartIndex.GetElement<FieldRangeStart>(this.Document);
            TableOfContentsField tocField = fieldStart.Field as TableOfContentsField;
            return tocField;
        }

        private void InitializeHierarchicalIndexesToBookmark(Dictionary<Paragraph, string> paragraphToBookmark)
        {
            this.HierarchicalIndexesToBookmark = new Dictionary<HierarchicalIndex, string>();

            foreach (KeyValuePair<Paragraph, string> paragraphToHyperlink in paragraphToBookmark)
            {
                LayoutBox paragraphLayoutBox = paragraphToHyperlink.Key.FirstLayoutBox;
                HierarchicalIndex paragraphIndex = HierarchicalIndex.GetHierarchicalIndexByBox(paragraphLayoutBox);
                this.HierarchicalIndexesToBookmark.Add(paragraphIndex, paragraphToHyperlink.Value);
            }
        }

        ////After the UndoRedoUndo sequnence the TocField  could be detached from document so it should be updated. 
        ////The reference is update but it could be detached from document (FieldStart.GetRootDocument() returns null)
        ////so updated FieldRangeStart should be retrieved from document.
        private void UpdateFieldStartIndex()
        {
            // The conversion happens once: only while no index is stored, and only when the field
            // start exists and belongs to a document.
            if (this.FieldStartIndex == null && this.TocField.FieldStart != null && this.TocField.FieldStart.GetRootDocument() != null)
            {
                this.FieldStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(this.TocField.FieldStart.FirstLayoutBox);

                ////We want to clear the reference to the field
                this.TocField = null;
            }
        }
    }
}
