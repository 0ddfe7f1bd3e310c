namespace Telerik.Windows.Documents.Model
{
    public enum DocumentLayoutMode
    {
        Paged,
        Flow,
        FlowNoWrap
    }
}
