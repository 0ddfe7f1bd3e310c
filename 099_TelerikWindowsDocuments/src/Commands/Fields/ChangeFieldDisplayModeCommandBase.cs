/*
 * Switches how a field is shown by inserting the fragment for the new display mode right after the
 * field start. The change is recorded as an insertion, so the base class can delete it on undo.
 * Subclasses prepare the field before the insertion and reverse their field change after the base
 * undo has removed the inserted content.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    internal abstract class ChangeFieldDisplayModeCommandBase<T> : InsertCommandBase<T>
        where T : ChangeFieldDisplayModeCommandContext
    {
        protected override void ExecuteInsertCore(T context)
        {
            // The field start is resolved by index because the element object may be different
            // after undo and redo.
            FieldRangeStart fieldStart = context.FieldStartIndex.GetElement<FieldRangeStart>(context.Document);

            RadDocument document = context.Document;
            this.PrepareFieldBeforeChange(fieldStart, context);

            document.BeginUpdate();
            document.BeginStructureChange();

            document.CaretPosition.MoveToStartOfNextDocumentElement(fieldStart);
            DocumentFragment insertedFragment = fieldStart.Field.GetFragmentByDisplayMode(context.NewFieldDisplayMode);
            
            // A deep copy is inserted, so the fragment the field returns is not itself put into
            // the document.
            document.InsertFragmentPublicSubstitute(insertedFragment.CreateDeepCopy());

            document.EndStructureChange(shouldMoveCaret: true);
            document.EndUpdate();

            context.Document.UpdateGlobalProperties();

            // This replaces the start recorded by the base before insertion, so the undo range
            // begins just after the field start. The base then sets the end at the caret.
            context.StartPosition = new DocumentPosition(document.CaretPosition);
            context.StartPosition.MoveToStartOfNextDocumentElement(fieldStart);
            context.StartPosition.AnchorToCurrentBoxIndex();

        }

        protected override void UndoOverride(T context)
        {
            base.UndoOverride(context);

            // The field start is looked up again because undo runs against the document as it is
            // after the deletion.
            FieldRangeStart fieldStart = context.FieldStartIndex.GetElement<FieldRangeStart>(context.Document);
            this.UndoFieldChange(fieldStart, context);
        }

        protected abstract void PrepareFieldBeforeChange(FieldRangeStart fieldStart, T context);
        protected abstract void UndoFieldChange(FieldRangeStart fieldStart, T context);
    }
}
