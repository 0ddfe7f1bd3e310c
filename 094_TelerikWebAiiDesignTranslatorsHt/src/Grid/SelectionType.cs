/*
 * Declares three grid selection kinds, Single, Multiple and DragToSelect, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum SelectionType
    {
        Single,
        Multiple,
        DragToSelect
    }
}
