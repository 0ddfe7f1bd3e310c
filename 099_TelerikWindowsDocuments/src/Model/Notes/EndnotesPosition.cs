namespace Telerik.Windows.Documents.Model.Notes
{
    public enum EndnotesPosition
    {
        DocumentEnd,
        SectionEnd
    }
}
