using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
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
        internal AxisModel model;

        internal Axis()
        {
            this.model = this.CreateModel();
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
        private readonly CartesianChartGridModel model = new CartesianChartGridModel();

        internal override ChartElement Element
        {
            get
            {
                return this.model;
            }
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
