/*
 * Declares two tree list resizing settings, AllowColumnResize (0) and EnableRealTimeResize (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum ResizingType
    {
        AllowColumnResize,
        EnableRealTimeResize
    }
}
