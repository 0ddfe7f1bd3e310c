/*
 * Shows a tooltip for the 3D chart data point under the mouse. Mouse moves over the chart's render
 * surface are hit-tested against the chart, and each change of the hovered point closes any open
 * tooltip. One DispatcherTimer then waits InitialShowDelay milliseconds before opening the
 * tooltip, and the same timer waits ShowDuration milliseconds more before closing it. Leaving the
 * surface or the chart raising UIUpdated clears the hovered point, which stops the timer and
 * closes the tooltip. The placement and offset properties are copied from their change callbacks
 * onto the single RadToolTip this behavior owns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public class Chart3DTooltipBehavior : Chart3DBehavior
    {
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(Chart3DTooltipBehavior), new PropertyMetadata(HorizontalOffsetChanged));
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(Chart3DTooltipBehavior), new FrameworkPropertyMetadata(VerticalOffsetChanged));
        /// <summary>
        /// Delay in milliseconds between a new hovered point and the tooltip opening; 400 by
        /// default.
        /// </summary>
        public static readonly DependencyProperty InitialShowDelayProperty = DependencyProperty.Register("InitialShowDelay", typeof(int), typeof(Chart3DTooltipBehavior), new FrameworkPropertyMetadata(400));
        /// <summary>
        /// Milliseconds the tooltip stays open once shown; 5000 by default. After that it closes
        /// even if the mouse still rests on the same point.
        /// </summary>
        public static readonly DependencyProperty ShowDurationProperty = DependencyProperty.Register("ShowDuration", typeof(int), typeof(Chart3DTooltipBehavior), new FrameworkPropertyMetadata(5 * 1000));
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register("Placement", typeof(PlacementMode), typeof(Chart3DTooltipBehavior), new PropertyMetadata(PlacementMode.Mouse, PlacementChanged));
        public static readonly DependencyProperty PlacementRectangleProperty = DependencyProperty.Register("PlacementRectangle", typeof(Rect), typeof(Chart3DTooltipBehavior), new PropertyMetadata(PlacementRectangleChanged));
        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(Chart3DTooltipBehavior), new FrameworkPropertyMetadata(PlacementTargetChanged));

        /// <summary>
        /// The only tooltip instance, reused for every data point. Its content, template and owner
        /// are replaced on each open, and content and owner are cleared on close.
        /// </summary>
        private RadToolTip tooltip;
        private DataPoint3D hoveredDataPoint;
        /// <summary>
        /// One timer serves both phases, the initial delay and then the show duration. Which phase
        /// it is in depends on which Tick handler is attached at the moment.
        /// </summary>
        private DispatcherTimer timer;

        /// <summary>
        /// Last mouse position in render-surface coordinates, the space passed to the chart's hit
        /// test.
        /// </summary>
        private Point mousePosition;

        public Chart3DTooltipBehavior()
        {
            this.tooltip = new RadToolTip();
            this.timer = new DispatcherTimer();
        }

        public double HorizontalOffset
        {
            get
            {
                return (double)this.GetValue(HorizontalOffsetProperty);
            }
            set
            {
                this.SetValue(HorizontalOffsetProperty, value);
            }
        }

        public double VerticalOffset
        {
            get
            {
                return (double)this.GetValue(VerticalOffsetProperty);
            }
            set
            {
                this.SetValue(VerticalOffsetProperty, value);
            }
        }

        public int InitialShowDelay
        {
            get
            {
                return (int)this.GetValue(InitialShowDelayProperty);
            }
            set
            {
                this.SetValue(InitialShowDelayProperty, value);
            }
        }

        public int ShowDuration
        {
            get
            {
                return (int)this.GetValue(ShowDurationProperty);
            }
            set
            {
                this.SetValue(ShowDurationProperty, value);
            }
        }

        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)this.GetValue(PlacementProperty);
            }
            set
            {
                this.SetValue(PlacementProperty, value);
            }
        }

        public Rect PlacementRectangle
        {
            get
            {
                return (Rect)this.GetValue(PlacementRectangleProperty);
            }
            set
            {
                this.SetValue(PlacementRectangleProperty, value);
            }
        }

        public UIElement PlacementTarget
        {
            get
            {
                return (UIElement)this.GetValue(PlacementTargetProperty);
            }
            set
            {
                this.SetValue(PlacementTargetProperty, value);
            }
        }

        /// <summary>
        /// The setter reacts only when the new value differs from the stored one. Moving the mouse
        /// within the same point therefore does not restart the delay or close an open tooltip.
        /// </summary>
        private DataPoint3D HoveredDataPoint
        {
            get
            {
                return this.hoveredDataPoint;
            }
            set
            {
                if (this.hoveredDataPoint != value)
                {
                    this.hoveredDataPoint = value;
                    this.HoveredDataPointChanged();
                }
            }
        }

        /// <summary>
        /// Unsubscribes from the old chart before base replaces the field, then subscribes to the
        /// new one. This way only the current chart's UIUpdated reaches this behavior.
        /// </summary>
        internal override void OnChartChanged(RadCartesianChart3D newChart)
        {
            if (this.chart != null)
            {
                this.chart.UIUpdated -= this.Chart_UIUpdated;
            }

            base.OnChartChanged(newChart);

            if (this.chart != null)
            {
                this.chart.UIUpdated += this.Chart_UIUpdated;
            }
        }

        /// <summary>
        /// The same swap as for the chart: handlers leave the old surface before base stores the
        /// new one, and are attached to the new surface when it is not null.
        /// </summary>
        internal override void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            if (this.renderSurface != null)
            {
                this.renderSurface.MouseMove -= this.RenderSurface_MouseMove;
                this.renderSurface.MouseLeave -= this.RenderSurface_MouseLeave;
            }

            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            if (this.renderSurface != null)
            {
                this.renderSurface.MouseMove += this.RenderSurface_MouseMove;
                this.renderSurface.MouseLeave += this.RenderSurface_MouseLeave;
            }
        }

        private static void HorizontalOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DTooltipBehavior ttb = (Chart3DTooltipBehavior)target;
            ttb.tooltip.HorizontalOffset = (double)args.NewValue;
        }

        private static void VerticalOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DTooltipBehavior ttb = (Chart3DTooltipBehavior)target;
            ttb.tooltip.VerticalOffset = (double)args.NewValue;
        }

        private static void PlacementChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DTooltipBehavior ttb = (Chart3DTooltipBehavior)target;
            ttb.tooltip.Placement = (PlacementMode)args.NewValue;
        }

        private static void PlacementRectangleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DTooltipBehavior ttb = (Chart3DTooltipBehavior)target;
            ttb.tooltip.PlacementRectangle = (Rect)args.NewValue;
        }

        private static void PlacementTargetChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            Chart3DTooltipBehavior ttb = (Chart3DTooltipBehavior)target;
            ttb.tooltip.PlacementTarget = (UIElement)args.NewValue;
        }

        private void RenderSurface_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is taken relative to the render surface so it matches the coordinates
            // the chart hit test works in.
            this.mousePosition = e.GetPosition(this.renderSurface);
            this.OnMouseMove();
        }

        private void RenderSurface_MouseLeave(object sender, MouseEventArgs e)
        {
            // Setting null closes any open tooltip. StartInitialShowTimer returns early on null,
            // so no new timer starts.
            this.HoveredDataPoint = null;
        }

        private void Chart_UIUpdated(object sender, System.EventArgs e)
        {
            // Clear the hovered data point if the chart got updated.
            this.HoveredDataPoint = null;
        }

        private void OnMouseMove()
        {
            // Whatever the hit test returns becomes the hovered point, and only a change of value
            // restarts the show cycle.
            this.HoveredDataPoint = this.chart.HitTestForDataPoint(this.mousePosition);
        }

        private void HoveredDataPointChanged()
        {
            // Close first, then restart. Moving straight from one point to another hides the old
            // tooltip and waits the full InitialShowDelay again.
            this.StopTooltip();
            this.StartInitialShowTimer();
        }

        private void StopTooltip()
        {
            this.StopTimer();
            this.CloseTooltip();
        }

        private void StopTimer()
        {
            this.timer.Stop();
            // Both Tick handlers are removed because the timer may be in either phase. Removing a
            // handler that is not attached does nothing.
            this.timer.Tick -= this.InitialShowDelay_Tick;
            this.timer.Tick -= this.ShowDuration_Tick;
        }

        private void StartInitialShowTimer()
        {
            if (this.hoveredDataPoint == null)
            {
                return;
            }

            // InitialShowDelay is read on every start, so a changed value applies from the next
            // hover.
            this.timer.Interval = TimeSpan.FromMilliseconds(this.InitialShowDelay);
            this.timer.Tick += this.InitialShowDelay_Tick;
            this.timer.Start();
        }

        private void InitialShowDelay_Tick(object sender, System.EventArgs e)
        {
            // Stopping first detaches this handler, so the reused timer raises only
            // ShowDuration_Tick next.
            this.StopTimer();

            this.OpenTooltip();

            this.StartShowTimer();
        }

        private void StartShowTimer()
        {
            // ShowDuration is read when the tooltip opens, so the default keeps it open for 5000
            // ms.
            this.timer.Interval = TimeSpan.FromMilliseconds(this.ShowDuration);
            this.timer.Tick += this.ShowDuration_Tick;
            this.timer.Start();
        }

        private void ShowDuration_Tick(object sender, System.EventArgs e)
        {
            // Closes the tooltip and stops the timer but keeps the hovered point. The tooltip
            // stays closed until the hovered point changes again.
            this.StopTooltip();
        }

        private void OpenTooltip()
        {
            // With a template from the series or the chart, the data point itself becomes the
            // content. Otherwise the point's default tooltip value is shown, and any template left
            // from an earlier point is cleared.
            DataTemplate tooltipTemplate = this.TryGetTooltipTemplate();
            if (tooltipTemplate != null)
            {
                this.tooltip.ContentTemplate = tooltipTemplate;
                this.tooltip.Content = this.hoveredDataPoint;
            }
            else
            {
                this.tooltip.ClearValue(ContentControl.ContentTemplateProperty);
                this.tooltip.Content = this.hoveredDataPoint.GetDefaultTooltipValue();
            }
            // The owner is the point's presenter when that presenter is a FrameworkElement, and
            // null otherwise.
            this.tooltip.Owner = this.hoveredDataPoint.Presenter as FrameworkElement;
            this.tooltip.IsOpen = true;
        }

        private void CloseTooltip()
        {
            this.tooltip.IsOpen = false;
            // Clearing content and owner drops the tooltip's references to the last data point and
            // its presenter.
            this.tooltip.Content = null;
            this.tooltip.Owner = null;
        }

        private DataTemplate TryGetTooltipTemplate()
        {
            // The presenter is cast directly to CartesianSeries3D. The series template takes
            // priority over the chart's, and when both are null the result is null, which selects
            // the default content.
            CartesianSeries3D series = (CartesianSeries3D)this.hoveredDataPoint.Presenter;
            var template = series.TooltipTemplate ?? this.chart.TooltipTemplate;
            return template;
        }
    }
}
