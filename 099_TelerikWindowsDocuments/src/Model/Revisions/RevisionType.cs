namespace Telerik.Windows.Documents.Model.Revisions
{
    public enum RevisionType
    {
        Structure,
        Formatting,
        Paragraph,
        Table
    }
}
