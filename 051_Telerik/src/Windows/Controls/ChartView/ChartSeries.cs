/*
 * Provides the shared base for chart series controls: the dependency properties for labels,
 * selection, templates and data, and a label pipeline that runs on each UI update. UpdateUICore
 * creates the label canvas the first time labels are needed. It then calls
 * PrepareLabelsForArrange, which builds a context of label definitions and creates one label info
 * per visible point and definition. For each info it takes a pooled TextBlock, a per-template
 * ContentPresenter or a strategy-made visual, fills in the content, measures it when needed and
 * records its slot in LabelPositionInfoList; leftover visuals are collapsed. ArrangePreparedLabels
 * later places each recorded visual at its final slot, and the connector helpers compute
 * pixel-snapped lines from point marks to labels. Data comes from the series' own data source, or
 * from a sampling source registered with a ChartDataSource when ItemsSource is one; attaching and
 * detaching keep the chart area's series models, legend and label canvases in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Base class of all chart series classes.
    /// </summary>
    public abstract class ChartSeries : ChartElementPresenter, IChartSeries, ISeries
    {
        internal const int DefaultAreaShapeZIndex = -20;
        internal const string LabelConnectorsTag = "LabelConnectors";

        /// <summary>
        /// Identifies the <see cref="ShowLabels"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLabelsProperty = DependencyProperty.Register("ShowLabels",
                                                                                                   typeof(bool), typeof(ChartSeries),
                                                                                                   new PropertyMetadata(false, OnShowLabelsChanged));

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
                                                                                                   typeof(bool), typeof(ChartSeries),
                                                                                                   new PropertyMetadata(false, OnIsSelectedChanged));

        /// <summary>
        /// Identifies the <see cref="AllowSelect"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowSelectProperty = DependencyProperty.Register("AllowSelect",
                                                                                                   typeof(bool), typeof(ChartSeries),
                                                                                                   new PropertyMetadata(false, OnAllowSelectChanged));

        /// <summary>
        /// Identifies the <see cref="TrackBallTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TrackBallTemplateProperty =
            DependencyProperty.Register("TrackBallTemplate", typeof(DataTemplate), typeof(ChartSeries),
            new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="TrackBallInfoTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TrackBallInfoTemplateProperty =
            DependencyProperty.Register("TrackBallInfoTemplate", typeof(DataTemplate), typeof(ChartSeries),
            new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(ChartSeries),
            new PropertyMetadata(null, OnItemsSourceChanged));

        /// <summary>
        /// Identifies the <see cref="ClipToPlotArea"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ClipToPlotAreaProperty =
            DependencyProperty.Register("ClipToPlotArea", typeof(bool), typeof(ChartSeries),
            new PropertyMetadata(true, OnClipToPlotAreaChanged));

        /// <summary>
        /// Identifies the <see cref="DisplayName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayNameProperty =
            DependencyProperty.Register("DisplayName", typeof(string), typeof(ChartSeries),
            new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="TooltipTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TooltipTemplateProperty =
            DependencyProperty.Register("TooltipTemplate", typeof(DataTemplate), typeof(ChartSeries),
            new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="LabelConnectorsSettings"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelConnectorsSettingsProperty =
            DependencyProperty.Register("LabelConnectorsSettings", typeof(ChartSeriesLabelConnectorsSettings), typeof(ChartSeries),
            new PropertyMetadata(OnLabelConnectorsSettingsChanged));

        /// <summary>
        /// Canvas that holds every label visual of this series. It stays null until UpdateUICore
        /// first runs with ShowLabels on, so the removal helpers and OnLabelDefinitionsChanged
        /// return early while it is null.
        /// </summary>
        internal System.Windows.Controls.Canvas labelContainer;
        /// <summary>
        /// Flat array of label infos, indexed as definitionIndex + point.CollectionIndex *
        /// definitionsCount. Setting it to null makes the next PrepareLabelsForArrange allocate it
        /// again, sized for the current number of points and definitions.
        /// </summary>
        private ChartSeriesLabelInfo[] labelInfosArray;
        /// <summary>
        /// Pool of TextBlock labels, used in order from index 0 on each pass. Entries past the last
        /// one used are collapsed rather than removed, so they can be reused.
        /// </summary>
        private List<TextBlock> labelTextBlocks;
        /// <summary>
        /// Pool of ContentPresenter labels kept per DataTemplate. Each list is used from its start
        /// on every pass and counted through labelsContext.ContentPresenterIndexDict.
        /// </summary>
        private Dictionary<DataTemplate, List<ContentPresenter>> labelContentPresentersDict;
        /// <summary>
        /// Mirror of ShowLabelsProperty, written only in OnShowLabelsChanged. The getter and the
        /// label pipeline read this field instead of calling GetValue.
        /// </summary>
        private bool showLabelsCache;
        private ObservableCollection<ChartSeriesLabelDefinition> labelDefinitions;
        /// <summary>
        /// Set by CreateLabelInfo when a label gets a template. The flag is consumed once, at the
        /// start of the next PrepareLabelsForArrange, by DoContentPresentersProphylaxis.
        /// </summary>
        private bool isContentPresentersProphylaxisScheduled;
        private bool isSelectedCache;
        private bool allowSelectCache;
        /// <summary>
        /// True only while SetPropertySilently runs. During that time OnIsSelectedChanged updates
        /// its cache and does nothing else, which keeps the reset to false it triggers from
        /// recursing.
        /// </summary>
        private bool setPropertySilently;

        internal ChartSeriesSamplingDataSource samplingDataSource;
        internal ChartSeriesDataSource dataSource;
        internal TranslateTransform panTransform;
        /// <summary>
        /// Plot area slot recorded at the end of UpdateUICore. OnPanOffsetChanged compares against
        /// it to choose between a full update and a transform-only update.
        /// </summary>
        private RadRect lastPlotAreaRect;

        /// <summary>
        /// Backing delegate for DataBindingComplete. It is changed only through the CompareExchange
        /// loops in the event accessors.
        /// </summary>
        private EventHandler dataBindingComplete;
        /// <summary>
        /// Stroke thickness of the connectors, taken from the connectors style by
        /// UpdateStrokeThickness. SnapLabelConnector reads it to choose a half-pixel offset.
        /// </summary>
        internal double labelConnectorsStrokeThicknessCache;
        /// <summary>
        /// Mirror of LabelConnectorsSettingsProperty, kept by OnLabelConnectorsSettingsChanged.
        /// That handler also registers the series as a listener on the current settings object.
        /// </summary>
        internal ChartSeriesLabelConnectorsSettings labelConnectorsSettingsCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartSeries"/> class.
        /// </summary>
        protected ChartSeries()
        {
            // The constructor subscribes to the definitions collection. Adding, removing or
            // replacing a definition then drops every label visual and info, so labels are rebuilt
            // with the new definition count.
            this.labelDefinitions = new ObservableCollection<ChartSeriesLabelDefinition>();
            this.labelDefinitions.CollectionChanged += this.OnLabelDefinitionsChanged;
            this.labelTextBlocks = new List<TextBlock>();
            this.labelContentPresentersDict = new Dictionary<DataTemplate, List<ContentPresenter>>();

            // The concrete data source comes from the subclass factory and is owned by this
            // series. RegisterChartDataSource clears that ownership while a ChartDataSource is in
            // use, and UnregisterChartDataSource restores it.
            this.dataSource = this.CreateDataSourceInstance();
            this.dataSource.Owner = this;

            // A single TranslateTransform is shared by the render surface and the label canvas.
            // Panning therefore moves the series and its labels together without a relayout.
            this.panTransform = new TranslateTransform();
            this.LabelPositionInfoList = new List<ChartSeriesLabelPositionInfo>();
        }

        internal abstract ChartSeriesSamplingDataSource CreateSamplingDataSourceInstance(ChartDataSource chartDataSource);

        internal abstract Telerik.Charting.ChartSeriesModel Model { get; }

        internal abstract string Family { get; }

        internal abstract ChartSeriesDataSource CreateDataSourceInstance();

        /// <summary>
        /// Gets the collection of <see cref="ChartSeriesLabelDefinition"/> objects associated with the series.
        /// Each <see cref="ChartSeriesLabelDefinition"/> is used to create a label for each data point in the series.
        /// <para>Alternatively, you can use the convenience <see cref="ShowLabels"/> property, 
        /// to turn on labels using only styling and a default placement.</para>
        /// </summary>
        public ObservableCollection<ChartSeriesLabelDefinition> LabelDefinitions
        {
            get
            {
                return this.labelDefinitions;
            }
        }

        /// <summary>
        /// Gets or sets whether the series has labels.
        /// <para>Setting this property to true is a convenience way, which is equivalent to adding at least one <see cref="ChartSeriesLabelDefinition"/>.</para>
        /// </summary>
        public bool ShowLabels
        {
            get
            {
                return this.showLabelsCache;
            }
            set
            {
                this.SetValue(ShowLabelsProperty, value);
            }
        }

        internal List<ChartSeriesLabelPositionInfo> LabelPositionInfoList { get; set; }


        /// <summary>
        /// Enumerates the visual elements that represent the labels of the specified <see cref="DataPoint"/>.
        /// </summary>
        /// <param name="point">The specified <see cref="DataPoint"/>.</param>
        /// <returns>The cumulative <see cref="IEnumerable{T}"/> of the visual elements that represent the labels of the specified <see cref="DataPoint"/>.</returns>
        public IEnumerable<FrameworkElement> GetDataPointLabels(DataPoint point)
        {
            // Because this is an iterator, none of the checks below run until enumeration starts.
            // An unloaded series, or one whose template is not applied, yields nothing instead of
            // throwing. A point with no parent also yields nothing, while a point from another
            // series throws ArgumentException.
            if (this.IsLoaded && this.IsTemplateApplied)
            {
                if (point == null)
                {
                    throw new ArgumentNullException("point");
                }

                if (point.parent != null)
                {
                    if (point.parent != this.Model)
                    {
                        throw new ArgumentException("Specified data point does not belong to this series.");
                    }

                    // Scans the entries recorded in the last PrepareLabelsForArrange pass. A point
                    // with several label definitions yields one visual per definition, and a point
                    // that was not visible in that pass yields none.
                    for (int i = 0; i < this.LabelPositionInfoList.Count; i++)
                    {
                        if (point == this.LabelPositionInfoList[i].DataPoint)
                        {
                            yield return this.LabelPositionInfoList[i].Visual;
                        }
                    }
                }
            }
        }

        internal override void OnFontPropertyChanged()
        {
            base.OnFontPropertyChanged();
            // Font changes can alter label text sizes, so the whole series is invalidated and the
            // labels are measured again on the next update.
            this.Invalidate();
        }

        /// <summary>
        /// Called when the point collection changes. Strategy-made visuals are removed from the
        /// canvas, and the info array is dropped because its size and indexing depend on the point
        /// count.
        /// </summary>
        internal void OnDataPointsModified()
        {
            this.RemoveUserDefinedLabelVisuals();
            this.labelInfosArray = null;
        }

        /// <summary>
        /// Finds the slot for one label and records it. A strategy that has the Arrange option
        /// supplies the slot; otherwise GetLabelSlot derives it from the point slot, alignment and
        /// margin. The entry is stored as DefaultLayoutSlot, while ArrangePreparedLabels places
        /// visuals at FinalLayoutSlot.
        /// </summary>
        internal virtual void PrepareLabelVisualForArrange(FrameworkElement visual, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            ChartSeriesLabelStrategy strategy = labelsContext.Definitions[labelInfo.DefinitionIndex].Strategy;

            RadRect layoutSlot;

            if (strategy != null && (strategy.Options & LabelStrategyOptions.Arrange) == LabelStrategyOptions.Arrange)
            {
                layoutSlot = strategy.GetLabelLayoutSlot(labelInfo.DataPoint, visual, labelInfo.DefinitionIndex);
            }
            else
            {
                layoutSlot = ChartSeries.GetLabelSlot(labelInfo, labelsContext);
            }

            ChartSeriesLabelPositionInfo info = new ChartSeriesLabelPositionInfo();
            info.Visual = visual;
            info.DefaultLayoutSlot = layoutSlot;
            info.DataPoint = labelInfo.DataPoint;
            this.LabelPositionInfoList.Add(info);
        }

        /// <summary>
        /// Content is resolved in this order. A strategy with the Content option wins. Next, a
        /// template with no Binding receives the DataPoint itself. Next, a Binding is read from the
        /// bound data item, which is allowed only on a data-bound series and gives null when the
        /// item is null. Otherwise the point's Label is used. Any non-null result from the last two
        /// cases is then formatted, so Format "{0:N1}" turns 3.14159 into "3.1".
        /// </summary>
        internal virtual object GetLabelContent(ChartSeriesLabelInfo labelInfo, ChartSeriesLabelDefinition definition)
        {
            if (definition.Strategy != null && (definition.Strategy.Options & LabelStrategyOptions.Content) == LabelStrategyOptions.Content)
            {
                return definition.Strategy.GetLabelContent(labelInfo.DataPoint, labelInfo.DefinitionIndex);
            }

            object result = null;

            if (labelInfo.Template != null && definition.Binding == null)
            {
                return labelInfo.DataPoint;
            }

            if (definition.Binding != null)
            {
                if (!this.Model.isDataBound)
                {
                    throw new ArgumentException("ChartSeriesLabelDefinition.Binding is valid when owning series is data-bound.");
                }

                object data = labelInfo.DataPoint.dataItem;
                if (data == null)
                {
                    return null;
                }

                result = definition.Binding.GetValue(data);
            }
            else
            {
                result = labelInfo.DataPoint.Label;
            }

            if (result != null && !string.IsNullOrEmpty(definition.Format))
            {
                return string.Format(definition.Format, result);
            }

            return result;
        }

        /// <summary>
        /// A TemplateSelector takes precedence over Template. It is called with the data point and
        /// this series as the container.
        /// </summary>
        internal virtual DataTemplate GetLabelTemplate(DataPoint dataPoint, ChartSeriesLabelDefinition definition)
        {
            if (definition.TemplateSelector != null)
            {
                return definition.TemplateSelector.SelectTemplate(dataPoint, this);
            }

            return definition.Template;
        }

        /// <summary>
        /// Supplies the definition used when LabelDefinitions is empty. With a horizontal plot,
        /// Right alignment with a left margin of 10 puts the label 10 units past the slot's right
        /// edge. Otherwise Top alignment with a bottom margin of 10 puts it 10 units above the
        /// slot; for example, a slot at Y=100 with a label height of 12 gives Y=78.
        /// </summary>
        internal virtual ChartSeriesLabelDefinition CreateDefaultLabelDefinition(AxisPlotDirection plotDirection)
        {
            if (plotDirection == AxisPlotDirection.Horizontal)
            {
                return new ChartSeriesLabelDefinition()
                {
                    Margin = new Thickness(10.0, 0d, 0d, 0d),
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center
                };
            }

            return new ChartSeriesLabelDefinition()
            {
                Margin = new Thickness(0.0, 0.0, 0d, 10d),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top
            };
        }

        /// <summary>
        /// Must run after PrepareLabelsForArrange has filled LabelPositionInfoList and the final
        /// slots have been set on its entries. The final argument true is passed to
        /// ArrangeUIElement for every label.
        /// </summary>
        internal void ArrangePreparedLabels()
        {
            foreach (var item in this.LabelPositionInfoList)
            {
                this.ArrangeUIElement(item.Visual, item.FinalLayoutSlot, true);
            }
        }

        /// <summary>
        /// Updates the cache that the ShowLabels getter and the label pipeline read, then
        /// invalidates. When labels are turned off, the next pass finds no visible points and
        /// collapses every label visual.
        /// </summary>
        private static void OnShowLabelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = d as ChartSeries;
            series.showLabelsCache = (bool)e.NewValue;
            series.Invalidate();
        }

        /// <summary>
        /// Gets or sets the settings used to render label connectors.
        /// You can style the connectors, or remove them by setting this property to null.
        /// </summary>
        public ChartSeriesLabelConnectorsSettings LabelConnectorsSettings
        {
            get
            {
                return this.labelConnectorsSettingsCache;
            }
            set
            {
                this.SetValue(ChartSeries.LabelConnectorsSettingsProperty, value);
            }
        }

        /// <summary>
        /// Subclasses can return a larger mark rectangle. GetLabelConnector uses it to decide
        /// whether the label is level with the mark or directly above or below it.
        /// </summary>
        internal virtual RadRect GetPointMarkRect(DataPoint dataPoint)
        {
            return dataPoint.layoutSlot;
        }

        internal virtual void ArrangeLabelConnectors()
        {
        }

        /// <summary>
        /// Candidate start points for a connector when no straight line fits. The base version
        /// offers only the center of the point's slot.
        /// </summary>
        internal virtual List<Point> GetPresenterConnectorPoints(DataPoint dataPoint)
        {
            return new List<Point>() { dataPoint.layoutSlot.Center.ToPoint() };
        }

        /// <summary>
        /// Nearly vertical or nearly horizontal connectors (a difference of at most 1) are made
        /// exactly straight on a rounded coordinate. With an odd thickness of 1, points at X 10.3
        /// and 10.9 both become round(10.6) + 0.5 = 11.5, which centers the line on a pixel column.
        /// A thickness of 2 or 1.5 gets no offset.
        /// </summary>
        internal void SnapLabelConnector(ref Point point1, ref Point point2)
        {
            var offset = this.labelConnectorsStrokeThicknessCache % 2 == 1 ? 0.5 : 0;
            // snap vertical line
            if (Math.Abs(point1.X - point2.X) <= 1)
            {
                point1.X = Math.Round((point1.X + point2.X) / 2) + offset;
                point2.X = point1.X;
            }

            // snap horizontal line
            if (Math.Abs(point1.Y - point2.Y) <= 1)
            {
                point1.Y = Math.Round((point1.Y + point2.Y) / 2) + offset;
                point2.Y = point1.Y;
            }
        }

        /// <summary>
        /// Lazily yields connector candidates: the preferred connector first, then lines from its
        /// start point to positions on each label edge that faces that point. Each edge is tried
        /// from its middle outward, so a consumer can stop at the first one that fits.
        /// </summary>
        internal IEnumerable<List<Point>> GetLabelConnectorAlternatives(ChartSeriesLabelPositionInfo info)
        {
            var labelConnector = this.GetLabelConnector(info);
            yield return labelConnector;

            // Every alternative keeps the preferred connector's start point and only varies the
            // point on the label.
            Point point1 = labelConnector[0];

            RadRect slot = info.FinalLayoutSlot;
            // The point is left of the label, so the candidates end on the label's left edge at
            // fifths of its height.
            if (point1.X < slot.X)
            {
                yield return new List<Point>() { point1, new Point(slot.X, slot.Y + slot.Height * 2 / 5) };
                yield return new List<Point>() { point1, new Point(slot.X, slot.Y + slot.Height * 3 / 5) };
                yield return new List<Point>() { point1, new Point(slot.X, slot.Y + slot.Height * 4 / 5) };
                yield return new List<Point>() { point1, new Point(slot.X, slot.Y + slot.Height * 1 / 5) };
                yield return new List<Point>() { point1, new Point(slot.X, slot.Y + slot.Height * 0 / 5) };
                yield return new List<Point>() { point1, new Point(slot.X, slot.Y + slot.Height * 5 / 5) };
            }

            // The point is below the label, so the candidates end on the bottom edge at eighths of
            // its width.
            if (slot.Bottom < point1.Y)
            {
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 4 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 3 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 2 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 5 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 6 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 1 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 7 / 8, slot.Bottom) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width, slot.Bottom) };
                if (point1.X >= slot.X)
                {
                    yield return new List<Point>() { point1, new Point(slot.X + slot.Width, slot.Bottom) };
                }
            }

            // The point is right of the label, so the candidates end on the right edge at fifths
            // of its height.
            if (slot.Right < point1.X)
            {
                yield return new List<Point>() { point1, new Point(slot.Right, slot.Y + slot.Height * 3 / 5) };
                yield return new List<Point>() { point1, new Point(slot.Right, slot.Y + slot.Height * 2 / 5) };
                yield return new List<Point>() { point1, new Point(slot.Right, slot.Y + slot.Height * 4 / 5) };
                yield return new List<Point>() { point1, new Point(slot.Right, slot.Y + slot.Height * 1 / 5) };
                yield return new List<Point>() { point1, new Point(slot.Right, slot.Y) };
                if (slot.Bottom >= point1.Y)
                {
                    yield return new List<Point>() { point1, new Point(slot.Right, slot.Y + slot.Height) };
                }
            }

            // The point is above the label, so the candidates end on the top edge at eighths of
            // its width.
            if (point1.Y < slot.Y)
            {
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 4 / 8, slot.Y) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 3 / 8, slot.Y) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 5 / 8, slot.Y) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 2 / 8, slot.Y) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 6 / 8, slot.Y) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 7 / 8, slot.Y) };
                yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 1 / 8, slot.Y) };

                if (point1.X >= slot.X)
                {
                    yield return new List<Point>() { point1, new Point(slot.X + slot.Width * 0 / 5, slot.Y) };
                }

                if (slot.Right >= point1.X)
                {
                    yield return new List<Point>() { point1, new Point(slot.X + slot.Width, slot.Y) };
                }
            }
        }

        internal virtual void UpdateLabelConnectors()
        {
        }

        internal void OnLabelConnectorsSettingsChanged()
        {
            this.UpdateLabelConnectors();
        }

        /// <summary>
        /// When connector settings exist and no connector paths have been created yet, the
        /// thickness cache is reset to 1. It is then replaced by the first StrokeThickness setter
        /// in the settings style whose value, turned into a string, parses as a double; a setter
        /// value of 2 gives "2" and then 2.
        /// </summary>
        internal void UpdateStrokeThickness(List<Path> labelConnectorPaths)
        {
            if (this.labelConnectorsSettingsCache != null && labelConnectorPaths.Count == 0)
            {
                this.labelConnectorsStrokeThicknessCache = 1;
                if (this.labelConnectorsSettingsCache.Style != null)
                {
                    foreach (var setterBase in this.labelConnectorsSettingsCache.Style.Setters)
                    {
                        Setter setter = setterBase as Setter;
                        double strokeThickness;
                        if (setter != null && setter.Property == Shape.StrokeThicknessProperty
                            && double.TryParse(string.Empty + setter.Value, out strokeThickness))
                        {
                            this.labelConnectorsStrokeThicknessCache = strokeThickness;
                            break;
                        }
                    }
                }
            }

            // Applies the settings style to every existing connector path, or clears the style
            // when the settings were set to null.
            foreach (var item in labelConnectorPaths)
            {
                if (this.labelConnectorsSettingsCache != null)
                {
                    item.Style = this.labelConnectorsSettingsCache.Style;
                }
                else
                {
                    item.Style = null;
                }
            }
        }

        /// <summary>
        /// Determines the label connector that best fits the label placement.
        /// </summary>
        protected internal virtual List<Point> GetLabelConnector(ChartSeriesLabelPositionInfo info)
        {
            // Tries two straight lines in order: a horizontal one when the label's vertical span
            // contains the mark center, then a vertical one when its horizontal span does. If
            // neither applies, the closest pair between the presenter connector points and eight
            // positions on the label is used. The chosen pair is then pixel-snapped and returned
            // with the point-side end first.
            Point pointForLabelConnector1;
            Point pointForLabelConnector2;

            RadRect pointMark = this.GetPointMarkRect(info.DataPoint);

            // horizontal line?
            bool isHorizontalLine = TryGetHorizontalLineBetweenRects(pointMark, info.FinalLayoutSlot, out pointForLabelConnector1, out pointForLabelConnector2);

            // vertical line?
            bool isVerticalLine = !isHorizontalLine && TryGetVerticalLineBetweenRects(pointMark, info.FinalLayoutSlot, out pointForLabelConnector1, out pointForLabelConnector2);

            if (!isHorizontalLine && !isVerticalLine)
            {
                List<Point> fromPoints = this.GetPresenterConnectorPoints(info.DataPoint);
                List<Point> toPoints = RadRect.GenerateEightPositions(info.FinalLayoutSlot);
                RadMath.FindClosestPoints(fromPoints, toPoints, out pointForLabelConnector1, out pointForLabelConnector2);
            }

            this.SnapLabelConnector(ref pointForLabelConnector1, ref pointForLabelConnector2);
            List<Point> result = new List<Point>();
            result.Add(pointForLabelConnector1);
            result.Add(pointForLabelConnector2);
            return result;
        }

        /// <summary>
        /// Moves the listener registration from the old settings object to the new one, so later
        /// changes on the settings reach this series. It then rebuilds the connectors and
        /// invalidates the layout.
        /// </summary>
        private static void OnLabelConnectorsSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = (ChartSeries)d;

            if (series.labelConnectorsSettingsCache != null)
            {
                series.labelConnectorsSettingsCache.RemoveListener(series);
            }

            series.labelConnectorsSettingsCache = e.NewValue as ChartSeriesLabelConnectorsSettings;

            if (series.labelConnectorsSettingsCache != null)
            {
                series.labelConnectorsSettingsCache.AddListener(series);
            }

            series.UpdateLabelConnectors();
            series.Invalidate();
        }

        /// <summary>
        /// Example: a mark centered at (50,100) and a label spanning X 70..110 and Y 90..110
        /// contain Y=100, and the label lies to the right, so the result is (50,100) to (70,100).
        /// When the rectangles overlap horizontally, both points are the mark center, which gives a
        /// zero-length line that still counts as a success.
        /// </summary>
        private static bool TryGetHorizontalLineBetweenRects(RadRect pointMark, RadRect label, out Point point1, out Point point2)
        {
            point1 = default(Point);
            point2 = default(Point);

            Point markCenter = pointMark.Center.ToPoint();

            // horizontal area between rects intersects markCenter
            if (label.Y <= markCenter.Y && markCenter.Y <= label.Bottom)
            {
                point1 = markCenter;
                point2.Y = markCenter.Y;

                // label is on the left side from point mark
                if (label.Right <= pointMark.X)
                {
                    point2.X = label.Right;
                }
                else if (pointMark.Right <= label.X)
                {
                    point2.X = label.X;
                }
                else
                {
                    point2 = markCenter;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors the horizontal test on the other axis. When the label's X span contains the mark
        /// center, the line runs to the label's bottom edge if the label is above, or to its top
        /// edge if it is below. When they overlap vertically, both points are the mark center.
        /// </summary>
        private static bool TryGetVerticalLineBetweenRects(RadRect pointMark, RadRect label, out Point point1, out Point point2)
        {
            point1 = default(Point);
            point2 = default(Point);

            Point markCenter = pointMark.Center.ToPoint();

            // vertical area between rects intersects markCenter
            if (label.X <= markCenter.X && markCenter.X <= label.Right)
            {
                point1 = markCenter;
                point2.X = markCenter.X;

                if (label.Bottom <= pointMark.Y)
                {
                    point2.Y = label.Bottom;
                }
                else if (pointMark.Bottom <= label.Y)
                {
                    point2.Y = label.Y;
                }
                else
                {
                    point2 = markCenter;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Measures only when the size was invalidated. SetDefaultVisualStyle and
        /// SetContentToLabelVisual mark it invalid when the style or content changes, so unchanged
        /// labels keep their size from earlier passes.
        /// </summary>
        private static void UpdateLabelDesiredSize(FrameworkElement visual, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelStrategy strategy)
        {
            if (labelInfo.DesiredSize == RadSize.Invalid)
            {
                labelInfo.DesiredSize = ChartSeries.MeasureLabel(visual, labelInfo, strategy);
            }
        }

        /// <summary>
        /// A strategy with the Measure option supplies the size; otherwise the visual itself is
        /// measured.
        /// </summary>
        private static RadSize MeasureLabel(FrameworkElement visual, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelStrategy strategy)
        {
            if (strategy != null && (strategy.Options & LabelStrategyOptions.Measure) == LabelStrategyOptions.Measure)
            {
                return strategy.GetLabelDesiredSize(labelInfo.DataPoint, visual, labelInfo.DefinitionIndex);
            }

            return PresenterBase.MeasureVisual(visual);
        }

        /// <summary>
        /// Computes the label rectangle from the point's slot, the label's desired size and the
        /// definition's alignment and margin. Left/Right flip to the opposite side for a negative
        /// point only when the plot direction is horizontal, and Top/Bottom only when it is
        /// vertical. An inverse plot flips the result once more. Stretch centers the label and
        /// ignores the margin.
        /// </summary>
        private static RadRect GetLabelSlot(ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            double x = 0;
            double y = 0;

            ChartSeriesLabelDefinition definition = labelsContext.Definitions[labelInfo.DefinitionIndex];

            Thickness margin = definition.Margin;
            RadRect pointLayoutSlot = labelInfo.DataPoint.layoutSlot;
            RadSize desiredSize = labelInfo.DesiredSize;
            bool isPositiveAgainstSeriesOrigin = labelInfo.DataPoint.IsPositiveAgainstSeriesOrigin();

            switch (definition.HorizontalAlignment)
            {
                // Example: a slot at X=100 with width 20 and a label width of 30 gives x = 100 +
                // (20 - 30) / 2 = 95 with zero margins.
                case HorizontalAlignment.Center:
                    x = pointLayoutSlot.X + ((pointLayoutSlot.Width - desiredSize.Width) / 2) + margin.Left - margin.Right;
                    break;
                case HorizontalAlignment.Stretch:
                    x = pointLayoutSlot.X + ((pointLayoutSlot.Width - desiredSize.Width) / 2);
                    break;
                case HorizontalAlignment.Left:
                    // With a horizontal plot, a point on the negative side of the origin has its
                    // Left label placed past the slot's right end instead, and an inverse plot
                    // reverses that choice.
                    bool align = labelsContext.PlotDirection == AxisPlotDirection.Horizontal && !isPositiveAgainstSeriesOrigin;
                    if (labelsContext.PlotDirection == AxisPlotDirection.Horizontal && labelsContext.IsPlotInverse)
                    {
                        align = !align;
                    }
                    if (align)
                    {
                        x = pointLayoutSlot.Right - margin.Left + margin.Right;
                    }
                    else
                    {
                        x = pointLayoutSlot.X - desiredSize.Width - margin.Right + margin.Left;
                    }
                    break;
                case HorizontalAlignment.Right:
                    // This is the mirror of the Left case. Normally the label starts at the slot's
                    // right edge plus margin.Left, and it goes before the slot's left edge when
                    // the alignment is flipped.
                    align = labelsContext.PlotDirection == AxisPlotDirection.Horizontal && !isPositiveAgainstSeriesOrigin;
                    if (labelsContext.PlotDirection == AxisPlotDirection.Horizontal && labelsContext.IsPlotInverse)
                    {
                        align = !align;
                    }
                    if (align)
                    {
                        x = pointLayoutSlot.X - desiredSize.Width - margin.Left + margin.Right;
                    }
                    else
                    {
                        x = pointLayoutSlot.Right + margin.Left - margin.Right;
                    }
                    break;
            }

            switch (definition.VerticalAlignment)
            {
                case VerticalAlignment.Center:
                    y = pointLayoutSlot.Y + ((pointLayoutSlot.Height - desiredSize.Height) / 2) + margin.Top - margin.Bottom;
                    break;
                case VerticalAlignment.Stretch:
                    y = pointLayoutSlot.Y + ((pointLayoutSlot.Height - desiredSize.Height) / 2);
                    break;
                case VerticalAlignment.Bottom:
                    // With a vertical plot, a point on the negative side has its Bottom label
                    // placed above the slot instead, and an inverse plot reverses that choice.
                    bool align = labelsContext.PlotDirection == AxisPlotDirection.Vertical && !isPositiveAgainstSeriesOrigin;
                    if (labelsContext.PlotDirection == AxisPlotDirection.Vertical && labelsContext.IsPlotInverse)
                    {
                        align = !align;
                    }
                    if (align)
                    {
                        y = pointLayoutSlot.Y - desiredSize.Height - margin.Top + margin.Bottom;
                    }
                    else
                    {
                        y = pointLayoutSlot.Bottom + margin.Top - margin.Bottom;
                    }
                    break;
                case VerticalAlignment.Top:
                    // Normally the label sits above the slot, lifted by margin.Bottom. For a
                    // negative point in a vertical plot it goes below the slot's bottom edge
                    // instead.
                    align = labelsContext.PlotDirection == AxisPlotDirection.Vertical && !isPositiveAgainstSeriesOrigin;
                    if (labelsContext.PlotDirection == AxisPlotDirection.Vertical && labelsContext.IsPlotInverse)
                    {
                        align = !align;
                    }
                    if (align)
                    {
                        y = pointLayoutSlot.Bottom + margin.Bottom - margin.Top;
                    }
                    else
                    {
                        y = pointLayoutSlot.Y - desiredSize.Height - margin.Bottom + margin.Top;
                    }
                    break;
            }

            return new RadRect(x, y, desiredSize.Width, desiredSize.Height);
        }

        /// <summary>
        /// Pooled TextBlocks can move between definitions from one pass to the next. The desired
        /// size is invalidated only when the style actually changes, because a new style can change
        /// the text size.
        /// </summary>
        private static void SetDefaultVisualStyle(TextBlock textBlock, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            Style oldStyle = textBlock.Style;

            Style newStyle = labelsContext.Definitions[labelInfo.DefinitionIndex].DefaultVisualStyle;
            textBlock.Style = newStyle;
            if (oldStyle != newStyle)
            {
                labelInfo.DesiredSize = RadSize.Invalid;
            }
        }

        /// <summary>
        /// Runs one full label preparation pass. It clears the recorded positions, builds a fresh
        /// context with reset pool indexes, trims the presenters if that was scheduled, creates
        /// missing infos for every visible point and definition, and prepares each one. Pooled
        /// visuals and strategy visuals that this pass did not use are collapsed at the end.
        /// </summary>
        private void PrepareLabelsForArrange(ChartLayoutContext context)
        {
            this.LabelPositionInfoList.Clear();
            ChartSeriesLabelUpdateContext labelsContext = this.CreateLabelsContext();
            // This set stays empty when labels are off, so CollapseUnusedLabelVisuals hides every
            // pooled and strategy-made label.
            HashSet<DataPoint> visibleDataPointsSet = new HashSet<DataPoint>();
            this.DoContentPresentersProphylaxis();

            if (this.showLabelsCache)
            {
                int definitionsCount = labelsContext.Definitions.Count;
                if (this.labelInfosArray == null)
                {
                    // The array is allocated lazily and covers all points, not only the visible
                    // ones. Each slot is filled the first time its point becomes visible.
                    this.labelInfosArray = new ChartSeriesLabelInfo[this.Model.DataPointsInternal.Count * definitionsCount];
                }

                visibleDataPointsSet = this.GetVisibleDataPointsSet(context.ClipRect);
                foreach (DataPoint dataPoint in visibleDataPointsSet)
                {
                    for (int i = 0; i < definitionsCount; i++)
                    {
                        // Example: with 2 definitions, definition 1 of the point at collection
                        // index 3 is stored at 1 + 3 * 2 = 7.
                        int infoIndex = i + (dataPoint.CollectionIndex * definitionsCount);
                        if (this.labelInfosArray[infoIndex] == null)
                        {
                            this.labelInfosArray[infoIndex] = this.CreateLabelInfo(dataPoint, labelsContext.Definitions[i], i);
                        }

                        this.PrepareLabelForArrange(this.labelInfosArray[infoIndex], labelsContext);
                    }
                }
            }

            this.CollapseUnusedLabelVisuals(visibleDataPointsSet, labelsContext);
        }

        /// <summary>
        /// Only points that are in the plot range, are not empty, and whose slot intersects the
        /// clip rectangle get labels.
        /// </summary>
        private HashSet<DataPoint> GetVisibleDataPointsSet(RadRect plotArea)
        {
            HashSet<DataPoint> result = new HashSet<DataPoint>();
            foreach (DataPoint dataPoint in this.Model.DataPointsInternal)
            {
                if (dataPoint.IsInPlotRange && !dataPoint.isEmpty && plotArea.IntersectsWith(dataPoint.layoutSlot, 1d))
                {
                    result.Add(dataPoint);
                }
            }
            return result;
        }

        private void CollapseUnusedLabelVisuals(HashSet<DataPoint> visibleDataPointsSet, ChartSeriesLabelUpdateContext labelsContext)
        {
            // Pooled TextBlocks are used from index 0, so the used ones form a prefix and the
            // collapsed ones a suffix. Collapsing stops at the first entry that is already
            // collapsed, which keeps the loop short when the count of labels is stable.
            for (int i = labelsContext.TextBlockIndex; i < this.labelTextBlocks.Count; i++)
            {
                if (this.labelTextBlocks[i].Visibility == Visibility.Collapsed)
                {
                    break;
                }
                this.labelTextBlocks[i].Visibility = Visibility.Collapsed;
            }

            // The same prefix rule applies to each template's presenters. A template that was not
            // used in this pass has no entry in the context, so its count reads as 0 and all of
            // its presenters are collapsed.
            foreach (DataTemplate template in this.labelContentPresentersDict.Keys)
            {
                int usedPresentersCount;
                labelsContext.ContentPresenterIndexDict.TryGetValue(template, out usedPresentersCount);

                int countOfAllPresenters = this.labelContentPresentersDict[template].Count;
                for (int i = usedPresentersCount; i < countOfAllPresenters; i++)
                {
                    ContentPresenter presenter = this.labelContentPresentersDict[template][i];
                    if (presenter.Visibility == Visibility.Collapsed)
                    {
                        break;
                    }
                    presenter.Visibility = Visibility.Collapsed;
                }
            }

            if (this.labelInfosArray == null)
            {
                return;
            }

            // Strategy-made visuals are not pooled. Each one belongs to its info, so those whose
            // point is not visible in this pass are hidden one by one.
            for (int i = 0; i < this.labelInfosArray.Length; i++)
            {
                if (this.labelInfosArray[i] != null && this.labelInfosArray[i].UserDefinedDefaultVisual != null
                    && !visibleDataPointsSet.Contains(this.labelInfosArray[i].DataPoint))
                {
                    this.labelInfosArray[i].UserDefinedDefaultVisual.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The steps must run in this order. Getting the visual may reset its style and invalidate
        /// the size, setting content may invalidate it again, measuring then fills it if needed,
        /// and slot computation reads the measured size.
        /// </summary>
        private void PrepareLabelForArrange(ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            ChartSeriesLabelStrategy strategy = labelsContext.Definitions[labelInfo.DefinitionIndex].Strategy;

            FrameworkElement visual = this.GetOrCreateLabelVisual(labelInfo, labelsContext);

            visual.Visibility = Visibility.Visible;
            this.SetContentToLabelVisual(visual, labelInfo, labelsContext);
            ChartSeries.UpdateLabelDesiredSize(visual, labelInfo, strategy);

            this.PrepareLabelVisualForArrange(visual, labelInfo, labelsContext);
        }

        /// <summary>
        /// A strategy-made visual takes precedence, then a pooled ContentPresenter for a templated
        /// label, then a pooled TextBlock.
        /// </summary>
        private FrameworkElement GetOrCreateLabelVisual(ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            if (labelInfo.UserDefinedDefaultVisual != null)
            {
                return labelInfo.UserDefinedDefaultVisual;
            }

            if (labelInfo.Template != null)
            {
                return this.GetOrCreateLabelContentPresenter(labelInfo.Template, labelsContext);
            }

            return this.GetOrCreateLabelTextBlock(labelInfo, labelsContext);
        }

        /// <summary>
        /// Hands out the next presenter in the template's pool and advances that template's index
        /// in the context. The pool grows by one presenter, added to the label canvas, when the
        /// pass needs more presenters than exist.
        /// </summary>
        private ContentPresenter GetOrCreateLabelContentPresenter(DataTemplate template, ChartSeriesLabelUpdateContext labelsContext)
        {
            if (!labelsContext.ContentPresenterIndexDict.ContainsKey(template))
            {
                labelsContext.ContentPresenterIndexDict[template] = 0;
            }

            if (!this.labelContentPresentersDict.ContainsKey(template))
            {
                this.labelContentPresentersDict[template] = new List<ContentPresenter>();
            }

            ContentPresenter presenter;

            if (labelsContext.ContentPresenterIndexDict[template] < this.labelContentPresentersDict[template].Count)
            {
                presenter = this.labelContentPresentersDict[template][labelsContext.ContentPresenterIndexDict[template]];
            }
            else
            {
                presenter = new ContentPresenter();
                presenter.ContentTemplate = template;
                this.labelContentPresentersDict[template].Add(presenter);

                this.labelContainer.Children.Add(presenter);
            }

            labelsContext.ContentPresenterIndexDict[template]++;

            return presenter;
        }

        /// <summary>
        /// The TextBlock pool works like the presenter pool. The definition's default style is
        /// applied each time, because a pooled TextBlock may have served a different definition
        /// before.
        /// </summary>
        private TextBlock GetOrCreateLabelTextBlock(ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            TextBlock textBlock;

            if (labelsContext.TextBlockIndex < this.labelTextBlocks.Count)
            {
                textBlock = this.labelTextBlocks[labelsContext.TextBlockIndex];
            }
            else
            {
                textBlock = new TextBlock();
                this.labelTextBlocks.Add(textBlock);
                this.labelContainer.Children.Add(textBlock);
            }

            labelsContext.TextBlockIndex++;

            ChartSeries.SetDefaultVisualStyle(textBlock, labelInfo, labelsContext);

            return textBlock;
        }

        /// <summary>
        /// Strategy-made visuals get their content from the strategy, which is assumed to exist for
        /// them, and are always re-measured. Pooled visuals are re-measured only when the new
        /// content differs from the old one by object.Equals.
        /// </summary>
        private void SetContentToLabelVisual(FrameworkElement visual, ChartSeriesLabelInfo labelInfo, ChartSeriesLabelUpdateContext labelsContext)
        {
            ChartSeriesLabelDefinition definition = labelsContext.Definitions[labelInfo.DefinitionIndex];

            if (labelInfo.UserDefinedDefaultVisual == visual)
            {
                definition.Strategy.SetLabelContent(labelInfo.DataPoint, visual, labelInfo.DefinitionIndex);
                labelInfo.DesiredSize = RadSize.Invalid;
                return;
            }

            object labelContent = this.GetLabelContent(labelInfo, definition);

            object oldContent;

            if (labelInfo.Template != null)
            {
                ContentPresenter presenter = (ContentPresenter)visual;
                oldContent = presenter.Content;
                presenter.Content = labelContent;
            }
            else
            {
                TextBlock textBlock = (TextBlock)visual;
                oldContent = textBlock.Text;
                // A TextBlock shows the content's ToString(). A null content clears the text.
                textBlock.Text = labelContent == null ? null : labelContent.ToString();
            }

            if (!object.Equals(oldContent, labelContent))
            {
                labelInfo.DesiredSize = RadSize.Invalid;
            }
        }

        private void OnLabelDefinitionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // With no canvas, no label visuals or infos have been created yet, so there is nothing
            // to discard.
            if (this.labelContainer == null)
            {
                return;
            }

            this.RemoveLabelTextBlocks();
            this.RemoveLabelContentPresenters();
            this.RemoveUserDefinedLabelVisuals();

            this.labelInfosArray = null;

            this.LabelPositionInfoList.Clear();
            this.Invalidate();
        }

        /// <summary>
        /// PlotDirection defaults to Vertical when the model holds no value. The default definition
        /// is created again on every pass, because it depends on the plot direction.
        /// </summary>
        private ChartSeriesLabelUpdateContext CreateLabelsContext()
        {
            ChartSeriesLabelUpdateContext context = new ChartSeriesLabelUpdateContext();
            context.PlotDirection = this.Model.GetTypedValue<AxisPlotDirection>(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical);
            context.IsPlotInverse = this.GetIsPlotInverse(context.PlotDirection);

            if (this.labelDefinitions.Count == 0)
            {
                // Create default label definition
                context.Definitions = new List<ChartSeriesLabelDefinition> { this.CreateDefaultLabelDefinition(context.PlotDirection) };
            }
            else
            {
                context.Definitions = this.labelDefinitions;
            }

            return context;
        }

        /// <summary>
        /// The choice of visual is fixed when the info is created. A strategy with the
        /// DefaultVisual option gets a dedicated visual added straight to the canvas; otherwise a
        /// template is selected once and kept until the info array is dropped.
        /// </summary>
        private ChartSeriesLabelInfo CreateLabelInfo(DataPoint dataPoint, ChartSeriesLabelDefinition definition, int definitionIndex)
        {
            ChartSeriesLabelStrategy strategy = definition.Strategy;

            FrameworkElement newDefaultVisual = null;
            DataTemplate newTemplate = null;

            if (strategy != null && (strategy.Options & LabelStrategyOptions.DefaultVisual) == LabelStrategyOptions.DefaultVisual)
            {
                newDefaultVisual = strategy.CreateDefaultVisual(dataPoint, definitionIndex);
                this.labelContainer.Children.Add(newDefaultVisual);
            }
            else
            {
                newTemplate = this.GetLabelTemplate(dataPoint, definition);
                if (newTemplate != null)
                {
                    this.isContentPresentersProphylaxisScheduled = true;
                }
            }

            return new ChartSeriesLabelInfo(dataPoint, definitionIndex, newTemplate, newDefaultVisual);
        }

        /// <summary>
        /// Only strategy-made visuals are removed here; the pooled TextBlocks and presenters stay.
        /// The caller is responsible for dropping the infos afterwards.
        /// </summary>
        private void RemoveUserDefinedLabelVisuals()
        {
            if (this.labelContainer == null || this.labelInfosArray == null)
            {
                return;
            }

            for (int i = 0; i < this.labelInfosArray.Length; i++)
            {
                if (this.labelInfosArray[i] != null && this.labelInfosArray[i].UserDefinedDefaultVisual != null)
                {
                    this.labelContainer.Children.Remove(this.labelInfosArray[i].UserDefinedDefaultVisual);
                }
            }
        }

        private void RemoveLabelTextBlocks()
        {
            if (this.labelContainer == null)
            {
                return;
            }

            for (int i = 0; i < this.labelTextBlocks.Count; i++)
            {
                this.labelContainer.Children.Remove(this.labelTextBlocks[i]);
            }
            this.labelTextBlocks.Clear();
        }

        private void RemoveLabelContentPresenters()
        {
            if (this.labelContainer == null)
            {
                return;
            }

            foreach (DataTemplate template in this.labelContentPresentersDict.Keys)
            {
                for (int i = 0; i < this.labelContentPresentersDict[template].Count; i++)
                {
                    this.labelContainer.Children.Remove(this.labelContentPresentersDict[template][i]);
                }
            }
            this.labelContentPresentersDict.Clear();
        }

        /// <summary>
        /// Runs at most once per scheduling. The number of presenters needed is the definition
        /// count, or at least 1 because of the default definition, multiplied by the point count; 3
        /// definitions and 10 points give 30. If that number is below
        /// labelContentPresentersDict.Count, every pooled presenter is removed and the pool refills
        /// on demand.
        /// </summary>
        private void DoContentPresentersProphylaxis()
        {
            if (!this.isContentPresentersProphylaxisScheduled)
            {
                return;
            }

            this.isContentPresentersProphylaxisScheduled = false;
            int labelsCountPerPoint = System.Math.Max(1, this.labelDefinitions.Count);
            int presentersNeeded = labelsCountPerPoint * this.Model.DataPointsInternal.Count;
            if (presentersNeeded < this.labelContentPresentersDict.Count)
            {
                this.RemoveLabelContentPresenters();
            }
        }

        #region Legend

        /// <summary>
        /// Brushes are refreshed whenever a palette is applied, so legend items match the new
        /// series colors.
        /// </summary>
        internal override void OnAppliedPalette()
        {
            this.UpdateLegendBrushes();
        }

        /// <summary>
        /// Yields no legend items by default; series that appear in the legend override this.
        /// </summary>
        internal virtual IEnumerable<LegendItem> EnumerateLegendItems()
        {
            yield break;
        }

        internal virtual void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
        }

        internal virtual void UpdateLegendSettings(string propertyName)
        {
        }

        internal virtual void UpdateLegendBrushes()
        {
        }

        internal void OnLegendSettingsPropertyChanged(string propertyName)
        {
            this.UpdateLegendSettings(propertyName);
        }

        /// <summary>
        /// Moves the listener registration from the old legend settings to the new ones.
        /// UpdateLegendSettings is then called with a null property name, unlike the single names
        /// passed by OnLegendSettingsPropertyChanged, and the chart rebuilds its legend items when
        /// attached.
        /// </summary>
        internal void OnLegendSettingsChanged(ChartLegendSettings oldSettings, ChartLegendSettings newSettings)
        {
            if (oldSettings != null)
            {
                oldSettings.RemoveListener(this);
            }

            if (newSettings != null)
            {
                newSettings.AddListener(this);
            }

            this.UpdateLegendSettings(null);
            if (this.chart != null)
            {
                this.chart.InvalidateLegendItems();
            }
        }

        #endregion Legend

        #region ISeries Members

        global::Telerik.Charting.ISeriesModel ISeries.Model
        {
            get
            {
                return this.Model;
            }
        }

        IChart ISeries.Chart
        {
            get
            {
                return this.chart;
            }
        }

        /// <summary>
        /// Set by RegisterChartDataSource and cleared by UnregisterChartDataSource. It is also
        /// exposed for outside code to set through ISeries.
        /// </summary>
        ChartSeriesSamplingDataSource ISeries.SamplingDataSource
        {
            get
            {
                return this.samplingDataSource;
            }
            set
            {
                this.samplingDataSource = value;
            }
        }

        void ISeries.OnDataBindingComplete()
        {
            this.OnDataBindingComplete();
        }

        void ISeries.OnDataItemPropertyChanged(DataPointBindingEntry entry, PropertyChangedEventArgs e)
        {
            this.OnBoundItemPropertyChanged(entry, e);
        }

        #endregion

        #region Selection
        /// <summary>
        /// Gets or sets whether the series it currently selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelectedCache;
            }
            set
            {
                this.SetValue(ChartSeries.IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the series should participate in the selection process.
        /// </summary>
        public bool AllowSelect
        {
            get
            {
                return this.allowSelectCache;
            }
            set
            {
                this.SetValue(ChartSeries.AllowSelectProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataTemplate used for the tracking ball in this series.
        /// Only visible if the chart's trackball is activated.
        /// Only applicable to <see cref="LineSeries"/> and <see cref="AreaSeries"/>.
        /// The tracking ball is visible only if the TrackBallBehavior is active.
        /// </summary>
        public DataTemplate TrackBallTemplate
        {
            get
            {
                return this.GetValue(ChartSeries.TrackBallTemplateProperty) as DataTemplate;
            }
            set
            {
                this.SetValue(TrackBallTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataTemplate used for the trackball information in this series.
        /// The DataContext for this element is the DataPoint.
        /// Only visible if the chart's trackball is active.
        /// Only applicable to <see cref="LineSeries"/> and <see cref="AreaSeries"/>.
        /// The tracking ball is visible only if the TrackBallBehavior is active.
        /// </summary>
        public DataTemplate TrackBallInfoTemplate
        {
            get
            {
                return this.GetValue(ChartSeries.TrackBallInfoTemplateProperty) as DataTemplate;
            }
            set
            {
                this.SetValue(TrackBallInfoTemplateProperty, value);
            }
        }

        /// <summary>
        /// Returns true if the series is hit by the specified touch rectangle.
        /// </summary>
        public virtual bool HitTest(Rect touchRect)
        {
            return false;
        }

        /// <summary>
        /// Enumerates the <see cref="DataPoint"/> instances that are hit by the specified touch <see cref="Rect"/>.
        /// </summary>
        /// <param name="touchRect">The touch <see cref="Rect"/>.</param>
        public IEnumerable<DataPoint> HitTestDataPoints(Rect touchRect)
        {
            // The chart and load checks run lazily when enumeration starts. A detached or unloaded
            // series yields nothing.
            if (this.chart != null)
            {
                if (this.IsLoaded)
                {
                    foreach (var result in this.HitTestDataPointsCore(touchRect))
                    {
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Enumerates the <see cref="FrameworkElement"/> instances that are hit by the specified touch <see cref="Rect"/>.
        /// </summary>
        /// <param name="touchRect">The touch <see cref="Rect"/>.</param>
        public IEnumerable<FrameworkElement> HitTestElements(Rect touchRect)
        {
            if (this.chart != null)
            {
                if (this.IsLoaded)
                {
                    foreach (FrameworkElement result in this.HitTestElementsCore(touchRect))
                    {
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Performs the hit test.
        /// </summary>
        protected virtual IEnumerable<FrameworkElement> HitTestElementsCore(Rect touchRect)
        {
            // Returns only visuals whose Tag is a DataPoint, which is also what
            // HitTestDataPointsCore relies on.
            if (this.renderSurface == null)
            {
                yield break;
            }

            // A zero-size tap rectangle is grown by 1 on each side so it can hit something; a tap
            // at (5,5) becomes the rectangle (4,4) with a size of 2x2.
            if (touchRect.Height == 0 && touchRect.Width == 0)
            {
                touchRect.Inflate(1, 1);
            }

            IEnumerable<UIElement> results = this.renderSurface.GetElementsInHostCoordinates<UIElement>(touchRect);
            foreach (UIElement result in results)
            {
                FrameworkElement visual = result as FrameworkElement;
                if (visual != null && visual.Tag is DataPoint)
                {
                    yield return visual;
                }
            }
        }

        /// <summary>
        /// Performs the hit test for data points.
        /// </summary>
        protected virtual IEnumerable<DataPoint> HitTestDataPointsCore(Rect touchRect)
        {
            // Every visual here is tagged with a DataPoint, so the cast always gives a point.
            foreach (FrameworkElement visual in this.HitTestElementsCore(touchRect))
            {
                DataPoint dataPoint = visual.Tag as DataPoint;
                yield return dataPoint;
            }
        }

        /// <summary>
        /// Selecting is refused when AllowSelect is off. The property is put back to false silently
        /// and the palette is left alone. In every other case, the palette is invalidated so the
        /// selected look is applied or removed.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = d as ChartSeries;
            series.isSelectedCache = (bool)e.NewValue;

            if (series.setPropertySilently)
            {
                return;
            }

            bool shouldInvalidatePalette = true;
            if (!series.allowSelectCache && series.isSelectedCache)
            {
                shouldInvalidatePalette = false;
                series.SetPropertySilently(IsSelectedProperty, false);
            }

            if (shouldInvalidatePalette)
            {
                series.InvalidatePalette();
            }
        }

        /// <summary>
        /// Any change to AllowSelect, either way, clears an existing selection through the public
        /// setter, so the palette is refreshed.
        /// </summary>
        private static void OnAllowSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = d as ChartSeries;
            series.allowSelectCache = (bool)e.NewValue;

            if (series.isSelectedCache)
            {
                series.IsSelected = false;
            }
        }

        private void SetPropertySilently(DependencyProperty property, object value)
        {
            this.setPropertySilently = true;
            this.SetValue(property, value);
            this.setPropertySilently = false;
        }

        #endregion

        #region Data

        /// <summary>
        /// Non-null only when ItemsSource is a ChartDataSource. In that case data flows through the
        /// sampling source instead of this.dataSource.
        /// </summary>
        internal ChartDataSource ChartDataSource
        {
            get
            {
                return this.ItemsSource as ChartDataSource;
            }
        }

        /// <summary>
        /// The series' own data source is detached from this series while the shared
        /// ChartDataSource feeds it through a new sampling source.
        /// </summary>
        internal virtual void RegisterChartDataSource(ChartDataSource chartDataSource)
        {
            this.dataSource.Owner = null;

            this.samplingDataSource = this.CreateSamplingDataSourceInstance(chartDataSource);
            chartDataSource.Register(this);
        }

        /// <summary>
        /// Reverses RegisterChartDataSource: unregisters, drops the sampling source and makes this
        /// series the owner of its own data source again.
        /// </summary>
        internal virtual void UnregisterChartDataSource(ChartDataSource chartDataSource)
        {
            chartDataSource.Unregister(this);
            this.samplingDataSource = null;

            this.dataSource.Owner = this;
        }

        /// <summary>
        /// Occurs when the series is bound to the underlying data and when the <see cref="RadChartBase.ItemsSource"/> property of the chart is changed.
        /// </summary>
        public event EventHandler DataBindingComplete
        {
            // Lock-free subscribe: it reads the current delegate, combines, and stores only if no
            // other thread changed the field in between, retrying otherwise. Remove follows the
            // same pattern.
            add
            {
                EventHandler newHandler, currentHandler;
                do
                {
                    currentHandler = this.dataBindingComplete;
                    newHandler = (EventHandler)Delegate.Combine(currentHandler, value);
                }
                while (Interlocked.CompareExchange<EventHandler>(
                    ref this.dataBindingComplete, newHandler, currentHandler) != currentHandler);
            }
            remove
            {
                EventHandler newHandler, currentHandler;
                do
                {
                    currentHandler = this.dataBindingComplete;
                    newHandler = (EventHandler)Delegate.Remove(currentHandler, value);
                }
                while (Interlocked.CompareExchange<EventHandler>(
                    ref this.dataBindingComplete, newHandler, currentHandler) != currentHandler);
            }
        }

        /// <summary>
        /// Gets or sets the display name of the series.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return (string)this.GetValue(DisplayNameProperty);
            }
            set
            {
                this.SetValue(DisplayNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template used for displaying the tooltips of the data points of the series.
        /// The tooltip is displayed only if tooltips are enabled through ChartTooltipSettings.
        /// </summary>
        public DataTemplate TooltipTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(TooltipTemplateProperty);
            }
            set
            {
                this.SetValue(TooltipTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the visual part of the corresponding series should be clipped in the bounds of the plot area, if it exceeds them.
        /// </summary>
        public bool ClipToPlotArea
        {
            get
            {
                return (bool)this.GetValue(ClipToPlotAreaProperty);
            }
            set
            {
                this.SetValue(ClipToPlotAreaProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the collection of business entities that is bound to the series.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return this.GetValue(ItemsSourceProperty) as System.Collections.IEnumerable;
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        #endregion

        #region IChartSeries

        internal override Telerik.Charting.ChartElement Element
        {
            get { return this.Model; }
        }

        internal override int DefaultZIndex
        {
            // Series draw above elements with lower z-indexes and stack in model order; the series
            // with index 2 gets 102.
            get { return 100 + this.Model.Index; }
        }

        internal RadSize PlotAreaSize
        {
            get
            {
                // RadSize.Empty is returned while the series is not attached to a chart.
                if (this.chart == null)
                {
                    return RadSize.Empty;
                }

                ChartPlotAreaModel plotAreaModel = this.chart.chartArea.plotArea;
                return new RadSize(plotAreaModel.layoutSlot.Width, plotAreaModel.layoutSlot.Height);
            }
        }

        /// <summary>
        /// The palette is refreshed first. The chart's selected-points list is then updated unless
        /// the chart has suppressed that update.
        /// </summary>
        void IChartSeries.OnDataPointIsSelectedChanged(DataPoint point)
        {
            this.OnDataPointSelectionChanged(point);
            if (this.chart != null && !this.chart.suppressUpdateSelectedPoints)
            {
                this.chart.UpdateSelectedPoints(this, point);
            }
        }
        #endregion

        /// <summary>
        /// Invoked when the control template is applied; attaches the pan transform and initializes the data binding.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The pan transform and data binding are set up only here, because the render surface
            // exists only after the template is applied. Label infos and the palette flag are
            // reset so the next update rebuilds both.
            this.renderSurface.RenderTransform = this.panTransform;
            this.InitDataBinding();
            this.labelInfosArray = null;
            this.isPaletteApplied = false;
        }

        internal virtual void OnDataPointSelectionChanged(DataPoint point)
        {
            this.InvalidatePalette();
        }

        internal void OnBoundItemPropertyChanged(DataPointBindingEntry entry, PropertyChangedEventArgs e)
        {
            // Only Binding-based label content reads bound item properties, so a change matters
            // only when labels are shown, the series is not already invalidated, and some
            // definition has a Binding.
            if (!this.showLabelsCache || this.IsInvalidated)
            {
                return;
            }

            foreach (ChartSeriesLabelDefinition definition in this.labelDefinitions)
            {
                if (definition.Binding != null)
                {
                    this.Invalidate();
                    break;
                }
            }
        }

        /// <summary>
        /// Covers an ItemsSource that was set before the template was applied, since
        /// OnItemsSourceChanged ignores changes made at that time.
        /// </summary>
        internal virtual void InitDataBinding()
        {
            if (this.ItemsSource != null)
            {
                if (this.ChartDataSource != null)
                {
                    this.RegisterChartDataSource(this.ChartDataSource);
                }
                else
                {
                    this.dataSource.ItemsSource = this.ItemsSource;
                }
            }
        }

        internal virtual void OnDataBindingComplete()
        {
            // The handler is copied to a local first, so an unsubscribe on another thread cannot
            // null it between the check and the call.
            EventHandler handler = this.dataBindingComplete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal virtual void UpdatePanTransform(ChartLayoutContext context)
        {
            // A frozen Freezable cannot be changed, so the offsets are written only while the
            // shared transform is not frozen. Both offsets pass through RadMath.RoundPanOffset.
            if (!this.panTransform.IsFrozen)
            {
                this.panTransform.X = RadMath.RoundPanOffset(context.PanOffset.X);
                this.panTransform.Y = RadMath.RoundPanOffset(context.PanOffset.Y);
            }
        }

        /// <summary>
        /// The label canvas is clipped with the same ClipToPlotArea setting as the render surface,
        /// so labels outside the plot area follow the series.
        /// </summary>
        internal virtual void UpdateClip()
        {
            if (this.chart != null && this.renderSurface != null)
            {
                this.chart.ApplyPlotAreaClip(this.renderSurface, this.ClipToPlotArea);
            }

            if (this.chart != null && this.labelContainer != null)
            {
                this.chart.ApplyPlotAreaClip(this.labelContainer, this.ClipToPlotArea);
            }
        }

        internal override void UpdateUICore(ChartLayoutContext context)
        {
            base.UpdateUICore(context);

            // The label canvas is created on the first update with ShowLabels on. It shares the
            // pan transform and takes its Opacity through a binding to this series, so labels fade
            // with the series.
            if (this.showLabelsCache && this.labelContainer == null)
            {
                this.labelContainer = this.chart.AddLabelContainer(this);
                this.labelContainer.RenderTransform = this.panTransform;
                this.labelContainer.SetBinding(UIElement.OpacityProperty, new Binding("Opacity") { Source = this });
            }

            this.PrepareLabelsForArrange(context);
            this.UpdatePanTransform(context);
            this.UpdateClip();
            // The plot area slot is recorded so OnPanOffsetChanged can tell when a pan also came
            // with a resize.
            this.lastPlotAreaRect = this.chart.chartArea.plotArea.layoutSlot;
        }

        internal override void OnPanOffsetChanged(ChartLayoutContext context)
        {
            base.OnPanOffsetChanged(context);

            // If the plot area changed since the last update, labels must be laid out again, so a
            // full update runs; a pure pan only moves the transform and refreshes the clip.
            if (this.chart.chartArea.plotArea.layoutSlot != this.lastPlotAreaRect)
            {
                this.UpdateUICore(context);
            }
            else
            {
                this.UpdatePanTransform(context);
                this.UpdateClip();
            }
        }

        internal override void OnVisibilityChangedInternal()
        {
            base.OnVisibilityChangedInternal();
            this.OnVisibilityChanged();
        }

        internal override void UpdateModelsVisibility()
        {
            base.UpdateModelsVisibility();
            // Only Collapsed hides the model. A Hidden series still counts as visible to the
            // model.
            this.Model.IsVisible = !(this.Visibility == Visibility.Collapsed);
        }

        internal override bool CanApplyPalette()
        {
            return this.chart != null;
        }

        internal virtual double GetDistanceToPoint(Point dataPointLocation, Point tapLocation)
        {
            // The distance is measured along one axis only: horizontal distance for a vertical
            // plot direction, vertical otherwise. A tap at (50,10) and a point at (47,200) with a
            // vertical plot give 3.
            AxisPlotDirection plotDirection = this.Model.GetTypedValue<AxisPlotDirection>(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical);
            if (plotDirection == AxisPlotDirection.Vertical)
            {
                return Math.Abs(tapLocation.X - dataPointLocation.X);
            }
            return Math.Abs(tapLocation.Y - dataPointLocation.Y);
        }

        /// <summary>
        /// The base class never reports an inverse plot. Overrides make GetLabelSlot flip label
        /// sides.
        /// </summary>
        internal virtual bool GetIsPlotInverse(AxisPlotDirection plotDirection)
        {
            return false;
        }

        protected virtual void OnVisibilityChanged()
        {
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // The model is inserted at the series' own index in the chart's collection, so the
            // chart area keeps the same order as the controls.
            int index = this.chart.SeriesInternal.IndexOf(this);
            this.chart.chartArea.Series.Insert(index, this.Model);
            this.chart.InvalidateLegendItems();

            // A label canvas made while attached to an earlier chart is moved into the new chart's
            // label container.
            if (this.labelContainer != null)
            {
                this.chart.labelContainer.Children.Add(this.labelContainer);
            }

            this.Invalidate();
        }

        protected override void OnDetached(RadChartBase oldChart)
        {
            base.OnDetached(oldChart);

            // Before the model leaves the old chart, that chart's selection behavior, if it has
            // one, is called with EnsureSelection(null, null).
            ChartSelectionBehavior selectionBehavior = oldChart.Behaviors.FirstOrDefault(b => b is ChartSelectionBehavior) as ChartSelectionBehavior;
            if (selectionBehavior != null)
            {
                selectionBehavior.EnsureSelection(null, null);
            }

            oldChart.chartArea.Series.Remove(this.Model);
            oldChart.InvalidateLegendItems();

            if (this.labelContainer != null)
            {
                oldChart.RemoveLabelContainer(this);
            }

            // Registration with a ChartDataSource is undone on detach, so the shared source stops
            // feeding a series that is no longer shown.
            if (this.ChartDataSource != null)
            {
                this.UnregisterChartDataSource(this.ChartDataSource);
            }
        }

        private static void OnClipToPlotAreaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = d as ChartSeries;
            series.UpdateClip();
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = d as ChartSeries;

            // Changes made before the template is applied are skipped here and picked up by
            // InitDataBinding in OnApplyTemplate. After that, the old ChartDataSource is
            // unregistered and the new value is either registered or handed to the series' own
            // data source.
            if (series.IsTemplateApplied)
            {
                if (e.OldValue is ChartDataSource)
                {
                    series.UnregisterChartDataSource(e.OldValue as ChartDataSource);
                }

                if (e.NewValue is ChartDataSource)
                {
                    series.RegisterChartDataSource(e.NewValue as ChartDataSource);
                }
                else
                {
                    series.dataSource.ItemsSource = e.NewValue as System.Collections.IEnumerable;
                }
            }
        }
    }
}
