/*
 * Imports a code block from RadEditor HTML into a single table of the document model. Import adds
 * the table first, turns each block-level child into a paragraph in the table's last cell, and
 * then marks the table as code. Spans are imported through a mutual recursion between
 * ImportSpanAsParentNode and ImportContentNode, which descends until it reaches content nodes.
 * Each visited node pushes its style context on the shared StyleEvaluator before it is imported
 * and pops it afterwards.
 */
namespace Telerik.Windows.Documents.FormatProviders.Html.Import
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Parsing.Dom;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Class that handles the import of Code blocks from RadEditor.
    /// </summary>
    internal class RadEditorCodeBlockImporter : CodeBlockImporterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadEditorCodeBlockImporter"/> class.
        /// </summary>
        /// <param name="htmlDocumentImporter">The HTML document importer.</param>
        public RadEditorCodeBlockImporter(HtmlDocumentImporter htmlDocumentImporter) : base(htmlDocumentImporter)
        {
        }

        /// <summary>
        /// Import the specified HTML node.
        /// </summary>
        /// <param name="node">Imported node.</param>
        public override void Import(INode node)
        {
            // The document list is cleared at the start of every block, before GetDocumentListId
            // can be called for the new table.
            if (this.DocumentList != null)
            {
                this.DocumentList = null;
            }

            Table codeBlockTable = this.GetCodeBlockTable();

            // The table is added to the document before it is filled, and paragraphs are then
            // appended into it.
            this.HtmlDocumentImporter.AddBlock(codeBlockTable);

            foreach (INode child in node.Children())
            {
                this.DivAsParagraph(codeBlockTable, child);
            }

            // The code annotation is applied only after every paragraph is in the table.
            this.AddCodeAnnotationToTable(codeBlockTable, null);
        }

        /// <summary>
        /// Handle Div nodes inside Code.
        /// </summary>
        private void DivAsParagraph(Table table, INode node)
        {
            // Non-block children, such as bare text between divs, are skipped and produce no
            // paragraph.
            if (HtmlDocumentImporter.NodeIsBlockElement(node))
            {
                this.HtmlDocumentImporter.StyleEvaluator.PushNewNodeBegin(node);
                this.HtmlDocumentImporter.PushPredefinedStyleNode(node);
                this.HtmlDocumentImporter.StyleEvaluator.PushNodeStyle(node);

                Paragraph newParagraph = new Paragraph();

                // The paragraph goes into the last cell of the last row, so the table returned by
                // GetCodeBlockTable must already have at least one row and one cell.
                table.Rows.Last.Cells.Last.Blocks.Add(newParagraph);

                this.HtmlDocumentImporter.SetParagraphPropertiesFromNode(node, newParagraph, null);

                // Keeps only span or text-capable children that are not content nodes.
                List<INode> childNodes = node.Children().Where(n => (HtmlDocumentImporter.NodeIsSpanNode(n) || HtmlDocumentImporter.NodeCanContainText(n)) && !HtmlDocumentImporter.NodeIsContentNode(n)).ToList();

                // With one match, that node is imported whatever its kind. With two or more, for
                // example two spans, the paragraph gets a list id and only the span nodes are
                // imported, so any non-span matches are dropped.
                if (childNodes.Count == 1)
                {
                    this.ImportSpanAsParentNode(childNodes[0], newParagraph);
                }
                else if (childNodes.Count > 1)
                {
                    newParagraph.ListId = this.GetDocumentListId(table);

                    foreach (INode childNode in childNodes)
                    {
                        if (HtmlDocumentImporter.NodeIsSpanNode(childNode))
                        {
                            this.ImportSpanAsParentNode(childNode, newParagraph);
                        }
                    }
                }

                this.HtmlDocumentImporter.StyleEvaluator.Pop();
            }
        }

        /// <summary>
        /// Import <see cref="Span"/> node as parent node.
        /// </summary>
        /// <param name="node">Span node.</param>
        /// <param name="paragraph">Paragraph.</param>
        private void ImportSpanAsParentNode(INode node, Paragraph paragraph)
        {
            if (node == null)
            {
                return;
            }

            this.HtmlDocumentImporter.StyleEvaluator.PushNewNodeBegin(node);
            this.HtmlDocumentImporter.PushPredefinedStyleNode(node);
            this.HtmlDocumentImporter.StyleEvaluator.PushNodeStyle(node);

            // An empty span is passed on as content itself, and ImportContentNode decides what to
            // do with it.
            if (node.ChildNodes.Length == 0)
            {
                this.ImportContentNode(node, paragraph);
            }
            else
            {
                foreach (INode childNode in node.Children())
                {
                    this.ImportContentNode(childNode, paragraph);
                }
            }

            this.HtmlDocumentImporter.StyleEvaluator.Pop();
        }

        /// <summary>
        /// Import <see cref="INode"/> with content node.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="paragraph">Paragraph.</param>
        private void ImportContentNode(INode node, Paragraph paragraph)
        {
            if (!HtmlDocumentImporter.NodeIsContentNode(node))
            {
                // A node that is not content is sent back to the span path, which descends one
                // level into its children.
                this.ImportSpanAsParentNode(node, paragraph);
                return;
            }

            this.HtmlDocumentImporter.StyleEvaluator.PushNewNodeBegin(node);
            this.HtmlDocumentImporter.PushPredefinedStyleNode(node);
            this.HtmlDocumentImporter.StyleEvaluator.PushNodeStyle(node);

            // These two style names are passed as properties to ignore when the span is built from
            // the node.
            LinkedList<string> ignoreStyleNames = new LinkedList<string>();
            ignoreStyleNames.AddLast("font-family");
            ignoreStyleNames.AddLast("font-size");

            Span newSpan = this.HtmlDocumentImporter.CreateSpanFromTextNode(node, paragraph, ignoreStyleNames);

            paragraph.Inlines.Add(newSpan);

            this.HtmlDocumentImporter.StyleEvaluator.Pop();
        }
    }
}
