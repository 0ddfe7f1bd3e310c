/*
 * Declares four tree list item count kinds, Data through Edited, valued 0 to 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum ItemCountType
    {
        Data,
        Selected,
        Expanded,
        Edited
    }
}
