/*
 * Five dock targets, Left 0 through Center 4, in declaration order.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum DockPosition
    {
        Left,
        Right,
        Top,
        Bottom,
        Center
    }
}
