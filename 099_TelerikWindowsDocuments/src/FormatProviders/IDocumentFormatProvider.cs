using System.Collections.Generic;
using System.IO;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Reads a document from a format and writes it back (DocumentFormatProviderBase implements the common part).
    /// </summary>
    public interface IDocumentFormatProvider
    {
        string Name { get; }

        IEnumerable<string> SupportedExtensions { get; }

        bool CanImport { get; }

        bool CanExport { get; }

        string FilesDescription { get; }

        RadDocument Import(Stream input);

        void Export(RadDocument document, Stream output);

        RadDocument Import(byte[] input);

        byte[] Export(RadDocument document);
    }
}
