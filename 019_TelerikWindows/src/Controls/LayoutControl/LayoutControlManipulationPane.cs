/*
 * Tracks one FrameworkElement as the context item and listens for changes to that element's
 * horizontal and vertical alignment. SetContextItem moves the listeners from the old element to
 * the new one, so only one element is watched at a time. When an alignment becomes Stretch and
 * LayoutControlSelectionIndicator's resize flags show that the matching axis was resized, the
 * element's explicit Width or Height is cleared. Every alignment change then raises two bubbling
 * routed events from the pane. Mouse move, down and up events are marked handled, so routed mouse
 * input stops at the pane.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows;

namespace Telerik.Windows.Controls.LayoutControl {

    /// <summary>
    /// Represents a control that serves as a Manipulation Pane for the editable representation of an arbitrary <see cref="Telerik.Windows.Controls.RadLayoutControl"/>.
    /// </summary>
    /// <seealso cref="Telerik.Windows.Controls.RadLayoutControl"/>
    [TelerikToolboxCategoryAttribute("Containers")]
    public class LayoutControlManipulationPane : Control, IThemable {
        /// <summary>
        /// Identifies the <see cref="ContextItem"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextItemProperty;

        /// <summary>
        /// Bubbles up from the pane after every horizontal or vertical alignment change on the
        /// context item, whether or not a size value was cleared.
        /// </summary>
        internal static readonly RoutedEvent ContextItemAlignmentChangedEvent;
        
        private static readonly DependencyPropertyKey ContextItemPropertyKey;
        
        static LayoutControlManipulationPane() {
            LayoutControlManipulationPane.ContextItemAlignmentChangedEvent = EventManager.RegisterRoutedEvent("ContextItemAlignmentChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LayoutControlManipulationPane));
            // The metadata has no default value, so ContextItem is null until SetContextItem is
            // called.
            LayoutControlManipulationPane.ContextItemPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("ContextItem", typeof(FrameworkElement), typeof(LayoutControlManipulationPane), new PropertyMetadata());
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlManipulationPane), new FrameworkPropertyMetadata(typeof(LayoutControlManipulationPane)));
            LayoutControlManipulationPane.ContextItemProperty = LayoutControlManipulationPane.ContextItemPropertyKey.DependencyProperty;
        }
        
        /// <summary>
        /// Gets the context item of this LayoutControlManipulationPane control.
        /// </summary>
        public FrameworkElement ContextItem {
            get {
                return (FrameworkElement)this.GetValue(LayoutControlManipulationPane.ContextItemProperty);
            }
        }
        
        /// <summary>
        /// Restores the default value of the DefaultStyleKey property.
        /// Call this method to restore the theme-defined style when the Style property is set to any other value.
        /// Very useful when your control supports changing its property value and then returning to its original value.
        /// </summary>
        public void ResetTheme() {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlManipulationPane));
        }

        /// <summary>
        /// Sets the context item.
        /// </summary>
        /// <param name="value">The value.</param>
        internal void SetContextItem(FrameworkElement value) {
            // Must run before SetValue: at this point ContextItem still returns the old element.
            // Done afterwards, it would return the new one, and the old element would keep calling
            // the alignment handlers.
            this.DetachAlignmentListeners(this.ContextItem);
            this.SetValue(LayoutControlManipulationPane.ContextItemPropertyKey, value);
            // A null value is allowed: the attach and detach helpers skip null, so passing null
            // clears the item and stops all listening.
            this.AttachAlignmentListeners(value);
        }
        
        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.
        /// </summary>
        /// <param name="e"><see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlManipulationPane));
        }
        
        /// <summary>
        /// Raises the <see cref="Telerik.Windows.Controls.LayoutControl.LayoutControlManipulationPane.MouseMove"/> event.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            // Marking the event handled stops routed mouse moves from reaching ancestor handlers
            // that were not registered for handled events.
            e.Handled = true;
        }
        
        /// <summary>
        /// Raises the <see cref="Telerik.Windows.Controls.LayoutControl.LayoutControlManipulationPane.MouseDown"/> event.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e) {
            base.OnMouseDown(e);
            // Mouse down and mouse up are stopped the same way, so a press on the pane is not also
            // processed by its ancestors.
            e.Handled = true;
        }
        
        /// <summary>
        /// Raises the <see cref="Telerik.Windows.Controls.LayoutControl.LayoutControlManipulationPane.MouseUp"/> event.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e) {
            base.OnMouseUp(e);
            e.Handled = true;
        }
        
        /// <summary>
        /// Skipping null lets SetContextItem run on its first call, when ContextItem has not been
        /// set yet.
        /// </summary>
        private void DetachAlignmentListeners(FrameworkElement contextItem) {
            if ((contextItem != null)) {
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.HorizontalAlignmentProperty, typeof(FrameworkElement)).RemoveValueChanged(contextItem, this.OnContextItemHorizontalAlignmentChanged);
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.VerticalAlignmentProperty, typeof(FrameworkElement)).RemoveValueChanged(contextItem, this.OnContextItemVerticalAlignmentChanged);
            }
        }
        
        /// <summary>
        /// The listeners are attached per element instance, so each handler's sender is the element
        /// being watched.
        /// </summary>
        private void AttachAlignmentListeners(FrameworkElement contextItem) {
            if ((contextItem != null)) {
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.HorizontalAlignmentProperty, typeof(FrameworkElement)).AddValueChanged(contextItem, this.OnContextItemHorizontalAlignmentChanged);
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.VerticalAlignmentProperty, typeof(FrameworkElement)).AddValueChanged(contextItem, this.OnContextItemVerticalAlignmentChanged);
            }
        }
        
        /// <summary>
        /// The sender is the context item, because the listener was added for that specific element
        /// in AttachAlignmentListeners.
        /// </summary>
        private void OnContextItemVerticalAlignmentChanged(object sender, EventArgs e) {
            FrameworkElement contextItem = sender as FrameworkElement;
            // An explicit Height overrides Stretch: the element keeps that size and is centered
            // instead of filling. For example, an item resized to Height 120 and then set to
            // Stretch has its Height cleared so it can fill the available height; if it was never
            // resized on that axis, its Height is left alone.
            if ((contextItem.VerticalAlignment == VerticalAlignment.Stretch)) {
                ContextItemResizedFlags flags = LayoutControlSelectionIndicator.GetContextItemResizedFlags(contextItem);
                if (flags.HasFlag(ContextItemResizedFlags.Height)) {
                    contextItem.ClearValue(FrameworkElement.HeightProperty);
                }
            }
            // Both events are raised on every vertical alignment change, including changes to Top,
            // Center or Bottom, not only to Stretch.
            this.RaiseEvent(new RoutedEventArgs(LayoutControlManipulationPane.ContextItemAlignmentChangedEvent));
            this.RaiseEvent(new RoutedEventArgs(RadLayoutControl.SelectedItemPropertyChangedEvent));
        }
        
        private void OnContextItemHorizontalAlignmentChanged(object sender, EventArgs e) {
            FrameworkElement contextItem = sender as FrameworkElement;
            // Same rule as the vertical handler, for the horizontal axis: Width is cleared only on
            // a change to Stretch, and only if the Width resize flag is set.
            if ((contextItem.HorizontalAlignment == HorizontalAlignment.Stretch)) {
                ContextItemResizedFlags flags = LayoutControlSelectionIndicator.GetContextItemResizedFlags(contextItem);
                if (flags.HasFlag(ContextItemResizedFlags.Width)) {
                    contextItem.ClearValue(FrameworkElement.WidthProperty);
                }
            }
            // As with vertical changes, both events are raised for every horizontal alignment
            // change.
            this.RaiseEvent(new RoutedEventArgs(LayoutControlManipulationPane.ContextItemAlignmentChangedEvent));
            this.RaiseEvent(new RoutedEventArgs(RadLayoutControl.SelectedItemPropertyChangedEvent));
        }
    }
}
