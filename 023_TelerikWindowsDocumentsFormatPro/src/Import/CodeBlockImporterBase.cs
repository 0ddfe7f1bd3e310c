namespace Telerik.Windows.Documents.FormatProviders.Html.Import
{
    using Parsing.Dom;
    using Telerik.Windows.Documents.Lists;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// What the code block importers share: the code block is a one-cell table with the code block style, one
    /// paragraph a line; numbered lines belong to one numbered list of the block; a code annotation range around the
    /// lines keeps the language.
    /// </summary>
    internal abstract class CodeBlockImporterBase
    {
        protected CodeBlockImporterBase(HtmlDocumentImporter htmlDocumentImporter)
        {
            this.HtmlDocumentImporter = htmlDocumentImporter;
        }

        protected HtmlDocumentImporter HtmlDocumentImporter { get; private set; }

        /// <summary>
        /// Gets or sets the numbered list of the block being imported, made when its first numbered line comes.
        /// </summary>
        protected DocumentList DocumentList { get; set; }

        public abstract void Import(INode node);

        protected Table GetCodeBlockTable()
        {
            Table table = new Table(1, 1);
            table.StyleName = RadDocumentDefaultStyles.CodeBlockStyleName;
            return table;
        }

        /// <summary>
        /// The ID of the block's numbered list; the table must already be in the document.
        /// </summary>
        protected int GetDocumentListId(Table table)
        {
            if (this.DocumentList == null)
            {
                this.DocumentList = new DocumentList(new ListStyle(DefaultListStyles.Numbered), table.GetRootDocument());
            }

            return this.DocumentList.ID;
        }

        /// <summary>
        /// Puts the code annotation range start before the first line and its end after the last; the block's lines are
        /// numbered when they are in its list.
        /// </summary>
        protected void AddCodeAnnotationToTable(Table table, string language)
        {
            TableCell cell = table.Rows.Last.Cells.Last;
            if (cell.Blocks.Count == 0)
            {
                cell.Blocks.Add(new Paragraph());
            }

            Paragraph first = (Paragraph)cell.Blocks.First;
            Paragraph last = (Paragraph)cell.Blocks.Last;

            CodeAnnotationRangeStart start = new CodeAnnotationRangeStart(language);
            start.IsLineNumberingEnabled = this.DocumentList != null;
            CodeAnnotationRangeEnd end = new CodeAnnotationRangeEnd();
            end.PairWithStart(start);

            if (first.Inlines.Count > 0)
            {
                first.Inlines.AddBefore(first.Inlines.First, start);
            }
            else
            {
                first.Inlines.Add(start);
            }

            last.Inlines.Add(end);
        }
    }
}
