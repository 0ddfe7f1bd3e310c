using System.Collections.Generic;
using System.IO;
using System.Text;
using Telerik.Windows.Documents.FormatProviders.Html.Export;
using Telerik.Windows.Documents.FormatProviders.Html.Import;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// Reads a document from HTML (HtmlDocumentImporter, with the import settings) and writes it as HTML
    /// (HtmlDocumentExporter, with the export settings). The exporter marks the style sheet classes it makes from the
    /// document's styles with the style's type, name, base and linked style as CSS properties of its own, and UI
    /// containers with comments around their XAML, so that the importer builds the same styles and containers again.
    /// </summary>
    public class HtmlFormatProvider : DocumentFormatProviderBase, ITextBasedDocumentFormatProvider
    {
        internal const string METADATA_CSS_STYLE_TYPE = "doc-style-type";
        internal const string METADATA_CSS_STYLE_TYPE_LOCAL = "local";
        internal const string METADATA_CSS_STYLE_NAME = "doc-style-name";
        internal const string METADATA_CSS_STYLE_BASEDON_NAME = "doc-style-based-on";
        internal const string METADATA_CSS_STYLE_LINKED_NAME = "doc-style-linked";

        // Class rules without the metadata become a paragraph and a character style with these suffixes.
        internal const string PARAGRAPH_STYLE_IMPORT_SUFFIX = "Paragraph";
        internal const string SPAN_STYLE_IMPORT_SUFFIX = "Character";

        internal const string INLINE_UI_CONTAINER_START_MARKER = "InlineUIContainer:";
        internal const string INLINE_UI_CONTAINER_END_MARKER = "/InlineUIContainer";
        internal const string FLOATING_UI_CONTAINER_START_MARKER = "FloatingUIContainer:";
        internal const string FLOATING_UI_CONTAINER_END_MARKER = "/FloatingUIContainer";

        public HtmlFormatProvider()
        {
            this.ImportSettings = new HtmlImportSettings();
            this.ExportSettings = new HtmlExportSettings();
        }

        public HtmlImportSettings ImportSettings { get; set; }

        public HtmlExportSettings ExportSettings { get; set; }

        public override string Name
        {
            get { return "HtmlFormatProvider"; }
        }

        public override IEnumerable<string> SupportedExtensions
        {
            get { return new string[] { ".html", ".htm" }; }
        }

        public override bool CanImport
        {
            get { return true; }
        }

        public override bool CanExport
        {
            get { return true; }
        }

        public override RadDocument Import(Stream input)
        {
            return new HtmlDocumentImporter(this.ImportSettings).Import(input);
        }

        public override void Export(RadDocument document, Stream output)
        {
            new HtmlDocumentExporter(this.ExportSettings).Export(document, output);
        }

        public RadDocument Import(string input)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(input)))
            {
                return this.Import(stream);
            }
        }

        public new string Export(RadDocument document)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                this.Export(document, stream);
                stream.Position = 0;
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
