/*
 * Undoably removes a paragraph's revision info. PreserveStateBeforeExecute saves a copy of the
 * current info into the context. Execute sets the info to null, and Undo assigns the saved copy
 * back. Both changes happen between BeginStructureChange and EndStructureChange(true), and the
 * paragraph is looked up by its stored index each time.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    class ClearParagraphRevisionInfoCommand : UndoableDocumentCommandBase<ClearDocumentElementhRevisionInfoCommandContext<Paragraph>>
    {
        protected override void PreserveStateBeforeExecute(ClearDocumentElementhRevisionInfoCommandContext<Paragraph> context)
        {
            Paragraph paragraph = context.IndexOfDocumentElement.GetElement<Paragraph>(context.Document);
            // The base class calls this only on the first run and only when history is enabled.
            // When history is disabled the copy stays null, but CanUndo then returns false, so
            // Undo never reads it.
            context.DocumentElementRevisionInfo = paragraph.ElementRevisionInfo.CreateDeepCopy();
        }

        protected override void ExecuteOverride(ClearDocumentElementhRevisionInfoCommandContext<Paragraph> context)
        {
            context.Document.BeginStructureChange();

            Paragraph paragraph = context.IndexOfDocumentElement.GetElement<Paragraph>(context.Document);
            paragraph.ElementRevisionInfo = null;

            context.Document.EndStructureChange(true);
        }

        protected override void UndoOverride(ClearDocumentElementhRevisionInfoCommandContext<Paragraph> context)
        {
            context.Document.BeginStructureChange();

            Paragraph paragraph = context.IndexOfDocumentElement.GetElement<Paragraph>(context.Document);
            // The saved copy object itself is assigned, so repeated undo cycles hand the paragraph
            // the same instance.
            paragraph.ElementRevisionInfo = context.DocumentElementRevisionInfo;

            context.Document.EndStructureChange(true);
        }
    }
}
