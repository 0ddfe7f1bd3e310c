namespace Telerik.Windows.Documents.FormatProviders.Html.Import
{
    using System.Linq;
    using Parsing.Dom;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Imports a code block as the exporter writes it (CodeBlockExporter): a table with the code block class and the
    /// language in data-language, a row a line with the line's paragraph style, the line number (when the lines are
    /// numbered) in a cell of its own as a code element with the lineNumbering class, and the line's spans as code
    /// elements in the next cell.
    /// </summary>
    internal class CodeBlockImporter : CodeBlockImporterBase
    {
        private const string LineNumberingClass = "lineNumbering";

        public CodeBlockImporter(HtmlDocumentImporter htmlDocumentImporter)
            : base(htmlDocumentImporter)
        {
        }

        public override void Import(INode node)
        {
            this.DocumentList = null;

            Table codeBlockTable = this.GetCodeBlockTable();
            this.HtmlDocumentImporter.AddBlock(codeBlockTable);

            foreach (INode row in node.Children().SelectMany(child => child.NodeName == "tr" ? new[] { child } : child.Children().Where(c => c.NodeName == "tr")))
            {
                this.ImportLine(codeBlockTable, row);
            }

            this.AddCodeAnnotationToTable(codeBlockTable, node.GetAttributeValue("data-language"));
        }

        private void ImportLine(Table table, INode row)
        {
            this.HtmlDocumentImporter.StyleEvaluator.PushNewNodeBegin(row);
            this.HtmlDocumentImporter.PushPredefinedStyleNode(row);
            this.HtmlDocumentImporter.StyleEvaluator.PushNodeStyle(row);

            Paragraph paragraph = new Paragraph();
            table.Rows.Last.Cells.Last.Blocks.Add(paragraph);
            this.HtmlDocumentImporter.SetParagraphPropertiesFromNode(row, paragraph, null);

            foreach (INode code in row.Children().Where(cell => cell.NodeName == "td").SelectMany(cell => cell.Children()).Where(child => child.NodeName == "code"))
            {
                if (HtmlDocumentImporter.NodeHasClass(code, LineNumberingClass))
                {
                    paragraph.ListId = this.GetDocumentListId(table);
                    continue;
                }

                this.ImportCode(code, paragraph);
            }

            this.HtmlDocumentImporter.StyleEvaluator.Pop();
        }

        private void ImportCode(INode code, Paragraph paragraph)
        {
            this.HtmlDocumentImporter.StyleEvaluator.PushNewNodeBegin(code);
            this.HtmlDocumentImporter.PushPredefinedStyleNode(code);
            this.HtmlDocumentImporter.StyleEvaluator.PushNodeStyle(code);

            foreach (INode text in code.Children().Where(child => child.NodeType == NodeType.TEXT_NODE))
            {
                this.HtmlDocumentImporter.StyleEvaluator.PushNewNodeBegin(text);
                paragraph.Inlines.Add(this.HtmlDocumentImporter.CreateSpanFromTextNode(text, paragraph));
                this.HtmlDocumentImporter.StyleEvaluator.Pop();
            }

            this.HtmlDocumentImporter.StyleEvaluator.Pop();
        }
    }
}
