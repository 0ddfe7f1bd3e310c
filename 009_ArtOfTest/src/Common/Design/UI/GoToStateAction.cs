/*
 * Wraps a visual state change as an element whose State, UIControl and UseTransition are
 * dependency properties, so markup or bindings can drive it. Setting State or UIControl goes
 * through the static change callbacks into the virtual OnStateChanged. That method calls
 * VisualStateManager.GoToState on the control right away if the control is loaded, or waits for
 * its Loaded event if not. Either property may be set first, and whichever arrives second applies
 * the state.
 */
using System.Windows;
using System.Windows.Controls;

using ArtOfTest.WebAii.Design.UI.WPFToolkit;
using VisualState = ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualState;
using VisualStateManager = ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager;

namespace ArtOfTest.Common.Design.UI {
    public class GoToStateAction : FrameworkElement {
        public static readonly DependencyProperty UseTransitionProperty = DependencyProperty.Register(
         "UseTransition", typeof(bool), typeof(GoToStateAction),
         new PropertyMetadata(new PropertyChangedCallback(OnUseTransitionChanged)));

        /// <summary>
        /// Registered under the name "UIControl", the same name as the CLR property that wraps it.
        /// </summary>
        public static readonly DependencyProperty ControlProperty = DependencyProperty.Register(
         "UIControl", typeof(Control), typeof(GoToStateAction),
         new PropertyMetadata(new PropertyChangedCallback(OnControlChanged)));

        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
         "State", typeof(VisualState), typeof(GoToStateAction),
         new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));

        public VisualState State {
            get { return GetValue(StateProperty) as VisualState; }
            set { SetValue(StateProperty, value); }
        }

        public Control UIControl {
            get { return GetValue(ControlProperty) as Control; }
            set { SetValue(ControlProperty, value); }
        }

        public bool UseTransition {
            get { return (bool)GetValue(UseTransitionProperty); }
            set { SetValue(UseTransitionProperty, value); }
        }

        /// <summary>
        /// This callback is empty, so changing UseTransition on its own applies nothing; the new
        /// value is read the next time a state is applied.
        /// </summary>
        private static void OnUseTransitionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        }
        /// <summary>
        /// Writing UIControl here sets the value it just received; after the virtual hook, a State
        /// already set is applied to the new control.
        /// </summary>
        private static void OnControlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            GoToStateAction action = (GoToStateAction)d;

            Control leftControl = e.NewValue as Control;

            action.UIControl = leftControl;
            action.OnControlChanged(leftControl);
            if(leftControl != null && action.State != null) {
                action.OnStateChanged(action.State);
            }
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            GoToStateAction action = (GoToStateAction)d;

            VisualState state = e.NewValue as VisualState;
            // A null State is ignored, so clearing State leaves the control in its current visual
            // state.
            if(state != null) {
                action.OnStateChanged(state);
            }
        }

        /// <summary>
        /// Hook for subclasses, called on each control change before any stored State is applied.
        /// </summary>
        protected virtual void OnControlChanged(Control control) {
        }
        /// <summary>
        /// When UIControl is not set yet, the state is applied once it is assigned.
        /// </summary>
        protected virtual void OnStateChanged(VisualState state) {
            if(UIControl == null) {
                return;
            }
            if(UIControl.IsLoaded) {
                VisualStateManager.GoToState(UIControl, state.Name, UseTransition);
            }
            else {
                // The state is deferred until load, and the Loaded handler reads State again, so
                // it applies the latest State rather than this argument.
                UIControl.Loaded += new RoutedEventHandler(UIControl_Loaded);
            }
        }

        void UIControl_Loaded(object sender, RoutedEventArgs e) {
            // A new delegate still removes the earlier one, because delegate equality compares the
            // target and the method.
            UIControl.Loaded -= new RoutedEventHandler(UIControl_Loaded);
            if(State != null) {
                VisualStateManager.GoToState((Control)sender, State.Name, UseTransition);
            }
        }
    }
}
