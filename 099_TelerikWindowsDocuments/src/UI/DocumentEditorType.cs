namespace Telerik.Windows.Documents.UI
{
    public enum DocumentEditorType
    {
        MainDocument,
        Header,
        Footer,
        Comment,
        Note
    }
}
