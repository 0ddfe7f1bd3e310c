using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The presenters of one kind that a chart holds (its series, indicators, annotations): each added one is
    /// attached to the chart, each removed one detached.
    /// </summary>
    public class PresenterCollection<T> : ObservableCollection<T> where T : ChartElementPresenter
    {
        private readonly RadChartBase owner;

        internal PresenterCollection(RadChartBase owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.owner.OnPresenterAdded(item);
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this[index];
            base.SetItem(index, item);
            this.owner.OnPresenterRemoved(oldItem);
            this.owner.OnPresenterAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            this.owner.OnPresenterRemoved(item);
        }

        protected override void ClearItems()
        {
            List<T> items = new List<T>(this);
            base.ClearItems();
            foreach (T item in items)
            {
                this.owner.OnPresenterRemoved(item);
            }
        }
    }

    /// <summary>
    /// Base of the chart's axes: the control that shows an axis model.
    /// </summary>
    public abstract class Axis : ChartElementPresenter
    {
        public static readonly DependencyProperty ElementBrushProperty =
            DependencyProperty.Register("ElementBrush", typeof(Brush), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty LabelFitModeProperty =
            DependencyProperty.Register("LabelFitMode", typeof(AxisLabelFitMode), typeof(Axis), new PropertyMetadata(AxisLabelFitMode.None, OnPropertyChanged));

        public static readonly DependencyProperty LabelFormatProperty =
            DependencyProperty.Register("LabelFormat", typeof(string), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty LabelIntervalProperty =
            DependencyProperty.Register("LabelInterval", typeof(int), typeof(Axis), new PropertyMetadata(1, OnPropertyChanged));

        public static readonly DependencyProperty LabelOffsetProperty =
            DependencyProperty.Register("LabelOffset", typeof(int), typeof(Axis), new PropertyMetadata(0, OnPropertyChanged));

        public static readonly DependencyProperty LabelRotationAngleProperty =
            DependencyProperty.Register("LabelRotationAngle", typeof(double), typeof(Axis), new PropertyMetadata(0d, OnPropertyChanged));

        public static readonly DependencyProperty LastLabelVisibilityProperty =
            DependencyProperty.Register("LastLabelVisibility", typeof(AxisLastLabelVisibility), typeof(Axis), new PropertyMetadata(AxisLastLabelVisibility.Visible, OnPropertyChanged));

        public static readonly DependencyProperty LineDashArrayProperty =
            DependencyProperty.Register("LineDashArray", typeof(DoubleCollection), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty LineStrokeProperty =
            DependencyProperty.Register("LineStroke", typeof(Brush), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty LineThicknessProperty =
            DependencyProperty.Register("LineThickness", typeof(double), typeof(Axis), new PropertyMetadata(1d, OnPropertyChanged));

        public static readonly DependencyProperty MajorTickOffsetProperty =
            DependencyProperty.Register("MajorTickOffset", typeof(int), typeof(Axis), new PropertyMetadata(0, OnPropertyChanged));

        public static readonly DependencyProperty ShowLabelsProperty =
            DependencyProperty.Register("ShowLabels", typeof(bool), typeof(Axis), new PropertyMetadata(true, OnPropertyChanged));

        public static readonly DependencyProperty TickThicknessProperty =
            DependencyProperty.Register("TickThickness", typeof(double), typeof(Axis), new PropertyMetadata(1d, OnPropertyChanged));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Axis), new PropertyMetadata(null, OnPropertyChanged));

        internal AxisModel model;

        internal Axis()
        {
            this.model = this.CreateModel();
        }

        /// <summary>
        /// The brush of the axis' line, ticks and labels together.
        /// </summary>
        public Brush ElementBrush
        {
            get { return (Brush)this.GetValue(ElementBrushProperty); }
            set { this.SetValue(ElementBrushProperty, value); }
        }

        /// <summary>
        /// How labels that don't fit beside each other are fitted.
        /// </summary>
        public AxisLabelFitMode LabelFitMode
        {
            get { return (AxisLabelFitMode)this.GetValue(LabelFitModeProperty); }
            set { this.SetValue(LabelFitModeProperty, value); }
        }

        /// <summary>
        /// The format of the values that the labels show.
        /// </summary>
        public string LabelFormat
        {
            get { return (string)this.GetValue(LabelFormatProperty); }
            set { this.SetValue(LabelFormatProperty, value); }
        }

        /// <summary>
        /// Every how many values get a label.
        /// </summary>
        public int LabelInterval
        {
            get { return (int)this.GetValue(LabelIntervalProperty); }
            set { this.SetValue(LabelIntervalProperty, value); }
        }

        /// <summary>
        /// The index of the first value that gets a label.
        /// </summary>
        public int LabelOffset
        {
            get { return (int)this.GetValue(LabelOffsetProperty); }
            set { this.SetValue(LabelOffsetProperty, value); }
        }

        /// <summary>
        /// The angle, in degrees, by which labels are turned when they are fitted by rotation.
        /// </summary>
        public double LabelRotationAngle
        {
            get { return (double)this.GetValue(LabelRotationAngleProperty); }
            set { this.SetValue(LabelRotationAngleProperty, value); }
        }

        /// <summary>
        /// Whether the labels at the ends of the axis are shown, hidden or clipped.
        /// </summary>
        public AxisLastLabelVisibility LastLabelVisibility
        {
            get { return (AxisLastLabelVisibility)this.GetValue(LastLabelVisibilityProperty); }
            set { this.SetValue(LastLabelVisibilityProperty, value); }
        }

        /// <summary>
        /// The dashes of the axis' line.
        /// </summary>
        public DoubleCollection LineDashArray
        {
            get { return (DoubleCollection)this.GetValue(LineDashArrayProperty); }
            set { this.SetValue(LineDashArrayProperty, value); }
        }

        /// <summary>
        /// The brush of the axis' line.
        /// </summary>
        public Brush LineStroke
        {
            get { return (Brush)this.GetValue(LineStrokeProperty); }
            set { this.SetValue(LineStrokeProperty, value); }
        }

        /// <summary>
        /// The thickness of the axis' line.
        /// </summary>
        public double LineThickness
        {
            get { return (double)this.GetValue(LineThicknessProperty); }
            set { this.SetValue(LineThicknessProperty, value); }
        }

        /// <summary>
        /// The index of the first category at which a categorical axis puts a tick.
        /// </summary>
        public int MajorTickOffset
        {
            get { return (int)this.GetValue(MajorTickOffsetProperty); }
            set { this.SetValue(MajorTickOffsetProperty, value); }
        }

        /// <summary>
        /// Whether the axis shows labels.
        /// </summary>
        public bool ShowLabels
        {
            get { return (bool)this.GetValue(ShowLabelsProperty); }
            set { this.SetValue(ShowLabelsProperty, value); }
        }

        /// <summary>
        /// The thickness of the ticks.
        /// </summary>
        public double TickThickness
        {
            get { return (double)this.GetValue(TickThicknessProperty); }
            set { this.SetValue(TickThicknessProperty, value); }
        }

        /// <summary>
        /// The title of the axis.
        /// </summary>
        public object Title
        {
            get { return this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        internal override ChartElement Element
        {
            get
            {
                return this.model;
            }
        }

        internal abstract AxisModel CreateModel();

        /// <summary>
        /// A primary axis of a cartesian chart is the axis of the chart area that series without axes of their own
        /// are plotted against; the primary polar and radial axes of a polar chart are the axes of its area.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            this.model.chartArea = this.chart.chartArea;
            CartesianChartAreaModel area = this.chart.chartArea as CartesianChartAreaModel;
            CartesianAxis cartesianAxis = this as CartesianAxis;
            if (area != null && cartesianAxis != null && this.model.isPrimary)
            {
                if (cartesianAxis.type == AxisType.First)
                {
                    area.primaryFirstAxis = this.model;
                }
                else
                {
                    area.primarySecondAxis = this.model;
                }
            }

            PolarChartAreaModel polarArea = this.chart.chartArea as PolarChartAreaModel;
            if (polarArea != null && this.model.isPrimary)
            {
                if (this is PolarAxis)
                {
                    polarArea.polarAxis = this.model;
                }
                else if (this is RadialAxis)
                {
                    polarArea.radialAxis = this.model;
                }
            }
        }

        protected override void OnDetached(RadChartBase oldChart)
        {
            base.OnDetached(oldChart);

            CartesianChartAreaModel area = oldChart.chartArea as CartesianChartAreaModel;
            if (area != null)
            {
                if (area.primaryFirstAxis == this.model)
                {
                    area.primaryFirstAxis = null;
                }

                if (area.primarySecondAxis == this.model)
                {
                    area.primarySecondAxis = null;
                }
            }

            PolarChartAreaModel polarArea = oldChart.chartArea as PolarChartAreaModel;
            if (polarArea != null)
            {
                if (polarArea.polarAxis == this.model)
                {
                    polarArea.polarAxis = null;
                }

                if (polarArea.radialAxis == this.model)
                {
                    polarArea.radialAxis = null;
                }
            }

            this.model.chartArea = null;
        }

        /// <summary>
        /// The model takes the settings it lays the axis out by (labels, ticks, line), and the axis is laid out again.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Axis axis = (Axis)d;
            axis.model.ShowLabels = axis.ShowLabels;
            axis.model.LabelInterval = axis.LabelInterval;
            axis.model.LabelOffset = axis.LabelOffset;
            axis.model.MajorTickOffset = axis.MajorTickOffset;
            axis.model.LastLabelVisibility = axis.LastLabelVisibility;
            axis.model.LineThickness = axis.LineThickness;
            axis.model.TickThickness = axis.TickThickness;
            axis.model.OnLabelSettingsChanged();
            axis.Invalidate();
        }
    }

    /// <summary>
    /// An axis of a cartesian chart: the chart's first (horizontal) or second (vertical) axis, drawn above the
    /// series.
    /// </summary>
    public abstract class CartesianAxis : Axis
    {
        internal AxisType type;

        internal override int DefaultZIndex
        {
            get
            {
                return RadCartesianChart.AxisZIndex;
            }
        }
    }

    /// <summary>
    /// An axis of numbers: its range and ticks come from the values plotted on it.
    /// </summary>
    public abstract class NumericalAxis : CartesianAxis
    {
    }

    /// <summary>
    /// An axis of categories: a slot for each distinct category of the points plotted on it.
    /// </summary>
    public class CategoricalAxis : CartesianAxis
    {
        internal override AxisModel CreateModel()
        {
            return new CategoricalAxisModel();
        }
    }

    /// <summary>
    /// A series of a cartesian chart: plotted against the chart's axes, or against axes of its own.
    /// </summary>
    public abstract class CartesianSeries : PointTemplateSeries
    {
        public static readonly DependencyProperty HorizontalAxisProperty =
            DependencyProperty.Register("HorizontalAxis", typeof(CartesianAxis), typeof(CartesianSeries), new PropertyMetadata(null, OnAxisChanged));

        public static readonly DependencyProperty VerticalAxisProperty =
            DependencyProperty.Register("VerticalAxis", typeof(CartesianAxis), typeof(CartesianSeries), new PropertyMetadata(null, OnAxisChanged));

        /// <summary>
        /// The horizontal axis of the series itself; with none, the chart's horizontal axis.
        /// </summary>
        public CartesianAxis HorizontalAxis
        {
            get { return (CartesianAxis)this.GetValue(HorizontalAxisProperty); }
            set { this.SetValue(HorizontalAxisProperty, value); }
        }

        /// <summary>
        /// The vertical axis of the series itself; with none, the chart's vertical axis.
        /// </summary>
        public CartesianAxis VerticalAxis
        {
            get { return (CartesianAxis)this.GetValue(VerticalAxisProperty); }
            set { this.SetValue(VerticalAxisProperty, value); }
        }

        /// <summary>
        /// The chart changed one of its axes: the series is laid out again against it.
        /// </summary>
        internal void ChartAxisChanged(Axis oldAxis, Axis newAxis)
        {
            this.Invalidate();
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            this.UpdateModelAxes();
            this.AttachOwnAxis(this.HorizontalAxis);
            this.AttachOwnAxis(this.VerticalAxis);
        }

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CartesianSeries series = (CartesianSeries)d;
            series.UpdateModelAxes();
            if (series.chart == null)
            {
                return;
            }

            Axis oldAxis = e.OldValue as Axis;
            if (oldAxis != null && oldAxis.chart == series.chart && !series.chart.GetAllPresenters().Contains(oldAxis))
            {
                series.chart.OnPresenterRemoved(oldAxis);
            }

            series.AttachOwnAxis(e.NewValue as Axis);
            series.Invalidate();
        }

        /// <summary>
        /// The model is plotted against the axes of the series' own, where it has them.
        /// </summary>
        private void UpdateModelAxes()
        {
            ISeriesModelWithAxes model = this.Model as ISeriesModelWithAxes;
            if (model != null)
            {
                model.Axes.ownFirst = this.HorizontalAxis == null ? null : this.HorizontalAxis.model;
                model.Axes.ownSecond = this.VerticalAxis == null ? null : this.VerticalAxis.model;
            }
        }

        /// <summary>
        /// An axis of the series' own that is not on the chart yet is put on it.
        /// </summary>
        private void AttachOwnAxis(Axis axis)
        {
            if (axis != null && axis.chart == null)
            {
                this.chart.OnPresenterAdded(axis);
            }
        }
    }

    /// <summary>
    /// Base of the financial indicators of a cartesian chart: series computed from the items of their source,
    /// drawn above the chart's series.
    /// </summary>
    public abstract class IndicatorBase : CartesianSeries
    {
        /// <summary>
        /// An indicator is not one of the chart's series: its model follows theirs in the chart area.
        /// </summary>
        protected override void OnAttached()
        {
            this.chart.chartArea.Series.Add(this.Model);
            this.chart.InvalidateLegendItems();
            this.Invalidate();
        }
    }

    /// <summary>
    /// The model of an annotation: the place of the annotation in the chart's model.
    /// </summary>
    internal abstract class ChartAnnotationModel : ChartElement
    {
        /// <summary>
        /// Places the annotation in the laid out chart area (nothing to place for a plain annotation).
        /// </summary>
        internal virtual void Update(ChartAreaModel area)
        {
        }
    }

    /// <summary>
    /// Base of the chart's annotations (marked zones, lines, labels over the plot area).
    /// </summary>
    public abstract class ChartAnnotation : ChartElementPresenter
    {
        public static readonly DependencyProperty ClipToPlotAreaProperty =
            DependencyProperty.Register("ClipToPlotArea", typeof(bool), typeof(ChartAnnotation), new PropertyMetadata(true, OnClipToPlotAreaChanged));

        internal abstract ChartAnnotationModel Model { get; }

        /// <summary>
        /// Whether the annotation is cut off at the edges of the plot area.
        /// </summary>
        public bool ClipToPlotArea
        {
            get { return (bool)this.GetValue(ClipToPlotAreaProperty); }
            set { this.SetValue(ClipToPlotAreaProperty, value); }
        }

        /// <summary>
        /// The model is placed in the laid out chart area, then the presenters follow it and show or hide.
        /// </summary>
        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);
            this.UpdatePresenters(context);
            this.UpdateVisibility(context);
        }

        internal virtual void UpdatePresenters(ChartLayoutContext context)
        {
            this.Model.Update(this.chart.chartArea);
            if (this.renderSurface != null)
            {
                this.renderSurface.Clip = this.ClipToPlotArea ? new System.Windows.Media.RectangleGeometry(this.chart.chartArea.plotArea.layoutSlot.ToRect()) : null;
            }
        }

        /// <summary>
        /// The presenters take the visibility of the annotation.
        /// </summary>
        internal virtual void UpdateVisibility(ChartLayoutContext context)
        {
            this.SetPresentersVisibility(this.Visibility);
        }

        internal virtual void SetPresentersVisibility(Visibility annotationVisibility)
        {
        }

        internal virtual Visibility GetPresentersVisibility()
        {
            return this.Visibility;
        }

        private static void OnClipToPlotAreaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ChartAnnotation)d).Invalidate();
        }

        internal override ChartElement Element
        {
            get
            {
                return this.Model;
            }
        }
    }

    /// <summary>
    /// An annotation of a cartesian chart, placed by the chart's axes.
    /// </summary>
    public abstract class CartesianChartAnnotation : ChartAnnotation
    {
        /// <summary>
        /// The chart changed one of its axes: the annotation is placed again.
        /// </summary>
        internal virtual void OnChartAxisChanged()
        {
            this.Invalidate();
        }
    }

    /// <summary>
    /// The model of a cartesian chart's grid.
    /// </summary>
    internal class CartesianChartGridModel : ChartElement
    {
    }

    /// <summary>
    /// The grid of a cartesian chart's plot area.
    /// </summary>
    public class CartesianChartGrid : ChartElementPresenter
    {
        public static readonly DependencyProperty MajorLinesVisibilityProperty =
            DependencyProperty.Register("MajorLinesVisibility", typeof(GridLineVisibility), typeof(CartesianChartGrid), new PropertyMetadata(GridLineVisibility.None, OnPropertyChanged));

        public static readonly DependencyProperty MajorXLineDashArrayProperty =
            DependencyProperty.Register("MajorXLineDashArray", typeof(DoubleCollection), typeof(CartesianChartGrid), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty MajorXLinesRenderModeProperty =
            DependencyProperty.Register("MajorXLinesRenderMode", typeof(GridLineRenderMode), typeof(CartesianChartGrid), new PropertyMetadata(GridLineRenderMode.All, OnPropertyChanged));

        public static readonly DependencyProperty MajorYLineDashArrayProperty =
            DependencyProperty.Register("MajorYLineDashArray", typeof(DoubleCollection), typeof(CartesianChartGrid), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty MajorYLinesRenderModeProperty =
            DependencyProperty.Register("MajorYLinesRenderMode", typeof(GridLineRenderMode), typeof(CartesianChartGrid), new PropertyMetadata(GridLineRenderMode.All, OnPropertyChanged));

        public static readonly DependencyProperty StripLinesVisibilityProperty =
            DependencyProperty.Register("StripLinesVisibility", typeof(GridLineVisibility), typeof(CartesianChartGrid), new PropertyMetadata(GridLineVisibility.None, OnPropertyChanged));

        private readonly CartesianChartGridModel model = new CartesianChartGridModel();

        /// <summary>
        /// The grid lines drawn across the axes' major ticks.
        /// </summary>
        public GridLineVisibility MajorLinesVisibility
        {
            get { return (GridLineVisibility)this.GetValue(MajorLinesVisibilityProperty); }
            set { this.SetValue(MajorLinesVisibilityProperty, value); }
        }

        /// <summary>
        /// The dashes of the lines across the horizontal axis' ticks.
        /// </summary>
        public DoubleCollection MajorXLineDashArray
        {
            get { return (DoubleCollection)this.GetValue(MajorXLineDashArrayProperty); }
            set { this.SetValue(MajorXLineDashArrayProperty, value); }
        }

        /// <summary>
        /// Which of the lines across the horizontal axis' ticks are drawn.
        /// </summary>
        public GridLineRenderMode MajorXLinesRenderMode
        {
            get { return (GridLineRenderMode)this.GetValue(MajorXLinesRenderModeProperty); }
            set { this.SetValue(MajorXLinesRenderModeProperty, value); }
        }

        /// <summary>
        /// The dashes of the lines across the vertical axis' ticks.
        /// </summary>
        public DoubleCollection MajorYLineDashArray
        {
            get { return (DoubleCollection)this.GetValue(MajorYLineDashArrayProperty); }
            set { this.SetValue(MajorYLineDashArrayProperty, value); }
        }

        /// <summary>
        /// Which of the lines across the vertical axis' ticks are drawn.
        /// </summary>
        public GridLineRenderMode MajorYLinesRenderMode
        {
            get { return (GridLineRenderMode)this.GetValue(MajorYLinesRenderModeProperty); }
            set { this.SetValue(MajorYLinesRenderModeProperty, value); }
        }

        /// <summary>
        /// The strips between the grid lines that are filled.
        /// </summary>
        public GridLineVisibility StripLinesVisibility
        {
            get { return (GridLineVisibility)this.GetValue(StripLinesVisibilityProperty); }
            set { this.SetValue(StripLinesVisibilityProperty, value); }
        }

        internal override ChartElement Element
        {
            get
            {
                return this.model;
            }
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CartesianChartGrid)d).Invalidate();
        }
    }

    /// <summary>
    /// The selected data points of a chart, read-only.
    /// </summary>
    public class ReadOnlyDataPointCollection : ReadOnlyCollection<DataPoint>
    {
        public ReadOnlyDataPointCollection()
            : base(new List<DataPoint>())
        {
        }

        internal ReadOnlyDataPointCollection(IList<DataPoint> points)
            : base(points)
        {
        }
    }

    /// <summary>
    /// Keeps a chart's SelectedPoints in step with the selected points of its series.
    /// </summary>
    public class ChartSelectionBehavior : ChartBehavior
    {
        /// <summary>
        /// A point's selection changed (or a series left the chart): the chart's selected points are gathered
        /// again from its series, in series order.
        /// </summary>
        internal void EnsureSelection(ChartSeries series, DataPoint point)
        {
            if (this.chart == null)
            {
                return;
            }

            List<DataPoint> selectedPoints = new List<DataPoint>();
            foreach (ChartSeries chartSeries in this.chart.SeriesInternal)
            {
                foreach (DataPoint dataPoint in chartSeries.Model.DataPointsInternal)
                {
                    if (dataPoint.isSelected)
                    {
                        selectedPoints.Add(dataPoint);
                    }
                }
            }

            this.chart.suppressUpdateSelectedPoints = true;
            try
            {
                this.chart.SelectedPoints = new ReadOnlyDataPointCollection(selectedPoints);
            }
            finally
            {
                this.chart.suppressUpdateSelectedPoints = false;
            }
        }
    }
}
