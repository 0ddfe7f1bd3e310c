using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an element that in <see cref="MonthView"/> with its width (or height for vertical) occupies a <see cref="TimeSpan"/> length on the <see cref="TimeRuler"/>.
    /// </summary>
    public class TimeRulerMonthViewItem : TimeRulerItem
    {
        /// <summary>
        /// The month view tick items register their own default style key so they can be styled
        /// apart from plain TimeRulerItem.
        /// </summary>
        static TimeRulerMonthViewItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRulerMonthViewItem), new FrameworkPropertyMetadata(typeof(TimeRulerMonthViewItem)));
        }

        /// <summary>
        /// When overridden in a derived class, invoked whenever application code or internal processes call <see cref="M:System.Windows.FrameworkElement.EndInit"/>. 
        /// For more details, refer to <see cref="M:System.Windows.FrameworkElement.OnInitialized(System.EventArgs)"/> method.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The key is assigned directly from the current theme, replacing the key the base
            // OnInitialized set through StyleManager.
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(TimeRulerMonthViewItem));
        }
    }
}
