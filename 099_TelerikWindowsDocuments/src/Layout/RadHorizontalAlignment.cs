namespace Telerik.Windows.Documents.Layout
{
    public enum RadHorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
