using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an element that with its width (or height for vertical) occupies a <see cref="TimeSpan"/> length on the <see cref="TimeRuler"/>.
    /// </summary>
    public class TimeRulerGroupItem : TimeRulerItemBase
    {
        /// <summary>
        /// The static constructor runs once per type, so every instance resolves its default
        /// template by this exact type rather than by the base class.
        /// </summary>
        static TimeRulerGroupItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRulerGroupItem), new FrameworkPropertyMetadata(typeof(TimeRulerGroupItem)));
        }

        /// <summary>
        /// When overridden in a derived class, invoked whenever application code or internal processes call <see cref="M:System.Windows.FrameworkElement.EndInit"/>. 
        /// For more details, refer to <see cref="M:System.Windows.FrameworkElement.OnInitialized(System.EventArgs)"/> method.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The StyleManager key is set after base initialization so the theme-aware style
            // lookup sees a fully initialized element.
            StyleManager.SetDefaultStyleKey(this, typeof(TimeRulerGroupItem));
        }
    }
}
