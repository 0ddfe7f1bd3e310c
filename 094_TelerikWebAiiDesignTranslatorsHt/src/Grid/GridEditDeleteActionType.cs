/*
 * Declares the two grid item actions, Edit (0) and Delete (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridEditDeleteActionType
    {
        Edit,
        Delete
    }
}
