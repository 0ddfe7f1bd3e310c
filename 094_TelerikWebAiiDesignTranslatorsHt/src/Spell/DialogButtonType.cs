/*
 * Declares seven spell dialog buttons, Ignore at 0 through Undo at 6.
 */
namespace Telerik.WebAii.Design.Translators.Html.Spell
{
    public enum DialogButtonType
    {
        Ignore,
        IgnoreAll,
        AddCustom,
        Change,
        ChangeAll,
        Close,
        Undo
    }
}
