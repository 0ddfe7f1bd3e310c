namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// An element whose children are blocks (paragraphs and tables): a section or a table cell.
    /// </summary>
    public interface IBlockContainer
    {
        BlockCollection Blocks { get; }
    }
}
