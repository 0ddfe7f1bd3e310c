/*
 * Declares a single dock command action, Click, with value 0.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public enum DockCommandActionType
    {
        Click
    }
}
