/*
 * Builds a document fragment that holds deep copies of a source document's blocks, for insertion
 * into a target during a merge. The constructor copies the blocks section by section and places
 * shallow section copies to act as breaks. It then pairs annotation ranges, records whether the
 * source ends in a paragraph, and finally rewrites style names and list IDs through the
 * MergeContext tables. That last step can only remap what style renaming and list merging have
 * already put into those tables.
 */
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model.Merging
{
    internal class MergeFragment : DocumentFragment
    {
        public MergeFragment(RadDocument document, MergeContext mergeContext)
        {
            this.AddCopiedElements(document, mergeContext.MergeOptions);
            this.PairAnnotationRanges(0);

            Section lastSection = document.Sections.Last;
            // This is true only when the last block of the last section is a paragraph; a document
            // with no sections gives false.
            this.IsLastParagraphClosed = lastSection != null && lastSection.Blocks.Last is Paragraph;
            this.FixMergedStyles(mergeContext);
        }

        private void AddCopiedElements(RadDocument document, MergeDocumentOptionsBase mergeOptions)
        {
            // For a source with three sections merged at the end of the document, copies of
            // sections 2 and 3 are placed before their blocks. At any other location, copies of
            // sections 1 and 2 are placed after their blocks. Either way, one section copy is
            // added for each boundary between sections.
            bool shouldMergeDocumentsInOneSection = mergeOptions.MergeLocation == InsertLocation.EndOfDocument;
            // Only in RenameSourceStyle mode do the section copies also receive property values
            // from the source section, filtered by their value source.
            bool shouldCopyDocumentPropertiesToSection = mergeOptions.ConflictingStylesResolutionMode == ConflictingStylesResolutionMode.RenameSourceStyle;

            int sectionCounter = 0;
            foreach (Section section in document.Sections)
            {
                bool shouldStartSectionWithNextPage = shouldMergeDocumentsInOneSection && sectionCounter > 0;
                if (shouldStartSectionWithNextPage)
                {
                    this.AddCopiedSection(section, shouldCopyDocumentPropertiesToSection);
                }

                foreach (Block block in section.Blocks)
                {
                    this.Add(block.CreateDeepCopy());
                }

                bool shouldEndSectionWithNextPage = !shouldMergeDocumentsInOneSection && sectionCounter < document.Sections.Count - 1;
                if (shouldEndSectionWithNextPage)
                {
                    this.AddCopiedSection(section, shouldCopyDocumentPropertiesToSection);
                }

                sectionCounter++;
            }
        }

        private void AddCopiedSection(Section section, bool shouldCopyDocumentPropertiesToSection)
        {
            this.EnsureSectionIsNotFirstElement();

            DocumentElement sectionCopy = section.CreateShallowCopy();
            if (shouldCopyDocumentPropertiesToSection)
            {
                sectionCopy.Properties.CopyAllPropertiesFrom(section.Properties, v => v == RadValueSource.Parent);
            }

            this.Add(sectionCopy);
        }

        /// <summary>
        /// If nothing has been added yet, an empty paragraph goes in first so that a section copy
        /// never opens the fragment.
        /// </summary>
        private void EnsureSectionIsNotFirstElement()
        {
            if (this.DocumentElementsList.Count == 0)
            {
                this.Add(new Paragraph());
            }
        }

        private void FixMergedStyles(MergeContext mergeContext)
        {
            foreach (DocumentElement documentElement in this.EnumerateChildrenOfType<DocumentElement>())
            {
                string currentStyleName = documentElement.StyleName;
                string newStyleName;
                // Any element whose style name appears in RenamedStyles is switched to the name
                // recorded there.
                if (mergeContext.RenamedStyles.TryGetValue(currentStyleName, out newStyleName))
                {
                    documentElement.StyleName = newStyleName;
                }

                Paragraph paragraph = documentElement as Paragraph;
                if (paragraph != null)
                {
                    int remappedListId;
                    // Paragraphs in copied lists are pointed at the copy's ID; for example, ListId
                    // 3 mapped to 7 becomes 7. IDs with no mapping are left as they are.
                    if (mergeContext.ReinitializedDocumentLists.TryGetValue(paragraph.ListId, out remappedListId))
                    {
                        paragraph.ListId = remappedListId;
                    }

                    // This tests the style name read before any rename, so only a paragraph that
                    // had no style takes the renamed default source paragraph style.
                    if (string.IsNullOrEmpty(currentStyleName) &&
                        mergeContext.RenamedStyles.TryGetValue(mergeContext.DefaultSourceParagraphStyleName, out newStyleName))
                    {
                        paragraph.StyleName = newStyleName;
                    }
                }
                else
                {
                    // Tables follow the same rule: an unstyled table takes the renamed default
                    // source table style.
                    Table table = documentElement as Table;
                    if (table != null &&
                        string.IsNullOrEmpty(currentStyleName) &&
                        mergeContext.RenamedStyles.TryGetValue(mergeContext.DefaultSourceTableStyleName, out newStyleName))
                    {
                        table.StyleName = newStyleName;
                    }
                }
            }
        }
    }
}
