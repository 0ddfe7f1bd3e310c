/*
 * Keeps the legend entries of a point-template series, which can show either one legend item for
 * the whole series or one item per data point, depending on which kind of legend settings is
 * assigned. The LegendSettings setter sorts the value into one of two caches, and the other
 * methods branch on whichever cache is set. EnumerateLegendItems rebuilds the per-point item list
 * and then colors it through UpdateLegendBrushes, which takes brushes from the palette or binds
 * them to the point's rendered visual via LegendBrushBinder objects. Opacity, title, geometry and
 * hover updates all walk that same list, so they reach only items made by the last enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    internal class MixedLegendSettingsHelper
    {
        private PointTemplateSeries ownerSeries;
        private SeriesLegendSettings seriesLegendSettingsCache;
        private DataPointLegendSettings dataPointLegendSettingsCache;
        /// <summary>
        /// Per-point legend items, filled only by EnumerateLegendItems while data-point settings
        /// are set; each item's Presenter is its data point.
        /// </summary>
        private List<LegendItem> legendItems;
        /// <summary>
        /// Binders that tie legend marker brushes to rendered visuals; they are kept until
        /// DisposeBrushBinders clears them.
        /// </summary>
        private List<LegendBrushBinder> brushBinders;

        internal MixedLegendSettingsHelper(PointTemplateSeries owner)
        {
            this.ownerSeries = owner;
            this.legendItems = new List<LegendItem>();
            this.brushBinders = new List<LegendBrushBinder>();
        }

        internal ChartLegendSettings LegendSettings
        {
            get
            {
                if (this.seriesLegendSettingsCache != null)
                {
                    return this.seriesLegendSettingsCache;
                }

                if (this.dataPointLegendSettingsCache != null)
                {
                    return this.dataPointLegendSettingsCache;
                }

                return null;
            }
            set
            {
                // Because both casts use "as", at most one cache ends up non-null; null or any
                // other settings type clears both, and the getter then returns null.
                this.seriesLegendSettingsCache = value as SeriesLegendSettings;
                this.dataPointLegendSettingsCache = value as DataPointLegendSettings;
            }
        }

        internal static LegendItem GenerateLegendItem(Telerik.Charting.DataPoint dataPoint, DataPointBinding legendTitleBinding, Geometry markerGeometry)
        {
            LegendItem legendItem = new LegendItem();
            // Storing the data point as Presenter lets the title, hover and opacity methods find
            // the item for a point by reference.
            legendItem.Presenter = dataPoint;
            legendItem.MarkerGeometry = markerGeometry;
            LegendHelper.UpdateLegendTitle(legendItem, dataPoint, legendTitleBinding);
            return legendItem;
        }

        internal void DisposeBrushBinders()
        {
            foreach (LegendBrushBinder binder in this.brushBinders)
            {
                // The current brushes are read before the bindings are cleared and written back
                // afterwards, so the marker keeps the colors it showed while the link was live.
                Brush fill = binder.legendItem.MarkerFill;
                Brush stroke = binder.legendItem.MarkerStroke;

                BindingOperations.ClearAllBindings(binder);
                binder.legendItem.MarkerFill = fill;
                binder.legendItem.MarkerStroke = stroke;

                // Dropping the reference detaches the discarded binder from the legend item.
                binder.legendItem = null;
            }

            this.brushBinders.Clear();
        }

        internal void UpdateLegendBrushes()
        {
            // Old binders are released first, so repeated calls do not stack several bindings onto
            // the same item.
            this.DisposeBrushBinders();
            if (this.seriesLegendSettingsCache != null)
            {
                // In case of SeriesLegendSettings, all DataPoints share a single LegendItem.
                PaletteEntry? paletteEntry = this.ownerSeries.GetPaletteEntry(this.ownerSeries.GetPalette());

                // Precedence for the shared item is: palette entry, then a binding to the series'
                // chosen visual, then a fallback brush. The fallback is used only when the item
                // has no fill yet.
                if (paletteEntry != null)
                {
                    LegendHelper.UpdateLegendMarkerFillAndStroke(this.ownerSeries.LegendItem, paletteEntry.Value.Fill, paletteEntry.Value.Stroke);
                    return;
                }

                IShape visualForLegendMarkerBrush = this.ownerSeries.GetBestVisualForLegendMarkerBrushes();
                if (visualForLegendMarkerBrush != null)
                {
                    this.BindFillAndStrokeToDefaultVisual(this.ownerSeries.LegendItem, visualForLegendMarkerBrush);
                    return;
                }

                if (this.ownerSeries.LegendItem.MarkerFill == null)
                {
                    this.ownerSeries.LegendItem.MarkerFill = this.GetFallbackBrush();
                    return;
                }
            }
            else if (this.dataPointLegendSettingsCache != null)
            {
                foreach (LegendItem item in this.legendItems)
                {
                    Telerik.Charting.DataPoint dataPoint = item.Presenter as Telerik.Charting.DataPoint;
                    // Points with a negative collection index are skipped and their items keep
                    // whatever brushes they already have.
                    if (dataPoint.CollectionIndex >= 0)
                    {
                        // This may be null when the point has no realized default visual, for
                        // example when a custom template is used instead.
                        IShape visual = this.ownerSeries.realizedDataPointDefaultVisuals.FirstOrDefault(shape => shape.DataPoint == dataPoint);
                        // In Series palette mode every per-point item gets the same series palette
                        // entry. In DataPoint mode each point looks up its own entry.
                        PaletteEntry? paletteEntry = this.GetPaletteMode() == SeriesPaletteMode.Series ? this.ownerSeries.GetPaletteEntry(this.ownerSeries.GetPalette()) : this.ownerSeries.GetPaletteEntry(dataPoint);
                        if (paletteEntry != null)
                        {
                            LegendHelper.UpdateLegendMarkerFillAndStroke(item, paletteEntry.Value.Fill, paletteEntry.Value.Stroke);
                        }
                        else if (visual != null && visual.Visibility == Visibility.Visible)
                        {
                            this.BindFillAndStrokeToDefaultVisual(item, visual);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Being an iterator, nothing runs until the result is enumerated, and each new enumeration
        /// rebuilds the list and rebinds brushes again.
        /// </summary>
        internal IEnumerable<LegendItem> EnumerateLegendItems()
        {
            if (this.seriesLegendSettingsCache != null)
            {
                // In case of SeriesLegendSettings, all DataPoints share a single LegendItem.
                yield return this.ownerSeries.LegendItem;
            }
            else if (this.dataPointLegendSettingsCache != null)
            {
                this.legendItems.Clear();
                DataPointBinding legendTitleBinding = this.dataPointLegendSettingsCache.TitleBinding;
                Geometry legendMarkerGeometry = this.dataPointLegendSettingsCache.MarkerGeometry;
                foreach (Telerik.Charting.DataPoint dataPoint in this.ownerSeries.Model.DataPointsInternal)
                {
                    // Empty points and points without a collection position get no legend entry,
                    // so a series of 5 points with 1 empty yields 4 items.
                    if (!dataPoint.isEmpty && dataPoint.CollectionIndex >= 0)
                    {
                        var legendItem = GenerateLegendItem(dataPoint, legendTitleBinding, legendMarkerGeometry);
                        this.legendItems.Add(legendItem);
                    }
                }

                // Brushes are applied only after the whole list is built, so every yielded item is
                // already colored.
                this.UpdateLegendBrushes();
                foreach (LegendItem item in this.legendItems)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Gives each per-point item's visuals the opacity LegendHelper computes for it: the
        /// default shape, the content presenter whose Tag is the point, and the point's labels. The
        /// connector path is set from the hover flag alone.
        /// </summary>
        internal void UpdateOpacity(bool isAtLeastOneSeriesHovered)
        {
            var cartesianChart = this.ownerSeries.chart as RadCartesianChart;
            // Charts that are not cartesian are treated as having hover mode None.
            ChartHoverMode chartHoverMode = ChartHoverMode.None;
            if (cartesianChart != null)
            {
                chartHoverMode = cartesianChart.HoverMode;
            }

            foreach (LegendItem item in this.legendItems)
            {
                Telerik.Charting.DataPoint dataPoint = item.Presenter as Telerik.Charting.DataPoint;
                if (dataPoint != null)
                {
                    double itemOpacity = LegendHelper.GetOpacity(item, chartHoverMode, isAtLeastOneSeriesHovered);
                    // Each lookup is a linear scan of the realized visuals, so this loop costs
                    // items times visuals.
                    if (this.ownerSeries.realizedDataPointDefaultVisuals.Count > 0)
                    {
                        var defaultVisual = this.ownerSeries.realizedDataPointDefaultVisuals.FirstOrDefault(shape => shape.DataPoint == dataPoint);
                        var xamlDefaultVisual = defaultVisual as IXamlShape;
                        if (xamlDefaultVisual != null)
                        {
                            xamlDefaultVisual.Shape.Opacity = itemOpacity;
                        }
                    }

                    if (this.ownerSeries.realizedDataPointContentPresenters.Count > 0)
                    {
                        ContentPresenter visual = this.ownerSeries.realizedDataPointContentPresenters.FirstOrDefault(shape => shape.Tag == dataPoint);
                        if (visual != null)
                        {
                            visual.Opacity = itemOpacity;
                        }
                    }

                    foreach (FrameworkElement labelVisual in this.ownerSeries.GetDataPointLabels(dataPoint))
                    {
                        labelVisual.Opacity = itemOpacity;
                    }
                }
            }

            // With nothing hovered, the local value is cleared so the connector path returns to
            // its style or default opacity. Otherwise it fades to the configured opacity, or to 0
            // when no connector settings exist.
            if (!isAtLeastOneSeriesHovered)
            {
                this.ownerSeries.labelConnectorsPath.ClearValue(UIElement.OpacityProperty);
            }
            else
            {
                if (this.ownerSeries.LabelConnectorsSettings != null)
                {
                    this.ownerSeries.labelConnectorsPath.Opacity = this.ownerSeries.LabelConnectorsSettings.FadeOpacity;
                }
                else
                {
                    this.ownerSeries.labelConnectorsPath.Opacity = 0.0;
                }
            }
        }

        internal void UpdateLegendTitles()
        {
            // Titles are refreshed only while the series is attached to a chart.
            if (this.ownerSeries.chart != null)
            {
                // A null binding is passed when data-point settings are absent, leaving
                // LegendHelper to choose the title without one.
                DataPointBinding legendTitleBinding = this.dataPointLegendSettingsCache != null ? this.dataPointLegendSettingsCache.TitleBinding : null;
                foreach (LegendItem item in this.legendItems)
                {
                    LegendHelper.UpdateLegendTitle(item, item.Presenter as Telerik.Charting.DataPoint, legendTitleBinding);
                }
            }
        }

        internal void UpdateLegendTitle(Telerik.Charting.DataPoint dataPoint)
        {
            // Matches by reference on Presenter. A point with no legend item, such as an empty
            // point, is a no-op.
            LegendItem legendItem = this.legendItems.FirstOrDefault(item => item.Presenter == dataPoint);
            if (legendItem != null)
            {
                DataPointBinding legendTitleBinding = this.dataPointLegendSettingsCache != null ? this.dataPointLegendSettingsCache.TitleBinding : null;
                LegendHelper.UpdateLegendTitle(legendItem, legendItem.Presenter as Telerik.Charting.DataPoint, legendTitleBinding);
            }
        }

        internal void UpdateLegendMarkerGeometries()
        {
            if (this.seriesLegendSettingsCache != null)
            {
                this.ownerSeries.LegendItem.MarkerGeometry = this.seriesLegendSettingsCache.MarkerGeometry;
            }
            else if (this.dataPointLegendSettingsCache != null)
            {
                Geometry markerGeometry = this.dataPointLegendSettingsCache.MarkerGeometry;
                // All per-point items share the single geometry object from the settings.
                this.legendItems.ForEach(item => item.MarkerGeometry = markerGeometry);
            }
        }

        internal void UpdateLegendItemIsHovered(Telerik.Charting.DataPoint hoveredDataPoint, bool isHovered)
        {
            foreach (LegendItem item in this.legendItems)
            {
                // Only the item for the hovered point can become hovered, and every other item is
                // reset. Passing null with false clears all items.
                item.IsHovered = (item.Presenter == hoveredDataPoint) ? isHovered : false;
            }
        }

        internal void OnMouseEnter(MouseEventArgs args)
        {
            // Hover tracking runs in DataPoint palette mode or with data-point legend settings.
            // Series palette mode with series settings is ignored here.
            if (this.GetPaletteMode() == SeriesPaletteMode.DataPoint || this.dataPointLegendSettingsCache != null)
            {
                // The chart works out which point is under the pointer for this series.
                Telerik.Charting.DataPoint hoveredDataPoint = this.ownerSeries.chart.GetHoveredDataPoint(this.ownerSeries, args);
                this.UpdateLegendItemIsHovered(hoveredDataPoint, true);
            }
        }

        internal void OnMouseLeave()
        {
            if (this.GetPaletteMode() == SeriesPaletteMode.DataPoint || this.dataPointLegendSettingsCache != null)
            {
                this.UpdateLegendItemIsHovered(null, false);
            }
        }

        /// <summary>
        /// Makes a binder whose Fill and Stroke follow the visual's brushes, and stores it for
        /// later disposal.
        /// </summary>
        private void BindFillAndStrokeToDefaultVisual(LegendItem legendItem, IShape visual)
        {
            LegendBrushBinder binder = new LegendBrushBinder() { legendItem = legendItem };
            IXamlShape xamlVisual;
            if (visual is IXamlShape)
            {
                xamlVisual = visual as IXamlShape;

                // Bar visuals expose their brushes as Background and BorderBrush, bubble visuals
                // as Fill and Stroke. For any other owner type with a XAML visual no binding is
                // set, yet the binder is still stored.
                if (this.ownerSeries is BarSeries)
                {
                    BindingOperations.SetBinding(binder, LegendBrushBinder.FillProperty, new Binding("Background") { Source = xamlVisual.Shape });
                    BindingOperations.SetBinding(binder, LegendBrushBinder.StrokeProperty, new Binding("BorderBrush") { Source = xamlVisual.Shape });
                }
                else if (this.ownerSeries is BubbleSeries || this.ownerSeries is ScatterBubbleSeries)
                {
                    BindingOperations.SetBinding(binder, LegendBrushBinder.FillProperty, new Binding("Fill") { Source = xamlVisual.Shape });
                    BindingOperations.SetBinding(binder, LegendBrushBinder.StrokeProperty, new Binding("Stroke") { Source = xamlVisual.Shape });
                }
            }
            else
            {
                // Shapes that are not XAML-backed are bound directly by their Fill and Stroke
                // properties.
                BindingOperations.SetBinding(binder, LegendBrushBinder.FillProperty, new Binding("Fill") { Source = visual });
                BindingOperations.SetBinding(binder, LegendBrushBinder.StrokeProperty, new Binding("Stroke") { Source = visual });
            }
            this.brushBinders.Add(binder);
        }

        /// <summary>
        /// Any owner that is neither a bar nor a bubble series is cast to ScatterBubbleSeries.
        /// Another type would throw InvalidCastException here.
        /// </summary>
        private SeriesPaletteMode GetPaletteMode()
        {
            BarSeries barSeries = this.ownerSeries as BarSeries;
            if (barSeries != null)
            {
                return barSeries.PaletteMode;
            }

            BubbleSeries bubbleSeries = this.ownerSeries as BubbleSeries;
            if (bubbleSeries != null)
            {
                return bubbleSeries.PaletteMode;
            }

            var scatterBubbleSeries = (ScatterBubbleSeries)this.ownerSeries;
            return scatterBubbleSeries.PaletteMode;
        }

        private Brush GetFallbackBrush()
        {
            // The style brush wins. Only when the style gives none is a solid brush of the chart's
            // default accent color used.
            Brush fallbackBrush = this.TryGetBrushFromStyle() ?? new SolidColorBrush(RadChartBase.DefaultAccentColor);
            return fallbackBrush;
        }

        private Brush TryGetBrushFromStyle()
        {
            // Without a cached default visual style there is nothing to read, so the caller falls
            // back to the accent color.
            if (this.ownerSeries.defaultVisualStyleCache == null)
            {
                return null;
            }

            foreach (Setter setter in this.ownerSeries.defaultVisualStyleCache.Setters.OfType<Setter>())
            {
                // The first setter that targets a background or fill decides the result. If its
                // value is not a Brush, null is returned without checking later setters.
                if (setter.Property == Border.BackgroundProperty || setter.Property == Shape.FillProperty)
                {
                    Brush styleBrush = setter.Value as Brush;
                    return styleBrush;
                }
            }
            return null;
        }
    }
}
