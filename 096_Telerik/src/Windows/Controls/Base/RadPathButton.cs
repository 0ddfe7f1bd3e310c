namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A button that shows a path; the grid's pin button derives from it.
    /// </summary>
    public class RadPathButton : RadButton
    {
    }
}
