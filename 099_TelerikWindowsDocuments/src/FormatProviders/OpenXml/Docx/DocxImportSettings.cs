namespace Telerik.Windows.Documents.FormatProviders.OpenXml.Docx
{
    /// <summary>
    /// This class specifies additional settings when importing from DOCX.
    /// </summary>
    public class DocxImportSettings
    {
    }
}
