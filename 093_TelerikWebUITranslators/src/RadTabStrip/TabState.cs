/*
 * Names three tab states; Enabled is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadTabStrip
{
    public enum TabState
    {
        Enabled,

        Selected,

        Visible
    }
}
