using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a control for picking a timespan.
    /// </summary>
    [TelerikToolboxCategoryAttribute("Input")]
    public class RadTimeSpanPickerComponent : System.Windows.Controls.Control, IThemable
    {
        static RadTimeSpanPickerComponent()
        {
            // Each picker component gets its own default style key so the theme can supply the
            // template shown for one unit list in the drop-down.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTimeSpanPickerComponent), new FrameworkPropertyMetadata(typeof(RadTimeSpanPickerComponent)));
        }

        /// <summary>
        /// Reset the theme to default.
        /// </summary>
        public void ResetTheme()
        {
            this.SetDefaultStyleKey();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Control.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.Controls.Control.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The key is set again after base initialization so a theme applied through
            // StyleManager wins over the key set in the static constructor.
            this.SetDefaultStyleKey();
        }

        /// <summary>
        /// Sets the default style key.
        /// </summary>
        private void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadTimeSpanPickerComponent));
        }
    }
}
