namespace Telerik.Windows.Documents.Model
{
    public enum HeaderFooterType
    {
        Default,
        First,
        Even
    }
}
