using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    /// <summary>
    /// The paragraphs whose style and properties are kept: those of the selection (the caret's when nothing is
    /// selected), or only the caret's.
    /// </summary>
    internal class SaveParagraphStyleCommandContext : DocumentCommandContextBase
    {
        public SaveParagraphStyleCommandContext(RadDocument document, bool includeSelectedParagraphs)
            : base(document)
        {
            this.IncludeSelectedParagraphs = includeSelectedParagraphs;
        }

        public bool IncludeSelectedParagraphs { get; private set; }

        public List<KeyValuePair<HierarchicalIndex, Paragraph>> SavedParagraphs { get; set; }
    }

    /// <summary>
    /// Changes nothing; it keeps the style and properties of paragraphs at the start of an undo group (a deletion)
    /// whose other steps may merge those paragraphs, and its undo, the group's last, gives them back.
    /// </summary>
    internal class SaveParagraphStyleCommand : UndoableDocumentCommandBase<SaveParagraphStyleCommandContext>
    {
        protected override void PreserveStateBeforeExecute(SaveParagraphStyleCommandContext context)
        {
            if (context.SavedParagraphs != null)
            {
                return;
            }

            IEnumerable<Paragraph> paragraphs = context.IncludeSelectedParagraphs && !context.Document.Selection.IsEmpty
                ? CommandHelper.GetSelectedParagraphs(context.Document)
                : Enumerable.Repeat(context.Document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph, 1);

            context.SavedParagraphs = paragraphs
                .Select(paragraph => new KeyValuePair<HierarchicalIndex, Paragraph>(
                    HierarchicalIndex.GetHierarchicalIndexByBox(paragraph.FirstLayoutBox, 0),
                    (Paragraph)paragraph.CreateShallowCopy()))
                .ToList();
        }

        protected override void ExecuteOverride(SaveParagraphStyleCommandContext context)
        {
        }

        protected override void UndoOverride(SaveParagraphStyleCommandContext context)
        {
            context.Document.BeginStructureChange();
            foreach (KeyValuePair<HierarchicalIndex, Paragraph> saved in context.SavedParagraphs)
            {
                Paragraph paragraph = saved.Key.GetElement<Paragraph>(context.Document);
                if (paragraph != null)
                {
                    paragraph.CopyPropertiesFrom(saved.Value);
                }
            }

            context.Document.EndStructureChange(false);
        }
    }
}
