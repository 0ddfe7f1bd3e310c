using System.Windows;
using Telerik.Windows.Controls.TransitionEffects;

namespace Telerik.Windows.Controls.Extensions {
    /// <summary>
    /// Represents a class with attached properties for the transitions.
    /// </summary>
    public class TransitionControlExtensions {
        /// <summary>
        /// Identifies the FlowDirection attached property.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty =
           DependencyProperty.RegisterAttached(
               "Direction",
               typeof(FlowDirection),
               typeof(TransitionControlExtensions),
               new PropertyMetadata(OnDirectionChanged));

        /// <summary>
        /// Gets the FlowDirection to use with the transition effect
        /// </summary>
        /// <param name="obj">The DependencyObject to get the value from.</param>
        public static FlowDirection GetDirection(DependencyObject obj) {
            return (FlowDirection)obj.GetValue(DirectionProperty);
        }

        /// <summary>
        /// Sets the FlowDirection to use with the transition effect.
        /// </summary>
        /// <param name="obj">The DependencyObject to set the value to.</param>
        /// <param name="value">Value of the FlowDirection property</param>
        public static void SetDirection(DependencyObject obj, FlowDirection value) {
            obj.SetValue(DirectionProperty, value);
        }

        private static void OnDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Only a RadTransitionControl whose transition is a SlideAndZoomTransition reacts;
            // other targets just store the value.
            var transitionControl = d as RadTransitionControl;
            if (transitionControl != null) {
                var transition = transitionControl.Transition as SlideAndZoomTransition;
                if (transition != null) {
                    transition.SlideDirection = GetDirection(transitionControl);
                }
            }
        }
    }
}
