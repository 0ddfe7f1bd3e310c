/*
 * Declares five grid resizing settings, AllowRowResize at 0 through ClipCellContentOnResize at 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum ResizingType
    {
        AllowRowResize,
        AllowColumnResize,
        EnableRealTimeResize,
        ResizeGridOnColumnResize,
        ClipCellContentOnResize
    }
}
