/*
 * Sets one document-level property through a getter and setter given at construction, and on undo
 * restores either the earlier local value or the inherited state. The old value is recorded in the
 * context as a ValueBox, and undo reads that box. Execute writes the context's new value. Undo
 * writes the boxed value back, or clears the property when the box is null. Both wrap the write in
 * BeginUpdate and BeginStructureChange, closed in reverse order.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Documents
{
    using System;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    internal class ChangeDocumentStylePropertyCommand<TProperty> : UndoableDocumentCommandBase<ChangeDocumentStylePropertyCommandContext<TProperty>>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<RadDocument, TProperty> propertyGetter;
        private readonly Action<RadDocument, TProperty> propertySetter;

        public ChangeDocumentStylePropertyCommand(
            IStylePropertyDefinition stylePropertyDefinition,
            Func<RadDocument, TProperty> getter,
            Action<RadDocument, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected override void PreserveStateBeforeExecute(ChangeDocumentStylePropertyCommandContext<TProperty> context)
        {
            context.OldValue = this.GetPropertyValue(context.Document);
        }

        protected override void ExecuteOverride(ChangeDocumentStylePropertyCommandContext<TProperty> context)
        {
            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();

            this.propertySetter.Invoke(context.Document, context.NewValue);

            context.Document.EndStructureChange(true);
            context.Document.EndUpdate();
        }

        protected override void UndoOverride(ChangeDocumentStylePropertyCommandContext<TProperty> context)
        {
            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();

            RadDocument document = context.Document;
            ValueBox<TProperty> oldValueBox = context.OldValue;

            if (oldValueBox == null)
            {
                context.Document.ClearValue(this.stylePropertyDefinition);
            }
            else
            {
                this.propertySetter.Invoke(document, oldValueBox.Value);
            }

            context.Document.EndStructureChange(true);
            context.Document.EndUpdate();
        }

        private ValueBox<TProperty> GetPropertyValue(RadDocument document)
        {
            // A null definition means the value source cannot be checked, so the getter's value is
            // always boxed. Otherwise a value that is not local (for example from a style) gives
            // null, which undo turns into ClearValue, so the property inherits again instead of
            // being pinned to the old value.
            if (this.stylePropertyDefinition == null || document.GetPropertyValueSource(this.stylePropertyDefinition) == RadValueSource.Local)
            {
                return new ValueBox<TProperty>(this.propertyGetter(document));
            }
            else
            {
                return null;
            }
        }
    }
}
