/*
 * Holds what the paragraph merge needs between execute and undo: the selection, set at
 * construction, plus the deleted paragraph's deep copy and hierarchical index, filled in before
 * execution.
 */
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    internal class MergeParagraphsCommandContext : DocumentCommandContextBase
    {
        public MergeParagraphsCommandContext(RadDocument document, SelectionRange selectionRange)
            : base(document)
        {
            this.SelectionRange = selectionRange;
        }

        internal SelectionRange SelectionRange { get; set; }

        internal Paragraph DeletedParagraph { get; set; }

        internal HierarchicalIndex DeletedParagraphHierarchicalIndex { get; set; }
    }
}
