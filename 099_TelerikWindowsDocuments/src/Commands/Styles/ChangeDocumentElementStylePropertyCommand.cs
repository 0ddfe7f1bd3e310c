using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles
{
    /// <summary>
    /// Sets one property of document elements through delegates, as the paragraph property command does: the old value
    /// of each element (none when it was not local) is kept by index for undo, a null new value clears the local value,
    /// and tracked changes keep the elements' original properties. The table, row, cell and section commands are this one.
    /// </summary>
    internal abstract class ChangeDocumentElementStylePropertyCommand<TElement, TContext, TProperty> : ChangeStyleCommandBase<TContext, TProperty>
        where TElement : DocumentElement
        where TContext : ChangeDocumentElementStylePropertyCommandContext<TElement, TProperty>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<TElement, TProperty> propertyGetter;
        private readonly Action<TElement, TProperty> propertySetter;

        protected ChangeDocumentElementStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<TElement, TProperty> getter, Action<TElement, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected override void PreserveStateBeforeExecute(TContext context)
        {
            IEnumerable<TElement> elements = context.RestoreDocumentElementsFromIndices();
            foreach (TElement element in elements)
            {
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                context.IndexToOldValues[index] = this.GetPropertyValue(element, this.stylePropertyDefinition, this.propertyGetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.PreserveOldRevisionInfos(elements, context);
            }
        }

        protected override void ExecuteOverride(TContext context)
        {
            if (context.IsFirstExecution)
            {
                context.RevisionInfo = context.Document.CreateRevisionInfo();
            }

            IEnumerable<TElement> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.SaveOriginalProperties(elements, context.RevisionInfo);
            }

            foreach (TElement element in elements)
            {
                this.SetPropertyValue(element, context.NewValue, this.stylePropertyDefinition, this.propertySetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.ClearRedunandTrackedChanges(elements);
            }

            context.Document.EndStylesUpdate();
            context.Document.EndStructureChange(false);
            context.Document.EndUpdate();

            PreserveCaretPositionAndSelectionAfterExecute(context);
        }

        protected override void UndoOverride(TContext context)
        {
            RestoreCaretPositionAndSelectionBeforeUndo(context);

            IEnumerable<TElement> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.RestoreClearedRevisionInfos(elements, context);
            }

            foreach (KeyValuePair<HierarchicalIndex, ValueBox<TProperty>> indexToOldValue in context.IndexToOldValues)
            {
                TElement element = indexToOldValue.Key.GetElement<TElement>(context.Document);
                this.SetPropertyValue(element, indexToOldValue.Value, this.stylePropertyDefinition, this.propertySetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.UndoTrackChanges(elements, context);
            }

            context.Document.EndStylesUpdate();
            context.Document.EndStructureChange(false);
            context.Document.EndUpdate();
        }
    }
}
