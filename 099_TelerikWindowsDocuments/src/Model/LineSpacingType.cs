namespace Telerik.Windows.Documents.Model
{
    public enum LineSpacingType
    {
        Auto,
        AtLeast,
        Exact
    }
}
