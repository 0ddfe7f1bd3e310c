using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an element that with its width (or height for vertical) occupies a <see cref="TimeSpan"/> length on the <see cref="TimeRuler"/>.
    /// </summary>
    public class TimeRulerItem : TimeRulerItemBase
    {
        /// <summary>
        /// The default style key is registered for this exact type, so subclasses must override it
        /// again to get a distinct template.
        /// </summary>
        static TimeRulerItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRulerItem), new FrameworkPropertyMetadata(typeof(TimeRulerItem)));
        }

        /// <summary>
        /// When overridden in a derived class, invoked whenever application code or internal processes call <see cref="M:System.Windows.FrameworkElement.EndInit"/>. 
        /// For more details, refer to <see cref="M:System.Windows.FrameworkElement.OnInitialized(System.EventArgs)"/> method.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The StyleManager key is set only after base initialization has completed.
            StyleManager.SetDefaultStyleKey(this, typeof(TimeRulerItem));
        }
    }
}
