/*
 * Four page corners valued 0 to 3; default(TurnPagePosition) is LeftTop.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum TurnPagePosition
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom
    }
}
