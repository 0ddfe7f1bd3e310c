using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.TableCells
{
    /// <summary>
    /// Sets one TableCell property through delegates, as the paragraph property command does: the old value of each
    /// cell (none when it was not local) is kept by index for undo, a null new value clears the local value, and
    /// tracked changes keep the cells' original properties.
    /// </summary>
    internal class ChangeTableCellStylePropertyCommand<TProperty> : ChangeStyleCommandBase<ChangeTableCellStylePropertyCommandContext<TProperty>, TProperty>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<TableCell, TProperty> propertyGetter;
        private readonly Action<TableCell, TProperty> propertySetter;

        public ChangeTableCellStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<TableCell, TProperty> getter, Action<TableCell, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected override void PreserveStateBeforeExecute(ChangeTableCellStylePropertyCommandContext<TProperty> context)
        {
            IEnumerable<TableCell> elements = context.RestoreDocumentElementsFromIndices();
            foreach (TableCell element in elements)
            {
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                context.IndexToOldValues[index] = this.GetPropertyValue(element, this.stylePropertyDefinition, this.propertyGetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.PreserveOldRevisionInfos(elements, context);
            }
        }

        protected override void ExecuteOverride(ChangeTableCellStylePropertyCommandContext<TProperty> context)
        {
            if (context.IsFirstExecution)
            {
                context.RevisionInfo = context.Document.CreateRevisionInfo();
            }

            IEnumerable<TableCell> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.SaveOriginalProperties(elements, context.RevisionInfo);
            }

            foreach (TableCell element in elements)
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

        protected override void UndoOverride(ChangeTableCellStylePropertyCommandContext<TProperty> context)
        {
            RestoreCaretPositionAndSelectionBeforeUndo(context);

            IEnumerable<TableCell> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.RestoreClearedRevisionInfos(elements, context);
            }

            foreach (KeyValuePair<HierarchicalIndex, ValueBox<TProperty>> indexToOldValue in context.IndexToOldValues)
            {
                TableCell element = indexToOldValue.Key.GetElement<TableCell>(context.Document);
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
