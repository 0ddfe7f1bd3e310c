/*
 * Draws a marker for the current time, which a layout owner places in two steps. PrepareRect
 * computes and stores the full rectangle. Refresh later moves only the time offset along the
 * orientation axis and re-arranges only when the rectangle actually changed. Orientation also
 * drives the visual state, which is set without transitions when the template is applied and with
 * transitions when the property changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    [TemplateVisualState(GroupName = "OrientationStates", Name = "Horizontal")]
    [TemplateVisualState(GroupName = "OrientationStates", Name = "Vertical")]
    public class CurrentTimeIndicator : Control
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation",
            typeof(Orientation),
            typeof(CurrentTimeIndicator),
            new FrameworkPropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        public static readonly DependencyProperty AllowCustomSizeProperty = DependencyProperty.Register(
            "AllowCustomSize",
            typeof(bool),
            typeof(CurrentTimeIndicator),
            new FrameworkPropertyMetadata(false));

        private Rect calculatedRect;

        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(CurrentTimeIndicator.OrientationProperty); }
            set { this.SetValue(CurrentTimeIndicator.OrientationProperty, value); }
        }

        public bool AllowCustomSize
        {
            get { return (bool)this.GetValue(CurrentTimeIndicator.AllowCustomSizeProperty); }
            set { this.SetValue(CurrentTimeIndicator.AllowCustomSizeProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ChangeVisualState(false);
        }

        /// <summary>
        /// Vertical mode swaps the offsets, so horizontalOffset becomes Y. Example with
        /// AllowCustomSize false: (10, 20, 300x50, true, 2) gives X 10, Y 20, width 2, height 50.
        /// The same call with isHorizontal false gives X 20, Y 10, width 300, height 2.
        /// </summary>
        internal Rect PrepareRect(double horizontalOffset, double verticalOffset, Size finalSize, bool isHorizontal, double calculatedLength)
        {
            Rect result = new Rect();

            if (isHorizontal)
            {
                result.X = horizontalOffset;
                result.Y = verticalOffset;

                result.Width = this.AllowCustomSize ? this.DesiredSize.Width : calculatedLength;
                result.Height = finalSize.Height;
            }
            else
            {
                result.X = verticalOffset;
                result.Y = horizontalOffset;

                result.Height = this.AllowCustomSize ? this.DesiredSize.Height : calculatedLength;
                result.Width = finalSize.Width;
            }

            // Stored so that Refresh can move this rectangle later without needing the layout
            // inputs again.
            this.calculatedRect = result;
            return result;
        }

        /// <summary>
        /// Picks the axis from the Orientation property, not from the isHorizontal flag PrepareRect
        /// received, so the two must agree. Continuing the example, Refresh(40) in Horizontal gives
        /// X 40 and arranges. A second Refresh(40) finds the same rectangle and skips Arrange.
        /// </summary>
        internal void Refresh(double offset)
        {
            var newRect = this.calculatedRect;

            if (this.Orientation == Orientation.Horizontal)
            {
                newRect.X = offset;
            }
            else
            {
                newRect.Y = offset;
            }

            if (this.calculatedRect != newRect)
            {
                this.calculatedRect = newRect;

                this.Arrange(this.calculatedRect);
            }
        }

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
        /// Tries the names in order and stops at the first state the VisualStateManager reports it
        /// entered. A null array does nothing.
        /// </summary>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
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

        private static void OnOrientationChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            CurrentTimeIndicator indicator = sender as CurrentTimeIndicator;

            if (indicator != null)
            {
                indicator.ChangeVisualState(true);
            }
        }
    }
}
