/*
 * Replaces the revision info of one paragraph, found through the hierarchical index held in the
 * context, and puts the earlier value back on undo. Before execution the paragraph's current
 * revision info is stored in the context through CreateDeepCopy. Execute and undo each resolve the
 * paragraph again from the index and make the assignment inside a
 * BeginStructureChange/EndStructureChange pair on the document.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    internal class ChangeParagraphRevisionInfoCommand : UndoableDocumentCommandBase<ChangeDocumentElementRevisionInfoCommandContext<Paragraph>>
    {
        protected override void PreserveStateBeforeExecute(ChangeDocumentElementRevisionInfoCommandContext<Paragraph> context)
        {
            Paragraph row = context.IndexOfDocumentElement.GetElement<Paragraph>(context.Document);
            // When the paragraph has no revision info, OldRowRevisionInfo is left as the context
            // already holds it, and undo assigns that value back.
            if (row.ElementRevisionInfo != null)
            {
                context.OldRowRevisionInfo = row.ElementRevisionInfo.CreateDeepCopy();
            }
        }

        protected override void ExecuteOverride(ChangeDocumentElementRevisionInfoCommandContext<Paragraph> context)
        {
            context.Document.BeginStructureChange();

            Paragraph row = context.IndexOfDocumentElement.GetElement<Paragraph>(context.Document);
            row.ElementRevisionInfo = context.NewRowRevisionInfo;

            context.Document.EndStructureChange(true);
        }

        protected override void UndoOverride(ChangeDocumentElementRevisionInfoCommandContext<Paragraph> context)
        {
            context.Document.BeginStructureChange();

            Paragraph row = context.IndexOfDocumentElement.GetElement<Paragraph>(context.Document);

            row.ElementRevisionInfo = context.OldRowRevisionInfo;

            context.Document.EndStructureChange(true);
        }
    }
}
