/*
 * Declares three popup kinds, Calendar, TimeView and FastNavigation, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum PopupType
    {
        Calendar,
        TimeView,
        FastNavigation
    }
}
