namespace Telerik.Windows.Documents.Layout
{
    public enum RadVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
