/*
 * Declares three tree list data item states, Selected, Expanded and Edited, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum TreeListDataItemStateType
    {
        Selected,
        Expanded,
        Edited
    }
}
