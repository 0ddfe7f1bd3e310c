using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Styles.Sections
{
    /// <summary>
    /// Sets one Section property through delegates, as the paragraph property command does: the old value of each
    /// section (none when it was not local) is kept by index for undo, a null new value clears the local value, and
    /// tracked changes keep the sections' original properties.
    /// </summary>
    internal class ChangeSectionStylePropertyCommand<TProperty> : ChangeStyleCommandBase<ChangeSectionStylePropertyCommandContext<TProperty>, TProperty>
    {
        private readonly IStylePropertyDefinition stylePropertyDefinition;
        private readonly Func<Section, TProperty> propertyGetter;
        private readonly Action<Section, TProperty> propertySetter;

        public ChangeSectionStylePropertyCommand(IStylePropertyDefinition stylePropertyDefinition, Func<Section, TProperty> getter, Action<Section, TProperty> setter)
        {
            this.stylePropertyDefinition = stylePropertyDefinition;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        protected override void PreserveStateBeforeExecute(ChangeSectionStylePropertyCommandContext<TProperty> context)
        {
            IEnumerable<Section> elements = context.RestoreDocumentElementsFromIndices();
            foreach (Section element in elements)
            {
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                context.IndexToOldValues[index] = this.GetPropertyValue(element, this.stylePropertyDefinition, this.propertyGetter);
            }

            if (context.ShouldTrackChanges)
            {
                this.PreserveOldRevisionInfos(elements, context);
            }
        }

        protected override void ExecuteOverride(ChangeSectionStylePropertyCommandContext<TProperty> context)
        {
            if (context.IsFirstExecution)
            {
                context.RevisionInfo = context.Document.CreateRevisionInfo();
            }

            IEnumerable<Section> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.SaveOriginalProperties(elements, context.RevisionInfo);
            }

            foreach (Section element in elements)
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

        protected override void UndoOverride(ChangeSectionStylePropertyCommandContext<TProperty> context)
        {
            RestoreCaretPositionAndSelectionBeforeUndo(context);

            IEnumerable<Section> elements = context.RestoreDocumentElementsFromIndices();

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();
            context.Document.BeginStylesUpdate();

            if (context.ShouldTrackChanges)
            {
                this.RestoreClearedRevisionInfos(elements, context);
            }

            foreach (KeyValuePair<HierarchicalIndex, ValueBox<TProperty>> indexToOldValue in context.IndexToOldValues)
            {
                Section element = indexToOldValue.Key.GetElement<Section>(context.Document);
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
