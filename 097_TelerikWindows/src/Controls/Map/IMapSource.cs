namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// A source of map imagery, known to its provider by its unique id.
    /// </summary>
    public interface IMapSource
    {
        string UniqueId { get; }
    }
}
