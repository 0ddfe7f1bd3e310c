/*
 * Defines an attached CaretBrush property that can be set on any element, and copies each new
 * value onto the CaretBrush of a TextBox or PasswordBox it is set on; on any other element the
 * value is stored but has no effect.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public static class CaretBrushHelper
    {
        public static readonly DependencyProperty CaretBrushProperty =
        DependencyProperty.RegisterAttached("CaretBrush", typeof(Brush), typeof(CaretBrushHelper), new PropertyMetadata(OnCaretBrushChanged));

        public static Brush GetCaretBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CaretBrushProperty);
        }

        public static void SetCaretBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(CaretBrushProperty, value);
        }

        /// <summary>
        /// Reads the value back through GetCaretBrush instead of using e.NewValue, and checks for
        /// TextBox before PasswordBox.
        /// </summary>
        private static void OnCaretBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox)
            {
                TextBox textBox = d as TextBox;
                textBox.CaretBrush = GetCaretBrush(textBox);
            }
            else if (d is PasswordBox)
            {
                PasswordBox passwordBox = d as PasswordBox;
                passwordBox.CaretBrush = GetCaretBrush(passwordBox);
            }
        }
    }
}
