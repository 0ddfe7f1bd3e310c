namespace Telerik.Windows.Controls.RibbonView
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Makes room on the left for a visible element (the ribbon window's icon beside the quick-access tool bar):
    /// Visible gives a left margin of VisibleWidth, anything else none.
    /// </summary>
    public class VisibilityToThicknessConverter : IValueConverter
    {
        public VisibilityToThicknessConverter()
        {
            this.VisibleWidth = 24;
        }

        public double VisibleWidth { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible ? new Thickness(this.VisibleWidth, 0, 0, 0) : new Thickness();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
