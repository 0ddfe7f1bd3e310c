namespace Telerik.Windows.Documents.Model.FloatingBlocks
{
    /// <summary>
    /// Whether a floating block position is an offset from its reference or an alignment in it.
    /// </summary>
    public enum PositionValueType
    {
        Offset,
        Alignment
    }
}
