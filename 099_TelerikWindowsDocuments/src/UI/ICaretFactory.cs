namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Makes the caret the presenters show.
    /// </summary>
    public interface ICaretFactory
    {
        Caret CreateCaret();
    }
}
