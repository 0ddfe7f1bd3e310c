using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Inserts a copy of the context's content at the caret and makes it a hyperlink; undo deletes the content
    /// with its hyperlink markers.
    /// </summary>
    internal class InsertHyperlinkCommand : InsertCommandBase<InsertHyperlinkCommandContext>
    {
        protected override void ExecuteInsertCore(InsertHyperlinkCommandContext context)
        {
            context.Document.InsertFragmentPublicSubstitute(context.Fragment.CreateDeepCopy());

            // The start was anchored before the insert, so it now stands before the inserted content.
            context.StartPosition.RestorePositionFromBoxIndex();
            DocumentPosition endPosition = new DocumentPosition(context.Document.CaretPosition);
            context.Document.InsertHyperlinkPublicSubstitute(context.StartPosition, endPosition, context.HyperlinkInfo);
            context.StartPosition.AnchorToCurrentBoxIndex();
        }
    }
}
