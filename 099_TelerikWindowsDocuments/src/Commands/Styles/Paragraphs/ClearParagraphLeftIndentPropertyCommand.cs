/*
 * Clears the local left indent of the target paragraphs so they fall back to the inherited value.
 * On undo, it sets each earlier local indent again.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;

    internal class ClearParagraphLeftIndentPropertyCommand : ChangeParagraphStyleCommandBase<ChangeParagraphStylePropertyCommandContext<double>, double>
    {
        protected override ValueBox<double> GetPropertyValue(Paragraph paragraph)
        {
            // Only a local indent is recorded. An inherited one yields null, and undo then just
            // clears the property again, leaving it inherited.
            if (paragraph.GetPropertyValueSource(Paragraph.LeftIndentProperty) == RadValueSource.Local)
            {
                return new ValueBox<double>(paragraph.LeftIndent);
            }
            else
            {
                return null;
            }
        }

        protected override void ExecuteChangeStyle(ChangeParagraphStylePropertyCommandContext<double> context)
        {
            var paragraphs = context.RestoreDocumentElementsFromIndices();
            foreach (var paragraph in paragraphs)
            {
                paragraph.ClearValue(Paragraph.LeftIndentProperty);
            }
        }

        protected override void UndoChangeStyle(ChangeParagraphStylePropertyCommandContext<double> context)
        {
            foreach (var kvp in context.IndexToOldValues)
            {
                Paragraph paragraph = kvp.Key.GetElement<Paragraph>(context.Document);

                var valueBox = kvp.Value;
                if (valueBox == null)
                {
                    paragraph.ClearValue(Paragraph.LeftIndentProperty);
                }
                else
                {
                    // Example: an indent set locally to 36 is cleared by execute and set back to
                    // 36 here.
                    paragraph.LeftIndent = valueBox.Value;
                }
            }
        }
    }
}
