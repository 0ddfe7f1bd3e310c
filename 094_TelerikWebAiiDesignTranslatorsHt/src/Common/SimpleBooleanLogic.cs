/*
 * Declares Is and IsNot; the visible descriptor maps true to Is, false to IsNot.
 */
namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public enum SimpleBooleanLogic
    {
        Is,
        IsNot
    }
}
