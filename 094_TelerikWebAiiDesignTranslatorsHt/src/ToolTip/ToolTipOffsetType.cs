/*
 * Declares the two tooltip offsets, OffsetX (0) and OffsetY (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public enum ToolTipOffsetType
    {
        OffsetX,
        OffsetY
    }
}
