/*
 * Declares four grid column states, Resizable through Selected, valued 0 to 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridColumnStateType
    {
        Resizable,
        Reorderable,
        Visible,
        Selected
    }
}
