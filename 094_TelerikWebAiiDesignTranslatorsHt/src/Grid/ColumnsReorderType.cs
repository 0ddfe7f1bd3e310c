/*
 * Declares two grid column reorder settings, AllowColumnsReorder (0) and ReorderColumnsOnClient
 * (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum ColumnsReorderType
    {
        AllowColumnsReorder,
        ReorderColumnsOnClient
    }
}
