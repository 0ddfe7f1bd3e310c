namespace Telerik.Windows.Documents.Model.Notes
{
    public enum FootnotesPosition
    {
        PageBottom
    }
}
