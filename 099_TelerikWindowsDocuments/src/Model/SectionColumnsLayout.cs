namespace Telerik.Windows.Documents.Model
{
    public enum SectionColumnsLayout
    {
        One,
        Two,
        Three,
        Left,
        Right
    }
}
