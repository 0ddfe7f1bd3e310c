/*
 * Declares Show (0) and Hide (1) as the two palette actions.
 */
namespace Telerik.WebAii.Design.Translators.Html.ColorPicker
{
    public enum ShowHidePaletteActionType
    {
        Show,
        Hide
    }
}
