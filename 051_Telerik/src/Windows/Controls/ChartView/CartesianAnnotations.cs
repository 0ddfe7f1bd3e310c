using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Where a label of an annotation stands.
    /// </summary>
    public enum ChartAnnotationLabelLocation
    {
    }

    /// <summary>
    /// The model of a cartesian annotation spanning values of the first (horizontal) and the second (vertical) axis:
    /// the places of the values in the zoomed and panned plot area.
    /// </summary>
    internal abstract class CartesianAnnotationModelBase : ChartAnnotationModel
    {
        internal AxisModel FirstAxis;
        internal AxisModel SecondAxis;
        internal object HorizontalFrom;
        internal object HorizontalTo;
        internal object VerticalFrom;
        internal object VerticalTo;

        /// <summary>
        /// True once the annotation has a place in the chart area.
        /// </summary>
        internal bool IsUpdated;

        internal override void Update(ChartAreaModel area)
        {
            CartesianChartAreaModel cartesian = area as CartesianChartAreaModel;
            this.IsUpdated = cartesian != null && this.FirstAxis != null && this.SecondAxis != null && this.Place(cartesian.GetZoomedPlotRect(cartesian.view));
        }

        /// <summary>
        /// Places the annotation in the plot area; false where it has no place.
        /// </summary>
        internal abstract bool Place(RadRect plot);

        /// <summary>
        /// The X of a value of the first axis; the edge of the plot area for no value (the start for a from, the end
        /// for a to).
        /// </summary>
        internal double GetX(RadRect plot, object value, bool isFrom)
        {
            double position = value == null ? (isFrom ? 0 : 1) : CartesianPlot.GetPosition(this.FirstAxis, value);
            return CartesianPlot.ToPhysical(plot, position, true);
        }

        /// <summary>
        /// The Y of a value of the second axis; the edge of the plot area for no value (the bottom for a from, the top
        /// for a to).
        /// </summary>
        internal double GetY(RadRect plot, object value, bool isFrom)
        {
            double position = value == null ? (isFrom ? 0 : 1) : CartesianPlot.GetPosition(this.SecondAxis, value);
            return CartesianPlot.ToPhysical(plot, position, false);
        }
    }

    /// <summary>
    /// A zone between values of both axes: the rectangle they bound, running to the edges of the plot area where a
    /// value is not given.
    /// </summary>
    internal class CartesianMarkedZoneAnnotationModel : CartesianAnnotationModelBase
    {
        internal RadRect rect;

        internal override bool Place(RadRect plot)
        {
            double x1 = this.GetX(plot, this.HorizontalFrom, true);
            double x2 = this.GetX(plot, this.HorizontalTo, false);
            double y1 = this.GetY(plot, this.VerticalFrom, true);
            double y2 = this.GetY(plot, this.VerticalTo, false);
            if (double.IsNaN(x1) || double.IsNaN(x2) || double.IsNaN(y1) || double.IsNaN(y2))
            {
                return false;
            }

            this.rect = new RadRect(new RadPoint(System.Math.Min(x1, x2), System.Math.Min(y1, y2)), new RadPoint(System.Math.Max(x1, x2), System.Math.Max(y1, y2)));
            return true;
        }
    }

    /// <summary>
    /// A line between two places given by values of both axes; every value is needed.
    /// </summary>
    internal class CartesianCustomLineAnnotationModel : CartesianAnnotationModelBase
    {
        internal RadPoint from;
        internal RadPoint to;

        internal override bool Place(RadRect plot)
        {
            if (this.HorizontalFrom == null || this.HorizontalTo == null || this.VerticalFrom == null || this.VerticalTo == null)
            {
                return false;
            }

            this.from = new RadPoint(this.GetX(plot, this.HorizontalFrom, true), this.GetY(plot, this.VerticalFrom, true));
            this.to = new RadPoint(this.GetX(plot, this.HorizontalTo, false), this.GetY(plot, this.VerticalTo, false));
            return !double.IsNaN(this.from.X) && !double.IsNaN(this.from.Y) && !double.IsNaN(this.to.X) && !double.IsNaN(this.to.Y);
        }
    }

    /// <summary>
    /// A line of a cartesian chart from one place to another, each given by a value of the horizontal and of the
    /// vertical axis (the chart's axes unless the annotation names its own).
    /// </summary>
    public class CartesianCustomLineAnnotation : CartesianChartAnnotation
    {
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnStrokeChanged));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(1d, OnStrokeThicknessChanged));

        public static readonly DependencyProperty DashArrayProperty =
            DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnDashArrayChanged));

        public static readonly DependencyProperty HorizontalAxisProperty =
            DependencyProperty.Register("HorizontalAxis", typeof(CartesianAxis), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty VerticalAxisProperty =
            DependencyProperty.Register("VerticalAxis", typeof(CartesianAxis), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty HorizontalFromProperty =
            DependencyProperty.Register("HorizontalFrom", typeof(object), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty HorizontalToProperty =
            DependencyProperty.Register("HorizontalTo", typeof(object), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty VerticalFromProperty =
            DependencyProperty.Register("VerticalFrom", typeof(object), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty VerticalToProperty =
            DependencyProperty.Register("VerticalTo", typeof(object), typeof(CartesianCustomLineAnnotation), new PropertyMetadata(null, OnValueChanged));

        private readonly CartesianCustomLineAnnotationModel model = new CartesianCustomLineAnnotationModel();
        private readonly Line presenter = new Line();

        public Brush Stroke
        {
            get { return (Brush)this.GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        public double StrokeThickness
        {
            get { return (double)this.GetValue(StrokeThicknessProperty); }
            set { this.SetValue(StrokeThicknessProperty, value); }
        }

        public DoubleCollection DashArray
        {
            get { return (DoubleCollection)this.GetValue(DashArrayProperty); }
            set { this.SetValue(DashArrayProperty, value); }
        }

        public CartesianAxis HorizontalAxis
        {
            get { return (CartesianAxis)this.GetValue(HorizontalAxisProperty); }
            set { this.SetValue(HorizontalAxisProperty, value); }
        }

        public CartesianAxis VerticalAxis
        {
            get { return (CartesianAxis)this.GetValue(VerticalAxisProperty); }
            set { this.SetValue(VerticalAxisProperty, value); }
        }

        public object HorizontalFrom
        {
            get { return this.GetValue(HorizontalFromProperty); }
            set { this.SetValue(HorizontalFromProperty, value); }
        }

        public object HorizontalTo
        {
            get { return this.GetValue(HorizontalToProperty); }
            set { this.SetValue(HorizontalToProperty, value); }
        }

        public object VerticalFrom
        {
            get { return this.GetValue(VerticalFromProperty); }
            set { this.SetValue(VerticalFromProperty, value); }
        }

        public object VerticalTo
        {
            get { return this.GetValue(VerticalToProperty); }
            set { this.SetValue(VerticalToProperty, value); }
        }

        internal override ChartAnnotationModel Model
        {
            get { return this.model; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.renderSurface.Children.Add(this.presenter.DisconnectIfChildOfAnotherCanvas());
        }

        internal override void UpdatePresenters(ChartLayoutContext context)
        {
            this.UpdateModel();
            base.UpdatePresenters(context);
            this.presenter.X1 = this.model.from.X;
            this.presenter.Y1 = this.model.from.Y;
            this.presenter.X2 = this.model.to.X;
            this.presenter.Y2 = this.model.to.Y;
        }

        internal override void UpdateVisibility(ChartLayoutContext context)
        {
            if (this.model.IsUpdated)
            {
                base.UpdateVisibility(context);
                return;
            }

            this.SetPresentersVisibility(Visibility.Collapsed);
        }

        internal override void SetPresentersVisibility(Visibility annotationVisibility)
        {
            this.presenter.Visibility = annotationVisibility;
        }

        internal override Visibility GetPresentersVisibility()
        {
            return this.presenter.Visibility;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new CartesianCustomLineAnnotationAutomationPeer(this);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CartesianCustomLineAnnotation)d).Invalidate();
        }

        private static void OnStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CartesianCustomLineAnnotation)d).presenter.Stroke = (Brush)e.NewValue;
        }

        private static void OnStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CartesianCustomLineAnnotation)d).presenter.StrokeThickness = (double)e.NewValue;
        }

        private static void OnDashArrayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PresenterBase.ApplyDashArray(((CartesianCustomLineAnnotation)d).presenter, (DoubleCollection)e.NewValue);
        }

        /// <summary>
        /// The model takes the values and the axes of the annotation (its own, else the chart's).
        /// </summary>
        private void UpdateModel()
        {
            RadCartesianChart chart = this.chart as RadCartesianChart;
            CartesianAxis horizontal = this.HorizontalAxis ?? (chart == null ? null : chart.HorizontalAxis);
            CartesianAxis vertical = this.VerticalAxis ?? (chart == null ? null : chart.VerticalAxis);
            this.model.FirstAxis = horizontal == null ? null : horizontal.model;
            this.model.SecondAxis = vertical == null ? null : vertical.model;
            this.model.HorizontalFrom = this.HorizontalFrom;
            this.model.HorizontalTo = this.HorizontalTo;
            this.model.VerticalFrom = this.VerticalFrom;
            this.model.VerticalTo = this.VerticalTo;
        }
    }
}
