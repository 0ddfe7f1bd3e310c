namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where a dragged item lands relative to the item it is dropped on: before it, into it (as a child) or after it.
    /// </summary>
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }
}
