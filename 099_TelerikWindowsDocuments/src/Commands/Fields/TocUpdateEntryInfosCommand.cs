/*
 * Rebuilds a table of contents field's entry list from a set of paragraphs and their bookmark
 * names; undo restores the earlier list. The field is always reached through the context's
 * GetTocField, and paragraphs through hierarchical indexes. This keeps the command working after
 * undo and redo rebuild the document elements.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands.Fields
{
    internal class TocUpdateEntryInfosCommand : UndoableDocumentCommandBase<TocUpdateEntryInfosContext>
    {
        protected override void PreserveStateBeforeExecute(TocUpdateEntryInfosContext context)
        {
            TableOfContentsField tocField = context.GetTocField();
            // EntryInfos holds the state before execute; undo re-adds these.
            context.EntryInfos.Clear();

            foreach (TableOfContentsEntryInfo entryInfo in tocField.GetEntryInfos())
            {
                context.EntryInfos.Add(entryInfo.Clone());
            }
        }

        protected override void ExecuteOverride(TocUpdateEntryInfosContext context)
        {
            TableOfContentsField tocField = context.GetTocField();

            // The old entries are dropped, so the list holds exactly one entry per stored
            // paragraph index.
            tocField.ClearEntryInfos();
            foreach (HierarchicalIndex paragraphIndex in context.HierarchicalIndexesToBookmark.Keys)
            {
                LayoutBox paragraphBox = HierarchicalIndex.GetBoxByHierarchicalIndex(context.Document.DocumentLayoutBox, paragraphIndex);
                ParagraphLayoutBox paragraphLayoutBox = paragraphBox as ParagraphLayoutBox;

                string tcid;
                // A paragraph that is not in paragraphToTc leaves tcid null, and its entry is
                // added without one.
                tocField.paragraphToTc.TryGetValue(paragraphLayoutBox.AssociatedParagraph, out tcid);

                tocField.AddTableOfContentsEntryInfo(context.HierarchicalIndexesToBookmark[paragraphIndex], tcid, paragraphLayoutBox.AssociatedParagraph, context.TabStopPosition);
            }
        }

        protected override void UndoOverride(TocUpdateEntryInfosContext context)
        {
            TableOfContentsField tocField = context.GetTocField();
            // Clearing first removes the entries that execute added.
            tocField.ClearEntryInfos();

            foreach (TableOfContentsEntryInfo entryInfo in context.EntryInfos)
            {
                tocField.AddTableOfContentsEntryInfo(entryInfo);
            }
        }

        protected override void PrepareRedoExecute(TocUpdateEntryInfosContext context)
        {
            // Before redo, bookmark names are looked up again in each paragraph, so the entries
            // use the bookmarks currently in the document.
            context.UpdateParagraphToBookmarkCollection();
        }
    }
}
