using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// A format provider whose format is text: it reads a document from a string and writes it to one.
    /// </summary>
    public interface ITextBasedDocumentFormatProvider : IDocumentFormatProvider
    {
        RadDocument Import(string input);

        new string Export(RadDocument document);
    }
}
