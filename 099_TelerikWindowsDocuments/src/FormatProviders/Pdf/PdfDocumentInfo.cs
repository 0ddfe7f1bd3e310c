/*
 * Holds the metadata fields for an exported PDF. Creator and Producer are preset to the same fixed
 * string, and including the creation date is on by default.
 */
namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public class PdfDocumentInfo
    {
        public PdfDocumentInfo()
        {
            this.Creator = "Telerik RadRichTextBox";
            this.Producer = "Telerik RadRichTextBox";
            this.IncludeCreationDate = true;
        }

        /// <summary>
        /// Title, Author, Subject and Keywords start as null, since the constructor leaves them
        /// unset.
        /// </summary>
        public string Title { get; set; }
        
        public string Author { get; set; }

        public string Subject { get; set; }

        public string Keywords { get; set; }

        public string Creator { get; set; }

        public string Producer { get; set; }

        public bool IncludeCreationDate { get; set; }
    }
}
