/*
 * Declares three toolbar item actions, Focus, Open and Close, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    public enum RadToolBarItemActionType
    {
        Focus,
        Open,
        Close
    }
}
