namespace Telerik.Windows.Documents.Layout
{
    public enum RadTextAlignment
    {
        Left,
        Center,
        Right,
        Justify,
        Distribute
    }
}
