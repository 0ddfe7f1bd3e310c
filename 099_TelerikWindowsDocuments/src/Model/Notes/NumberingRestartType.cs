namespace Telerik.Windows.Documents.Model.Notes
{
    public enum NumberingRestartType
    {
        Continuous,
        EachSection,
        EachPage
    }
}
