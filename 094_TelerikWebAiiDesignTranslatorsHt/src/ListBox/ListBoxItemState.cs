/*
 * Declares five list box item states, Selected through Visible, valued 0 to 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    public enum ListBoxItemState
    {
        Selected,
        Checked,
        Checkable,
        Enabled,
        Visible
    }
}
