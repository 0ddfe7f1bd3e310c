/*
 * Enumerates pager modes; the members take implicit values 0 to 5 in declaration order.
 */
namespace Telerik.WebAii.Controls.Html
{
    public enum PagerMode
    {
        NextPrev,
        NumericPages,
        NextPrevAndNumeric,
        NextPrevNumericAndAdvanced,
        Advanced,
        Slider
    }
}
