/*
 * Declares the two context menu filter actions, Filter (0) and Clear (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum ContextMenuFilterAction
    {
        Filter,
        Clear
    }
}
