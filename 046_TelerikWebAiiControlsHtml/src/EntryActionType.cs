/*
 * Lists two actions on an entry: selecting it or deleting it.
 */
namespace Telerik.WebAii.Controls.Html
{
    public enum EntryActionType
    {
        Select,
        Delete
    }
}
