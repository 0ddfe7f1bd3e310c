using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Code;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Turns code into a code block: a one-cell table with the code block style, one paragraph a line with the code
    /// line style (the alternate one on every second line when asked), the lines in a numbered list when asked, and a
    /// code annotation range around them that keeps the language and the settings. The text is taken as it is; no
    /// language colours its parts.
    /// </summary>
    public class CodeFormatter
    {
        public DocumentFragment GetFormattedFragment(string code, CodeFormattingSettings settings)
        {
            RadDocument document = new RadDocument();
            Section section = new Section();
            document.Sections.Add(section);

            Table table = new Table(1, 1);
            table.StyleName = RadDocumentDefaultStyles.CodeBlockStyleName;
            section.Blocks.Add(table);
            TableCell cell = table.Rows.First.Cells.First;

            DocumentList list = settings.IsLineNumberingEnabled ? new DocumentList(new ListStyle(DefaultListStyles.Numbered), document) : null;
            string[] lines = (code ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                Paragraph paragraph = new Paragraph();
                paragraph.StyleName = settings.IsAlternatingLinesEnabled && i % 2 == 1 ? RadDocumentDefaultStyles.CodeBlockLineAltStyleName : RadDocumentDefaultStyles.CodeBlockLineStyleName;
                if (list != null)
                {
                    paragraph.ListId = list.ID;
                }

                if (lines[i].Length > 0)
                {
                    paragraph.Inlines.Add(new Span(lines[i]));
                }

                cell.Blocks.Add(paragraph);
            }

            CodeAnnotationRangeStart start = new CodeAnnotationRangeStart(settings.Language);
            start.IsLineNumberingEnabled = settings.IsLineNumberingEnabled;
            start.IsAlternatingLinesEnabled = settings.IsAlternatingLinesEnabled;
            CodeAnnotationRangeEnd end = new CodeAnnotationRangeEnd();
            end.PairWithStart(start);

            Paragraph first = (Paragraph)cell.Blocks.First;
            if (first.Inlines.Count > 0)
            {
                first.Inlines.AddBefore(first.Inlines.First, start);
            }
            else
            {
                first.Inlines.Add(start);
            }

            ((Paragraph)cell.Blocks.Last).Inlines.Add(end);

            return new DocumentFragment(document);
        }
    }
}
