using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// The table row contexts of the revision info commands: the element contexts that the paragraph commands use, for
    /// a table row.
    /// </summary>
    class ChangeTableRowRevisionInfoCommandContext : ChangeDocumentElementRevisionInfoCommandContext<TableRow>
    {
        public ChangeTableRowRevisionInfoCommandContext(RadDocument document, TableRow row, DocumentElementRevisionInfo revisionInfo)
            : base(document, row, revisionInfo)
        {
        }
    }

    class ClearTableRowRevisionInfoCommandContext : ClearDocumentElementhRevisionInfoCommandContext<TableRow>
    {
        public ClearTableRowRevisionInfoCommandContext(RadDocument document, TableRow row)
            : base(document, row)
        {
        }
    }

    /// <summary>
    /// Replaces the element revision info of one table row found by hierarchical index, as ChangeParagraphRevisionInfoCommand
    /// does for a paragraph.
    /// </summary>
    internal class ChangeTableRowRevisionInfoCommand : UndoableDocumentCommandBase<ChangeTableRowRevisionInfoCommandContext>
    {
        protected override void PreserveStateBeforeExecute(ChangeTableRowRevisionInfoCommandContext context)
        {
            TableRow row = context.IndexOfDocumentElement.GetElement<TableRow>(context.Document);
            if (row.ElementRevisionInfo != null)
            {
                context.OldRowRevisionInfo = row.ElementRevisionInfo.CreateDeepCopy();
            }
        }

        protected override void ExecuteOverride(ChangeTableRowRevisionInfoCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.IndexOfDocumentElement.GetElement<TableRow>(context.Document).ElementRevisionInfo = context.NewRowRevisionInfo;
            context.Document.EndStructureChange(true);
        }

        protected override void UndoOverride(ChangeTableRowRevisionInfoCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.IndexOfDocumentElement.GetElement<TableRow>(context.Document).ElementRevisionInfo = context.OldRowRevisionInfo;
            context.Document.EndStructureChange(true);
        }
    }

    /// <summary>
    /// Removes the element revision info of one table row (accepting or rejecting the row's insertion or deletion), as
    /// ClearParagraphRevisionInfoCommand does for a paragraph.
    /// </summary>
    internal class ClearTableRowRevisionInfoCommand : UndoableDocumentCommandBase<ClearTableRowRevisionInfoCommandContext>
    {
        protected override void PreserveStateBeforeExecute(ClearTableRowRevisionInfoCommandContext context)
        {
            TableRow row = context.IndexOfDocumentElement.GetElement<TableRow>(context.Document);
            context.DocumentElementRevisionInfo = row.ElementRevisionInfo != null ? row.ElementRevisionInfo.CreateDeepCopy() : null;
        }

        protected override void ExecuteOverride(ClearTableRowRevisionInfoCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.IndexOfDocumentElement.GetElement<TableRow>(context.Document).ElementRevisionInfo = null;
            context.Document.EndStructureChange(true);
        }

        protected override void UndoOverride(ClearTableRowRevisionInfoCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.IndexOfDocumentElement.GetElement<TableRow>(context.Document).ElementRevisionInfo = context.DocumentElementRevisionInfo;
            context.Document.EndStructureChange(true);
        }
    }
}
