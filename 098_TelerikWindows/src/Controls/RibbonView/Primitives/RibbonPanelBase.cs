namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// RibbonPanelBase class.
    /// </summary>
    public class RibbonPanelBase : Panel
    {
        /// <summary>
        /// Identifies the <see cref="ItemSpacing"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemSpacingProperty = DependencyProperty.Register("ItemSpacing", typeof(double), typeof(RibbonPanelBase), new PropertyMetadata(3.0d, OnItemSpacingChanged));

        private RibbonScrollViewer parentScrollViewer;

        /// <summary>
        /// Gets or sets a value for the spacing between two items in the panel. 
        /// </summary>
        /// <value>
        /// The item spacing.
        /// </value>
        [System.ComponentModel.Category("Layout")]
        public double ItemSpacing
        {
            get
            {
                return (double)this.GetValue(RibbonPanelBase.ItemSpacingProperty);
            }
            set
            {
                this.SetValue(RibbonPanelBase.ItemSpacingProperty, value);
            }
        }

        /// <summary>
        /// Gets the available width if the parent is <see cref="RibbonScrollViewer"/>.
        /// </summary>
        /// <value>
        /// The available width.
        /// </value>
        internal double AvailableWidth
        {
            get
            {
                // The ancestor lookup runs only until a scroll viewer is found, then the result is
                // cached.
                if (this.parentScrollViewer == null)
                {
                    this.parentScrollViewer = this.ParentOfType<RibbonScrollViewer>();
                }

                if (this.parentScrollViewer != null)
                {
                    return this.parentScrollViewer.AvailableWidth;
                }

                // 0 means no RibbonScrollViewer ancestor; callers treat it as no width limit.
                return 0;
            }
        }

        private static void OnItemSpacingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RibbonPanelBase)d).InvalidateMeasure();
        }
    }
}
