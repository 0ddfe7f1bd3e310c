using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a <see cref="RadButton"/> that displays information within the <see cref="RadScheduleView"/>.
    /// </summary>
    public class GroupHeaderButton : RadButton
    {
        /// <summary>
        /// Identifies the <see cref="Orientation"/> property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(GroupHeaderButton),
                                        new PropertyMetadata(Orientation.Horizontal, new PropertyChangedCallback(OnVisualStatePropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="IsToday"/> property.
        /// </summary>
        public static readonly DependencyProperty IsTodayProperty =
            DependencyProperty.Register("IsToday", typeof(bool), typeof(GroupHeaderButton),
                                        new PropertyMetadata(false, new PropertyChangedCallback(OnVisualStatePropertyChanged)));

        /// <summary>
        /// Identifies the <see cref="IsCommandAttached"/> property.
        /// </summary>
        public static readonly DependencyProperty IsCommandAttachedProperty =
            DependencyProperty.Register("IsCommandAttached", typeof(bool), typeof(GroupHeaderButton),
                                        new PropertyMetadata(false, new PropertyChangedCallback(OnVisualStatePropertyChanged)));

        static GroupHeaderButton()
        {
            // Makes the theme look up the style keyed to GroupHeaderButton instead of inheriting
            // RadButton's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupHeaderButton), new FrameworkPropertyMetadata(typeof(GroupHeaderButton)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupHeaderButton"/> class.
        /// </summary>
        public GroupHeaderButton()
        {
            // Ties IsCommandAttached to Command through NullToBooleanConverter, so the flag
            // follows the command as it changes. The setter is private, and a local SetValue on
            // this property would replace the binding and stop that tracking.
            this.SetBinding(GroupHeaderButton.IsCommandAttachedProperty, new Binding() { Source = this, Path = new PropertyPath(GroupHeaderButton.CommandProperty), Converter = NullToBooleanConverter.Instance });
        }

        /// <summary>
        /// Gets or sets the <see cref="Orientation"/>.
        /// </summary>
        /// <value>The <see cref="Orientation"/>.</value>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)base.GetValue(GroupHeaderButton.OrientationProperty);
            }
            set
            {
                base.SetValue(GroupHeaderButton.OrientationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating whether the underlying presented data is today.
        /// </summary>
        /// <value>The IsToday.</value>
        public bool IsToday
        {
            get
            {
                return (bool)base.GetValue(GroupHeaderButton.IsTodayProperty);
            }
            set
            {
                base.SetValue(GroupHeaderButton.IsTodayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating whether the Command property is set to a command.
        /// </summary>
        /// <value>The IsCommandAttached flag.</value>
        public bool IsCommandAttached
        {
            get
            {
                return (bool)base.GetValue(GroupHeaderButton.IsCommandAttachedProperty);
            }
            private set
            {
                base.SetValue(GroupHeaderButton.IsCommandAttachedProperty, value);
            }
        }

        /// <summary>
        /// Builds the visual tree for the <see cref="T:Telerik.Windows.Controls.GroupHeaderButton"/>
        /// when a new template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Skips transitions here so the states of a freshly applied template appear at once
            // rather than animating from the template's default look.
            this.UpdateVisualStates(false);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. 
        /// This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true 
        /// internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Runs after base initialization so the key is set on an element that has already been
            // initialized.
            StyleManager.SetDefaultStyleKey(this, typeof(GroupHeaderButton));
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseEnter"/> event is raised.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.UIElement.MouseEnter"/> event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // IsMouseOver has just changed, so the interaction state is worked out again.
            this.UpdateVisualStates(true);
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseLeave"/> event is raised.
        /// </summary>
        /// <param name="e">The event data for the <see cref="E:System.Windows.UIElement.MouseLeave"/> event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.UpdateVisualStates(true);
        }

        /// <summary>
        /// Called when the <see cref="P:System.Windows.Controls.Primitives.ButtonBase.IsPressed"/> property changes before any
        /// <see cref="E:System.Windows.Controls.Primitives.ButtonBase.Click"/> event handlers are invoked.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);

            // Runs after the base handler, so IsPressed already holds its new value when the
            // states are chosen.
            this.UpdateVisualStates(true);
        }

        /// <summary>
        /// Updates the visual states for the button. 
        /// </summary>
        /// <param name="useTransitions">
        /// If <c>true</c>, smoothly transition to the new states. If <c>false</c>, 
        /// instantly transition to the new states.
        /// </param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The complexity is acceptable.")]
        protected void UpdateVisualStates(bool useTransitions)
        {
            // Orientation, today and interaction are set one after another in the same pass. Each
            // branch picks exactly one state from its pair, so every call leaves one state active
            // from each group.
            if (this.Orientation == Orientation.Horizontal)
            {
                VisualStateManager.GoToState(this, "Horizontal", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Vertical", useTransitions);
            }
            if (this.IsToday)
            {
                VisualStateManager.GoToState(this, "Today", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "NotToday", useTransitions);
            }
            // Command states apply only while a command is attached and the button is enabled.
            // Otherwise the button stays in Normal even when pressed or hovered.
            if (this.IsCommandAttached && this.IsEnabled)
            {
                // Pressed is checked before mouse-over, so pressing while hovering shows
                // CommandPressed rather than CommandMouseOver.
                if (this.IsPressed)
                {
                    VisualStateManager.GoToState(this, "CommandPressed", useTransitions);
                }
                else
                {
                    if (this.IsMouseOver)
                    {
                        VisualStateManager.GoToState(this, "CommandMouseOver", useTransitions);
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "Normal", useTransitions);
                    }
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }
        }

        /// <summary>
        /// This is the shared change callback for Orientation, IsToday and IsCommandAttached. It is
        /// registered only on GroupHeaderButton, so the cast holds.
        /// </summary>
        private static void OnVisualStatePropertyChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var control = (GroupHeaderButton)sender;
            control.OnVisualStatePropertyChanged();
        }

        private void OnVisualStatePropertyChanged()
        {
            // Property changes animate between states. Template application is the only caller
            // shown that passes false.
            this.UpdateVisualStates(true);
        }
    }
}
