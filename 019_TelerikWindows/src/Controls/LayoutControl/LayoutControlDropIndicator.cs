/*
 * Shows a themable control with a read-only boolean dependency property, IsDropTarget, that code
 * outside the class can only read. Only the internal SetIsDropTarget can change the value, because
 * it writes through the private property key. The control's look comes from the default style key
 * set in the static constructor. StyleManager sets that same key when the control is initialized
 * and again when ResetTheme is called.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.LayoutControl {

    public class LayoutControlDropIndicator : Control, IThemable {
        /// <summary>
        /// Identifies the <see cref="IsDropTarget"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDropTargetProperty;
        
        /// <summary>
        /// Kept private so that only SetIsDropTarget can write the value; the public
        /// IsDropTargetProperty only lets callers read it.
        /// </summary>
        private static readonly DependencyPropertyKey IsDropTargetPropertyKey;
        
        static LayoutControlDropIndicator() {
            // The key must be registered first, because the public IsDropTargetProperty is taken
            // from it further down; the value is false until SetIsDropTarget changes it.
            LayoutControlDropIndicator.IsDropTargetPropertyKey = DependencyProperty.RegisterReadOnly("IsDropTarget", typeof(bool), typeof(LayoutControlDropIndicator), new PropertyMetadata(false));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlDropIndicator), new FrameworkPropertyMetadata(typeof(LayoutControlDropIndicator)));
            LayoutControlDropIndicator.IsDropTargetProperty = LayoutControlDropIndicator.IsDropTargetPropertyKey.DependencyProperty;
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance is drop target.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is drop target; otherwise, <c>false</c>.
        /// </value>
        public bool IsDropTarget {
            get {
                return (bool)this.GetValue(LayoutControlDropIndicator.IsDropTargetProperty);
            }
        }
        
        /// <summary>
        /// Restores the default value of the DefaultStyleKey property.
        /// Call this method to restore the theme-defined style when the Style property is set to any other value.
        /// Very useful when your control supports changing its property value and then returning to its original value.
        /// </summary>
        public void ResetTheme() {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlDropIndicator));
        }

        /// <summary>
        /// Sets the <see cref="IsDropTarget"/> dependency property value.
        /// </summary>
        internal void SetIsDropTarget(bool value) {
            // Writing through the key is required: calling SetValue with the read-only public
            // DependencyProperty throws instead of storing the value.
            this.SetValue(LayoutControlDropIndicator.IsDropTargetPropertyKey, value);
        }
        
        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event.
        /// </summary>
        /// <param name="e"><see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            // Runs after base.OnInitialized, so the theme style key is applied once the element
            // has finished initializing.
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlDropIndicator));
        }
    }
}
