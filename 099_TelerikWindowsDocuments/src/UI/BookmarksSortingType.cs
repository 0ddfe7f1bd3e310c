namespace Telerik.Windows.Documents.UI
{
    public enum BookmarksSortingType
    {
        InOrder,
        Alphabetically
    }
}
