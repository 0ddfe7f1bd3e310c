/*
 * Sets one paragraph property on each target paragraph, using a style property definition and
 * getter/setter delegates given at construction. Undo restores each paragraph from the values
 * recorded before execution. Values are boxed: a null box means the value was not set locally, and
 * SetPropertyValue then clears the property instead of calling the setter. Subclasses can override
 * Validate to check each paragraph. The execute and undo steps themselves are sealed.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    internal class ChangeParagraphStylePropertyCommand<TProperty>
        : ChangeParagraphStyleCommandBase<ChangeParagraphStylePropertyCommandContext<TProperty>, TProperty>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<Paragraph, TProperty> propertyGetter;
        private readonly Action<Paragraph, TProperty> propertySetter;

        public ChangeParagraphStylePropertyCommand(
            IStylePropertyDefinition stylePropertyDefinition,
            Func<Paragraph, TProperty> getter,
            Action<Paragraph, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected sealed override void ExecuteChangeStyle(ChangeParagraphStylePropertyCommandContext<TProperty> context)
        {
            IEnumerable<Paragraph> paragraphs = context.RestoreDocumentElementsFromIndices();
            foreach (Paragraph paragraph in paragraphs)
            {
                // Validation happens per paragraph, just before that paragraph is written, not for
                // the whole set up front.
                this.Validate(paragraph, context);

                // A context built without a new value gives a null box here, which clears the
                // property on every paragraph.
                this.SetPropertyValue(paragraph, context.NewValue, this.stylePropertyDefinition, this.propertySetter);
            }
        }

        protected virtual void Validate(Paragraph paragraph, ChangeParagraphStylePropertyCommandContext<TProperty> context)
        {
        }

        protected sealed override void UndoChangeStyle(ChangeParagraphStylePropertyCommandContext<TProperty> context)
        {
            foreach (KeyValuePair<HierarchicalIndex, ValueBox<TProperty>> index2OldValue in context.IndexToOldValues)
            {
                Paragraph paragraph = index2OldValue.Key.GetElement<Paragraph>(context.Document);
                ValueBox<TProperty> oldValueBox = index2OldValue.Value;

                this.SetPropertyValue(paragraph, oldValueBox, this.stylePropertyDefinition, this.propertySetter);
            }
        }

        protected override ValueBox<TProperty> GetPropertyValue(Paragraph paragraph)
        {
            return this.GetPropertyValue(paragraph, this.stylePropertyDefinition, this.propertyGetter);
        }
    }
}
