namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Header content control for a ribbon group, styled through its default style key and
    /// StyleManager.
    /// </summary>
    public class RadGroupHeader : ContentControl
	{
		static RadGroupHeader()
		{
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadGroupHeader), new FrameworkPropertyMetadata(typeof(RadGroupHeader)));
		}

	    /// <summary>
		/// Initializes a new instance of the <see cref="RadGroupHeader"/> class.
		/// </summary>
        public RadGroupHeader()
		{
		}

	    /// <summary>
		/// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. 
		/// This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
		protected override void OnInitialized(EventArgs e)
		{
            base.OnInitialized(e);
            // The default style key is set after base initialisation so the StyleManager theme is
            // applied to the header.
            StyleManager.SetDefaultStyleKey(this, typeof(RadGroupHeader));
		}
	}
}
