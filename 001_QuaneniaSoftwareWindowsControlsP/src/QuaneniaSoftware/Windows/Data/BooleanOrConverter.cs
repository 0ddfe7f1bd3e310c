using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Data {

	/// <summary>
	/// Converts several <see cref="Boolean"/> values into <c>true</c> when any of them is <c>true</c>.
	/// </summary>
	public class BooleanOrConverter : IMultiValueConverter {

		/// <summary>
		/// Returns <c>true</c> when any value is <c>true</c>; values of other types count as <c>false</c>.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if (values != null) {
				foreach (object value in values) {
					if ((value is bool) && ((bool)value))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Not supported: the converter is used one way.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
