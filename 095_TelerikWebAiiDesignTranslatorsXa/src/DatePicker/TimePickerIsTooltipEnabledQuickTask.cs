/*
 * Adds no members, so all behavior comes from DateTimePickerIsTooltipEnabledQuickTask.
 */
using Telerik.WebAii.Design.Translators.Xaml.DateTimePicker;

namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
{
    public class TimePickerIsTooltipEnabledQuickTask : DateTimePickerIsTooltipEnabledQuickTask
    {
    }
}
