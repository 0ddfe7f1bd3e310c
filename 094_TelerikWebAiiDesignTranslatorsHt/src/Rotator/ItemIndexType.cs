/*
 * Declares two rotator item index kinds, Initial (0) and Current (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public enum ItemIndexType
    {
        Initial,
        Current
    }
}
