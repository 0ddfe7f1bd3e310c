/*
 * Declares three filter setting kinds, Expression, Field and Operator, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    public enum FilterSettingsType
    {
        Expression,
        Field,
        Operator
    }
}
