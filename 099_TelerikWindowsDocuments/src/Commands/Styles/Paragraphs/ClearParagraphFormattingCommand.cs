/*
 * Removes all local paragraph properties and tab stops from the target paragraphs, and restores
 * the properties on undo from a full copy taken before execution.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    internal class ClearParagraphFormattingCommand : ChangeParagraphStyleCommandBase<ChangeParagraphStylePropertyCommandContext<ParagraphProperties>, ParagraphProperties>
    {
        protected override ValueBox<ParagraphProperties> GetPropertyValue(Paragraph paragraph)
        {
            // The snapshot is a new ParagraphProperties on its own paragraph StyleDefinition,
            // filled by CopyPropertiesFrom. It is therefore a separate object from the paragraph's
            // own properties.
            var paragraphProperties = new ParagraphProperties(new StyleDefinition(StyleType.Paragraph));
            paragraphProperties.CopyPropertiesFrom(paragraph.Properties);
            // The box is never null here, unlike commands that box only local values.
            return new ValueBox<ParagraphProperties>(paragraphProperties);
        }

        protected override void ExecuteChangeStyle(ChangeParagraphStylePropertyCommandContext<ParagraphProperties> context)
        {
            IEnumerable<Paragraph> paragraphs = context.RestoreDocumentElementsFromIndices();
            foreach (Paragraph paragraph in paragraphs)
            {
                ClearProperties(paragraph);
            }
        }

        protected override void UndoChangeStyle(ChangeParagraphStylePropertyCommandContext<ParagraphProperties> context)
        {
            foreach (KeyValuePair<HierarchicalIndex, ValueBox<ParagraphProperties>> index2OldValue in context.IndexToOldValues)
            {
                Paragraph paragraph = index2OldValue.Key.GetElement<Paragraph>(context.Document);
                // Clearing first means values set since execute do not survive; the copy then
                // brings back the snapshot's values.
                ClearProperties(paragraph);
                ParagraphProperties oldProperties = index2OldValue.Value.Value;
                paragraph.Properties.CopyPropertiesFrom(oldProperties);
            }
        }

        private static void ClearProperties(Paragraph paragraph)
        {
            paragraph.Properties.ClearProperties();
            paragraph.TabStops.Clear();
        }
    }
}
