using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.TableRows
{
    /// <summary>
    /// Sets one TableRow property through delegates, as the paragraph property command does: the old value of each
    /// row (none when it was not local) is kept by index for undo, a null new value clears the local value, and
    /// tracked changes keep the rows' original properties.
    /// </summary>
    internal class ChangeTableRowStylePropertyCommand<TProperty> : ChangeStyleCommandBase<ChangeTableRowStylePropertyCommandContext<TProperty>, TProperty>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<TableRow, TProperty> propertyGetter;
        private readonly Action<TableRow, TProperty> propertySetter;

        public ChangeTableRowStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<TableRow, TProperty> getter, Action<TableRow, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected override void PreserveStateBeforeExecute(ChangeTableRowStylePropertyCommandContext<TProperty> context)
        {
            IEnumerable<TableRow> elements = context.RestoreDocumentElementsFromIndices();
            foreach (TableRow element in elements)
            {
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                context.IndexToOldValues[index] = this.GetPropertyValue(element, this.stylePropertyDefinition, this.propertyGetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.PreserveOldRevisionInfos(elements, context);
            }
        }

        protected override void ExecuteOverride(ChangeTableRowStylePropertyCommandContext<TProperty> context)
        {
            if (context.IsFirstExecution)
            {
                context.RevisionInfo = context.Document.CreateRevisionInfo();
            }

            IEnumerable<TableRow> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.SaveOriginalProperties(elements, context.RevisionInfo);
            }

            foreach (TableRow element in elements)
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

        protected override void UndoOverride(ChangeTableRowStylePropertyCommandContext<TProperty> context)
        {
            RestoreCaretPositionAndSelectionBeforeUndo(context);

            IEnumerable<TableRow> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.RestoreClearedRevisionInfos(elements, context);
            }

            foreach (KeyValuePair<HierarchicalIndex, ValueBox<TProperty>> indexToOldValue in context.IndexToOldValues)
            {
                TableRow element = indexToOldValue.Key.GetElement<TableRow>(context.Document);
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
