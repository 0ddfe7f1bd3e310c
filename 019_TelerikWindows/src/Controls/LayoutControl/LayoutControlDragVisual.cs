using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// The visual when an item is dragged.
    /// </summary>
    public class LayoutControlDragVisual : Control, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="ContextItem"/> read-only dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextItemProperty;
        /// <summary>
        /// The key is private, so only SetContextItem inside the assembly can write the public
        /// read-only property.
        /// </summary>
        private static readonly DependencyPropertyKey ContextItemPropertyKey;

        /// <summary>
        /// Initializes static members of the <see cref="LayoutControlDragVisual"/> class.
        /// </summary>
        static LayoutControlDragVisual()
        {
            // The key must exist before line 779 reads its DependencyProperty, so this order must
            // stay.
            ContextItemPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("ContextItem", typeof(FrameworkElement), typeof(LayoutControlDragVisual), new PropertyMetadata());

            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlDragVisual), new FrameworkPropertyMetadata(typeof(LayoutControlDragVisual)));
            LayoutControlDragVisual.ContextItemProperty = LayoutControlDragVisual.ContextItemPropertyKey.DependencyProperty;
        }

        /// <summary>
        /// Gets the context item for this visual.
        /// </summary>
        public FrameworkElement ContextItem
        {
            get
            {
                return (FrameworkElement)this.GetValue(LayoutControlDragVisual.ContextItemProperty);
            }
        }

        /// <summary>
        /// Sets the <see cref="Style"/> dependency property to the be-default style.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlDragVisual));
        }

        /// <summary>
        /// The only write path for ContextItem; callers choose which element the drag visual stands
        /// for.
        /// </summary>
        internal void SetContextItem(FrameworkElement value)
        {
            this.SetValue(LayoutControlDragVisual.ContextItemPropertyKey, value);
        }

        /// <summary>
        /// Raises the <see cref="M:System.Windows.FrameworkElement.Initialized" /> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized" /> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" />  that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The default style key is applied once initialized, so the themed style is picked up
            // even if no theme was set explicitly.
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlDragVisual));
        }
    }
}
