/*
 * Undoable command that reruns document layout on execute, on undo, or both, as its context's two
 * flags say.
 */
namespace Telerik.Windows.Documents.Commands
{
    class UpdateDocumentLayoutCommand : UndoableDocumentCommandBase<UpdateDocumentLayoutCommandContext>
    {
        /// <summary>
        /// Empty because layout is recomputed from the document, so there is nothing to save.
        /// </summary>
        protected override void PreserveStateBeforeExecute(UpdateDocumentLayoutCommandContext context)
        {
        }

        protected override void ExecuteOverride(UpdateDocumentLayoutCommandContext context)
        {
            if (context.UpdateOnDo)
            {
                context.Document.UpdateLayout();
            }
        }

        protected override void UndoOverride(UpdateDocumentLayoutCommandContext context)
        {
            if (context.UpdateOnUndo)
            {
                context.Document.UpdateLayout();
            }
        }
    }
}
