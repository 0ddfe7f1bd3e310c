/*
 * Declares five grid item count kinds, Data through Expanded, valued 0 to 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum ItemCountType
    {
        Data,
        Selected,
        Virtual,
        Edited,
        Expanded
    }
}
