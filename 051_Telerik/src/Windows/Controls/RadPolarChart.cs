namespace Telerik.Windows.Controls
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView;

    /// <summary>
    /// Represents a polar coordinate chart capable of rendering series with polar coordinates(e.g. Angle and Radius) using Telerik Charting logic and visual data representations.
    /// </summary>
    [TelerikToolboxCategory("Data Visualization")]
    [LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    public class RadPolarChart : RadChartBase
    {
        /// <summary>
        /// The axis properties are dependency properties, but their getters read these caches,
        /// which are kept in step only by the property-changed callbacks below.
        /// </summary>
        private PolarAxis polarAxisCache;
        private RadialAxis radialAxisCache;
        private PolarChartGrid grid;
        private PresenterCollection<PolarSeries> series;
        private PresenterCollection<PolarChartAnnotation> annotations;
        private TranslateTransform panOffsetTransform;
        /// <summary>
        /// Cached so the hover check in UpdateSeriesOpacity avoids a dependency property lookup on
        /// every hover change.
        /// </summary>
        private ChartHoverMode hoverModeCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadPolarChart"/> class.
        /// </summary>
        public RadPolarChart()
        {
            this.series = new PresenterCollection<PolarSeries>(this);
            this.annotations = new PresenterCollection<PolarChartAnnotation>(this);
            this.panOffsetTransform = new TranslateTransform();
        }

        /// <summary>
        /// Gets or sets the starting angle of the first PolarSeries.
        /// </summary>
        public double StartAngle
        {
            get
            {
                // Read from the chart area model rather than the dependency property, so the model
                // is the value that conversions and layout actually use.
                return (this.chartArea as PolarChartAreaModel).StartAngle;
            }

            set
            {
                this.SetValue(RadPolarChart.StartAngleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the PolarAxis of RadPolarChart that sets the starting angle and the rotation directionType of the first PolarSeries.
        /// </summary>
        public PolarAxis PolarAxis
        {
            get
            {
                return this.polarAxisCache;
            }

            set
            {
                this.SetValue(RadPolarChart.PolarAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the RadialAxis of RadPolarChart that sets the starting radius and the scaling of the first PolarSeries.
        /// </summary>
        public RadialAxis RadialAxis
        {
            get
            {
                return this.radialAxisCache;
            }

            set
            {
                this.SetValue(RadPolarChart.RadialAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the hover mode: either FadeOtherSeries or none.
        /// </summary>
        public ChartHoverMode HoverMode
        {
            get { return this.hoverModeCache; }
            set { this.SetValue(RadPolarChart.HoverModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the PolarChartGrid. Added from the XAML as a child element. Adding it through the code behind is not recommended.
        /// </summary>
        public PolarChartGrid Grid
        {
            get
            {
                return this.grid;
            }

            set
            {
                // The old grid is removed before the field is replaced, so a swap never leaves two
                // grids registered as presenters.
                if (this.grid != null)
                {
                    this.OnPresenterRemoved(this.grid);
                }

                this.grid = value;

                if (this.grid != null)
                {
                    this.OnPresenterAdded(this.grid);
                }
            }
        }

        /// <summary>
        /// Gets the collection of data serieses
        /// </summary>
        /// <value>The series.</value>
        public PresenterCollection<PolarSeries> Series
        {
            get
            {
                return this.series;
            }
        }

        /// <summary>
        /// Gets the collection of chart annotations.
        /// </summary>
        /// <value>The annotations.</value>
        public PresenterCollection<PolarChartAnnotation> Annotations
        {
            get
            {
                return this.annotations;
            }
        }

        /// <summary>
        /// Exposes the typed series collection as a plain list so base class code can walk the
        /// series without knowing they are polar.
        /// </summary>
        internal override System.Collections.IList SeriesInternal
        {
            get
            {
                return this.series;
            }
        }


        /// <summary>
        /// Occurs when the template has been found and applied to the chart.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // All plotted content is shifted by this one transform, so panning only moves the
            // surface instead of laying the chart out again.
            this.renderSurface.RenderTransform = this.panOffsetTransform;
        }

        /// <summary>
        /// Converts a screen space coordinates point to data values.
        /// </summary>
        /// <param name="coordinates">The screen space coordinates point to convert.</param>
        /// <returns> The data values based on the given coordinates.</returns>
        public DataTuple ConvertPointToData(Point coordinates)
        {
            // A missing axis is passed on as a null model, so the area model decides how to
            // convert without that axis.
            AxisModel angularAxisModel = null;
            AxisModel valueAxisModel = null;
            if (this.polarAxisCache != null)
            {
                angularAxisModel = this.polarAxisCache.model;
            }
            if (this.radialAxisCache != null)
            {
                valueAxisModel = this.radialAxisCache.model;
            }

            RadPoint radPoint = new RadPoint(coordinates.X, coordinates.Y);
            return (this.chartArea as PolarChartAreaModel).ConvertPointToData(radPoint, angularAxisModel, valueAxisModel);
        }

        /// <summary>
        /// Converts a data values to screen space coordinates.
        /// </summary>
        /// <param name="dataTuple">The data values to convert.</param>
        /// <returns> The screen space coordinates based on the given data tuple.</returns>
        public Point ConvertDataToPoint(DataTuple dataTuple)
        {
            // Same axis lookup as ConvertPointToData, so both directions convert against the same
            // axis models.
            AxisModel angularAxisModel = null;
            AxisModel valueAxisModel = null;
            if (this.polarAxisCache != null)
            {
                angularAxisModel = this.polarAxisCache.model;
            }
            if (this.radialAxisCache != null)
            {
                valueAxisModel = this.radialAxisCache.model;
            }

            RadPoint radPoint = (this.chartArea as PolarChartAreaModel).ConvertDataToPoint(dataTuple, angularAxisModel, valueAxisModel);
            return radPoint.ToPoint();
        }

        internal override ChartAreaModel CreateChartAreaModel()
        {
            return new PolarChartAreaModel();
        }

        internal override void UpdateSeriesOpacity(bool isAtLeastOneSeriesHovered, bool forceUpdate = false)
        {
            // With no hover mode, opacities stay as they are; forceUpdate lets a hover mode change
            // still restore or fade them once.
            if (this.hoverModeCache == ChartHoverMode.None && !forceUpdate)
            {
                return;
            }

            foreach (ChartSeries series in this.SeriesInternal)
            {
                series.UpdateOpacity(isAtLeastOneSeriesHovered);
            }
        }

        /// <summary>
        /// Order is radial axis, polar axis, series, annotations, then grid; absent axes and grid
        /// are skipped, so the list can hold only series and annotations.
        /// </summary>
        internal override List<PresenterBase> GetAllPresenters()
        {
            List<PresenterBase> presenters = new List<PresenterBase>();
            if (this.radialAxisCache != null)
            {
                presenters.Add(this.radialAxisCache);
            }

            if (this.polarAxisCache != null)
            {
                presenters.Add(this.polarAxisCache);
            }

            foreach (PolarSeries series in this.series)
            {
                presenters.Add(series);
            }

            foreach (PolarChartAnnotation annotation in this.annotations)
            {
                presenters.Add(annotation);
            }

            if (this.grid != null)
            {
                presenters.Add(this.grid);
            }

            return presenters;
        }

        internal override IEnumerable<ChartAnnotation> EnumerateAnnotations()
        {
            foreach (PolarChartAnnotation annotation in this.annotations)
            {
                yield return annotation;
            }
        }

        internal override void RemoveAnnotation(ChartAnnotation annotation)
        {
            // The casts throw InvalidCastException if a non-polar annotation is passed.
            this.annotations.Remove((PolarChartAnnotation)annotation);
        }

        internal override void AddAnnotation(ChartAnnotation annotation)
        {
            this.annotations.Add((PolarChartAnnotation)annotation);
        }

        /// <summary>
        /// The protected method called when PanOffset is changed.
        /// </summary>
        protected override void OnPanOffsetChanged(ChartPanOffsetChangedEventArgs args)
        {
            base.OnPanOffsetChanged(args);
            // Copies the cached offset into the render transform so the visible surface follows
            // the new pan offset.
            this.panOffsetTransform.X = this.panOffsetCache.X;
            this.panOffsetTransform.Y = this.panOffsetCache.Y;
        }

        private static void OnPolarAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadPolarChart chart = target as RadPolarChart;
            PolarAxis oldAxis = args.OldValue as PolarAxis;
            PolarAxis newAxis = args.NewValue as PolarAxis;
            // The cache is set before OnAxisChanged so series and annotations that query the chart
            // already see the new axis.
            chart.polarAxisCache = newAxis;
            if (chart.polarAxisCache != null)
            {
                // The polar axis is always marked as the first axis and the radial axis as the
                // second, whichever is assigned first.
                chart.polarAxisCache.type = AxisType.First;
            }

            chart.OnAxisChanged(oldAxis, newAxis);
        }

        private static void OnRadialAxisChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadPolarChart chart = target as RadPolarChart;
            RadialAxis oldAxis = args.OldValue as RadialAxis;
            RadialAxis newAxis = args.NewValue as RadialAxis;
            chart.radialAxisCache = newAxis;
            if (chart.radialAxisCache != null)
            {
                chart.radialAxisCache.type = AxisType.Second;
            }

            chart.OnAxisChanged(oldAxis, newAxis);
        }

        private static void OnStartAngleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Pushes the new angle into the area model, which is what the StartAngle getter reads
            // back.
            RadPolarChart chart = target as RadPolarChart;
            (chart.chartArea as PolarChartAreaModel).StartAngle = (double)args.NewValue;
        }

        private static void OnHoverModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadPolarChart chart = target as RadPolarChart;
            chart.hoverModeCache = (ChartHoverMode)args.NewValue;

            // Fading needs series to receive mouse input, so hit testing is switched on; switching
            // the mode off does not turn it back off.
            if (chart.hoverModeCache == ChartHoverMode.FadeOtherSeries)
            {
                foreach (var polarSeries in chart.series)
                {
                    polarSeries.IsHitTestVisible = true;
                }
            }

            // Opacity is recomputed from the legend hover state with forceUpdate, so turning the
            // mode to None still resets faded series.
            bool isAtLeastOneSeriesHovered = chart.LegendItems.Any(legendItem => legendItem.IsHovered);
            chart.UpdateSeriesOpacity(isAtLeastOneSeriesHovered, true);
        }

        /// <summary>
        /// Series and annotations are told of the change first, then the old axis loses primary
        /// status and is removed as a presenter, and only then is the new axis marked primary and
        /// added.
        /// </summary>
        private void OnAxisChanged(Axis oldAxis, Axis newAxis)
        {
            foreach (PolarSeries polarSeries in this.series)
            {
                polarSeries.ChartAxisChanged(oldAxis, newAxis);
            }

            foreach (PolarChartAnnotation annotation in this.annotations)
            {
                annotation.ChartAxisChanged(oldAxis, newAxis);
            }

            if (oldAxis != null)
            {
                // Clearing isPrimary before removal keeps the old axis from still counting as
                // primary once it is detached.
                oldAxis.model.isPrimary = false;
                this.OnPresenterRemoved(oldAxis);
            }
            if (newAxis != null)
            {
                newAxis.model.isPrimary = true;
                this.OnPresenterAdded(newAxis);
            }
        }

        /// <summary>
        /// Identifies the <see cref="PolarAxis"/> dependency property
        /// </summary>
        public static readonly DependencyProperty PolarAxisProperty =
            DependencyProperty.Register("PolarAxis", typeof(PolarAxis), typeof(RadPolarChart), new PropertyMetadata(OnPolarAxisChanged));

        /// <summary>
        /// Identifies the <see cref="RadialAxis"/> dependency property
        /// </summary>
        public static readonly DependencyProperty RadialAxisProperty =
            DependencyProperty.Register("RadialAxis", typeof(RadialAxis), typeof(RadPolarChart), new PropertyMetadata(OnRadialAxisChanged));

        /// <summary>
        /// Identifies the <see cref="StartAngle"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(RadPolarChart), new PropertyMetadata(OnStartAngleChanged));

        /// <summary>
        /// Identifies the <see cref="HoverMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HoverModeProperty =
            DependencyProperty.Register("HoverMode", typeof(ChartHoverMode), typeof(RadPolarChart), new PropertyMetadata(OnHoverModeChanged));
    }
}
