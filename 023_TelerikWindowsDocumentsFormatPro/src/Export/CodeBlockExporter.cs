/*
 * Writes a table that carries a code annotation as an HTML table, with one row per paragraph,
 * tagged with the annotation's language. Export stores the table in a field and requires exactly
 * one CodeAnnotationRangeStart. It then opens the table tag, adds the table style and language,
 * and writes every paragraph as a row. Each row merges the first table row's style with the
 * paragraph's style. It adds a numbering cell for list paragraphs and puts each span in its own
 * code tag inside one cell. All markup goes through the shared exporter's writer.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html.Export
{
    internal class CodeBlockExporter
    {
        /// <summary>
        /// Set at the start of Export so the row-style step can reach the first row of the table
        /// being written.
        /// </summary>
        private Table table;
        private readonly HtmlDocumentExporter htmlDocumentExporter;

        public HtmlWriter Writer
        {
            get
            {
                return this.htmlDocumentExporter.Writer;
            }
        }

        public CodeBlockExporter(HtmlDocumentExporter htmlDocumentExporter)
        {
            this.htmlDocumentExporter = htmlDocumentExporter;
        }

        internal void Export(Table table)
        {
            this.table = table;

            List<CodeAnnotationRangeStart> codeLanguageRanges = table.EnumerateChildrenOfType<CodeAnnotationRangeStart>().ToList();

            // Exactly one language annotation is required; with none or several, nothing at all is
            // written for this table.
            if (codeLanguageRanges.Count < 1 || codeLanguageRanges.Count > 1)
            {
                return;
            }
            
            string language = codeLanguageRanges[0].Language;

            this.Writer.StartTag("table");
            this.htmlDocumentExporter.AddStyleForTable(table);
            // The language of the single annotation is written on the table element as
            // data-language.
            this.Writer.AddAttribute("data-language", language);

            // The source table's rows and cells are not kept: each paragraph found under the table
            // becomes one row of its own.
            var paragraphs = table.EnumerateChildrenOfType<Paragraph>();

            foreach (var paragraph in paragraphs)
            {
                this.ExportParagraphAsRow(paragraph);
            }

            this.Writer.EndTag();
        }

        private void ExportParagraphAsRow(Paragraph paragraph)
        {
            this.Writer.StartTag("tr");
            // The row's attributes are added right after its tag starts, before any cell is
            // opened.
            this.ExportStyleForTableRowInCodeBlock(paragraph);

            if (paragraph.IsInList)
            {
                this.ExportParagraphListNumber(paragraph);
            }
            this.ExportSpansAsCodeTags(paragraph);

            this.Writer.EndTag();
        }

        private void ExportStyleForTableRowInCodeBlock(Paragraph paragraph)
        {
            // Every row reuses the style of the table's first row, not the style of the row the
            // paragraph sits in.
            var tableRowExportStyle = this.htmlDocumentExporter.GetExportStyleForTableRow(table.Rows.First);
            var paragraphStyle = this.htmlDocumentExporter.GetExportStyleForParagraph(paragraph);

            // The two styles merge into at most one class and one style attribute; when both kinds
            // are null, the tr gets no attributes.
            if (tableRowExportStyle.StyleType != null || paragraphStyle.StyleType != null)
            {
                string classStyle = string.Empty;
                string style = string.Empty;

                if (tableRowExportStyle.StyleType != null)
                {
                    if (tableRowExportStyle.StyleType == ExportStyleTypes.Class)
                    {
                        classStyle += tableRowExportStyle.Content;
                    }
                    else if (tableRowExportStyle.StyleType == ExportStyleTypes.Style)
                    {
                        style += tableRowExportStyle.Content;
                    }
                }

                if (paragraphStyle.StyleType != null)
                {
                    if (paragraphStyle.StyleType == ExportStyleTypes.Class)
                    {
                        // A space keeps the row and paragraph classes apart; row "a" plus
                        // paragraph "b" gives class "a b".
                        if (!string.IsNullOrEmpty(classStyle))
                        {
                            classStyle += " ";
                        }
                        classStyle += paragraphStyle.Content;
                    }
                    else if (paragraphStyle.StyleType == ExportStyleTypes.Style)
                    {
                        if (!string.IsNullOrEmpty(style))
                        {
                            style += " ";
                        }
                        style += paragraphStyle.Content;
                    }
                }

                if (!string.IsNullOrEmpty(classStyle))
                {
                    this.htmlDocumentExporter.Writer.AddAttribute("class", classStyle);
                }
                if (!string.IsNullOrEmpty(style))
                {
                    this.htmlDocumentExporter.Writer.AddAttribute("style", style);
                }
            }
        }

        private void ExportParagraphListNumber(Paragraph paragraph)
        {
            RadDocument document = paragraph.GetRootDocument();

            // A paragraph not attached to a document gets no numbering cell.
            if (document == null)
            {
                return;
            }

            var documentList = document.ListManager.GetDocumentListById(paragraph.ListId);

            // The paragraph's position from the list is shifted by one, so 0 is shown as "1."; a
            // result of -1 gives 0, and no cell is written.
            int listNumber = documentList.CalculateNumberOfParagraph(paragraph) + 1;

            if (listNumber > 0)
            {
                this.Writer.StartTag("td");
                this.Writer.StartTag("code");
                this.Writer.AddAttribute("class", "lineNumbering");
                // The number is written with a trailing dot, so 3 becomes "3.".
                this.Writer.WriteSpanValue("" + listNumber + ".");
                this.Writer.EndTag();
                this.Writer.EndTag();
            }
        }

        private void ExportSpansAsCodeTags(Paragraph paragraph)
        {
            // All spans of the paragraph share one cell, and inlines that are not spans are
            // skipped.
            this.Writer.StartTag("td");
            foreach (Inline inline in paragraph.Inlines)
            {
                Span span = inline as Span;

                if (span != null)
                {
                    this.Writer.StartTag("code");
                    this.htmlDocumentExporter.AddStyleForSpan(span);
                    this.htmlDocumentExporter.ExportSpanContent(span);
                    this.Writer.EndTagNoSelfClose();
                }
            }

            this.Writer.EndTag();
        }
    }
}
