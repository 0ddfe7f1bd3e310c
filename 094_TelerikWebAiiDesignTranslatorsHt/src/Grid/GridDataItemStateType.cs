/*
 * Declares four grid data item states, Selected through Visible, valued 0 to 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridDataItemStateType
    {
        Selected,
        Expanded,
        Edited,
        Visible
    }
}
