/*
 * Applies a named paragraph style to the target paragraphs. For undo, it stores each paragraph's
 * style name, whether its list id was set locally, and that list id.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    internal class ChangeParagraphStyleNameCommand : ChangeParagraphStyleCommandBase<ChangeParagraphStyleNameCommandContext, ParagraphState>
    {
        protected override ValueBox<ParagraphState> GetPropertyValue(Paragraph paragraph)
        {
            ParagraphState state = new ParagraphState(
                paragraph.StyleName,
                paragraph.GetPropertyValueSource(Paragraph.ListIdProperty) == RadValueSource.Local,
                paragraph.ListId);
            return new ValueBox<ParagraphState>(state);
        }

        protected override void ExecuteChangeStyle(ChangeParagraphStyleNameCommandContext context)
        {
            IEnumerable<Paragraph> paragraphs = context.RestoreDocumentElementsFromIndices();
            foreach (Paragraph paragraph in paragraphs)
            {
                paragraph.StyleName = context.NewStyleName;

                // The list is in the style and does not change with the paragraph style
                if (paragraph.GetPropertyValueSource(Paragraph.ListIdProperty) == RadValueSource.Local)
                {
                    // The old local id remains in the ParagraphState recorded before execute, so
                    // undo can bring it back.
                    paragraph.ClearValue(Paragraph.ListIdProperty);
                }
            }
        }

        protected override void UndoChangeStyle(ChangeParagraphStyleNameCommandContext context)
        {
            foreach (KeyValuePair<HierarchicalIndex, ValueBox<ParagraphState>> index2OldValue in context.IndexToOldValues)
            {
                Paragraph paragraph = index2OldValue.Key.GetElement<Paragraph>(context.Document);
                ParagraphState oldState = index2OldValue.Value.Value;
                paragraph.StyleName = oldState.StyleName;
                // Only a list id that was local is set again; for one that was not local, execute
                // cleared nothing. Example: a paragraph with local list id 3 gets a new style and
                // its id is cleared. Undo restores the old style name and sets 3 again.
                if (oldState.IsListIdSetLocally)
                {
                    paragraph.ListId = oldState.ListId;
                }
            }
        }
    }
}
