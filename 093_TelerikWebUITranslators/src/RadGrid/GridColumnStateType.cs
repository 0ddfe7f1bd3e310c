/*
 * Names three column state kinds; Resizable is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    public enum GridColumnStateType
    {
        Resizable,

        Reorderable,

        Visible
    }
}
