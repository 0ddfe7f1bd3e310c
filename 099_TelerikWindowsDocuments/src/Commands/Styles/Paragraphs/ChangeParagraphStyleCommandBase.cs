/*
 * Shared execute and undo flow for paragraph style commands. Subclasses supply how a paragraph's
 * value is read, applied and reverted. Before execute, each target paragraph's value is stored in
 * IndexToOldValues, keyed by the hierarchical index of its first layout box. When changes are
 * tracked, the old revision infos are stored as well. Execute and undo bracket the subclass step
 * with update, structure and styles-update scopes, closed in reverse order. With tracking on, they
 * also wrap that step in the revision helpers of ChangeStyleCommandBase.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Revisions;
    using Telerik.Windows.Documents.Utils;

    internal abstract class ChangeParagraphStyleCommandBase<TContext, TProperty> : ChangeStyleCommandBase<TContext, TProperty>
        where TContext : ChangeParagraphStylePropertyCommandContext<TProperty>
    {
        protected abstract ValueBox<TProperty> GetPropertyValue(Paragraph paragraph);

        protected abstract void ExecuteChangeStyle(TContext context);

        protected abstract void UndoChangeStyle(TContext context);

        protected override void PreserveStateBeforeExecute(TContext context)
        {
            // ToList materializes the paragraphs once, so the same set is both indexed here and
            // passed to PreserveOldRevisionInfos.
            IEnumerable<Paragraph> elements = context.RestoreDocumentElementsFromIndices().ToList();
            foreach (Paragraph element in elements)
            {
                // This key has the same form the revision helpers use, so the value map and the
                // revision map line up per paragraph.
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                context.IndexToOldValues[index] = this.GetPropertyValue(element);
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
                // The revision info is created only on first execution, so later re-executions
                // reuse the same one.
                context.RevisionInfo = context.Document.CreateRevisionInfo();
            }

            // retrieve the processed paragraphs as we should call SaveOriginalProperties 
            // only for paragraphs that are going to be processed
            IEnumerable<Paragraph> processedParagraphs = context.ShouldTrackChanges ? CommandHelper.GetSelectedParagraphs(context.Document).ToList() : null;

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();

            // Called only to avoid issues in HtmlImport with setting StyleName after setting some value
            context.Document.BeginStylesUpdate();

            // Original properties are saved before the subclass change, and redundant tracking is
            // cleared after it. ClearRedunandTrackedChanges relies on SaveOriginalProperties
            // having run first.
            if (context.ShouldTrackChanges)
            {
                this.SaveOriginalProperties(processedParagraphs, context.RevisionInfo);
            }

            this.ExecuteChangeStyle(context);

            if (context.ShouldTrackChanges)
            {
                this.ClearRedunandTrackedChanges(processedParagraphs);
            }

            context.Document.EndStylesUpdate();
            context.Document.EndStructureChange(false);
            context.Document.EndUpdate();

            PreserveCaretPositionAndSelectionAfterExecute(context);
        }

        protected override void UndoOverride(TContext context)
        {
            RestoreCaretPositionAndSelectionBeforeUndo(context);

            // retrieve the processed paragraphs as we should call RestoreClearedRevisionInfos
            // only for paragraphs that are going to be processed
            IEnumerable<Paragraph> processedParagraphs = context.ShouldTrackChanges ? CommandHelper.GetSelectedParagraphs(context.Document).ToList() : null;

            context.Document.BeginUpdate();
            context.Document.BeginStructureChange();

            // Called only to avoid issues in HtmlImport with setting StyleName after setting some value
            context.Document.BeginStylesUpdate();

            // Undo mirrors execute. It first restores revision infos that execute cleared, then
            // reverts the value. Finally it puts back the recorded revision infos, or clears them
            // for paragraphs that had none.
            if (context.ShouldTrackChanges)
            {
                this.RestoreClearedRevisionInfos(processedParagraphs, context);
            }

            this.UndoChangeStyle(context);

            if (context.ShouldTrackChanges)
            {
                this.UndoTrackChanges(processedParagraphs, context);
            }

            context.Document.EndStylesUpdate();
            context.Document.EndStructureChange(false);
            context.Document.EndUpdate();
        }
    }
}
