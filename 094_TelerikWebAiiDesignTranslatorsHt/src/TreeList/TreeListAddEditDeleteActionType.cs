/*
 * Declares two tree list item actions, Add (0) and Edit (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum TreeListAddEditDeleteActionType
    {
        Add,
        Edit
    }
}
