/*
 * Declares an internal four-value grid pager action kind, usable only inside this assembly.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    internal enum PagerTranslatorActionType
    {
        NextPrev,
        NumberPart,
        Advanced,
        None
    }
}
