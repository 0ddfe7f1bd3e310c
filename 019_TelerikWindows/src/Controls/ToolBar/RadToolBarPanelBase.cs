namespace Telerik.Windows.Controls.ToolBar
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Defines a base class for RadToolBarPanel.
    /// </summary>
    public class RadToolBarPanelBase : Panel
    {
        /// <summary>
        /// Identifies the Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(RadToolBarPanelBase), new PropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        /// <summary>
        /// Gets or sets the Orientation.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// When implemented in a derived class, measures the size in layout required for child elements and determines a size for the FrameworkElement derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent element can give to the child elements.</param>
        /// <returns>The size that this element determines it needs during layout, based on its calculations of 
        /// child element sizes.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Starting at zero means a panel with no children, or only null ones, asks for 0x0.
            Size sizeThatFits = default(Size);

            if (this.Orientation == Orientation.Vertical)
            {
                // The stacking axis is made unbounded so each child measures at its natural length
                // there, while the cross axis keeps the parent's limit.
                availableSize.Height = double.PositiveInfinity;
            }
            else
            {
                availableSize.Width = double.PositiveInfinity;
            }

            foreach (UIElement child in this.Children)
            {
                if (null != child)
                {
                    child.Measure(availableSize);

                    // Vertical children of 40x20 and 30x25 give 40x45: the widest width, and the
                    // heights summed.
                    if (this.Orientation == Orientation.Vertical)
                    {
                        sizeThatFits.Width = Math.Max(sizeThatFits.Width, child.DesiredSize.Width);
                        sizeThatFits.Height = sizeThatFits.Height + child.DesiredSize.Height;
                    }
                    else
                    {
                        // Horizontal children of 40x20 and 30x25 give 70x25: the widths summed,
                        // and the tallest height.
                        sizeThatFits.Height = Math.Max(sizeThatFits.Height, child.DesiredSize.Height);
                        sizeThatFits.Width = sizeThatFits.Width + child.DesiredSize.Width;
                    }
                }
            }

            // Along the stacking axis the result can exceed availableSize, because children were
            // measured without a limit on that axis.
            return sizeThatFits;
        }

        /// <summary>
        /// Creates and returns the collection of child elements/
        /// </summary>
        /// <param name="logicalParent">Element that should be the "parent" of this collection.</param>
        /// <returns>A UIElementCollection that contains child elements.</returns>
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            // Passing null rather than logicalParent keeps the children out of this panel's
            // logical tree; they stay visual children only.
            return base.CreateUIElementCollection(null);
        }

        /// <summary>
        /// Called when [orientation changed].
        /// </summary>
        /// <param name="d">The DependencyObject instance whose Orientation property was changed.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadToolBarPanelBase panel = d as RadToolBarPanelBase;
            if (panel != null)
            {
                // Orientation decides which axis is summed, so the old measure is stale. The
                // metadata is plain PropertyMetadata with no AffectsMeasure flag, so the callback
                // must invalidate it.
                panel.InvalidateMeasure();
            }
        }
    }
}
