/*
 * Find clauses and names for the time picker. FindClauses requires both k-timepicker and
 * telerik-blazor in the element's class, and because =~ matches by substring, extra classes on the
 * element do not matter.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TimePicker
{
    public class TelerikBlazorTimePickerConstants
    {
        public static string[] FindClauses =
        {
            "class=~k-timepicker",
            "class=~telerik-blazor"
        };

        public const string Name = "TelerikBlazorTimePicker";
        public const string ToggleButtonClass = "k-i-clock";
        public const string TimeSelectorName = "TelerikBlazorTimeSelector";

        /// <summary>
        /// This is used to find the time selector element
        /// </summary>
        public static string[] TimeSelectorFindClauses =
        {
            "class=~k-timeselector"
        };
    }
}
