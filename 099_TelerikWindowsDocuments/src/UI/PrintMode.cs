namespace Telerik.Windows.Documents.UI
{
    public enum PrintMode
    {
        Native,
        Paginate
    }
}
