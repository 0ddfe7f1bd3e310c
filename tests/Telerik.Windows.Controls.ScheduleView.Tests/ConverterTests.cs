using System.Globalization;
using Xunit;

namespace Telerik.Windows.Controls.ScheduleView.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void InputModeWithoutAParameterIsDateTimePicker()
        {
            var converter = new BoolToInputModeConverter();

            Assert.Equal(InputMode.DateTimePicker, converter.Convert(true, typeof(InputMode), null, CultureInfo.InvariantCulture));
            Assert.Equal(InputMode.DatePicker, converter.Convert(true, typeof(InputMode), InputMode.DatePicker, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void DayOfMonthFromAFractionalValueIsRounded()
        {
            var converter = new IntArrayToDoubleValueConverter();

            Assert.Equal(new[] { 15 }, converter.ConvertBack(14.7, typeof(int[]), null, CultureInfo.InvariantCulture));
        }
    }
}
