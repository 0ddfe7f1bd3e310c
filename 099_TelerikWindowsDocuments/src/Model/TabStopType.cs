namespace Telerik.Windows.Documents.Model
{
    public enum TabStopType
    {
        Left,
        Center,
        Right,
        Decimal,
        Clear
    }
}
