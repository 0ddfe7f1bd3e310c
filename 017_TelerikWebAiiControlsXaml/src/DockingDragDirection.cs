/*
 * Four drag directions numbered 0 to 3: Left, Right, Up, Down.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum DockingDragDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
