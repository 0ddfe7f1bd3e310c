namespace Telerik.Windows.Documents.Model.Styles
{
    public enum StyleType
    {
        Default,
        Paragraph,
        Character,
        Table,
        Numbering,
        List,
        Unknown
    }
}
