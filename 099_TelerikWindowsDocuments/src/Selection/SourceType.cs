namespace Telerik.Windows.Documents.Selection
{
    /// <summary>
    /// The input that a pointer action on the document comes from.
    /// </summary>
    public enum SourceType
    {
        Mouse,
        Touch
    }
}
