/*
 * Declares three list box item groupings, Selected, Checked and All, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    public enum ListBoxItemType
    {
        Selected,
        Checked,
        All
    }
}
