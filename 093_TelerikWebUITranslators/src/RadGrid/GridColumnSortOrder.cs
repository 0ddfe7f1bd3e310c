/*
 * Lists grid sort orders; None is zero, so an unset value is None.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    public enum GridColumnSortOrder
    {
        None,

        Ascending,

        Descending
    }
}
