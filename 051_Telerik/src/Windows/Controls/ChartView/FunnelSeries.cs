/*
 * Draws a funnel chart series by giving each non-empty FunnelDataPoint in the FunnelSeriesModel a
 * FunnelSegment whose Path lives on the render surface. The segments list is index-aligned with
 * the non-empty points, and it is reused across layout passes, with leftover entries collapsed
 * rather than removed. UpdateUICore first computes the zoomed available size, then refreshes
 * segments and runs the base layout, which calls PrepareLabelVisualForArrange to place labels from
 * segment corner points. Label connectors are built from those same corners and drawn as pooled
 * Paths in a separate canvas. Dependency property callbacks push funnel settings into the model
 * and invalidate, while style and legend properties are cached in fields; ApplyPaletteCore and the
 * legend members then read those caches, binding legend brushes to each segment's Path through
 * LegendBrushBinder objects.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Charting;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.Charting;
    using Telerik.Windows.Controls.Legend;

    public class FunnelSeries : ChartSeries
    {
        /// <summary>
        /// A standard .NET percent format string with no decimal places.
        /// </summary>
        internal const string DefaultLabelFormat = "p0";
        /// <summary>
        /// These constants are the default values in the dependency property metadata below, so an
        /// unset property reads back the matching constant.
        /// </summary>
        internal const float DefaultNeckRatio = 0.3f;
        internal const bool DefaultDynamicSlope = false;
        internal const bool DefaultDynamicHeight = true;
        internal const int DefaultSegmentSpacing = 0;

        /// <summary>
        /// The change callback copies the value into legendSettingsCache, which is the field the
        /// getter and the legend members read.
        /// </summary>
        public static readonly DependencyProperty LegendSettingsProperty =
          DependencyProperty.Register("LegendSettings", typeof(DataPointLegendSettings), typeof(FunnelSeries), new PropertyMetadata(null, OnLegendSettingsChanged));

        public static readonly DependencyProperty IsDynamicSlopeProperty =
          DependencyProperty.Register("IsDynamicSlope", typeof(bool), typeof(FunnelSeries), new PropertyMetadata(DefaultDynamicSlope, OnIsDynamicSlopePropertyChanged));

        public static readonly DependencyProperty IsDynamicHeightProperty =
          DependencyProperty.Register("IsDynamicHeight", typeof(bool), typeof(FunnelSeries), new PropertyMetadata(DefaultDynamicHeight, OnIsDynamicHeightPropertyChanged));

        public static readonly DependencyProperty NeckRatioProperty =
          DependencyProperty.Register("NeckRatio", typeof(float), typeof(FunnelSeries), new PropertyMetadata(DefaultNeckRatio, OnNeckRatioPropertyChanged));

        public static readonly DependencyProperty SegmentSpacingProperty =
          DependencyProperty.Register("SegmentSpacing", typeof(int), typeof(FunnelSeries), new PropertyMetadata(DefaultSegmentSpacing, OnDefaultSegmentSpacingPropertyChanged));

        /// <summary>
        /// The change callback caches the style in defaultSegmentStyleCache and invalidates, so
        /// UpdateSegmentStyle picks it up on the next palette pass.
        /// </summary>
        public static readonly DependencyProperty DefaultSegmentStyleProperty =
          DependencyProperty.Register("DefaultSegmentStyle", typeof(Style), typeof(FunnelSeries), new PropertyMetadata(null, OnDefaultSegementStyleChanged));

        /// <summary>
        /// No default is given, so the default is null. The callback only caches the selector and
        /// does not invalidate, so a new selector is applied the next time ApplyPaletteCore runs.
        /// </summary>
        public static readonly DependencyProperty SegmentStyleSelectorProperty =
          DependencyProperty.Register("SegmentStyleSelector", typeof(StyleSelector), typeof(FunnelSeries), new PropertyMetadata(OnSegmentStyleSelectorChanged));

        /// <summary>
        /// The change callback forwards the binding to the data sources only once the template is
        /// applied.
        /// </summary>
        public static readonly DependencyProperty ValueBindingProperty =
         DependencyProperty.Register("ValueBinding", typeof(DataPointBinding), typeof(FunnelSeries), new PropertyMetadata(null, OnValueBindingChanged));

        /// <summary>
        /// All funnel geometry and data points live in the model; the DataPoints, Model and
        /// LabelFormat members of this class delegate to it.
        /// </summary>
        private FunnelSeriesModel model;
        /// <summary>
        /// After UpdateSegments, entry i belongs to the i-th non-empty data point. Entries past the
        /// last point stay in the list with a collapsed Path and a null point, so every loop over
        /// segments checks for a null point.
        /// </summary>
        private List<FunnelSegment> segments;
        /// <summary>
        /// Set in UpdateUICore and read by CalculateLabelRect to right-align labels against the
        /// full zoomed width.
        /// </summary>
        private RadSize availableSize;
        internal Canvas labelConnectorsContainer;
        /// <summary>
        /// A pool of connector Paths, reused by position on every arrange; entries that are not
        /// used are collapsed, not removed.
        /// </summary>
        private List<Path> labelConnectorPaths;
        private DataPointLegendSettings legendSettingsCache;
        private Style defaultSegmentStyleCache;
        private StyleSelector segmentStyleSelectorCache;
        private ObservableCollection<Style> segmentStyles;
        /// <summary>
        /// GetLabelConnector looks here first and returns the stored point list for a position info
        /// instead of computing new points.
        /// </summary>
        private Dictionary<ChartSeriesLabelPositionInfo, List<Point>> labelInfoToConnectorPointsListDict = new Dictionary<ChartSeriesLabelPositionInfo, List<Point>>();
        /// <summary>
        /// Holds the binders created for legend items, so DisposeBrushBinders can clear their
        /// bindings before new ones are made.
        /// </summary>
        private List<LegendBrushBinder> brushBinders = new List<LegendBrushBinder>();

        public FunnelSeries()
        {
            // No property has been set yet at this point, so IsDynamicSlope reads its metadata
            // default.
            this.model = new FunnelSeriesModel(this.IsDynamicSlope);
            this.segments = new List<FunnelSegment>();
            this.segmentStyles = new ObservableCollection<Style>();
            // Adding, removing or replacing a style in SegmentStyles invalidates the series, so
            // the palette pass can restyle the segments.
            this.segmentStyles.CollectionChanged += this.OnSegmentStylesChanged;
            this.labelConnectorsContainer = new Canvas();
            this.labelConnectorsContainer.Tag = LabelConnectorsTag;
            // A z-index of 10 draws connectors above siblings on the render surface that have a
            // lower z-index.
            Panel.SetZIndex(this.labelConnectorsContainer, 10);
            this.labelConnectorPaths = new List<Path>();
        }

        public ElementCollection<FunnelDataPoint> DataPoints
        {
            get
            {
                return this.model.DataPoints;
            }
        }

        internal override string Family
        {
            get
            {
                return "Funnel";
            }
        }

        internal override ChartSeriesModel Model
        {
            get
            {
                return model;
            }
        }

        internal List<FunnelSegment> Segments
        {
            get
            {
                return segments;
            }
        }

        public override void OnApplyTemplate()
        {
            // Segments are dropped before the new template is built, so GetSegment creates fresh
            // ones and adds their Paths to the current render surface instead of reusing Paths
            // attached elsewhere.
            this.segments.Clear();
            base.OnApplyTemplate();
        }

        internal override void InitDataBinding()
        {
            var fieldDataSource = this.dataSource as FunnelSeriesDataSource;
            // The value binding is copied onto the data source before the base binding
            // initialization runs; then the legend titles are refreshed for the existing segments.
            fieldDataSource.ValueBinding = this.ValueBinding;
            base.InitDataBinding();
            this.UpdateLegendTitles();
        }

        internal override ChartSeriesDataSource CreateDataSourceInstance()
        {
            return new FunnelSeriesDataSource();
        }

        /// <summary>
        /// The sampling source gets the same value binding plus the aggregate from the overridable
        /// GetValueAggregateFunction, which is an average unless a subclass overrides it.
        /// </summary>
        internal override ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource)
        {
            return new FunnelSeriesSamplingDataSource(chartDataSource, this)
            {
                ValueBinding = this.ValueBinding,
                ValueSamplingFunction = this.GetValueAggregateFunction()
            };
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            // Without a render surface there is nowhere to add segment Paths, so GetSegment could
            // not run.
            if (this.renderSurface == null)
            {
                return;
            }

            // The chart area slot is scaled by the zoom factors. For example, a 400x300 area at
            // zoom 2x1 gives an available size of 800x300.
            this.availableSize = new RadSize(this.chart.chartArea.layoutSlot.Width * this.chart.zoomCache.Width, this.chart.chartArea.layoutSlot.Height * this.chart.zoomCache.Height);

            // Segments receive their current points before the base pass runs.
            this.UpdateSegments();
            base.UpdateUICore(context);

            // The connector canvas is attached only when connector settings exist and it is not
            // already on this surface. DisconnectIfChildOfAnotherCanvas detaches it from any
            // previous parent first, because an element can have only one parent.
            if (this.labelConnectorsSettingsCache != null && this.renderSurface != null && this.labelConnectorsContainer.Parent != this.renderSurface)
            {
                this.renderSurface.Children.Add(this.labelConnectorsContainer.DisconnectIfChildOfAnotherCanvas());
            }

            // The chart rebuilds its legend only when the legend items this series yields differ
            // from the ones the chart holds for it.
            if (this.chart != null && !this.AreLegendItemsInSync())
            {
                this.chart.InvalidateLegendItems();
            }
        }

        /// <summary>
        /// Subclasses can override this to change how values are combined when data is sampled.
        /// </summary>
        protected virtual ChartAggregateFunction GetValueAggregateFunction()
        {
            return new ChartAverageFunction();
        }

        /// <summary>
        /// Disabled mode exposes no peer, Basic mode uses the base peer, and every other mode gets
        /// the funnel-specific peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            switch (AutomationManager.AutomationMode)
            {
                case Telerik.Windows.Automation.Peers.AutomationMode.Disabled:
                    return null;
                case Telerik.Windows.Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new FunnelSeriesAutomationPeer(this);
            }
        }

        /// <summary>
        /// Each label position info is turned into a polyline. Polylines shorter than
        /// MinLengthThreshold are skipped, and the rest are drawn into pooled Paths indexed by
        /// connectorsCount. For example, a connector from (0,0) to (3,4) has length 5 and is
        /// skipped when the threshold is 10.
        /// </summary>
        internal override void ArrangeLabelConnectors()
        {
            int connectorsCount = 0;

            if (this.ShowLabels && this.labelConnectorsSettingsCache != null)
            {
                foreach (var info in this.LabelPositionInfoList)
                {
                    // Connector points are computed and snapped once and then stored on the info,
                    // so later arranges reuse them unchanged.
                    if (info.Connector == null)
                    {
                        info.Connector = this.GetLabelConnector(info);
                        this.SnapLabelConnector(info.Connector);
                    }

                    // GetLabelConnectorPoints returns an empty list when there is no label
                    // definition or the point is not a FunnelDataPoint; such connectors draw
                    // nothing.
                    if (info.Connector.Count >= 2)
                    {
                        double totalLength = 0;
                        for (int i = 0; i < info.Connector.Count - 1; i++)
                        {
                            // The total length sums the lengths of all consecutive point pairs
                            // along the polyline.
                            totalLength += RadMath.GetPointDistance(info.Connector[i].X, info.Connector[i + 1].X, info.Connector[i].Y, info.Connector[i + 1].Y);
                        }

                        if (totalLength < this.labelConnectorsSettingsCache.MinLengthThreshold)
                        {
                            // A skipped connector does not take a pool slot, so the next drawn
                            // connector reuses that Path.
                            continue;
                        }

                        // The first point starts the figure and each later point adds a straight
                        // line segment.
                        PathGeometry geometry = new PathGeometry();
                        PathFigure figure = new PathFigure();
                        figure.StartPoint = info.Connector[0];
                        for (int i = 1; i < info.Connector.Count; i++)
                        {
                            figure.Segments.Add(
                                new LineSegment()
                                {
                                    Point = info.Connector[i]
                                });
                        }
                        geometry.Figures.Add(figure);

                        Path connectorVisual = this.GetLabelConnectorVisual(connectorsCount);

                        connectorVisual.Visibility = Visibility.Visible;
                        // The data point becomes the Path's DataContext, so bindings in the
                        // connector style resolve against it.
                        connectorVisual.DataContext = info.DataPoint;
                        connectorVisual.Data = geometry;

                        connectorsCount++;
                    }
                }
            }

            // Pooled Paths beyond the number drawn this pass are hidden instead of removed, so
            // later passes can reuse them.
            for (int i = connectorsCount; i < this.labelConnectorPaths.Count; i++)
            {
                this.labelConnectorPaths[i].Visibility = Visibility.Collapsed;
            }
        }

        internal override void UpdateLabelConnectors()
        {
            // After the base update, stroke thickness is applied to the existing pooled Paths, and
            // then the connectors are rebuilt.
            base.UpdateLabelConnectors();

            this.UpdateStrokeThickness(this.labelConnectorPaths);

            this.ArrangeLabelConnectors();
        }

        /// <summary>
        /// A stored point list for this info takes priority over computing one from the segment and
        /// label geometry.
        /// </summary>
        protected internal override List<Point> GetLabelConnector(ChartSeriesLabelPositionInfo info)
        {
            List<Point> connector;
            if (this.labelInfoToConnectorPointsListDict.ContainsKey(info))
            {
                connector = this.labelInfoToConnectorPointsListDict[info];
            }
            else
            {
                connector = this.GetLabelConnectorPoints(info);
            }
            return connector;
        }

        /// <summary>
        /// segmentPoints is read as corners in the order top-left, top-right, bottom-right,
        /// bottom-left, as the Top and Bottom cases show. For Center, with top-left (10,0),
        /// top-right (90,0) and bottom-right (70,40), the result is x = 50 from the top edge
        /// midpoint and y = 20 from the right edge midpoint, giving (50,20).
        /// </summary>
        private static Point GetSegmentConnectorPoint(HorizontalAlignment horizontalAlign, VerticalAlignment verticalAlign, Point[] segmentPoints)
        {
            switch (horizontalAlign)
            {
                case HorizontalAlignment.Right:
                    switch (verticalAlign)
                    {
                        case VerticalAlignment.Top:
                            return segmentPoints[1];
                        case VerticalAlignment.Bottom:
                            return segmentPoints[2];
                        case VerticalAlignment.Stretch:
                        case VerticalAlignment.Center:
                        default:
                            return CenterOnLine(segmentPoints[1], segmentPoints[2]);
                    }
                case HorizontalAlignment.Left:
                    switch (verticalAlign)
                    {
                        case VerticalAlignment.Top:
                            return segmentPoints[0];
                        case VerticalAlignment.Bottom:
                            return segmentPoints[3];
                        case VerticalAlignment.Stretch:
                        case VerticalAlignment.Center:
                        default:
                            return CenterOnLine(segmentPoints[0], segmentPoints[3]);
                    }
                case HorizontalAlignment.Center:
                default:
                    Point first = CenterOnLine(segmentPoints[0], segmentPoints[1]);
                    return new Point(first.X, CenterOnLine(segmentPoints[1], segmentPoints[2]).Y);
            }
        }

        /// <summary>
        /// The connector attaches to the label edge that faces the segment. A Left-aligned label
        /// uses its right edge and a Right-aligned label uses its left edge, always at the vertical
        /// center. For a slot at X=200, Y=10 and 50x20, Right gives (200,20).
        /// </summary>
        private static Point GetLabelConnectorPoint(HorizontalAlignment horizontalAlign, RadRect labelSlot)
        {
            double offsetX = 0;
            switch (horizontalAlign)
            {
                case HorizontalAlignment.Left:
                    offsetX = labelSlot.Right;
                    break;
                case HorizontalAlignment.Right:
                    offsetX = labelSlot.X;
                    break;
                case HorizontalAlignment.Center:
                default:
                    offsetX = labelSlot.Center.X;
                    break;
            }

            double offsetY = labelSlot.Center.Y;
            return new Point(offsetX, offsetY);
        }

        private static Point CenterOnLine(Point a, Point b)
        {
            return new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        /// <summary>
        /// Only the first label definition's alignment is used, and the result has either two
        /// points (segment then label) or none.
        /// </summary>
        private List<Point> GetLabelConnectorPoints(ChartSeriesLabelPositionInfo info)
        {
            List<Point> points = new List<Point>();

            FunnelDataPoint point = info.DataPoint as FunnelDataPoint;
            if (point != null && this.LabelDefinitions.Count > 0)
            {
                ChartSeriesLabelDefinition definition = this.LabelDefinitions[0];

                Point segmentCenter = GetSegmentConnectorPoint(definition.HorizontalAlignment, definition.VerticalAlignment, point.points);
                Point labelCenter = GetLabelConnectorPoint(definition.HorizontalAlignment, info.FinalLayoutSlot);

                points.Add(segmentCenter);
                points.Add(labelCenter);
            }

            return points;
        }

        /// <summary>
        /// Paths are created only when the pool is too small. The connector style is assigned only
        /// at creation, so existing pooled Paths keep the style they were created with.
        /// </summary>
        private Path GetLabelConnectorVisual(int index)
        {
            if (index < this.labelConnectorPaths.Count)
            {
                return this.labelConnectorPaths[index];
            }

            Path path = new Path();
            path.Style = this.labelConnectorsSettingsCache.Style;
            path.Tag = LabelConnectorsTag;
            this.labelConnectorPaths.Add(path);
            this.labelConnectorsContainer.Children.Add(path);
            return path;
        }

        /// <summary>
        /// Each consecutive pair is snapped through the base ref overload. The adjusted second
        /// point is written back before it becomes the first point of the next pair.
        /// </summary>
        private void SnapLabelConnector(List<Point> connector)
        {
            for (int i = 0; i < connector.Count - 1; i++)
            {
                Point first = connector[i];
                Point second = connector[i + 1];

                this.SnapLabelConnector(ref first, ref second);

                connector[i] = first;
                connector[i + 1] = second;
            }
        }

        /// <summary>
        /// The label format is stored on the model rather than in a dependency property.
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
        /// Computes the label slot and records it in LabelPositionInfoList, which
        /// ArrangeLabelConnectors later turns into connectors.
        /// </summary>
        internal override void PrepareLabelVisualForArrange(FrameworkElement visual, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            ChartSeriesLabelDefinition definition = labelsContext.Definitions[labelInfo.DefinitionIndex];

            var strategy = definition.Strategy;

            var point = labelInfo.DataPoint as FunnelDataPoint;

            RadRect labelRect;

            // The flag test lets a strategy that declares the Arrange option fully replace the
            // built-in placement; otherwise CalculateLabelRect is used.
            if (strategy != null && (strategy.Options & LabelStrategyOptions.Arrange) == LabelStrategyOptions.Arrange)
            {
                labelRect = strategy.GetLabelLayoutSlot(labelInfo.DataPoint, visual, labelInfo.DefinitionIndex);
            }
            else
            {
                labelRect = this.CalculateLabelRect(labelInfo.DesiredSize, point, definition);
            }
            ChartSeriesLabelPositionInfo positionInfo = new ChartSeriesLabelPositionInfo()
            {
                Visual = visual,
                DefaultLayoutSlot = labelRect,
                DataPoint = labelInfo.DataPoint,
                DefaultMargin = definition.Margin
            };
            this.LabelPositionInfoList.Add(positionInfo);
        }

        /// <summary>
        /// By default labels are centered on their segment both horizontally and vertically.
        /// </summary>
        internal override ChartSeriesLabelDefinition CreateDefaultLabelDefinition(AxisPlotDirection plotDirection)
        {
            return new ChartSeriesLabelDefinition()
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }

        /// <summary>
        /// Horizontally, Left puts the label at the plot's left edge, Right puts it against
        /// availableSize.Width, and Center places it at the segment's top-edge midpoint. For a
        /// segment with corners at (100,0), (300,0) and bottom y 60, and a 40x20 label, centering
        /// gives x = 100 + 100 - 20 = 180 and y = 0 + 30 - 10 = 20.
        /// </summary>
        private RadRect CalculateLabelRect(RadSize size, FunnelDataPoint funnelPoint, ChartSeriesLabelDefinition definition)
        {
            Point[] segmentPoints = funnelPoint.points;

            double offsetX = 0;
            double offsetY = 0;

            if (definition.HorizontalAlignment == HorizontalAlignment.Left)
            {
                offsetX = 0;
            }
            else if (definition.HorizontalAlignment == HorizontalAlignment.Right)
            {
                offsetX = this.availableSize.Width - size.Width;
            }
            else
            {
                //center - default
                offsetX = segmentPoints[0].X + (segmentPoints[1].X - segmentPoints[0].X) / 2 - size.Width / 2;
            }

            if (definition.VerticalAlignment == VerticalAlignment.Top)
            {
                offsetY = segmentPoints[0].Y;
            }
            else if (definition.VerticalAlignment == VerticalAlignment.Bottom)
            {
                offsetY = segmentPoints[2].Y - size.Height;
            }
            else
            {
                //center - default
                offsetY = segmentPoints[0].Y + (segmentPoints[2].Y - segmentPoints[0].Y) / 2 - size.Height / 2;
            }

            // The margin acts as an offset, not an inset: Left and Top push the label right and
            // down, while Right and Bottom push it left and up. A Margin.Left of 5 moves the
            // example label from x=180 to x=185.
            offsetX += definition.Margin.Left;
            offsetX -= definition.Margin.Right;
            offsetY += definition.Margin.Top;
            offsetY -= definition.Margin.Bottom;

            return new RadRect(new RadPoint(offsetX, offsetY), size);
        }

        /// <summary>
        /// The getter returns the field kept in sync by OnLegendSettingsChanged, not GetValue.
        /// </summary>
        public DataPointLegendSettings LegendSettings
        {
            get
            {
                return this.legendSettingsCache;
            }
            set
            {
                this.SetValue(FunnelSeries.LegendSettingsProperty, value);
            }
        }

        /// <summary>
        /// This does nothing when no segment holds the point, for example when the point is empty.
        /// </summary>
        internal void UpdateLegendTitle(FunnelDataPoint funnelDataPoint)
        {
            DataPointBinding titleBinding = (this.LegendSettings != null) ? this.LegendSettings.TitleBinding : null;

            var segment = this.segments.FirstOrDefault(s => s.point == funnelDataPoint);
            if (segment != null)
            {
                LegendHelper.UpdateLegendTitle(segment.LegendItem, segment.point, titleBinding);
            }
        }

        internal void UpdateLegendTitles()
        {
            DataPointBinding titleBinding = (this.LegendSettings != null) ? this.LegendSettings.TitleBinding : null;
            foreach (var s in this.segments)
            {
                // Collapsed leftover segments have a null point, and empty points get no title.
                if (s.point != null && !s.point.isEmpty)
                {
                    LegendHelper.UpdateLegendTitle(s.LegendItem, s.point, titleBinding);
                }
            }
        }

        /// <summary>
        /// Legend items are yielded only when LegendSettings is set, and only for segments holding
        /// a point. The iterator is lazy, so each enumeration reflects the current segments.
        /// </summary>
        internal override IEnumerable<LegendItem> EnumerateLegendItems()
        {
            if (this.legendSettingsCache != null)
            {
                foreach (var segment in this.segments)
                {
                    if (segment.point != null)
                    {
                        yield return segment.LegendItem;
                    }
                }
            }
        }

        /// <summary>
        /// A null property name means a full refresh of marker geometry, legend items and titles; a
        /// specific name updates only its own part.
        /// </summary>
        internal override void UpdateLegendSettings(string propertyName)
        {
            base.UpdateLegendSettings(propertyName);

            if (propertyName == null || propertyName == "MarkerGeometry")
            {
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

        /// <summary>
        /// Old binders are cleared first, so each active segment ends up with exactly one binder
        /// feeding its Path brushes to the legend item.
        /// </summary>
        internal override void UpdateLegendBrushes()
        {
            this.DisposeBrushBinders();

            foreach (var segment in this.segments)
            {
                if (segment.point != null)
                {
                    this.BindFillAndStrokeToDefaultVisual(segment.LegendItem, segment.Path);
                }
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // Hit testing is turned on when hovering is enabled, so the mouse handlers below
            // receive events.
            RadFunnelChart funnelChart = this.chart as RadFunnelChart;
            if (funnelChart.HoverMode != FunnelChartHoverMode.None)
            {
                this.IsHitTestVisible = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The point under the cursor is marked hovered in the legend, and all other points of
            // this series are unmarked.
            DataPoint hoveredDataPoint = this.chart.GetHoveredDataPoint(this, e);
            this.UpdateLegendItemIsHovered(hoveredDataPoint, true);

            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (this.chart != null)
            {
                // On leave, the point found under the cursor is passed with isHovered false, so
                // every segment's legend item ends up not hovered.
                var hoveredDataPoint = this.chart.GetHoveredDataPoint(this, e);

                this.UpdateLegendItemIsHovered(hoveredDataPoint, false);
            }
            base.OnMouseLeave(e);
        }

        private static void OnLegendSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Reassigning the same settings object causes no refresh.
            if (args.OldValue == args.NewValue)
            {
                return;
            }

            FunnelSeries series = target as FunnelSeries;

            // The cache is updated before the instance handler runs, so code it triggers reads the
            // new settings through LegendSettings.
            series.legendSettingsCache = args.NewValue as DataPointLegendSettings;
            series.OnLegendSettingsChanged(args.OldValue as DataPointLegendSettings, series.legendSettingsCache);
        }

        private void UpdateLegendMarkerGeometries()
        {
            // All current legend items get the settings' marker geometry, or null when there are
            // no settings.
            Geometry markerGeometry = (this.legendSettingsCache != null) ? this.legendSettingsCache.MarkerGeometry : null;
            foreach (var legendItem in this.EnumerateLegendItems())
            {
                legendItem.MarkerGeometry = markerGeometry;
            }
        }

        private void UpdateLegendItemIsHovered(DataPoint hoveredDataPoint, bool isHovered)
        {
            // This is seeded from all chart legend items before this series updates its own, and
            // then ORed with each segment's new state.
            bool isAtLeastOneSeriesHovered = this.chart.LegendItems.Any(legendItem => legendItem.IsHovered);

            foreach (var segment in this.segments)
            {
                if (segment.point != null)
                {
                    segment.LegendItem.IsHovered = segment.point == hoveredDataPoint ? isHovered : false;

                    isAtLeastOneSeriesHovered |= segment.LegendItem.IsHovered;
                }
            }

            // The chart's opacity update runs here only when there are no legend settings.
            if (this.legendSettingsCache == null && this.chart != null)
            {
                this.chart.UpdateSeriesOpacity(isAtLeastOneSeriesHovered, false);
            }
        }

        /// <summary>
        /// The chart's legend items for this series are those whose presenter is a FunnelDataPoint
        /// belonging to this series or to no series. The check first compares counts and then the
        /// intersection. For example, three items on each side with one differing give an
        /// intersection of 2, so the result is false.
        /// </summary>
        private bool AreLegendItemsInSync()
        {
            var legendItems = this.EnumerateLegendItems().ToList();
            var chartLegendItems = new List<LegendItem>();

            foreach (var item in this.chart.LegendItems)
            {
                var dataPoint = item.Presenter as FunnelDataPoint;
                if (dataPoint != null)
                {
                    if (dataPoint.Presenter == this || dataPoint.Presenter == null)
                    {
                        chartLegendItems.Add(item);
                    }
                }
            }

            if (legendItems.Count != chartLegendItems.Count)
            {
                return false;
            }

            var intersectedLegendItems = legendItems.Intersect(chartLegendItems).ToList();

            if (intersectedLegendItems.Count != legendItems.Count)
            {
                return false;
            }

            return true;
        }

        private void DisposeBrushBinders()
        {
            foreach (var brushBinder in this.brushBinders)
            {
                // Remove binding from brush Binder
                BindingOperations.ClearAllBindings(brushBinder);
                brushBinder.legendItem = null;
            }

            this.brushBinders.Clear();
        }

        /// <summary>
        /// The binder's Fill and Stroke are bound to the segment Path's Fill and Stroke, so palette
        /// or style changes on the Path can reach the legend item.
        /// </summary>
        private void BindFillAndStrokeToDefaultVisual(LegendItem legendItem, Path path)
        {
            LegendBrushBinder brushBinder = new LegendBrushBinder();
            brushBinder.legendItem = legendItem;

            Binding fillBinding = new Binding("Fill");
            fillBinding.Source = path;
            BindingOperations.SetBinding(brushBinder, LegendBrushBinder.FillProperty, fillBinding);

            Binding strokeBinding = new Binding("Stroke");
            strokeBinding.Source = path;
            BindingOperations.SetBinding(brushBinder, LegendBrushBinder.StrokeProperty, strokeBinding);

            this.brushBinders.Add(brushBinder);
        }

        /// <summary>
        /// The value is pushed into the model by OnNeckRatioPropertyChanged.
        /// </summary>
        public float NeckRatio
        {
            get
            {
                return (float)this.GetValue(FunnelSeries.NeckRatioProperty);
            }
            set
            {
                this.SetValue(FunnelSeries.NeckRatioProperty, value);
            }
        }

        public bool IsDynamicSlope
        {
            get
            {
                return (bool)this.GetValue(FunnelSeries.IsDynamicSlopeProperty);
            }
            set
            {
                this.SetValue(FunnelSeries.IsDynamicSlopeProperty, value);
            }
        }

        public bool IsDynamicHeight
        {
            get
            {
                return (bool)this.GetValue(FunnelSeries.IsDynamicHeightProperty);
            }
            set
            {
                this.SetValue(FunnelSeries.IsDynamicHeightProperty, value);
            }
        }

        public int SegmentSpacing
        {
            get
            {
                return (int)this.GetValue(FunnelSeries.SegmentSpacingProperty);
            }
            set
            {
                this.SetValue(FunnelSeries.SegmentSpacingProperty, value);
            }
        }

        /// <summary>
        /// Reads the cached style field that the change callback updates.
        /// </summary>
        public Style DefaultSegmentStyle
        {
            get
            {
                return this.defaultSegmentStyleCache;
            }
            set
            {
                this.SetValue(FunnelSeries.DefaultSegmentStyleProperty, value);
            }
        }

        public StyleSelector SegmentStyleSelector
        {
            get
            {
                return this.segmentStyleSelectorCache;
            }
            set
            {
                this.SetValue(FunnelSeries.SegmentStyleSelectorProperty, value);
            }
        }

        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding ValueBinding
        {
            get
            {
                return this.GetValue(FunnelSeries.ValueBindingProperty) as DataPointBinding;
            }
            set
            {
                this.SetValue(FunnelSeries.ValueBindingProperty, value);
            }
        }

        private static void OnNeckRatioPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Each funnel setting callback copies the new value into the model and invalidates the
            // series, so the next layout uses it.
            FunnelSeries series = d as FunnelSeries;
            (series.Model as FunnelSeriesModel).NeckRatio = (float)e.NewValue;
            series.Invalidate();
        }

        private static void OnIsDynamicHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FunnelSeries series = d as FunnelSeries;
            (series.Model as FunnelSeriesModel).DynamicHeight = (bool)e.NewValue;
            series.Invalidate();
        }

        private static void OnIsDynamicSlopePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FunnelSeries series = d as FunnelSeries;
            (series.Model as FunnelSeriesModel).IsDynamicSlope = (bool)e.NewValue;
            series.Invalidate();
        }

        private static void OnDefaultSegmentSpacingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FunnelSeries series = d as FunnelSeries;
            (series.Model as FunnelSeriesModel).SegmentSpacing = (int)e.NewValue;
            series.Invalidate();
        }

        private static void OnDefaultSegementStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // The cached style is used by UpdateSegmentStyle only when there is no selector and no
            // SegmentStyles entry.
            var series = target as FunnelSeries;
            series.defaultSegmentStyleCache = args.NewValue as Style;
            series.Invalidate();
        }

        private static void OnSegmentStyleSelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var series = target as FunnelSeries;
            series.segmentStyleSelectorCache = args.NewValue as StyleSelector;
        }

        private static void OnValueBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            FunnelSeries series = target as FunnelSeries;
            // Before the template is applied, the new binding is not forwarded here;
            // InitDataBinding copies the current ValueBinding to the data source instead.
            if (series.IsTemplateApplied)
            {
                (series.dataSource as FunnelSeriesDataSource).ValueBinding = args.NewValue as DataPointBinding;
                if (series.samplingDataSource != null)
                {
                    (series.samplingDataSource as FunnelSeriesSamplingDataSource).ValueBinding = args.NewValue as DataPointBinding;
                }
            }
        }

        /// <summary>
        /// Styles in this collection are assigned to segments in turn by collection index and take
        /// effect only when no selector is set.
        /// </summary>
        public ObservableCollection<Style> SegmentStyles
        {
            get
            {
                return this.segmentStyles;
            }
        }

        /// <summary>
        /// Subclasses can override this to supply their own segment type; GetSegment calls it
        /// whenever the pool must grow.
        /// </summary>
        internal virtual FunnelSegment CreateSegment()
        {
            return new FunnelSegment();
        }

        internal override void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
            // A series whose chart is not a RadFunnelChart is treated as having no hover mode.
            FunnelChartHoverMode hoverMode = FunnelChartHoverMode.None;
            var funnelChart = this.chart as RadFunnelChart;
            if (funnelChart != null)
            {
                hoverMode = funnelChart.HoverMode;
            }

            foreach (var segment in this.segments)
            {
                if (segment.point != null)
                {
                    // While anything is hovered, each Path and its labels get the opacity from
                    // LegendHelper. Otherwise the local value is cleared, so the style or
                    // inherited opacity applies again.
                    double opacity = LegendHelper.GetOpacity(segment.LegendItem, hoverMode, isAtLeastOneSeriesHovered);
                    if (isAtLeastOneSeriesHovered)
                    {
                        segment.Path.Opacity = opacity;
                    }
                    else
                    {
                        segment.Path.ClearValue(UIElement.OpacityProperty);
                    }

                    foreach (FrameworkElement label in this.GetDataPointLabels(segment.point))
                    {
                        if (isAtLeastOneSeriesHovered)
                        {
                            label.Opacity = opacity;
                        }
                        else
                        {
                            label.ClearValue(UIElement.OpacityProperty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The palette is used only when there are no SegmentStyles and no selector. A selected
        /// point uses the SelectionPalette when one is set, and entries are looked up by family and
        /// collection index.
        /// </summary>
        internal override void ApplyPaletteCore()
        {
            base.ApplyPaletteCore();
            ChartPalette currentPalette;

            bool usePalette = this.segmentStyles.Count == 0 && this.segmentStyleSelectorCache == null;

            for (int i = 0; i < this.segments.Count; i++)
            {
                FunnelSegment segment = this.segments[i];
                PaletteEntry? entry = null;

                // Collapsed leftover segments have a null point, so they are skipped.
                if (segment.Path.Visibility != Visibility.Collapsed)
                {
                    if (usePalette)
                    {
                        currentPalette = this.chart.Palette;

                        if (segment.point.isSelected && this.chart.SelectionPalette != null)
                        {
                            currentPalette = this.chart.SelectionPalette;
                        }

                        // A negative collection index gets no palette entry and falls through to
                        // the fallback branch.
                        if (currentPalette != null && segment.point.CollectionIndex >= 0)
                        {
                            entry = currentPalette.GetEntry(this.Family, segment.point.CollectionIndex);
                        }
                    }

                    if (entry.HasValue)
                    {
                        segment.Path.Fill = entry.Value.Fill;
                        segment.Path.Stroke = entry.Value.Stroke;
                    }
                    else
                    {
                        //fallback
                        if (segment.Path.ReadLocalValue(Shape.FillProperty) is Brush)
                        {
                            segment.Path.ClearValue(Shape.FillProperty);
                        }

                        if (segment.Path.ReadLocalValue(Shape.StrokeProperty) is Brush)
                        {
                            segment.Path.ClearValue(Shape.StrokeProperty);
                        }
                    }

                    // The style is assigned after the brushes. The style's setters do not override
                    // the local palette brushes, because local values take precedence.
                    UpdateSegmentStyle(segment.point, segment, segment.point.CollectionIndex);
                }
            }
        }

        /// <summary>
        /// Non-empty points are packed into consecutive segments. For points [A, empty, B] with
        /// four existing segments, segments 0 and 1 get A and B, and segments 2 and 3 are collapsed
        /// with a null point.
        /// </summary>
        internal void UpdateSegments()
        {
            int virtualIndex = 0;
            int currentIndex = 0;
            FunnelSegment segment;
            DataPointBinding titleBinding;
            foreach (var point in this.model.DataPoints)
            {
                if (point.isEmpty)
                {
                    ++virtualIndex;
                    continue;
                }

                // currentIndex counts only the non-empty points, so it is the position of the next
                // segment to fill.
                segment = this.GetSegment(currentIndex);
                titleBinding = (this.legendSettingsCache != null) ? this.legendSettingsCache.TitleBinding : null;
                segment.Update(point, titleBinding);

                ++virtualIndex;
                ++currentIndex;
            }

            // Extra segments are hidden and cleared, not removed, so their Paths stay on the
            // render surface for reuse.
            for (; currentIndex < this.segments.Count; ++currentIndex)
            {
                this.segments[currentIndex].Path.Visibility = Visibility.Collapsed;
                this.segments[currentIndex].point = null;
            }
        }

        /// <summary>
        /// A segment already in the list is made visible again. Otherwise a new one is created,
        /// added to the list and its Path put on the render surface, so the list and the surface
        /// children grow together.
        /// </summary>
        private FunnelSegment GetSegment(int virtualIndex)
        {
            FunnelSegment segment;

            if (virtualIndex < this.segments.Count)
            {
                segment = this.segments[virtualIndex];
                segment.Path.Visibility = Visibility.Visible;
            }
            else
            {
                segment = this.CreateSegment();
                this.segments.Add(segment);
                this.renderSurface.Children.Add(segment.Path);
            }

            return segment;
        }

        private void OnSegmentStylesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any change to SegmentStyles invalidates the series.
            this.Invalidate();
        }

        /// <summary>
        /// A selector takes priority, then the SegmentStyles list cycled by index, then the default
        /// style. With three styles, index 4 gets style 1 (4 % 3).
        /// </summary>
        private void UpdateSegmentStyle(FunnelDataPoint point, FunnelSegment segment, int index)
        {
            if (this.segmentStyleSelectorCache != null)
            {
                segment.Path.Style = this.segmentStyleSelectorCache.SelectStyle(point, this);
                return;
            }

            if (this.segmentStyles.Count > 0)
            {
                segment.Path.Style = this.segmentStyles[index % this.segmentStyles.Count];
                return;
            }

            segment.Path.Style = this.defaultSegmentStyleCache;
        }
    }
}
