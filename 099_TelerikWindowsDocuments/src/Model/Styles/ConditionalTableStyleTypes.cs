namespace Telerik.Windows.Documents.Model.Styles
{
    public enum ConditionalTableStyleTypes
    {
        FirstRow,
        LastRow,
        FirstColumn,
        LastColumn,
        OddRowBanding,
        EvenRowBanding,
        OddColumnBanding,
        EvenColumnBanding,
        TopLeftCell,
        TopRightCell,
        BottomLeftCell,
        BottomRightCell
    }
}
