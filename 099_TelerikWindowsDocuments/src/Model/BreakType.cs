namespace Telerik.Windows.Documents.Model
{
    public enum BreakType
    {
        LineBreak,
        PageBreak,
        ColumnBreak
    }
}
