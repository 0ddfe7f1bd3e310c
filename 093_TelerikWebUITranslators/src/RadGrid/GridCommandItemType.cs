/*
 * Names two command item kinds: AddNew, which is zero and the default, and Refresh.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    public enum GridCommandItemType
    {
        AddNew,

        Refresh
    }
}
