/*
 * Declares two named constants, Remove then Cancel, valued 0 and 1.
 */
namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public enum ButtonValue
    {
        Remove,
        Cancel
    }
}
