/*
 * Lists the collapse, expand and resize split bar actions; Collapse is the default.
 */
namespace Telerik.Web.UI.Translators.RadSplitter
{
    public enum SplitBarActionType
    {
        Collapse,

        Expand,

        Resize
    }
}
