namespace Telerik.Windows.Documents.Layout
{
    public enum SectionBreakType
    {
        NextPage,
        Continuous,
        EvenPage,
        OddPage
    }
}
