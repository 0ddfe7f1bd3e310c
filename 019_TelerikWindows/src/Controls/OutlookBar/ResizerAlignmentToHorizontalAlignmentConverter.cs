/*
 * Maps a resizer alignment to a horizontal alignment for bindings and back, treating Right as the
 * only special value so that every other input becomes Left.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls.OutlookBar
{
    /// <summary>
    /// Converts <see cref="T:Telerik.Windows.Controls.OutlookBar.ResizerAlignment" /> 
    /// to <see cref="T:System.Windows.HorizontalAlignment" /> and back.
    /// </summary>
    public class ResizerAlignmentToHorizontalAlignmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if value is null or not a ResizerAlignment, so no fallback
            // is returned.
            ResizerAlignment alignment = (ResizerAlignment)value;
            if (alignment == ResizerAlignment.Right)
            {
                return HorizontalAlignment.Right;
            }
            else
            {
                return HorizontalAlignment.Left;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            HorizontalAlignment alignment = (HorizontalAlignment)value;

            // Center and Stretch fall through to ResizerAlignment.Left; for example, Stretch gives
            // Left.
            if (alignment == HorizontalAlignment.Right)
            {
                return ResizerAlignment.Right;
            }
            else
            {
                return ResizerAlignment.Left;
            }
        }
    }
}
