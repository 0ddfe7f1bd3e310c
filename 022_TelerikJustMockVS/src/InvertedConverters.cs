/*
 * WPF value converters that invert a bound boolean: one maps true to Collapsed and false to
 * Visible, the other negates the value in both directions so it can serve two-way bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Telerik.JustMock.VS
{
	/// <summary>
	/// Returns Visible if the value is False or Collapsed if the value is True 
	/// </summary>
	public class InvertedBooleanToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The unboxing cast requires the bound value to be a non-null bool.
			bool boolValue = (bool)value;
			return boolValue ? Visibility.Collapsed : Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	public class InvertedBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool boolValue = (bool)value;
			return !boolValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool boolValue = (bool)value;
			return !boolValue;
		}
	}
}
