/*
 * Lists nine window commands; Close is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadWindow
{
    public enum RadWindowTypeCommand
    {
        Close,

        DragDrop,

        Maximize,

        Minimize,

        Reload,

        Restore,

        Resize,

        Show,

        TogglePin
    }
}
