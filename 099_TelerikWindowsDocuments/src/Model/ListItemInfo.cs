namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Storage of a paragraph's list item for the DOCX format; nothing reads or writes its contents (the paragraph's
    /// list data travels in ListItemSerializationData), so it holds none.
    /// </summary>
    public class ListItemInfo
    {
    }
}
