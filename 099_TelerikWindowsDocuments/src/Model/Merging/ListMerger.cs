/*
 * Copies a source document's lists into the merge target and records how each copy relates to its
 * original. Merge pairs every source list with its copy and stores the ID mapping in the shared
 * MergeContext, where MergeFragment later uses it to repoint paragraphs. It then patches the
 * copied list style's links to their new style names. Because those links are looked up in
 * MergeContext.RenamedStyles, the style renames must be recorded there before Merge runs.
 */
using System;
using Telerik.Windows.Documents.Lists;

namespace Telerik.Windows.Documents.Model.Merging
{
    internal class ListMerger
    {
        private ListManager targetListManager;
        private ListManager sourceListManager;

        public ListMerger(ListManager targetListManager, ListManager sourceListManager)
        {
            this.targetListManager = targetListManager;
            this.sourceListManager = sourceListManager;
        }

        internal void Merge(MergeContext mergeContext)
        {
            // The flag passed to CopyLists is true for every conflict resolution mode except
            // UseTargetStyle.
            bool keepDefinitionsIfNotUsed = mergeContext.MergeOptions.ConflictingStylesResolutionMode != ConflictingStylesResolutionMode.UseTargetStyle;
            foreach (Tuple<DocumentList, DocumentList> listTuple in DocumentList.CopyLists(this.sourceListManager.Document, mergeContext.Document, keepDefinitionsIfNotUsed))
            {
                DocumentList sourceList = listTuple.Item1;
                DocumentList copiedList = listTuple.Item2;
                mergeContext.ReinitializedDocumentLists.Add(sourceList.ID, copiedList.ID);
                FixRenamedListStyles(mergeContext, sourceList.Style, copiedList.Style);
            }
        }

        private static void FixRenamedListStyles(MergeContext mergeContext, ListStyle sourceListStyle, ListStyle clonedListStyle)
        {
            string styleLink;
            if (ListMerger.TryGetRenamedStyleLink(mergeContext, sourceListStyle.StyleLink, out styleLink))
            {
                clonedListStyle.StyleLink = styleLink;
            }

            string numStyleLink;
            if (ListMerger.TryGetRenamedStyleLink(mergeContext, sourceListStyle.NumStyleLink, out numStyleLink))
            {
                clonedListStyle.NumStyleLink = numStyleLink;
            }
        }

        private static bool TryGetRenamedStyleLink(MergeContext mergeContext, string styleLink, out string renamedStyleLink)
        {
            // A null or empty link is never looked up. False is then returned, so the caller
            // leaves the copied link unchanged.
            renamedStyleLink = string.Empty;
            return !string.IsNullOrEmpty(styleLink) && mergeContext.RenamedStyles.TryGetValue(styleLink, out renamedStyleLink);
        }
    }
}
