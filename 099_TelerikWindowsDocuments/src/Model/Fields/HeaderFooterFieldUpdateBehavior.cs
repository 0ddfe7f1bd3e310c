namespace Telerik.Windows.Documents.Model.Fields
{
    public enum HeaderFooterFieldUpdateBehavior
    {
        OnShowing,
        Explicit
    }
}
