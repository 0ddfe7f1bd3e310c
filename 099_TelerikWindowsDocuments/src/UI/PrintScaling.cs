namespace Telerik.Windows.Documents.UI
{
    public enum PrintScaling
    {
        ShrinkToPageSize
    }
}
