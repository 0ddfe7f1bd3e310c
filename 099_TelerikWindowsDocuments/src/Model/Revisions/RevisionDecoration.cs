namespace Telerik.Windows.Documents.Model.Revisions
{
    public enum RevisionDecoration
    {
        None,
        Underline,
        Strikethrough
    }
}
