/*
 * Declares one grid data cell state, Selected, with value 0.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridDataCellStateType
    {
        Selected
    }
}
