using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Sparklines
{
    /// <summary>
    /// Represents a data visual indicator for <see cref="ScatterContainer"/> derrived classes.
    /// </summary>
    public class ScatterItem : SparklineItemBase
    {
        static ScatterItem()
        {
            // Ties the default style key to this type so the ScatterItem theme style is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterItem), new FrameworkPropertyMetadata(typeof(ScatterItem)));
        }

        public ScatterItem() : base() { }

        /// <summary>
        /// Raises the Initialized event and applies the default style key.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains event data.</param>
        [Description("Raises the E:System.Windows.FrameworkElement.Initialized event. This method is invoked whenever P:System.Windows.FrameworkElement.IsInitialized is set to true internally.")]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(ScatterItem));
        }
    }
}
