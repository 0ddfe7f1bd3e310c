using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an element that in <see cref="MonthView"/> with its width (or height for vertical) occupies a <see cref="TimeSpan"/> length on the <see cref="TimeRuler"/>.
    /// </summary>
    public class TimeRulerMonthViewGroupItem : TimeRulerGroupItem
    {
        /// <summary>
        /// The default style key is overridden separately from TimeRulerGroupItem, so month view
        /// group items get their own template instead of inheriting the parent's.
        /// </summary>
        static TimeRulerMonthViewGroupItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRulerMonthViewGroupItem), new FrameworkPropertyMetadata(typeof(TimeRulerMonthViewGroupItem)));
        }

        /// <summary>
        /// When overridden in a derived class, invoked whenever application code or internal processes call <see cref="M:System.Windows.FrameworkElement.EndInit"/>. 
        /// For more details, refer to <see cref="M:System.Windows.FrameworkElement.OnInitialized(System.EventArgs)"/> method.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // This replaces the key that the base OnInitialized set for TimeRulerGroupItem, so the
            // month view style wins.
            StyleManager.SetDefaultStyleKey(this, typeof(TimeRulerMonthViewGroupItem));
        }
    }
}
