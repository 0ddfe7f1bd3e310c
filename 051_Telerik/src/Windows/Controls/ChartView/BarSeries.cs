/*
 * Draws each categorical data point as its own rectangle, whose length comes from the point's
 * value and whose origin comes from the horizontal axis and OriginValue. Two dependency properties
 * are copied into local state: PaletteMode into a cached field that the palette and legend code
 * read, and OriginValue into the series' BarSeriesModel. Palette application either uses the base
 * per-series behavior or colors each visible realized rectangle from its own palette entry. Legend
 * settings, legend items, hover opacity and mouse events all go through a
 * MixedLegendSettingsHelper, which is given fresh brushes after each UI update. Label connectors
 * come from a static routine that first tries a straight horizontal or vertical segment between
 * bar and label, and otherwise takes the closest pair of edge points.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// BarSeries is a <see cref="CategoricalSeries"/> whose Y value determines the length of each segment. 
    /// The origin at which a segment begins is determined by <seealso cref="CategoricalSeries.HorizontalAxis"/> and <seealso cref="OriginValue"/>.
    /// </summary>
    public class BarSeries : CategoricalSeries
    {
        /// <summary>
        /// Identifies the <see cref="PaletteMode"/> property.
        /// </summary>
        public static readonly DependencyProperty PaletteModeProperty = DependencyProperty.Register("PaletteMode", typeof(SeriesPaletteMode), typeof(BarSeries), new PropertyMetadata(SeriesPaletteMode.Series, OnPaletteModeChanged));

        /// <summary>
        /// Identifies the <see cref="OriginValue"/> property.
        /// </summary>
        public static readonly DependencyProperty OriginValueProperty = DependencyProperty.Register("OriginValue", typeof(double), typeof(BarSeries), new PropertyMetadata(double.NaN, OriginValueChanged));

        /// <summary>
        /// Created in the constructor and holds the current legend settings; every legend-related
        /// override below delegates to it.
        /// </summary>
        internal MixedLegendSettingsHelper legendHelper;

        /// <summary>
        /// Created in the constructor and exposed through Model; OriginValue is read from it, and
        /// its DataPointsModified event drives legend invalidation.
        /// </summary>
        private Telerik.Charting.BarSeriesModel model;
        /// <summary>
        /// Written only by OnPaletteModeChanged; the palette, opacity and data-change code read
        /// this field instead of calling GetValue.
        /// </summary>
        private SeriesPaletteMode paletteModeCache;

        static BarSeries()
        {
            // Makes the control look up its default style keyed by BarSeries rather than by the
            // base type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BarSeries), new FrameworkPropertyMetadata(typeof(BarSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarSeries"/> class.
        /// </summary>
        public BarSeries()
        {
            this.model = new Telerik.Charting.BarSeriesModel();
            // The handler does nothing until the series belongs to a chart, so subscribing this
            // early has no effect before then.
            this.model.DataPointsModified += this.OnDataPointsModified;
            this.legendHelper = new MixedLegendSettingsHelper(this);
        }

        /// <summary>
        /// Gets or sets a value indicating the <see cref="Telerik.Windows.Controls.ChartView.SeriesPaletteMode"/> mode in which the series should use the palette.
        /// </summary>
        public SeriesPaletteMode PaletteMode
        {
            // Returns the cache, so a value written through SetValue is seen here only after
            // OnPaletteModeChanged has run.
            get { return this.paletteModeCache; }
            set
            {
                // Goes through the dependency property so that the change callback updates the
                // cache and invalidates the palette.
                this.SetValue(PaletteModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the origin value from which the bar should be drawn. The value is in chart's data.
        /// </summary>
        public double OriginValue
        {
            get
            {
                // Reads the model rather than the dependency property; OriginValueChanged copies
                // every new property value into the model.
                return this.model.OriginValue;
            }
            set
            {
                this.SetValue(OriginValueProperty, value);
            }
        }

        /// <summary>
        /// Determines the simplified type of this series.
        /// </summary>
        internal override string Family
        {
            get
            {
                return "Bar";
            }
        }

        internal override Telerik.Charting.ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }

        internal override bool SupportsDefaultVisuals
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tells the base that bars cannot use shape batching.
        /// </summary>
        internal override bool SupportsShapeBatching
        {
            get { return false; }
        }

        /// <summary>
        /// Returns a two-point list [from, to] for the line joining a data point's layout slot to
        /// its label's final slot. It is static and accepts any CartesianSeries, so the connector
        /// rules can be shared with other series.
        /// </summary>
        internal static List<Point> GetBarLabelConnectorsPoints(CartesianSeries series, ChartSeriesLabelPositionInfo info)
        {
            // For an odd stroke thickness, axis-aligned connectors get a half-pixel offset so the
            // line falls on pixel centers: thickness 1 or 3 gives 0.5, while 2 or 1.5 gives 0.
            double strokeOffset = series.labelConnectorsStrokeThicknessCache % 2 == 1 ? 0.5 : 0;
            Point from = new Point();
            Point to = new Point();
            // Vertical is used when the model holds no plot direction.
            var plotDirection = series.Model.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical);
            // The horizontal segment is tried only for a horizontal plot direction.
            // Short-circuiting means the vertical attempt runs only if the horizontal one was not
            // taken or failed, and the out points come from whichever attempt ran last.
            bool hasHorizontalLineBetweenRects = (plotDirection == AxisPlotDirection.Horizontal) && TryGetHorizontalLineBetweenRects(info.DataPoint.layoutSlot, info.FinalLayoutSlot, out from, out to);
            bool hasVerticalLineBetweenRects = !hasHorizontalLineBetweenRects && TryGetVerticalLineBetweenRects(info.DataPoint.layoutSlot, info.FinalLayoutSlot, out from, out to);
            // Fallback: the four edge midpoints of the bar are matched against eight positions
            // around the label, and the closest pair is used.
            if (!hasHorizontalLineBetweenRects && !hasVerticalLineBetweenRects)
            {
                List<Point> connectorsPoints = series.GetPresenterConnectorPoints(info.DataPoint);
                List<Point> labelConnectorsPoints = RadRect.GenerateEightPositions(info.FinalLayoutSlot);
                RadMath.FindClosestPoints(connectorsPoints, labelConnectorsPoints, out from, out to);
            }
            // Compares truncated values so a nearly vertical segment becomes exactly vertical. For
            // example, X values of 10.3 and 10.8 with stroke thickness 1 both become 10.5.
            if ((int)from.X == (int)to.X)
            {
                from.X = (int)from.X + strokeOffset;
                to.X = (int)to.X + strokeOffset;
            }
            // Does the same snapping for a nearly horizontal segment.
            if ((int)from.Y == (int)to.Y)
            {
                from.Y = (int)from.Y + strokeOffset;
                to.Y = (int)to.Y + strokeOffset;
            }

            return new List<Point>() { from, to };
        }

        internal override AbstractShapes.IShape CreateDefaultDataPointVisual()
        {
            return sharedRenderTarget.CreateRectangle();
        }

        /// <summary>
        /// In Series mode the base colors the whole series. In any other mode each rectangle is
        /// colored separately.
        /// </summary>
        internal override void ApplyPaletteCore()
        {
            if (this.paletteModeCache == SeriesPaletteMode.Series)
            {
                base.ApplyPaletteCore();
                return;
            }

            // A hidden series is left untouched.
            if (!this.Model.IsVisible)
            {
                return;
            }

            foreach (IShape visualPoint in this.realizedDataPointDefaultVisuals)
            {
                // Only visible shapes whose data point has a non-negative collection index are
                // painted; all other shapes keep their current brushes.
                if (visualPoint.Visibility == Visibility.Visible)
                {
                    var dataPoint = visualPoint.DataPoint;
                    if (dataPoint.CollectionIndex >= 0)
                    {
                        PaletteEntry? entry = this.GetPaletteEntry(dataPoint);
                        if (entry != null)
                        {
                            this.ApplyPaletteToDefaultVisual(visualPoint, entry.Value);
                        }
                        else
                        {
                            // With no palette entry the visual is cleared, so it does not keep a
                            // brush from an earlier palette pass.
                            this.ClearPaletteFromDefaultVisual(visualPoint);
                        }
                    }
                }
            }
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new BarSeriesDataSource();
        }

        internal override List<Point> GetPresenterConnectorPoints(Telerik.Charting.DataPoint dataPoint)
        {
            // These four edge midpoints of the bar's slot are the candidate start points in the
            // connector fallback.
            return RadRect.GenerateFourMiddlePositions(dataPoint.layoutSlot);
        }

        protected internal override List<Point> GetLabelConnector(ChartSeriesLabelPositionInfo info)
        {
            return GetBarLabelConnectorsPoints(this, info);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled yields no peer, AutomationAndEye uses the base peer, and any other mode
            // gets a bar-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.AutomationAndEye:
                    return base.OnCreateAutomationPeer();
                default:
                    return new BarSeriesAutomationPeer(this);
            }
        }

        private static void OnPaletteModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            BarSeries instance = (BarSeries)target;
            // The cache is updated before the palette is invalidated, so the next ApplyPaletteCore
            // sees the new mode.
            instance.paletteModeCache = (SeriesPaletteMode)args.NewValue;
            instance.InvalidatePalette();
        }

        private static void OriginValueChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            BarSeries instance = (BarSeries)target;

            // This is the only place the model's origin is set from the property.
            instance.model.OriginValue = (double)args.NewValue;
        }

        /// <summary>
        /// Succeeds when the bar center's Y lies inside the label's vertical span, bounds included.
        /// It then picks the closest pair among the bar's left and right edges and the label's left
        /// and right edges at that Y. For example, a bar spanning X 0..50 with center Y 20 and a
        /// label spanning X 60..90, Y 10..30 give (50,20) and (60,20).
        /// </summary>
        private static bool TryGetHorizontalLineBetweenRects(RadRect pointMark, RadRect label, out Point point1, out Point point2)
        {
            Point point = pointMark.Center.ToPoint();
            if (label.Y <= point.Y && point.Y <= label.Bottom)
            {
                var points1 = new List<Point>();
                points1.Add(new Point(pointMark.X, point.Y));
                points1.Add(new Point(pointMark.Right, point.Y));
                var points2 = new List<Point>();
                points2.Add(new Point(label.X, point.Y));
                points2.Add(new Point(label.Right, point.Y));
                RadMath.FindClosestPoints(points1, points2, out point1, out point2);
                return true;
            }
            else
            {
                // On failure the outputs are zero points, which the caller ignores.
                point1 = new Point();
                point2 = new Point();
                return false;
            }
        }

        /// <summary>
        /// Same as the horizontal case with the axes swapped: it needs the bar center's X to lie
        /// inside the label's horizontal span, then joins the nearest top or bottom edges at that
        /// X.
        /// </summary>
        private static bool TryGetVerticalLineBetweenRects(RadRect pointMark, RadRect label, out Point point1, out Point point2)
        {
            Point point = pointMark.Center.ToPoint();
            if (label.X <= point.X && point.X <= label.Right)
            {
                var points1 = new List<Point>();
                points1.Add(new Point(point.X, pointMark.Y));
                points1.Add(new Point(point.X, pointMark.Bottom));
                var points2 = new List<Point>();
                points2.Add(new Point(point.X, label.Y));
                points2.Add(new Point(point.X, label.Bottom));
                RadMath.FindClosestPoints(points1, points2, out point1, out point2);
                return true;
            }
            else
            {
                point1 = new Point();
                point2 = new Point();
                return false;
            }
        }


        /// <summary>
        /// Identifies the <see cref="LegendSettings"/> property.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty =
            DependencyProperty.Register("LegendSettings", typeof(ChartLegendSettings), typeof(BarSeries), new PropertyMetadata(OnLegendSettingsChanged));

        /// <summary>
        /// Gets or sets the legend related options.
        /// </summary>
        public ChartLegendSettings LegendSettings
        {
            get
            {
                // Returns the helper's settings rather than the raw property value;
                // OnLegendSettingsChanged keeps the two in step.
                return this.LegendSettingsInternal;
            }
            set
            {
                this.SetValue(LegendSettingsProperty, value);
            }
        }

        internal override ChartLegendSettings LegendSettingsInternal
        {
            get
            {
                return this.legendHelper.LegendSettings;
            }
        }

        internal override IEnumerable<LegendItem> EnumerateLegendItems()
        {
            foreach (LegendItem item in this.legendHelper.EnumerateLegendItems())
            {
                yield return item;
            }
        }

        /// <summary>
        /// When the palette or the legend works per data point, the helper handles hover opacity
        /// for each item; otherwise the base handles the whole series.
        /// </summary>
        internal override void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
            if (this.paletteModeCache == SeriesPaletteMode.DataPoint || this.legendHelper.LegendSettings is DataPointLegendSettings)
            {
                this.legendHelper.UpdateOpacity(isAtLeastOneSeriesHovered);
            }
            else
            {
                base.UpdateOpacity(isAtLeastOneSeriesHovered);
            }
        }

        internal override void UpdateLegendSettings(string propertyName)
        {
            base.UpdateLegendSettings(propertyName);

            // A null property name means everything changed, so both titles and marker geometries
            // are refreshed.
            if (propertyName == null || propertyName == "TitleBinding")
            {
                this.legendHelper.UpdateLegendTitles();
            }

            if (propertyName == null || propertyName == "MarkerGeometry")
            {
                this.legendHelper.UpdateLegendMarkerGeometries();
            }
        }

        internal override void UpdateLegendBrushes()
        {
            this.legendHelper.UpdateLegendBrushes();
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            // The order is: dispose the old brush binders, let the base rebuild the visuals, then
            // create the legend brushes again.
            this.legendHelper.DisposeBrushBinders();

            base.UpdateUICore(context);
            this.UpdateLegendBrushes();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // The helper sees mouse enter and mouse leave before the base handling runs.
            this.legendHelper.OnMouseEnter(e);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.legendHelper.OnMouseLeave();
            base.OnMouseLeave(e);
        }

        private static void OnLegendSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Reassigning the same settings object does nothing.
            if (args.OldValue == args.NewValue)
            {
                return;
            }

            var series = target as BarSeries;

            // The helper is updated first, so LegendSettingsInternal already returns the new value
            // when the base notification runs.
            series.legendHelper.LegendSettings = args.NewValue as ChartLegendSettings;
            series.OnLegendSettingsChanged(args.OldValue as ChartLegendSettings, args.NewValue as ChartLegendSettings);
        }

        /// <summary>
        /// Invalidates the chart's legend items only while the series is attached to a chart and
        /// the legend lists data points; a per-series legend does not change when points are added
        /// or removed.
        /// </summary>
        private void OnDataPointsModified(object sender, EventArgs args)
        {
            if (this.chart != null)
            {
                if (this.paletteModeCache == SeriesPaletteMode.DataPoint || this.legendHelper.LegendSettings is DataPointLegendSettings)
                {
                    this.chart.InvalidateLegendItems();
                }
            }
        }
    }
}
