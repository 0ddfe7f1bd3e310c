/*
 * Draws a pie chart series: each non-empty PieDataPoint gets a pooled PieSegment path, positioned
 * by a PieUpdateContext that UpdateUICore rebuilds from the chart area and zoom before the
 * segments update. Slice brushes come from the chart palette only when no slice styles or selector
 * are set. Legend items are bound to each slice path's Fill and Stroke. Label rectangles are
 * collected per point in LabelPositionInfoList. Each label then gets a connector polyline chosen
 * from several geometric candidates to avoid other labels and connectors, drawn as pooled Paths in
 * a separate canvas, while slice hover drives legend hover flags and the opacity of slices, labels
 * and connectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a circular chart where the elements are slices of a pie that are used to compare 
    /// items against each other by having the arc length represent the magnitude of the element.
    /// </summary>
    public class PieSeries : ChartSeries
    {
        /// <summary>
        /// Thresholds compared against 360 minus the normalized mid angle in the static
        /// CalculateLabelRect, which picks how a label is anchored to its point when the label
        /// margin is negative.
        /// </summary>
        internal const int Angle45 = 45;
        internal const int Angle75 = 75;
        internal const int Angle105 = 105;
        internal const int Angle135 = 135;
        internal const int Angle255 = 255;
        internal const int Angle225 = 225;
        internal const int Angle285 = 285;
        internal const int Angle315 = 315;

        private const double ArcPadding = 2;
        private const double DefaultRadiusFactor = 1.0;
        private const double DefaultSelectionOffset = 0.15;

        /// <summary>
        /// Canvas that holds every connector Path; UpdateUICore adds it to the render surface once
        /// connector settings exist, and UpdateClip clips it to the plot area separately from the
        /// series.
        /// </summary>
        internal Canvas labelConnectorsContainer;
        /// <summary>
        /// Pool of connector paths reused by position in ArrangeLabelConnectors; paths past the
        /// last one drawn are collapsed rather than removed.
        /// </summary>
        private List<Path> labelConnectorPaths;

        /// <summary>
        /// While this is null, EnumerateLegendItems yields nothing, so the series adds no per-slice
        /// legend items.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty = DependencyProperty.Register("LegendSettings", typeof(DataPointLegendSettings), typeof(PieSeries), new PropertyMetadata(null, OnLegendSettingsChanged));

        /// <summary>
        /// Copy of LegendSettings written by the change callback; the property getter and the
        /// legend code read it instead of calling GetValue.
        /// </summary>
        private DataPointLegendSettings legendSettingsCache;

        /// <summary>
        /// Connector chosen for each label by PrepareLabelConnectors, keyed by the position info
        /// instance; GetLabelConnector reads it and falls back to computing a connector for labels
        /// not in it.
        /// </summary>
        private Dictionary<ChartSeriesLabelPositionInfo, PieLabelConnectorInfo> labelInfoToConnectorInfoDict =
            new Dictionary<ChartSeriesLabelPositionInfo, PieLabelConnectorInfo>();

        /// <summary>
        /// Style applied to every slice when SliceStyleSelector is null and SliceStyles is empty.
        /// </summary>
        public static readonly DependencyProperty DefaultSliceStyleProperty =
            DependencyProperty.Register("DefaultSliceStyle", typeof(Style), typeof(PieSeries), new PropertyMetadata(null, OnDefaultSliceStyleChanged));

        public static readonly DependencyProperty ValueBindingProperty =
            DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(PieSeries), new PropertyMetadata(null, OnValueBindingChanged));

        /// <summary>
        /// Registered without a default value, so it starts as null; its callback only updates the
        /// cache and does not invalidate the series.
        /// </summary>
        public static readonly DependencyProperty SliceStyleSelectorProperty =
            DependencyProperty.Register("SliceStyleSelector", typeof(StyleSelector), typeof(PieSeries), new PropertyMetadata(OnSliceStyleSelectorChanged));

        public static readonly DependencyProperty RadiusFactorProperty =
            DependencyProperty.Register("RadiusFactor", typeof(double), typeof(PieSeries), new PropertyMetadata(1.0, OnRadiusFactorChanged));

        /// <summary>
        /// Fraction of the radius by which a selected slice is pushed out; with 0.15 and radius 100
        /// its arc end point lies 115 from the center (see GetArcEndPoint).
        /// </summary>
        public static readonly DependencyProperty SelectedPointOffsetProperty =
            DependencyProperty.Register("SelectedPointOffset", typeof(double), typeof(PieSeries), new PropertyMetadata(DefaultSelectionOffset, OnSelectedPointOffsetChanged));

        /// <summary>
        /// Slice visuals indexed by position among non-empty points, not by data point index;
        /// entries past the current count stay collapsed with a null point.
        /// </summary>
        private List<PieSegment> segments;
        private ObservableCollection<Style> sliceStyles;
        private Telerik.Charting.PieSeriesModel model;
        private List<LegendBrushBinder> brushBinders = new List<LegendBrushBinder>();
        private StyleSelector sliceStyleSelectorCache;
        private double selectedPointOffsetCache = DefaultSelectionOffset;
        private Style defaultSliceStyleCache;
        /// <summary>
        /// Rebuilt on each UpdateUICore; label placement and every connector builder read its
        /// Center and Radius, so they rely on a prior UI update having set it.
        /// </summary>
        private PieUpdateContext updateContext;

        /// <summary>
        /// Shapes a label connector can take; HandleClusterInfos checks the chosen kind to switch
        /// the remaining labels of a band to arc-based shapes.
        /// </summary>
        private enum PieLabelConnectorType
        {
            Default, CenterLineToLabelSlot, CenterLineToLabelMidLine,
            CenterLineToWrapperEllipse, ArcPointToMidPointToLabelMidPoint, ArcPointToLabelMidPoint,
        }

        /// <summary>
        /// Connector polyline with its kind and total length, which GetLabelConnectorInfo compares
        /// using a 40 unit tolerance.
        /// </summary>
        private class PieLabelConnectorInfo
        {
            internal PieLabelConnectorInfo(List<Point> connector, PieLabelConnectorType connectorType)
            {
                this.Connector = connector;
                this.ConnectorType = connectorType;
                this.ConnectorLength = CalculateConnectorLength(connector);
            }

            /// <summary>
            /// Sums the lengths of consecutive segments: for (0,0), (3,4), (3,10) it returns 5 + 6
            /// = 11, and a list with fewer than two points gives 0.
            /// </summary>
            private static double CalculateConnectorLength(List<Point> connector)
            {
                double length = 0;
                for (int i = 0; i < connector.Count - 1; ++i)
                {
                    length += RadMath.GetPointDistance(connector[i].X, connector[i + 1].X, connector[i].Y, connector[i + 1].Y);
                }

                return length;
            }

            internal List<Point> Connector;
            internal PieLabelConnectorType ConnectorType;
            internal double ConnectorLength;
        }

        static PieSeries()
        {
            // Makes the series look up its default template under its own type key.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PieSeries), new FrameworkPropertyMetadata(typeof(PieSeries)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PieSeries"/> class.
        /// </summary>
        public PieSeries()
        {
            this.model = new Telerik.Charting.PieSeriesModel();
            this.segments = new List<PieSegment>();
            this.sliceStyles = new ObservableCollection<Style>();
            // Any change to SliceStyles invalidates the series so the styles get applied again.
            this.sliceStyles.CollectionChanged += this.OnSegmentStylesChanged;
            this.labelConnectorsContainer = new Canvas();
            // Connector paths carry the same tag; Z-index 10 puts the connector canvas above slice
            // paths left at the default index in the same panel.
            this.labelConnectorsContainer.Tag = LabelConnectorsTag;
            Panel.SetZIndex(this.labelConnectorsContainer, 10);
            this.labelConnectorPaths = new List<Path>();
        }

        /// <summary>
        /// Gets or sets the default slice style of the <see cref="PieSeries"/>.
        /// </summary>
        public Style DefaultSliceStyle
        {
            get
            {
                // Reads the cache set by OnDefaultSliceStyleChanged rather than the dependency
                // property itself.
                return this.defaultSliceStyleCache;
            }
            set
            {
                this.SetValue(PieSeries.DefaultSliceStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected point's offset from the center of the circle.
        /// </summary>
        public double SelectedPointOffset
        {
            get
            {
                return this.selectedPointOffsetCache;
            }
            set
            {
                this.SetValue(PieSeries.SelectedPointOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="DataPointBinding" />, which is used to bind the visual segments to a property on the data points.
        /// </summary>
        /// <remarks>By default the index of the data points in their collection is used to bind to the visual.</remarks>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding ValueBinding
        {
            get
            {
                return this.GetValue(PieSeries.ValueBindingProperty) as DataPointBinding;
            }
            set
            {
                this.SetValue(PieSeries.ValueBindingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the style selector that can be used to programmatically select a <see cref="Style" />
        /// for each of the visual segments of the series based on the data item the segments represent.
        /// </summary>
        public StyleSelector SliceStyleSelector
        {
            get
            {
                return this.sliceStyleSelectorCache;
            }
            set
            {
                this.SetValue(PieSeries.SliceStyleSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value between 0 and 1 representing how much the pie should grow in its bounding box and represent its relative value to other sectors in the series. The default value is 1.
        /// </summary>
        public double RadiusFactor
        {
            get
            {
                return (double)this.GetValue(PieSeries.RadiusFactorProperty);
            }
            set
            {
                this.SetValue(PieSeries.RadiusFactorProperty, value);
            }
        }

        /// <summary>
        /// Gets a collection of the underlying data points that belong to this <see cref="PieSeries"/>.
        /// </summary>
        public ElementCollection<PieDataPoint> DataPoints
        {
            get
            {
                return model.DataPoints;
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="Style"/> instances that can be assigned to the visual sectors of the series.
        /// </summary>
        public ObservableCollection<Style> SliceStyles
        {
            get
            {
                return sliceStyles;
            }
        }

        /// <summary>
        /// Gets or sets the angle from which the chart will start to draw and to which it will draw.
        /// </summary>
        public AngleRange AngleRange
        {
            get
            {
                return this.model.Range;
            }
            set
            {
                // An equal range returns early, so assigning the same value causes no relayout.
                if (this.model.Range == value)
                {
                    return;
                }

                // The model owns the range; the series only forwards it and invalidates so slices
                // are recomputed.
                this.model.Range = value;
                this.Invalidate();
            }
        }

        internal override string Family
        {
            get
            {
                // Family key passed to the chart palette in ApplyPaletteCore when fetching slice
                // colors.
                return "Pie";
            }
        }

        internal override ChartSeriesModel Model
        {
            get
            {
                return this.model;
            }
        }

        internal List<PieSegment> Segments
        {
            get
            {
                return this.segments;
            }
        }

        /// <summary>
        /// Gets or sets a format string, which is used to format the text label of each of the pie segments.
        /// </summary>
        public string LabelFormat
        {
            get
            {
                return this.model.LabelFormat;
            }

            set
            {
                this.model.LabelFormat = value;
            }
        }

        /// <summary>
        /// Called when a template is applied to the series.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // A new template brings a new render surface, so the old segment list is dropped and
            // GetSegment creates and adds fresh paths on the next update.
            this.segments.Clear();
            base.OnApplyTemplate();
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new PieSeriesDataSource();
        }

        internal override void OnDataPointSelectionChanged(DataPoint point)
        {
            // Marks the palette as not applied so colors are picked again, letting the selection
            // palette take effect; a selected slice is pushed out by SelectedPointOffset and a
            // deselected one returns to the center.
            this.isPaletteApplied = false;
            (point as PieDataPoint).OffsetFromCenter = point.isSelected ? this.selectedPointOffsetCache : 0;
        }

        internal override void InitDataBinding()
        {
            // ValueBinding is copied into the data source before base binding runs, since
            // OnValueBindingChanged skips this until the template is applied.
            PieSeriesDataSource source = this.dataSource as PieSeriesDataSource;
            source.ValueBinding = this.ValueBinding;
            base.InitDataBinding();
            this.UpdateLegendTitles();
        }

        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            // Sampled points get their values merged by GetValueAggregateFunction, which averages
            // by default.
            return new PieSeriesSamplingDataSource(chartDataSource, this)
            {
                ValueBinding = this.ValueBinding,
                ValueSamplingFunction = this.GetValueAggregateFunction(),
            };
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            // Without a render surface there is nowhere to add slice paths, and GetSegment would
            // have no panel to add new ones to.
            if (this.renderSurface == null)
            {
                return;
            }

            // The pie bounds are the chart area slot scaled by the zoom factors, so zooming in
            // enlarges the pie.
            RadSize availableSize = new RadSize(this.chart.chartArea.layoutSlot.Width * chart.zoomCache.Width, this.chart.chartArea.layoutSlot.Height * chart.zoomCache.Height);
            // The context is built before UpdateSegments and the base update, because slice
            // geometry and label placement both read its center and radius.
            this.updateContext = this.GetUpdateContext(availableSize);
            this.UpdateSegments();
            base.UpdateUICore(context);

            // The connector canvas is attached once, only when connector settings exist;
            // DisconnectIfChildOfAnotherCanvas detaches it from a canvas that still holds it.
            if (this.labelConnectorsSettingsCache != null
                && this.renderSurface != null
                && this.labelConnectorsContainer.Parent != this.renderSurface)
            {
                this.renderSurface.Children.Add(this.labelConnectorsContainer.DisconnectIfChildOfAnotherCanvas());
            }

            // Legend entries are rebuilt whenever this series' own legend items differ from those
            // the chart holds for it.
            if (this.chart != null && !this.AreLegendItemsInSync())
            {
                this.chart.InvalidateLegendItems();
            }
        }

        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();
            ChartPalette palette;
            // The chart palette is consulted only when neither SliceStyles nor SliceStyleSelector
            // is set; otherwise the slice style alone decides the brushes.
            bool useChartLevelStyle = this.sliceStyles.Count == 0 && this.sliceStyleSelectorCache == null;
            for (int i = 0; i < this.segments.Count; i++)
            {
                PieSegment segment = this.segments[i];
                PaletteEntry? entry = null;
                // Collapsed segments are unused pool entries with no point and are skipped.
                if (segment.Path.Visibility != Visibility.Collapsed)
                {
                    if (useChartLevelStyle)
                    {
                        palette = this.chart.Palette;
                        // A selected slice takes its colors from the selection palette when one is
                        // set, otherwise from the normal palette.
                        if (segment.point.isSelected && this.chart.SelectionPalette != null)
                        {
                            palette = this.chart.SelectionPalette;
                        }

                        // The entry is picked by the point's index in its collection, so colors
                        // follow the data order even where empty points leave no segment.
                        if (palette != null && segment.point.CollectionIndex >= 0)
                        {
                            entry = palette.GetEntry(this.Family, segment.point.CollectionIndex);
                        }
                    }

                    if (entry != null)
                    {
                        segment.Path.Fill = entry.Value.Fill;
                        segment.Path.Stroke = entry.Value.Stroke;
                    }
                    else
                    {
                        // Only a local Brush is cleared, letting the slice style supply Fill and
                        // Stroke again; a local value that is not a Brush, such as a binding
                        // expression, is left in place.
                        if (segment.Path.ReadLocalValue(Shape.FillProperty) is Brush)
                        {
                            segment.Path.ClearValue(Shape.FillProperty);
                        }

                        if (segment.Path.ReadLocalValue(Shape.StrokeProperty) is Brush)
                        {
                            segment.Path.ClearValue(Shape.StrokeProperty);
                        }
                    }

                    // The style is set after the brushes; a local brush set from the palette
                    // outranks the style's setters.
                    this.UpdateSegmentStyle(segment.point as PieDataPoint, segment, segment.point.CollectionIndex);
                }
            }
        }

        internal override void UpdateClip()
        {
            base.UpdateClip();

            if (this.chart != null)
            {
                // Connectors live in their own canvas, so the plot area clip must be applied to it
                // separately.
                this.chart.ApplyPlotAreaClip(this.labelConnectorsContainer, this.ClipToPlotArea);
            }
        }

        internal virtual PieUpdateContext SetupUpdateContext(RadSize availableSize, Size updatedAvailableSize, PieUpdateContext context)
        {
            // Diameter is the smaller side of the reduced size times RadiusFactor: a 340 by 255
            // size with factor 1 gives diameter 255 and radius 127.5.
            context.Diameter = Math.Min(updatedAvailableSize.Width, updatedAvailableSize.Height) * this.RadiusFactor;
            context.Radius = context.Diameter / 2.0;
            // The center is taken from the full available size and rounded to whole units: 404 by
            // 304 gives (202, 152).
            context.Center = new Point((int)(availableSize.Width / 2.0 + 0.5), (int)(availableSize.Height / 2.0 + 0.5));
            context.StartAngle = this.model.Range.StartAngle;
            context.ArcSize = new Size(context.Radius, context.Radius);
            context.LegendTitleBinding = (this.legendSettingsCache != null) ? this.legendSettingsCache.TitleBinding : null;
            context.MarkerGeometry = (this.legendSettingsCache != null) ? this.legendSettingsCache.MarkerGeometry : null;
            context.SweepDirection = this.AngleRange.SweepDirection;

            // For a counterclockwise sweep the start angle is negated, mirroring where drawing
            // begins.
            if (context.SweepDirection == System.Windows.Media.SweepDirection.Counterclockwise)
            {
                context.StartAngle = -context.StartAngle;
            }

            return context;
        }

        /// <summary>
        /// Overridable factory used by GetUpdateContext; SetupUpdateContext then fills the returned
        /// instance.
        /// </summary>
        internal virtual PieUpdateContext CreateUpdateContext()
        {
            return new PieUpdateContext();
        }

        /// <summary>
        /// Overridable factory used by GetSegment when the pool has no free segment.
        /// </summary>
        internal virtual PieSegment CreateSegment()
        {
            return new PieSegment();
        }

        protected virtual ChartAggregateFunction GetValueAggregateFunction()
        {
            return new ChartAverageFunction();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic the generic series peer, and any other mode the
            // pie-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new PieSeriesAutomationPeer(this);
            }
        }

        private static void OnDefaultSliceStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PieSeries series = target as PieSeries;
            // The getter reads this cache, so it is written before the invalidation relayouts the
            // slices.
            series.defaultSliceStyleCache = args.NewValue as Style;
            series.Invalidate();
        }

        private static void OnSelectedPointOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PieSeries series = target as PieSeries;
            // Takes effect through OnDataPointSelectionChanged, which reads this cache when a
            // point's selection changes.
            series.selectedPointOffsetCache = (double)args.NewValue;
            series.Invalidate();
        }

        private static void OnValueBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PieSeries series = target as PieSeries;
            // Skipped before the template is applied; InitDataBinding copies ValueBinding into the
            // data source later.
            if (series.IsTemplateApplied)
            {
                PieSeriesDataSource source = series.dataSource as PieSeriesDataSource;
                source.ValueBinding = args.NewValue as DataPointBinding;

                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as PieSeriesSamplingDataSource).ValueBinding = args.NewValue as DataPointBinding;
                }
            }
        }

        private static void OnSliceStyleSelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PieSeries series = target as PieSeries;
            // Only the cache changes here; the selector is used the next time ApplyPaletteCore
            // runs.
            series.sliceStyleSelectorCache = args.NewValue as StyleSelector;
        }

        private static void OnLegendSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Reassigning the same instance is ignored, so the base handler is not run again.
            if (args.OldValue == args.NewValue)
            {
                return;
            }
            var series = target as PieSeries;
            series.legendSettingsCache = args.NewValue as DataPointLegendSettings;
            series.OnLegendSettingsChanged((DataPointLegendSettings)args.OldValue, series.legendSettingsCache);
        }

        private static void OnRadiusFactorChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PieSeries series = target as PieSeries;
            series.Invalidate();
        }

        internal override void UpdateLegendSettings(string propertyName)
        {
            base.UpdateLegendSettings(propertyName);

            // A null property name means the whole settings object changed, so markers, legend
            // items and titles are all refreshed.
            if (propertyName == null || propertyName == "MarkerGeometry")
            {
                // have a legendSettingsCache, update the legend markers
                if (this.LegendSettings != null)
                {
                    this.UpdateLegendMarkerGeometries();
                }
            }

            if (propertyName == null && this.chart != null)
            {
                this.chart.InvalidateLegendItems();
            }

            if (propertyName == null || propertyName == "TitleBinding")
            {
                this.UpdateLegendTitles();
            }
        }

        private void UpdateLegendMarkerGeometries()
        {
            // A null cache clears the marker geometry on each item, though EnumerateLegendItems
            // yields none in that case.
            var newMarkerGeometry = this.legendSettingsCache != null ? this.legendSettingsCache.MarkerGeometry : null;

            foreach (var legendItem in this.EnumerateLegendItems())
            {
                legendItem.MarkerGeometry = newMarkerGeometry;
            }
        }

        /// <summary>
        /// Gets or sets the legend settings for the PieSeries.
        /// </summary>
        public DataPointLegendSettings LegendSettings
        {
            get
            {
                return this.legendSettingsCache;
            }
            set
            {
                this.SetValue(PieSeries.LegendSettingsProperty, value);
            }
        }

        internal void UpdateLegendTitle(PieDataPoint pieDataPoint)
        {
            // A null title binding is passed on to LegendHelper when no legend settings are set.
            var titleBinding = this.LegendSettings != null ? this.LegendSettings.TitleBinding : null;
            // Linear search for the segment showing this point; a point with no segment, such as
            // an empty one, is ignored.
            PieSegment segment = this.segments.FirstOrDefault(s => s.point == pieDataPoint);
            if (segment != null)
            {
                LegendHelper.UpdateLegendTitle(segment.LegendItem, segment.point, titleBinding);
            }
        }

        internal void UpdateLegendTitles()
        {
            var titleBinding = this.LegendSettings != null ? this.LegendSettings.TitleBinding : null;
            foreach (var segment in this.segments)
            {
                // Unused pool entries and empty points keep whatever title they had.
                if (segment.point != null && !segment.point.isEmpty)
                {
                    LegendHelper.UpdateLegendTitle(segment.LegendItem, segment.point, titleBinding);
                }
            }
        }

        internal override IEnumerable<LegendItem> EnumerateLegendItems()
        {
            if (this.legendSettingsCache == null)
            {
                yield break;
            }

            foreach (var segment in this.segments)
            {
                // Pool entries past the non-empty points have a null point and no legend item to
                // report.
                if (segment.point == null)
                {
                    continue;
                }

                yield return segment.LegendItem;
            }

        }

        internal override void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
            // Without a RadPieChart the hover mode stays None.
            PieChartHoverMode hoverMode = PieChartHoverMode.None;
            RadPieChart chart = this.chart as RadPieChart;
            if (chart != null)
            {
                hoverMode = chart.HoverMode;
            }

            foreach (var segment in this.segments)
            {
                if (segment.point == null)
                {
                    continue;
                }

                // Opacity is derived per slice from its legend item's hover state and the chart's
                // hover mode.
                var opacity = LegendHelper.GetOpacity(segment.LegendItem, hoverMode, isAtLeastOneSeriesHovered);
                // update the actual segment
                if (isAtLeastOneSeriesHovered)
                {
                    segment.Path.Opacity = opacity;
                }
                else
                {
                    segment.Path.ClearValue(Path.OpacityProperty);
                }

                // update labels
                foreach (FrameworkElement label in this.GetDataPointLabels(segment.point))
                {
                    if (isAtLeastOneSeriesHovered)
                    {
                        label.Opacity = opacity;
                    }
                    else
                    {
                        label.ClearValue(FrameworkElement.OpacityProperty);
                    }
                }

                // update label connectors
                foreach (var connectorPath in this.labelConnectorPaths)
                {
                    // Connectors are matched to slices through the DataContext assigned in
                    // ArrangeLabelConnectors; collapsed pool paths have a null DataContext and
                    // never match.
                    if (connectorPath.DataContext == segment.point)
                    {
                        if (isAtLeastOneSeriesHovered)
                        {
                            connectorPath.Opacity = opacity;
                        }
                        else
                        {
                            connectorPath.ClearValue(Path.OpacityProperty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a connector for every label: labels are split into four 90 degree bands by mid
        /// angle, each band is ordered by slice start angle and solved as one cluster, so
        /// connectors are checked for crossings only within their band while label overlap is
        /// checked against all labels.
        /// </summary>
        internal void PrepareLabelConnectors()
        {
            this.labelInfoToConnectorInfoDict.Clear();

            var angles = LabelPositionInfoList.Select(info => new
            {
                Info = info,
                Angle = PieChartSmartLabelsStrategy.GetMidAngle(info)
            });

            List<ChartSeriesLabelPositionInfo> q1 = new List<ChartSeriesLabelPositionInfo>();
            List<ChartSeriesLabelPositionInfo> q2 = new List<ChartSeriesLabelPositionInfo>();
            List<ChartSeriesLabelPositionInfo> q3 = new List<ChartSeriesLabelPositionInfo>();
            List<ChartSeriesLabelPositionInfo> q4 = new List<ChartSeriesLabelPositionInfo>();

            // Only upper bounds are tested, so a negative mid angle lands in the first band and
            // one of 360 or more in the fourth; 45 goes to the first band and 200 to the third.
            foreach (var a in angles)
            {
                if (a.Angle < 90)
                {
                    q1.Add(a.Info);
                }
                else if (a.Angle < 180)
                {
                    q2.Add(a.Info);
                }
                else if (a.Angle < 270)
                {
                    q3.Add(a.Info);
                }
                else
                {
                    q4.Add(a.Info);
                }
            }

            // Bands alternate between descending and ascending start angle; the order matters
            // because in the first pass each label is checked only against connectors already
            // chosen for labels before it.
            q1 = q1.OrderByDescending(info => ((PieDataPoint)info.DataPoint).startAngle).ToList();
            q2 = q2.OrderBy(info => ((PieDataPoint)info.DataPoint).startAngle).ToList();
            q3 = q3.OrderByDescending(info => ((PieDataPoint)info.DataPoint).startAngle).ToList();
            q4 = q4.OrderBy(info => ((PieDataPoint)info.DataPoint).startAngle).ToList();

            this.HandleClusterInfos(q1);
            this.HandleClusterInfos(q2);
            this.HandleClusterInfos(q3);
            this.HandleClusterInfos(q4);
        }

        /// <summary>
        /// Runs the cluster twice over one shared list: the first pass checks each label only
        /// against earlier choices, while the second starts each label from its first-pass choice
        /// and tests it against all others, later ones included.
        /// </summary>
        private void HandleClusterInfos(List<ChartSeriesLabelPositionInfo> clusterInfos)
        {
            var connectors = new List<PieLabelConnectorInfo>();
            this.HandleClusterInfos(clusterInfos, connectors);
            this.HandleClusterInfos(clusterInfos, connectors);
        }

        private void HandleClusterInfos(List<ChartSeriesLabelPositionInfo> clusterInfos, List<PieLabelConnectorInfo> connectors)
        {
            // Once a label takes the ArcPointToMidPointToLabelMidPoint shape, every later label in
            // this pass tries the two arc-based shapes first.
            bool arcMidPointConnectorStrategyUsed = false;
            for (int i = 0; i < clusterInfos.Count; ++i)
            {
                PieLabelConnectorInfo connectorStartingAtCurrentPieSlice = null;
                if (i < connectors.Count)
                {
                    connectorStartingAtCurrentPieSlice = connectors[i];
                }

                var connectorInfos = this.EnumerateAllConnectorInfos(clusterInfos[i]);
                // The connector this label got in the previous pass becomes the first candidate;
                // on the first pass it is null and gets skipped.
                connectorInfos = Prepend(connectorStartingAtCurrentPieSlice, connectorInfos);
                if (arcMidPointConnectorStrategyUsed)
                {
                    // Because each Prepend goes in front, the order becomes
                    // ArcPointToLabelMidPoint, then ArcPointToMidPointToLabelMidPoint, then the
                    // previous choice.
                    connectorInfos = Prepend(GetArcPointToMidPointToLabelMidPointConnector(clusterInfos[i]), connectorInfos);
                    connectorInfos = Prepend(GetArcPointToLabelMidPointConnector(clusterInfos[i]), connectorInfos);
                }

                PieLabelConnectorInfo connectorInfo = null;
                foreach (var current in connectorInfos)
                {
                    if (current == null)
                    {
                        continue;
                    }

                    // A candidate is accepted when it crosses no other label's final slot and no
                    // other connector in the cluster; the label's own index is skipped so its
                    // previous choice cannot collide with itself.
                    if (!ConnectorOverlapsAnyLabel(current.Connector, this.LabelPositionInfoList, clusterInfos[i])
                        && !ConnectorIntersectsAnyConnectors(current.Connector, connectors, i))
                    {
                        connectorInfo = current;
                        break;
                    }
                }

                // If every candidate collides, the first non-null one is used; connectorInfos is
                // lazy, so this runs the builders again from the start, and GetLabelConnectorInfo
                // never yields null, so a match always exists.
                if (connectorInfo == null)
                {
                    connectorInfo = connectorInfos.First(r => r != null);
                }

                this.labelInfoToConnectorInfoDict[clusterInfos[i]] = connectorInfo;
                // In the second pass this label's slot is overwritten; in the first pass the list
                // grows by one.
                if (i < connectors.Count)
                {
                    connectors[i] = connectorInfo;
                }
                else
                {
                    connectors.Add(connectorInfo);
                }

                if (!arcMidPointConnectorStrategyUsed)
                {
                    // The flag only turns on and stays on for the rest of this pass.
                    arcMidPointConnectorStrategyUsed = (connectorInfo.ConnectorType == PieLabelConnectorType.ArcPointToMidPointToLabelMidPoint);
                }
            }
        }

        /// <summary>
        /// Tests each segment of the connector against each segment of every other connector,
        /// stopping at the first crossing; a connector with fewer than two points has no segments
        /// and never intersects.
        /// </summary>
        private static bool ConnectorIntersectsAnyConnectors(List<Point> connector, List<PieLabelConnectorInfo> connectorInfos, int skipIndex)
        {
            for (int i = connectorInfos.Count - 1; i >= 0; --i)
            {
                if (i != skipIndex)
                {
                    var otherConnector = connectorInfos[i].Connector;
                    for (int j = 0; j < otherConnector.Count - 1; ++j)
                    {
                        for (int k = 0; k < connector.Count - 1; ++k)
                        {
                            Point start = connector[k];
                            if (RadLine.LinesIntersect(start.X, connector[k].Y, connector[k + 1].X, connector[k + 1].Y, otherConnector[j].X,
                                                            otherConnector[j].Y, otherConnector[j + 1].X, otherConnector[j + 1].Y))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        private static bool ConnectorOverlapsAnyLabel(List<Point> connector, List<ChartSeriesLabelPositionInfo> infos, ChartSeriesLabelPositionInfo skipInfo)
        {
            for (int i = 0; i < infos.Count; ++i)
            {
                // The label that owns the connector is skipped, since its connector always ends on
                // its own slot.
                if (infos[i] != skipInfo && ConnectorOverlapsLabel(connector, infos[i].FinalLayoutSlot))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ConnectorOverlapsLabel(List<Point> connector, RadRect label)
        {
            // Returns true as soon as any segment of the polyline meets the rectangle.
            for (int i = 0; i < connector.Count - 1; ++i)
            {
                Point start = connector[i];
                if (label.IntersectsLineOptimized(start.X, connector[i].Y, connector[i + 1].X, connector[i + 1].Y))
                {
                    return true;
                }
            }

            return false;
        }

        internal override void ArrangeLabelConnectors()
        {
            base.ArrangeLabelConnectors();

            // Connector selection runs after the base arrangement and reads each label's
            // FinalLayoutSlot.
            this.PrepareLabelConnectors();

            int index = 0;
            // Without labels or connector settings nothing is drawn, and the loop after this block
            // collapses the whole pool.
            if (this.ShowLabels && this.labelConnectorsSettingsCache != null)
            {
                foreach (var info in LabelPositionInfoList)
                {
                    // A label that overlaps its own slice's layout slot gets no connector.
                    if (info.DataPoint.layoutSlot.IntersectsWith(info.FinalLayoutSlot))
                    {
                        continue;
                    }

                    // A connector already set on the position info is kept; otherwise the chosen
                    // one is fetched and snapped in place.
                    if (info.Connector == null)
                    {
                        info.Connector = this.GetLabelConnector(info);
                        this.SnapLabelConnector(info.Connector);
                    }

                    if (info.Connector.Count >= 2)
                    {
                        double connectorLineLength = 0;
                        for (int i = 0; i < info.Connector.Count - 1; ++i)
                        {
                            connectorLineLength += RadMath.GetPointDistance(info.Connector[i].X, info.Connector[i + 1].X, info.Connector[i].Y, info.Connector[i + 1].Y);
                        }

                        // Connectors whose summed length is below MinLengthThreshold are not drawn
                        // and take no pool path.
                        if (connectorLineLength < this.labelConnectorsSettingsCache.MinLengthThreshold)
                        {
                            continue;
                        }

                        // The points become one open figure of straight line segments.
                        PathGeometry pathGeometry = new PathGeometry();
                        PathFigure pathFigure = new PathFigure();
                        pathFigure.StartPoint = info.Connector[0];
                        for (int i = 1; i < info.Connector.Count; ++i)
                        {
                            pathFigure.Segments.Add(new LineSegment() { Point = info.Connector[i] });
                        }

                        pathGeometry.Figures.Add(pathFigure);

                        // index counts drawn connectors only, so pool paths are used densely from
                        // the start.
                        Path connectorPath = GetLabelConnectorVisual(index);
                        connectorPath.Visibility = Visibility.Visible;
                        // DataContext ties the path to its point for hover opacity in
                        // UpdateOpacity.
                        connectorPath.DataContext = info.DataPoint;
                        connectorPath.Data = pathGeometry;
                        ++index;
                    }
                }
            }

            // Pool paths past the last drawn one are hidden and unlinked so UpdateOpacity no
            // longer matches them.
            for (; index < labelConnectorPaths.Count; ++index)
            {
                var connectorPath = this.labelConnectorPaths[index];
                connectorPath.Visibility = Visibility.Collapsed;
                connectorPath.DataContext = null;
            }

            if (this.chart != null && ClipToPlotArea)
            {
                RectangleGeometry geometry = new RectangleGeometry();
                geometry.Rect = this.chart.PlotAreaClip.ToRect();
                this.labelConnectorsContainer.Clip = geometry;
            }
        }

        internal override void UpdateLabelConnectors()
        {
            base.UpdateLabelConnectors();
            // Stroke thickness is refreshed on the pooled paths before the connectors are
            // rearranged.
            this.UpdateStrokeThickness(this.labelConnectorPaths);
            this.ArrangeLabelConnectors();
        }

        /// <summary>
        /// Snaps each consecutive pair with the base overload; an inner point is snapped as the end
        /// of one segment and again as the start of the next.
        /// </summary>
        private void SnapLabelConnector(List<Point> connector)
        {
            for (int i = 0; i < connector.Count - 1; ++i)
            {
                Point start = connector[i];
                Point end = connector[i + 1];
                this.SnapLabelConnector(ref start, ref end);
                connector[i] = start;
                connector[i + 1] = end;
            }
        }

        /// <summary>
        /// Returns the pooled path at index or creates, registers and parents a new one; the
        /// connector style is assigned only when a path is created.
        /// </summary>
        private Path GetLabelConnectorVisual(int index)
        {
            if (index < labelConnectorPaths.Count)
            {
                return labelConnectorPaths[index];
            }

            Path labelPath = new Path();
            labelPath.Style = this.labelConnectorsSettingsCache.Style;
            labelPath.Tag = LabelConnectorsTag;
            this.labelConnectorPaths.Add(labelPath);
            this.labelConnectorsContainer.Children.Add(labelPath);
            return labelPath;
        }

        /// <summary>
        /// Preference runs slot, mid line, wrapper ellipse, then arc: a later candidate wins only
        /// when it is more than 40 shorter. With slot 100, a mid line of 70 keeps the slot (70
        /// &gt;= 60), while 50 passes it over; a null ellipse then returns the mid line connector.
        /// </summary>
        private PieLabelConnectorInfo GetLabelConnectorInfo(ChartSeriesLabelPositionInfo info)
        {
            PieLabelConnectorInfo labelConnectorInfo = this.TryGetCenterLineToLabelSlotConnector(info);
            PieLabelConnectorInfo midPointConnector = this.TryGetCenterLineToLabelMidLineConnector(info);
            PieLabelConnectorInfo wrapperEllipseConnector = this.TryGetCenterLineToWrapperEllipseConnector(info);

            if (labelConnectorInfo != null)
            {
                if ((midPointConnector == null || midPointConnector.ConnectorLength >= labelConnectorInfo.ConnectorLength - 40)
                    && (wrapperEllipseConnector == null || wrapperEllipseConnector.ConnectorLength >= labelConnectorInfo.ConnectorLength - 40))
                {
                    return labelConnectorInfo;
                }
            }

            if (midPointConnector != null)
            {
                if (wrapperEllipseConnector == null
                    || wrapperEllipseConnector.ConnectorLength >= midPointConnector.ConnectorLength - 40)
                {
                    return midPointConnector;
                }
            }

            if (wrapperEllipseConnector != null)
            {
                return wrapperEllipseConnector;
            }

            // The straight arc connector is always built, so this method never returns null.
            return this.GetArcPointToLabelMidPointConnector(info);
        }

        /// <summary>
        /// Extends the line from the pie center through the slice's arc end point, takes its
        /// crossing with the label rectangle nearest that point, and yields a straight connector
        /// between them.
        /// </summary>
        private PieLabelConnectorInfo TryGetCenterLineToLabelSlotConnector(ChartSeriesLabelPositionInfo info)
        {
            PieDataPoint pieDataPoint = (PieDataPoint)info.DataPoint;
            Point startConnectorPoint = this.GetArcEndPoint(pieDataPoint);
            double midLineY = info.FinalLayoutSlot.Y + info.FinalLayoutSlot.Height / 2;
            List<Point> intersectionPoints = RadLine.IntersectionPointsOnRectangle_ForLinesProlonged(this.updateContext.Center, startConnectorPoint, info.FinalLayoutSlot);
            if (intersectionPoints.Count == 0)
            {
                return null;
            }

            Point endConnectorPoint;
            RadMath.FindClosestPoints(new List<Point> { startConnectorPoint }, intersectionPoints, out startConnectorPoint, out endConnectorPoint);
            // Rejected when the arc point and the crossing lie on opposite sides of the label's
            // horizontal mid line; a product of exactly zero still passes.
            if ((startConnectorPoint.Y - midLineY) * (endConnectorPoint.Y - midLineY) < 0)
            {
                return null;
            }

            if (!IsCenterLineToLabelSlotConnectorReadable(info, endConnectorPoint))
            {
                return null;
            }

            return new PieLabelConnectorInfo(
                new List<Point> { startConnectorPoint, endConnectorPoint },
                PieLabelConnectorType.CenterLineToLabelSlot);
        }

        /// <summary>
        /// Normalizes the mid angle into 0 to 360 (-30 becomes 330) and rejects an end point on the
        /// left or right edge within 5 of the bottom for angles up to 180, or within 5 of the top
        /// otherwise.
        /// </summary>
        private static bool IsCenterLineToLabelSlotConnectorReadable(ChartSeriesLabelPositionInfo info, Point labelPoint)
        {
            RadRect frame = info.FinalLayoutSlot;
            PieDataPoint pieDataPoint = (PieDataPoint)info.DataPoint;
            double angle = ((pieDataPoint.startAngle + pieDataPoint.sweepAngle / 2d + 360) % 360); /* +360 for reminders to be positive */

            if (angle <= 180)
            {
                if ((labelPoint.X == frame.X || labelPoint.X == frame.Right) && frame.Bottom - 5 < labelPoint.Y)
                { /* Flat vertical connector that is TOO NEAR the bottom of the label slot -> This is not nice */
                    return false;
                }
            }
            else
            {
                if ((labelPoint.X == frame.X || labelPoint.X == frame.Right) && labelPoint.Y < frame.Y + 5)
                { /* Flat vertical connector that is TOO NEAR the top of the label slot -> This is not nice */
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a bent connector: along the center line from the arc point to the height of the
        /// label's mid line, then across to the nearer left or right mid-edge point of the label.
        /// </summary>
        private PieLabelConnectorInfo TryGetCenterLineToLabelMidLineConnector(ChartSeriesLabelPositionInfo info)
        {
            PieDataPoint pieDataPoint = (PieDataPoint)info.DataPoint;
            Point startConnectorPoint = this.GetArcEndPoint(pieDataPoint);
            double midLineY = info.FinalLayoutSlot.Y + info.FinalLayoutSlot.Height / 2;
            RadRect plotAreaClip = this.chart.PlotAreaClip;
            // The horizontal mid line spans the plot area width; without an intersection there is
            // no candidate.
            Point? intersectionWithLabelMidLine = RadLine.FindLinesIntersection(
                this.updateContext.Center, startConnectorPoint, new Point(plotAreaClip.X, midLineY), new Point(plotAreaClip.Right, midLineY));

            if (!intersectionWithLabelMidLine.HasValue)
            {
                return null;
            }

            List<Point> labelSlot = new List<Point> { new Point(info.FinalLayoutSlot.X, midLineY), new Point(info.FinalLayoutSlot.Right, midLineY) };
            Point closestPoint;
            Point endConnectorPoint;
            RadMath.FindClosestPoints(new List<Point> { intersectionWithLabelMidLine.Value }, labelSlot, out closestPoint, out endConnectorPoint);

            // Rejected when the horizontal leg reverses the x direction of the first leg, with
            // -0.1 allowing rounding noise: start x 300, bend 320, end 310 gives
            // (300-320)*(320-310) = -200.
            if ((startConnectorPoint.X - intersectionWithLabelMidLine.Value.X) * (intersectionWithLabelMidLine.Value.X - endConnectorPoint.X) < -0.1)
            {
                return null;
            }

            var wrapperEllipseRect = this.GetWrapperEllipseRect();
            Point intersectionWithWrapperEllipseLeft;
            Point intersectionWithWrapperEllipseRight;
            RadLine.IntersectionPointOnEllipse(wrapperEllipseRect, this.updateContext.Center, startConnectorPoint, out intersectionWithWrapperEllipseLeft, out intersectionWithWrapperEllipseRight);
            var intersectionPointsWithWrapperEllipse = new List<Point> { intersectionWithWrapperEllipseLeft, intersectionWithWrapperEllipseRight };
            Point intersectionWithWrapperEllipse;
            // The ellipse crossing nearest the arc point is the one on the slice's side of the
            // pie.
            RadMath.FindClosestPoints(new List<Point> { startConnectorPoint }, intersectionPointsWithWrapperEllipse, out closestPoint, out intersectionWithWrapperEllipse);

            if (pieDataPoint.OffsetFromCenter == 0) /* Label is very close to pie -> need to make sure that overlapping is not possible */
            { /* Check whether it the connector point is located on left/right over/below the wrapping ellipse */
                // A negative product means the ellipse crossing lies outside the height span
                // between the arc point and the bend; the candidate is then dropped unless the
                // label itself overlaps the ellipse.
                if ((intersectionWithLabelMidLine.Value.Y - intersectionWithWrapperEllipse.Y) * (intersectionWithWrapperEllipse.Y - startConnectorPoint.Y) < -0.1
                    && !LabelOverlapsEllipse(info.FinalLayoutSlot, wrapperEllipseRect))
                {
                    return null;
                }
            }

            // A bend that falls inside the label rectangle is rejected.
            if (info.FinalLayoutSlot.Contains(intersectionWithLabelMidLine.Value.X, intersectionWithLabelMidLine.Value.Y))
            {
                return null;
            }

            return new PieLabelConnectorInfo(
                new List<Point> { startConnectorPoint, intersectionWithLabelMidLine.Value, endConnectorPoint },
                PieLabelConnectorType.CenterLineToLabelMidLine);
        }

        /// <summary>
        /// Runs from the arc point out along the center line to the wrapper ellipse, then straight
        /// to the nearer left or right mid-edge point of the label.
        /// </summary>
        private PieLabelConnectorInfo TryGetCenterLineToWrapperEllipseConnector(ChartSeriesLabelPositionInfo info)
        {
            PieDataPoint pieDataPoint = (PieDataPoint)info.DataPoint;
            Point startConnectorPoint = this.GetArcEndPoint(pieDataPoint);

            Rect wrapperEllipseRect = this.GetWrapperEllipseRect();
            double midLineY = info.FinalLayoutSlot.Y + info.FinalLayoutSlot.Height / 2;
            Point intersectionWithWrapperEllipseLeft;
            Point intersectionWithWrapperEllipseRight;
            RadLine.IntersectionPointOnEllipse(wrapperEllipseRect, this.updateContext.Center, startConnectorPoint, out intersectionWithWrapperEllipseLeft, out intersectionWithWrapperEllipseRight);

            var intersectionPointsWithWrapperEllipse = new List<Point> { intersectionWithWrapperEllipseLeft, intersectionWithWrapperEllipseRight };
            Point startWrapperEllipsePoint;
            Point endWrapperEllipsePoint;
            // The first out parameter receives the point from the first list, so the ellipse
            // crossing nearest the arc point lands in startWrapperEllipsePoint.
            RadMath.FindClosestPoints(new List<Point> { startConnectorPoint }, intersectionPointsWithWrapperEllipse, out endWrapperEllipsePoint, out startWrapperEllipsePoint);
            // Keeps the crossing vertically inside the plot area before the final leg is aimed at
            // the label.
            startWrapperEllipsePoint = TrimEllipseCrossPointToPlotArea(startConnectorPoint, startWrapperEllipsePoint, this.chart.PlotAreaClip);
            Point endConnectorPoint;
            RadMath.FindClosestPoints(new List<Point> { startWrapperEllipsePoint },
                                        new List<Point> { new Point(info.FinalLayoutSlot.X, midLineY), new Point(info.FinalLayoutSlot.Right, midLineY) },
                                        out endWrapperEllipsePoint, out endConnectorPoint);

            // Distances from the center detect a crossing that lies nearer the center than the arc
            // point, as when the slice is pushed out past the ellipse or trimming pulled the
            // crossing back.
            double arcEndPointDistanceToCenter = RadMath.GetPointDistance(startConnectorPoint.X, this.updateContext.Center.X, startConnectorPoint.Y, this.updateContext.Center.Y);
            double startWrapperEllipsePointDistanceToCenter = RadMath.GetPointDistance(startWrapperEllipsePoint.X, this.updateContext.Center.X, startWrapperEllipsePoint.Y, this.updateContext.Center.Y);
            if (startWrapperEllipsePointDistanceToCenter < arcEndPointDistanceToCenter) /* Sanity check */
            {
                return null;
            }

            return new PieLabelConnectorInfo(
                new List<Point> { startConnectorPoint, startWrapperEllipsePoint, endConnectorPoint },
                PieLabelConnectorType.CenterLineToWrapperEllipse);
        }

        /// <summary>
        /// A crossing below the plot bottom or above its top is moved along the line from the arc
        /// point to that boundary; if that line has no intersection the original point is kept.
        /// </summary>
        private static Point TrimEllipseCrossPointToPlotArea(Point arcEndPoint, Point ellipseCrossPoint, RadRect plotAreaClip)
        {
            double? trimmedY = null;
            if (plotAreaClip.Bottom < ellipseCrossPoint.Y)
            {
                trimmedY = plotAreaClip.Bottom;
            }
            else if (ellipseCrossPoint.Y < plotAreaClip.Y)
            {
                trimmedY = plotAreaClip.Y;
            }

            if (trimmedY != null)
            {
                var trimmedCross = RadLine.FindLinesIntersection(
                    arcEndPoint, ellipseCrossPoint, new Point(plotAreaClip.X, trimmedY.Value), new Point(plotAreaClip.Right, trimmedY.Value));
                if (trimmedCross.HasValue)
                {
                    return trimmedCross.Value;
                }
            }

            return ellipseCrossPoint;
        }

        /// <summary>
        /// Start is the arc point, end the nearer label mid-edge point, and the middle point sits
        /// halfway in x at the label's mid height: start (300,200) and end (360,180) give
        /// (330,180).
        /// </summary>
        private PieLabelConnectorInfo GetArcPointToMidPointToLabelMidPointConnector(ChartSeriesLabelPositionInfo info)
        {
            Point startConnectorPoint = this.GetArcEndPoint((PieDataPoint)info.DataPoint);
            double midLineY = info.FinalLayoutSlot.Y + info.FinalLayoutSlot.Height / 2;
            Point midPoint, endConnectorPoint;
            RadMath.FindClosestPoints(new List<Point> { startConnectorPoint }, new List<Point> { new Point(info.FinalLayoutSlot.X, midLineY), new Point(info.FinalLayoutSlot.Right, midLineY) }, out midPoint, out endConnectorPoint);

            return new PieLabelConnectorInfo(
                new List<Point> { startConnectorPoint, new Point((startConnectorPoint.X + endConnectorPoint.X) / 2.0, midLineY), endConnectorPoint },
                PieLabelConnectorType.ArcPointToMidPointToLabelMidPoint);
        }

        /// <summary>
        /// Straight line from the arc point to the nearer left or right mid-edge point of the
        /// label; always built, and the last resort in GetLabelConnectorInfo.
        /// </summary>
        private PieLabelConnectorInfo GetArcPointToLabelMidPointConnector(ChartSeriesLabelPositionInfo info)
        {
            Point startConnectorPoint = this.GetArcEndPoint((PieDataPoint)info.DataPoint);
            Point endConnectorPoint;
            double midLineY = info.FinalLayoutSlot.Y + info.FinalLayoutSlot.Height / 2;
            List<Point> labelMidLinePoints = new List<Point> { new Point(info.FinalLayoutSlot.X, midLineY), new Point(info.FinalLayoutSlot.Right, midLineY) };
            RadMath.FindClosestPoints(new List<Point> { startConnectorPoint }, labelMidLinePoints, out startConnectorPoint, out endConnectorPoint);

            return new PieLabelConnectorInfo(
                new List<Point> { startConnectorPoint, endConnectorPoint },
                PieLabelConnectorType.ArcPointToLabelMidPoint);
        }

        /// <summary>
        /// Lazily yields the item first, even when null; callers skip null entries.
        /// </summary>
        private static IEnumerable<PieLabelConnectorInfo> Prepend(PieLabelConnectorInfo item, IEnumerable<PieLabelConnectorInfo> connectors)
        {
            yield return item;
            foreach (var connector in connectors)
            {
                yield return connector;
            }
        }

        /// <summary>
        /// Candidates in trial order, each built only when enumerated; the Try builders may yield
        /// null, and the Default entry wraps the base series connector.
        /// </summary>
        private IEnumerable<PieLabelConnectorInfo> EnumerateAllConnectorInfos(ChartSeriesLabelPositionInfo info)
        {
            yield return this.TryGetCenterLineToLabelMidLineConnector(info);
            yield return this.GetLabelConnectorInfo(info);
            yield return this.TryGetCenterLineToLabelSlotConnector(info);
            yield return this.TryGetCenterLineToWrapperEllipseConnector(info);
            yield return this.GetArcPointToMidPointToLabelMidPointConnector(info);
            yield return new PieLabelConnectorInfo(base.GetLabelConnector(info), PieLabelConnectorType.Default);
            yield return this.GetArcPointToLabelMidPointConnector(info);
        }

        private bool AreLegendItemsInSync()
        {
            // Series items are those of slices with a point, and none at all without legend
            // settings.
            var pieSeriesLegendItems = this.EnumerateLegendItems().ToList();
            List<LegendItem> relatedLegendItems = new List<LegendItem>();
            PieDataPoint pieDataPoint;
            foreach (LegendItem legendItem in this.chart.LegendItems)
            {
                pieDataPoint = legendItem.Presenter as PieDataPoint;
                if (pieDataPoint != null)
                {
                    // Chart legend items count when their presenter is a pie point of this series
                    // or one not yet attached to any series.
                    if (pieDataPoint.Presenter == this || pieDataPoint.Presenter == null)
                        // the second condition is because, the legend item is created by the RadChart, but the data point is still not part of a PieSeries.
                    {
                        relatedLegendItems.Add(legendItem);
                    }
                }
            }

            // In sync means equal counts and every series item found among the chart's related
            // items.
            if (pieSeriesLegendItems.Count != relatedLegendItems.Count)
            {
                return false;
            }

            var identicalItems = pieSeriesLegendItems.Intersect(relatedLegendItems).ToList();
            if (identicalItems.Count != pieSeriesLegendItems.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Bindings are cleared before the binders are dropped so discarded binders stop tracking
        /// path brushes.
        /// </summary>
        private void DisposeBrushBinders()
        {
            foreach (LegendBrushBinder brushBinder in this.brushBinders)
            {
                BindingOperations.ClearAllBindings(brushBinder);
                brushBinder.legendItem = null;
            }

            this.brushBinders.Clear();

        }

        /// <summary>
        /// The binder's Fill and Stroke are bound to the slice path's actual brushes, whether they
        /// came from the palette or a style, and it holds the legend item.
        /// </summary>
        private void BindFillAndStrokeToDefaultVisual(LegendItem legendItem, Path path)
        {
            var brushBinder = new LegendBrushBinder();
            brushBinder.legendItem = legendItem;

            BindingOperations.SetBinding(brushBinder, LegendBrushBinder.FillProperty, new Binding("Fill") { Source = path });
            BindingOperations.SetBinding(brushBinder, LegendBrushBinder.StrokeProperty, new Binding("Stroke") { Source = path });

            this.brushBinders.Add(brushBinder);
        }

        /// <summary>
        /// Rebuilds the binders from scratch for every segment that has a point.
        /// </summary>
        internal override void UpdateLegendBrushes()
        {
            this.DisposeBrushBinders();

            foreach (var pieSegment in this.segments)
            {
                if (pieSegment.point == null)
                {
                    continue;
                }

                this.BindFillAndStrokeToDefaultVisual(pieSegment.LegendItem, pieSegment.Path);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            var chart = (this.chart as RadPieChart);
            // The chart is cast to RadPieChart without a null check; a hover mode other than None
            // makes the series hit-testable so mouse events reach it.
            if (chart.HoverMode != PieChartHoverMode.None)
            {
                this.IsHitTestVisible = true;
            }
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // The chart resolves which data point of this series is under the mouse.
            var dataPointToHighlight = this.chart.GetHoveredDataPoint(this, e);
            this.UpdateLegendItemIsHovered(dataPointToHighlight, true);
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            if (this.chart != null)
            {
                var dataPointToStopHighlighting = this.chart.GetHoveredDataPoint(this, e);
                this.UpdateLegendItemIsHovered(dataPointToStopHighlighting, false);
            }

            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Flags only the hovered point's legend item, when isHovered, and clears the flag on every
        /// other slice of this series; hasHighlighting also counts items of the whole chart that
        /// were hovered before this update.
        /// </summary>
        private void UpdateLegendItemIsHovered(DataPoint hoveredDataPoint, bool isHovered)
        {
            var hasHighlighting = this.chart.LegendItems.Any(legendItem => legendItem.IsHovered);

            foreach (var pieSegment in this.segments)
            {
                if (pieSegment.point != null)
                {
                    pieSegment.LegendItem.IsHovered = (pieSegment.point == hoveredDataPoint) ? isHovered : false;
                    hasHighlighting |= pieSegment.LegendItem.IsHovered;
                }
            }

            // Series opacity is pushed to the chart here only when no legend settings are set.
            if (this.legendSettingsCache == null && this.chart != null)
            {
                this.chart.UpdateSeriesOpacity(hasHighlighting, false);
            }
        }

        private void UpdateSegments()
        {
            int rawIndex = 0;
            int virtualIndex = 0;
            PieSegment segment;
            foreach (PieDataPoint dataPoint in this.model.DataPoints)
            {
                // Empty points get no segment, so segment and data point indices drift: points [5,
                // empty, 3] use segments 0 and 1.
                if (!dataPoint.isEmpty)
                {
                    segment = this.GetSegment(virtualIndex);
                    segment.Update(dataPoint, this.updateContext);
                    virtualIndex++;
                }

                rawIndex++;
            }

            // Leftover pool entries are hidden and lose their point, which legend, brush and
            // opacity code use to skip them.
            for (; virtualIndex < this.segments.Count; virtualIndex++)
            {
                this.segments[virtualIndex].Path.Visibility = Visibility.Collapsed;
                this.segments[virtualIndex].point = null;
            }
        }

        private void UpdateSegmentStyle(PieDataPoint point, PieSegment segment, int index)
        {
            // Selector wins, then the SliceStyles cycle, then DefaultSliceStyle.
            if (this.sliceStyleSelectorCache != null)
            {
                segment.Path.Style = this.sliceStyleSelectorCache.SelectStyle(point, this);
            }
            else if (this.sliceStyles.Count > 0)
            {
                // Styles repeat by collection index: with 3 styles, index 4 gets SliceStyles[1].
                segment.Path.Style = sliceStyles[index % sliceStyles.Count];
            }
            else
            {
                segment.Path.Style = defaultSliceStyleCache;
            }
        }

        private PieUpdateContext GetUpdateContext(RadSize availableSize)
        {
            var updatedSize = this.GetUpdatedSize(availableSize);
            var context = this.CreateUpdateContext();
            // Derived types can supply their own context through CreateUpdateContext and
            // SetupUpdateContext.
            return this.SetupUpdateContext(availableSize, updatedSize, context);
        }

        /// <summary>
        /// Shrinks the size by 4, then by MaxOffsetFromCenter only when RadiusFactor is exactly 1.
        /// Example: 404 by 304 with offset 0.15 becomes 400 by 300, then 400 - (int)60 = 340 and
        /// 300 - (int)45 = 255.
        /// </summary>
        private Size GetUpdatedSize(RadSize availableSize)
        {
            var radiusFactor = this.RadiusFactor;
            double fixedOffset = radiusFactor == 1 ? this.model.MaxOffsetFromCenter : 0;

            Size size = new Size(availableSize.Width - 4, availableSize.Height - 4);
            size.Width -= (int)(size.Width * fixedOffset);
            size.Height -= (int)(size.Height * fixedOffset);

            return size;
        }

        /// <summary>
        /// Reuses the pooled segment at that index and makes it visible, or creates one and adds
        /// its path to the render surface.
        /// </summary>
        private PieSegment GetSegment(int virtualIndex)
        {
            PieSegment item;
            if (virtualIndex < this.segments.Count)
            {
                item = this.segments[virtualIndex];
                item.Path.Visibility = Visibility.Visible;
            }
            else
            {
                item = this.CreateSegment();
                this.segments.Add(item);
                this.renderSurface.Children.Add(item.Path);
            }

            return item;
        }

        private void OnSegmentStylesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Invalidate();
        }

        private System.Windows.Rect GetWrapperEllipseRect()
        {
            // Margin with no label definitions.
            double maxLabelsLength = 10;
            if (LabelDefinitions.Count > 0)
            {
                // The label margin is clamped to the space left by RadiusFactor and then to 4..10:
                // margin 20, smaller chart side 400 and factor 0.9 give min(20, 20) = 20, then 10.
                maxLabelsLength = Math.Abs(LabelDefinitions[0].Margin.Left);
                double minSize = Math.Min(this.chart.availableSize.Width, this.chart.availableSize.Height);
                maxLabelsLength = Math.Min(maxLabelsLength, (1 - this.RadiusFactor) * minSize / 2);
                maxLabelsLength = Math.Max(maxLabelsLength, 4.0); // Ideally at least one label should not be overlapped by the Wrapping Ellipse
                maxLabelsLength = Math.Min(maxLabelsLength, 10); // Wrapping ellipse should not be TOOO big even if there are long labels...
            }

            // The ellipse grows four times more vertically than horizontally: margin 10 gives 2.5
            // on each side and 10 above and below the pie.
            double wrapperEllipseXMargin = maxLabelsLength / 4;
            double left = updateContext.Center.X - updateContext.Radius - wrapperEllipseXMargin;
            double width = 2 * updateContext.Radius + 2 * wrapperEllipseXMargin;

            double wrapperEllipseYMargin = maxLabelsLength;
            double top = updateContext.Center.Y - updateContext.Radius - wrapperEllipseYMargin;
            double height = 2 * updateContext.Radius + 2 * wrapperEllipseYMargin;
            return new System.Windows.Rect(left, top, width, height);
        }

        internal Point GetArcEndPoint(PieDataPoint dataPoint)
        {
            // Uses the point's own offset, so labels of pushed-out slices connect at the moved
            // arc.
            return GetArcEndPoint(dataPoint, this.updateContext.Center, this.updateContext.Radius,
                                   dataPoint.OffsetFromCenter);
        }

        /// <summary>
        /// Computes the slot for one label and records it in LabelPositionInfoList, which
        /// PrepareLabelConnectors later reads.
        /// </summary>
        internal override void PrepareLabelVisualForArrange(FrameworkElement visual, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            ChartSeriesLabelDefinition definition = labelsContext.Definitions[labelInfo.DefinitionIndex];
            ChartSeriesLabelStrategy strategy = definition.Strategy;

            PieDataPoint pieDataPoint = labelInfo.DataPoint as PieDataPoint;
            double radius = this.updateContext.Radius;
            // The point's OffsetFromCenter is a fraction; here it becomes a distance (radius 100,
            // fraction 0.15 gives 15).
            double offset = radius * pieDataPoint.OffsetFromCenter;
            double pieLabelDistanceModifier = definition.Margin.Left;

            this.updateContext.StartAngle = pieDataPoint.startAngle;

            RadRect arrangeSlot;
            // A strategy that claims the Arrange option places the label itself; otherwise the
            // slot comes from the private CalculateLabelRect.
            if (strategy != null && (strategy.Options & LabelStrategyOptions.Arrange) == LabelStrategyOptions.Arrange)
            {
                arrangeSlot = strategy.GetLabelLayoutSlot(labelInfo.DataPoint, visual, labelInfo.DefinitionIndex);
            }
            else
            {
                arrangeSlot = this.CalculateLabelRect(labelInfo.DesiredSize, pieDataPoint, radius, offset, pieLabelDistanceModifier);
            }

            ChartSeriesLabelPositionInfo positionInfo = new ChartSeriesLabelPositionInfo()
            {
                Visual = visual,
                DefaultLayoutSlot = arrangeSlot,
                DataPoint = labelInfo.DataPoint,
                DefaultMargin = definition.Margin
            };

            LabelPositionInfoList.Add(positionInfo);

            // Restores Radius, which the private CalculateLabelRect overwrites with the label
            // radius.
            this.updateContext.Radius = radius;
        }

        /// <summary>
        /// Places a label of the given size at labelRadius along the slice's mid angle; offset only
        /// chooses the anchoring mode.
        /// </summary>
        internal static RadRect CalculateLabelRect(Point center, RadSize size, PieDataPoint piePoint, double labelRadius, double offset)
        {
            RadRect labelRect;

            // A non-negative offset centers the label on the arc point; a NaN mid angle is treated
            // as 0.
            if (offset >= 0)
            {
                double angle = piePoint.startAngle + piePoint.sweepAngle / 2;
                angle = double.IsNaN(angle) ? 0 : angle;

                Point labelCenter = PieSegment.CalculateArcPoint(angle, center, labelRadius);

                labelRect = RadRect.Round(new RadRect(
                    labelCenter.X - size.Width / 2.0,
                    labelCenter.Y - size.Height / 2.0,
                    size.Width,
                    size.Height));
            }
            else
            {
                // Double modulo keeps the mid angle in 0 to 360 for negative inputs, e.g. -30
                // becomes 330.
                double normalized = (((piePoint.startAngle + piePoint.sweepAngle / 2) % 360) + 360) % 360;
                Point point = PieSegment.CalculateArcPoint(piePoint.startAngle + piePoint.sweepAngle / 2, center, labelRadius);
                double x = 0;
                double y = 0;
                // Bands pick the fractions of the label size that shift it from the point: mid
                // angle 330 gives 360-330 = 30 < 45, so x 0, y -0.5; mid angle 90 gives 270, so x
                // -0.5, y 0.
                if (360 - normalized < Angle45)
                {
                    x = 0;
                    y = -0.5;
                }
                else if (360 - normalized < Angle75)
                {
                    x = 0;
                    y = -1;
                }
                else if (360 - normalized < Angle105)
                {
                    x = -0.5;
                    y = -1;
                }
                else if (360 - normalized < Angle135)
                {
                    x = -1;
                    y = -1;
                }
                else if (360 - normalized < Angle225)
                {
                    x = -1;
                    y = -0.5;
                }
                else if (360 - normalized < Angle255)
                {
                    x = -1;
                    y = 0;
                }
                else if (360 - normalized < Angle285)
                {
                    x = -0.5;
                    y = 0;
                }
                else if (360 - normalized < Angle315)
                {
                    x = 0;
                    y = 0;
                }
                else // 315 - 360
                {
                    x = 0;
                    y = -0.5;
                }

                // The fractions move the rect's corner by parts of its size, so (-0.5, 0) centers
                // it in x with its top edge at the point.
                labelRect = RadRect.Round(new RadRect(point.X + size.Width * x, point.Y + size.Height * y, size.Width, size.Height));
            }

            return labelRect;
        }

        /// <summary>
        /// The fourth argument is radius times the point's OffsetFromCenter and the fifth the label
        /// margin. With radius 100, margin 10, width 40 and 15: 100 - 10 - 20 + 15 = 85; margin -10
        /// gives 100 + 10 + 15 = 125. The result is written into updateContext.Radius.
        /// </summary>
        private RadRect CalculateLabelRect(RadSize size, PieDataPoint piePoint, double radius, double offsetFromCenter, double offset)
        {
            if (offset >= 0)
            {
                updateContext.Radius = radius - offset - size.Width / 2 + offsetFromCenter;
            }
            else
            {
                updateContext.Radius = radius - offset + offsetFromCenter;
            }

            return CalculateLabelRect(updateContext.Center, size, piePoint, updateContext.Radius, offset);
        }

        internal static Point GetArcEndPoint(PieDataPoint dataPoint, Point center, double radius, double offsetFromCenter)
        {
            // A NaN mid angle, for example from a NaN sweep, falls back to 0.
            double angle = dataPoint.startAngle + dataPoint.sweepAngle / 2;
            angle = double.IsNaN(angle) ? 0 : angle;

            // The distance scales with the offset: radius 100 and offset 0.15 put the point 115
            // from the center.
            Point arcEndPoint = PieSegment.CalculateArcPoint(angle, center, radius * (1 + offsetFromCenter));

            return arcEndPoint;
        }

        internal override List<Point> GetPresenterConnectorPoints(DataPoint dataPoint)
        {
            // The only connector point is the slice's arc end point.
            Point arcEndPoint = this.GetArcEndPoint((PieDataPoint)dataPoint);
            return new List<Point>()
            {
                arcEndPoint,
            };
        }

        internal override RadRect GetPointMarkRect(DataPoint dataPoint)
        {
            Point target = this.GetArcEndPoint((PieDataPoint)dataPoint);

            // A 1 by 1 rectangle at the arc end point marks the slice.
            return new RadRect(target.X, target.Y, 1, 1);
        }

        /// <summary>
        /// Intersects both diagonals of the rectangle with the ellipse and reports overlap when a
        /// crossing point lies inside the rectangle; NaN coordinates are treated as no crossing.
        /// </summary>
        private static bool LabelOverlapsEllipse(RadRect rect, Rect ellipseRect)
        {
            Point intersectionPointOne, intersectionPointTwo;
            RadLine.IntersectionPointOnEllipse(ellipseRect, new Point(rect.X, rect.Y), new Point(rect.Right, rect.Bottom), out intersectionPointOne, out intersectionPointTwo);
            if ((!double.IsNaN(intersectionPointOne.X) && !double.IsNaN(intersectionPointOne.Y))
                || (!double.IsNaN(intersectionPointTwo.X) && !double.IsNaN(intersectionPointTwo.Y)))
            { /* Ellipse intersects the rect -> check whether those points are inside the rect */
                if (rect.Contains(intersectionPointOne.X, intersectionPointOne.Y) || rect.Contains(intersectionPointTwo.X, intersectionPointTwo.Y))
                { /* Overlapping! */
                    return true;
                }
            }

            RadLine.IntersectionPointOnEllipse(ellipseRect, new Point(rect.X, rect.Bottom), new Point(rect.Right, rect.Y), out intersectionPointOne, out intersectionPointTwo);
            if ((!double.IsNaN(intersectionPointOne.X) && !double.IsNaN(intersectionPointOne.Y))
                || (!double.IsNaN(intersectionPointTwo.X) && !double.IsNaN(intersectionPointTwo.Y)))
            { /* Ellipse intersects the rect -> check whether those points are inside the rect */
                if (rect.Contains(intersectionPointOne.X, intersectionPointOne.Y) || rect.Contains(intersectionPointTwo.X, intersectionPointTwo.Y))
                { /* Overlapping! */
                    return true;
                }
            }

            return false;
        }

        protected internal override System.Collections.Generic.List<Point> GetLabelConnector(ChartSeriesLabelPositionInfo info)
        {
            PieLabelConnectorInfo connectorInfo;

            // Uses the choice made by PrepareLabelConnectors when present, otherwise computes the
            // preferred connector directly.
            if (labelInfoToConnectorInfoDict.ContainsKey(info))
            {
                connectorInfo = labelInfoToConnectorInfoDict[info];
            }
            else
            {
                connectorInfo = this.GetLabelConnectorInfo(info);
            }

            return connectorInfo.Connector;
        }
    }
}
