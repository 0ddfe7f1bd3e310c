/*
 * Deletes a paragraph that is selected whole, from its start through its paragraph mark, and
 * restores it on undo. The deletion and the deep copy come from the shared base. This class adds
 * only the rule for when the command applies and the spot where the copy is put back.
 */
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    internal class DeleteParagraphCommand : DeleteParagraphCommandBase<DeleteParagraphCommandContext>
    {
        protected override bool CanExecuteOverride(DeleteParagraphCommandContext context)
        {
            // A selection that stops before the paragraph mark is not a whole-paragraph delete.
            if (!context.SelectionRange.IsLastParagraphSymbolSelected)
            {
                return false;
            }

            // The command applies only when start and end lie in the same paragraph, at its start
            // and its end, and the end is not the document end, so a later element exists.
            if (!DocumentPosition.IsAtDocumentEnd(context.SelectionRange.EndPosition) &&
                DocumentPosition.IsAtParagraphStart(context.SelectionRange.StartPosition) &&
                DocumentPosition.IsAtParagraphEnd(context.SelectionRange.EndPosition) &&
                context.SelectionRange.StartPosition.GetCurrentParagraphBox().AssociatedParagraph == context.SelectionRange.EndPosition.GetCurrentParagraphBox().AssociatedParagraph)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// These hooks are empty because the base class does all the work for a plain paragraph
        /// delete.
        /// </summary>
        protected override void PreserveStateBeforeExecuteCoreOverride(DeleteParagraphCommandContext context)
        {
        }

        protected override void ExecuteCoreOverride(DeleteParagraphCommandContext context)
        {
        }

        protected override void UndoCoreOverride(DeleteParagraphCommandContext context)
        {
        }

        protected override void AddDeletedParagraphToDocument(DeleteParagraphCommandContext context, Paragraph newParagraph)
        {
            // After the deletion, the box at the saved index is the element that took the removed
            // paragraph's place. The copy is inserted before that box, under the same parent.
            LayoutBox existingParagraphBox = HierarchicalIndex.GetBoxByHierarchicalIndex(context.Document.DocumentLayoutBox, context.DeletedParagraphHierarchicalIndex);
            DocumentStructureCollection.GetParent(existingParagraphBox).AssociatedDocumentElement.Children.AddBefore(existingParagraphBox.AssociatedDocumentElement, newParagraph);
        }
    }
}
