using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import
{
    /// <summary>
    /// Where the importer puts the blocks it makes (the section, or the table cell it is in) and what it made last in
    /// that container: a paragraph, or any block element. A nested container starts from a copy of its parent's state.
    /// </summary>
    internal class HtmlDocumentImporterState
    {
        public HtmlDocumentImporterState()
        {
        }

        public HtmlDocumentImporterState(HtmlDocumentImporterState other)
        {
            this.Container = other.Container;
            this.IsAfterParagraph = other.IsAfterParagraph;
            this.IsAfterBlock = other.IsAfterBlock;
        }

        public BlockContainerBase Container { get; set; }

        public bool IsAfterParagraph { get; set; }

        public bool IsAfterBlock { get; set; }
    }
}
