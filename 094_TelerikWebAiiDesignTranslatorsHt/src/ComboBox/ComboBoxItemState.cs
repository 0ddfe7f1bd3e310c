/*
 * Declares five combo box item states, Selected through Checked, valued 0 to 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.ComboBox
{
    public enum ComboBoxItemState
    {
        Selected,
        Highlighted,
        Enabled,
        Visible,
        Checked
    }
}
