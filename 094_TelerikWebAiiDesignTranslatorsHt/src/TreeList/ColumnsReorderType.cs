/*
 * Declares tree list column reorder settings; the names match the Grid enum, but the type is
 * separate.
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum ColumnsReorderType
    {
        AllowColumnsReorder,
        ReorderColumnsOnClient
    }
}
