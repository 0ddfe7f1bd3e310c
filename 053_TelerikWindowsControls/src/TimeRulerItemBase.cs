namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.ScheduleView;

    /// <summary>
    /// Represents a base business application view time ruler item.
    /// </summary>
    public abstract class TimeRulerItemBase : ContentControl
    {
        /// <summary>
        /// Identifies the Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(TimeRulerItemBase),
            new FrameworkPropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        /// <summary>
        /// Index -1 marks the item as recycled until a position is given to it.
        /// </summary>
        public TimeRulerItemBase()
        {
            this.Index = -1;

            // Content is a fixed proxy, so setting Data changes the proxy's data and leaves the
            // Content reference the same.
            this.DataProxy = new TimerRulerItemProxy();
            this.Content = this.DataProxy;
        }

        /// <summary>
        /// Gets or sets value that indicates the layout - horizontal or vertical.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetValue(OrientationProperty);
            }
            set
            {
                this.SetValue(OrientationProperty, value);
            }
        }

        internal int Index { get; set; }

        internal TimerRulerItemProxy DataProxy { get; private set; }

        internal ITimeRange Data
        {
            get
            {
                return this.DataProxy.Data;
            }
            set
            {
                this.DataProxy.Data = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// Gets the template part for the receiver.
        /// </summary>
        /// <remarks>Overriders must call base.OnApplyTemplate to get this.</remarks>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The visual state is applied without transitions once the template is present, so the
            // first layout shows no animation.
            this.ChangeVisualState(false);
        }

        /// <summary>
        /// Inclusive at both ends; a recycled item with Index -1 is outside any range that starts
        /// at zero or above.
        /// </summary>
        internal bool IndexIsBetween(int first, int last)
        {
            return this.Index >= first && this.Index <= last;
        }

        internal bool IsRecycled()
        {
            return this.Index == -1;
        }

        /// <summary>
        /// Changes the visual state of the control, using <see cref="M:System.Windows.VisualStateManager.GoToState(System.Windows.FrameworkElement,System.String,System.Boolean)"/> with the
        /// state name that matches the current Orientation.
        /// </summary>
        /// <param name="useTransitions">Whether to use transitions when changing states.</param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            if (this.Orientation == Orientation.Horizontal)
            {
                this.GoToState(useTransitions, "Horizontal");
            }
            else
            {
                this.GoToState(useTransitions, "Vertical");
            }
        }

        /// <summary>
        /// Changes the visual state to the first of the provided states that exists in the Control.
        /// </summary>
        /// <param name="useTransitions">True to use a VisualTransition to change states; otherwise, false.</param>
        /// <param name="stateNames">Ordered list of state names to try.</param>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
            // States are tried in order and the first one the template defines wins; names that do
            // not exist are skipped.
            if (stateNames != null)
            {
                foreach (string name in stateNames)
                {
                    if (VisualStateManager.GoToState(this, name, useTransitions))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Orientation changes after templating switch the state with transitions.
        /// </summary>
        private static void OnOrientationChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            TimeRulerItemBase timeRulerItem = sender as TimeRulerItemBase;
            if (timeRulerItem != null)
            {
                timeRulerItem.ChangeVisualState(true);
            }
        }
    }
}
