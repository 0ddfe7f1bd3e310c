/*
 * Names the two pane header button actions: toggle pin and close.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    public enum PaneHeaderClickButtonActionType
    {
        TogglePin,
        Close
    }
}
