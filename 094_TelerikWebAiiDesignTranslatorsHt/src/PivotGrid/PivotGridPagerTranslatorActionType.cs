/*
 * Declares an internal four-value pivot grid pager action kind, usable only inside this assembly.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    internal enum PivotGridPagerTranslatorActionType
    {
        NextPrev,
        NumberPart,
        Advanced,
        None
    }
}
