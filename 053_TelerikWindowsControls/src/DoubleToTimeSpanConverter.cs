using System;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Values converter which takes a <see cref="Double"/> value and returns a <see cref="TimeSpan"/> object.
	/// </summary>
	public class DoubleToTimeSpanConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Converts a double value.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// The value must be a boxed double, or the cast throws. It is rounded to whole
			// seconds, so 90.6 becomes 00:01:31. Math.Round uses banker's rounding, so 2.5 becomes
			// 2 seconds.
			return TimeSpan.FromSeconds((Double) Math.Round((Double) value));
		}

		/// <summary>
		/// Converting back is not supported.
		/// </summary>
		public object ConvertBack(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
