namespace Telerik.Windows.Documents.Model
{
    public enum TableWidthUnitType
    {
        Auto,
        Fixed,
        Percent
    }
}
