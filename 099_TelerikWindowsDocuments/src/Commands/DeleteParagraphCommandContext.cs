/*
 * Carries the selection to delete and, once state is preserved, a deep copy of the deleted
 * paragraph and its hierarchical index. Undo uses these to rebuild the paragraph and place it.
 */
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    internal class DeleteParagraphCommandContext : DocumentCommandContextBase
    {
        public DeleteParagraphCommandContext(RadDocument document, SelectionRange selectionRange)
            : base(document)
        {
            this.SelectionRange = selectionRange;
        }

        public SelectionRange SelectionRange
        {
            get;
            private set;
        }

        /// <summary>
        /// This is null until PreserveStateBeforeExecute runs, and undo throws while it is null.
        /// </summary>
        public Paragraph DeletedParagraph
        {
            get;
            set;
        }

        public HierarchicalIndex DeletedParagraphHierarchicalIndex
        {
            get;
            set;
        }
    }
}
