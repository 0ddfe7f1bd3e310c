using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.HeatMap
{
    /// <summary>
    /// This class represents the HeatMapRowLabel. The appearance can be changed by replacing
    /// its template.
    /// </summary>
    public sealed class HeatMapRowLabel : HeatMapLabel
    {
        /// <summary>
        /// Initializes static members of the HeatMapRowLabel class.
        /// </summary>
        static HeatMapRowLabel()
        {
            // This OverrideMetadata call tells the system that this element wants to provide
            // a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeatMapRowLabel), new FrameworkPropertyMetadata(typeof(HeatMapRowLabel)));
        }

		/// <summary>
		/// Raises the Initialized event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
		/// </summary>
		/// <param name="e">The RoutedEventArgs that contains the event data.</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// The default style key is set again through StyleManager after initialization,
			// pointing at this type.
			StyleManager.SetDefaultStyleKey(this, typeof(HeatMapRowLabel));
		}
	}
}
