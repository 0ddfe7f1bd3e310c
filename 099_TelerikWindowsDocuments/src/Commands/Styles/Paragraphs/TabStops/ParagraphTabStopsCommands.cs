using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs.TabStops
{
    /// <summary>
    /// Changes the tab stops of paragraphs as one undoable step: the stops of each paragraph are kept before and put
    /// back on undo.
    /// </summary>
    internal abstract class ChangeParagraphTabStopsCommandBase : UndoableDocumentCommandBase<ChangeParagraphTabStopsCommandContext>
    {
        protected abstract void ChangeTabStops(TabStopCollection tabStops, IList<TabStop> changes);

        protected override void PreserveStateBeforeExecute(ChangeParagraphTabStopsCommandContext context)
        {
            context.OldTabStops = context.GetParagraphs().Select(paragraph => paragraph.TabStops.ToList()).ToList();
        }

        protected override void ExecuteOverride(ChangeParagraphTabStopsCommandContext context)
        {
            context.Document.BeginStructureChange();
            foreach (Paragraph paragraph in context.GetParagraphs())
            {
                this.ChangeTabStops(paragraph.TabStops, context.TabStops);
            }

            context.Document.EndStructureChange(false);
        }

        protected override void UndoOverride(ChangeParagraphTabStopsCommandContext context)
        {
            context.Document.BeginStructureChange();
            IList<Paragraph> paragraphs = context.GetParagraphs();
            for (int i = 0; i < paragraphs.Count; i++)
            {
                paragraphs[i].TabStops.Clear();
                paragraphs[i].TabStops.AddRangeCopy(context.OldTabStops[i]);
            }

            context.Document.EndStructureChange(false);
        }
    }

    /// <summary>
    /// Adds the tab stops to each paragraph.
    /// </summary>
    internal class AddParagraphTabStopRangeCommand : ChangeParagraphTabStopsCommandBase
    {
        protected override void ChangeTabStops(TabStopCollection tabStops, IList<TabStop> changes)
        {
            tabStops.AddRangeCopy(changes);
        }
    }

    /// <summary>
    /// Removes from each paragraph the tab stops that overlap the given ones.
    /// </summary>
    internal class RemoveParagraphTabStopsCommand : ChangeParagraphTabStopsCommandBase
    {
        protected override void ChangeTabStops(TabStopCollection tabStops, IList<TabStop> changes)
        {
            foreach (TabStop tabStop in tabStops.Where(ts => changes.Any(change => TabStop.AreClose(ts, change))).ToList())
            {
                tabStops.Remove(tabStop);
            }
        }
    }

    /// <summary>
    /// Removes all tab stops of each paragraph.
    /// </summary>
    internal class ClearParagraphTabStopsCommand : ChangeParagraphTabStopsCommandBase
    {
        protected override void ChangeTabStops(TabStopCollection tabStops, IList<TabStop> changes)
        {
            tabStops.Clear();
        }
    }
}
