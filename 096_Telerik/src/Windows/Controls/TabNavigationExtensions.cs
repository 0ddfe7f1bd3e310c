/*
 * Adds an attached IsTabStop property that, when changed on an element, copies the new value to
 * the first TextBox among that element's children. This lets the inner text box of a composite
 * control be taken out of the tab order.
 */
namespace Telerik.Windows.Controls
{
    #region References

    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    #endregion //End of References

    public static class TabNavigationExtensions
    {
        public static bool GetIsTabStop(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsTabStopProperty);
        }

        public static void SetIsTabStop(DependencyObject obj, bool value)
        {
            obj.SetValue(IsTabStopProperty, value);
        }

        // Using a DependencyProperty as the backing store for IsTabStop.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsTabStopProperty =
            DependencyProperty.RegisterAttached("IsTabStop", typeof(bool), typeof(TabNavigationExtensions), new PropertyMetadata(true, OnIsTabStopChanged));

        /// <summary>
        /// Runs only on change, so the default of true is never pushed to the text box. Elements
        /// that are not FrameworkElements, or that have no TextBox child at that moment, are left
        /// alone.
        /// </summary>
        private static void OnIsTabStopChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var pickerBase = sender as FrameworkElement;
            if (pickerBase != null)
            {
                var textBox = pickerBase.ChildrenOfType<TextBox>().FirstOrDefault();
                if (textBox != null)
                {
                    textBox.IsTabStop = (bool)e.NewValue;
                }
            }
        }
    }
}
