namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Changes the style properties of a document element.
    /// </summary>
    public delegate void UpdateDocumentElementDelegate<T>(T element);
}
