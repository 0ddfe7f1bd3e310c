using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Sets one property of a document element, through the getter and setter it is made with, as one undoable step:
    /// the old value is read before executing and set back on undo. The change is a structure change of the document,
    /// so the positions and the layout follow it.
    /// </summary>
    internal class ChangeDocumentElementSimplePropertyCommand<TElement, TValue> : UndoableDocumentCommandBase<ChangeDocumentElementPropertyCommandContext<TElement, TValue>>
        where TElement : DocumentElement
    {
        private readonly Func<TElement, TValue> getValue;
        private readonly Action<TElement, TValue> setValue;

        public ChangeDocumentElementSimplePropertyCommand(Func<TElement, TValue> getValue, Action<TElement, TValue> setValue)
        {
            this.getValue = getValue;
            this.setValue = setValue;
        }

        protected override void PreserveStateBeforeExecute(ChangeDocumentElementPropertyCommandContext<TElement, TValue> context)
        {
            context.OldValue = this.getValue(context.GetElement());
        }

        protected override void ExecuteOverride(ChangeDocumentElementPropertyCommandContext<TElement, TValue> context)
        {
            this.SetValue(context, context.NewValue);
        }

        protected override void UndoOverride(ChangeDocumentElementPropertyCommandContext<TElement, TValue> context)
        {
            this.SetValue(context, context.OldValue);
        }

        private void SetValue(ChangeDocumentElementPropertyCommandContext<TElement, TValue> context, TValue value)
        {
            context.Document.BeginStructureChange();
            this.setValue(context.GetElement(), value);
            context.Document.EndStructureChange(true);
        }
    }
}
