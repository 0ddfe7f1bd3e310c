/*
 * Lists five file input actions; Delete is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadUpload
{
    public enum FileInputActionType
    {
        Delete,

        Add,

        Remove,

        Check,

        Clear
    }
}
