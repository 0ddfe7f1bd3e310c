using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Converters
{
    /// <summary>
    /// Checks a radio button while the bound enum value is one of the names its parameter lists ("Daily|WeekDays");
    /// checking it sets the first of them (written for the recurrence choices of ScheduleStartTimeRecurringControl;
    /// the new data source dialog's kinds use it too).
    /// </summary>
    public class EnumValueToBooleanConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter.ToString().Split('|').Contains(value.ToString());
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? Enum.Parse(targetType, parameter.ToString().Split('|')[0]) : Binding.DoNothing;
        }
    }
}
