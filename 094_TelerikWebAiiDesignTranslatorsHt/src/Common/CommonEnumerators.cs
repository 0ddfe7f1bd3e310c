/*
 * Declares an empty public class in the Common namespace, with no members.
 */
namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public class CommonEnumerators
    {
    }
}
