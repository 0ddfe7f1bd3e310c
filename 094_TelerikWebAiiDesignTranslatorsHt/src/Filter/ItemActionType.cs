/*
 * Declares six filter item actions, AddExpression at 0 through OpenFieldMenu at 5.
 */
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    public enum ItemActionType
    {
        AddExpression,
        AddGroup,
        Delete,
        OpenExpressionsMenu,
        OpenOperatorsMenu,
        OpenFieldMenu
    }
}
