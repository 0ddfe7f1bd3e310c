using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Tables
{
    /// <summary>
    /// Sets one Table property through delegates, as the paragraph property command does: the old value of each
    /// table (none when it was not local) is kept by index for undo, a null new value clears the local value, and
    /// tracked changes keep the tables' original properties.
    /// </summary>
    internal class ChangeTableStylePropertyCommand<TProperty> : ChangeStyleCommandBase<ChangeTableStylePropertyCommandContext<TProperty>, TProperty>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<Table, TProperty> propertyGetter;
        private readonly Action<Table, TProperty> propertySetter;

        public ChangeTableStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<Table, TProperty> getter, Action<Table, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected override void PreserveStateBeforeExecute(ChangeTableStylePropertyCommandContext<TProperty> context)
        {
            IEnumerable<Table> elements = context.RestoreDocumentElementsFromIndices();
            foreach (Table element in elements)
            {
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                context.IndexToOldValues[index] = this.GetPropertyValue(element, this.stylePropertyDefinition, this.propertyGetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.PreserveOldRevisionInfos(elements, context);
            }
        }

        protected override void ExecuteOverride(ChangeTableStylePropertyCommandContext<TProperty> context)
        {
            if (context.IsFirstExecution)
            {
                context.RevisionInfo = context.Document.CreateRevisionInfo();
            }

            IEnumerable<Table> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.SaveOriginalProperties(elements, context.RevisionInfo);
            }

            foreach (Table element in elements)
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

        protected override void UndoOverride(ChangeTableStylePropertyCommandContext<TProperty> context)
        {
            RestoreCaretPositionAndSelectionBeforeUndo(context);

            IEnumerable<Table> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.RestoreClearedRevisionInfos(elements, context);
            }

            foreach (KeyValuePair<HierarchicalIndex, ValueBox<TProperty>> indexToOldValue in context.IndexToOldValues)
            {
                Table element = indexToOldValue.Key.GetElement<Table>(context.Document);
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
