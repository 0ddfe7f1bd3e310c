/*
 * Declares seven list box button actions, MoveUp at 0 through TransferAllFrom at 6.
 */
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    public enum ButtonActionType
    {
        MoveUp,
        MoveDown,
        Delete,
        TransferTo,
        TransferFrom,
        TransferAllTo,
        TransferAllFrom
    }
}
