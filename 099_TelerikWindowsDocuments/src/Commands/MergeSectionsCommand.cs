using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// A deleted range that runs over a section break: the two sections it joins.
    /// </summary>
    internal class MergeSectionsCommandContext : DocumentCommandContextBase
    {
        public MergeSectionsCommandContext(RadDocument document, SelectionRange selectionRange)
            : base(document)
        {
            this.SelectionRange = selectionRange;
        }

        internal SelectionRange SelectionRange { get; private set; }

        internal int FirstSectionIndex { get; set; }

        internal int FirstSectionBlockCount { get; set; }

        internal Section SecondSection { get; set; }
    }

    /// <summary>
    /// Joins the section where a deleted range starts with the next one: the next section's blocks move to the end of
    /// the first and the next section goes. Undo takes the moved blocks out and puts a copy of the next section back.
    /// Nothing happens when the range stays in one section.
    /// </summary>
    internal class MergeSectionsCommand : UndoableDocumentCommandBase<MergeSectionsCommandContext>
    {
        protected override bool CanExecuteOverride(MergeSectionsCommandContext context)
        {
            Section first = context.SelectionRange.StartPosition.GetCurrentSectionBox().AssociatedSection;
            Section last = context.SelectionRange.EndPosition.GetCurrentSectionBox().AssociatedSection;
            return first != last && first.NextSibling is Section;
        }

        protected override void PreserveStateBeforeExecute(MergeSectionsCommandContext context)
        {
            if (context.SecondSection != null)
            {
                return;
            }

            Section first = context.SelectionRange.StartPosition.GetCurrentSectionBox().AssociatedSection;
            context.FirstSectionIndex = first.ChildIndex;
            context.FirstSectionBlockCount = first.Blocks.Count;
            context.SecondSection = (Section)first.NextSibling.CreateDeepCopy();
        }

        protected override void ExecuteOverride(MergeSectionsCommandContext context)
        {
            context.Document.BeginStructureChange();
            Section first = context.Document.Sections.ElementAt(context.FirstSectionIndex);
            Section second = (Section)first.NextSibling;
            foreach (Block block in second.Blocks.ToList())
            {
                second.Blocks.Remove(block);
                first.Blocks.Add(block);
            }

            context.Document.Sections.Remove(second);
            context.Document.EndStructureChange(true);
        }

        protected override void UndoOverride(MergeSectionsCommandContext context)
        {
            context.Document.BeginStructureChange();
            Section first = context.Document.Sections.ElementAt(context.FirstSectionIndex);
            foreach (Block block in first.Blocks.Skip(context.FirstSectionBlockCount).ToList())
            {
                first.Blocks.Remove(block);
            }

            context.Document.Sections.AddAfter(first, (Section)context.SecondSection.CreateDeepCopy());
            context.Document.EndStructureChange(true);
        }
    }
}
