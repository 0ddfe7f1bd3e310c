/*
 * Chooses a position for every series label in the plot area so that labels do not overlap.
 * CalculateLabelsPositions walks the label infos in collection order and builds a
 * SmartLabelsStrategySeriesContext whenever the presenter changes. For each label it asks a lazy,
 * series-specific generator for candidate rectangles. It keeps the first candidate that, once
 * aligned to the plot clip, avoids earlier labels, forbidden point marks and, for line series, the
 * line's segments. For line-like and area series, the context holds one ConnectorDirection per
 * point, derived from the runs between screen-space extrema, and this direction decides which side
 * of the point is tried first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Arranges the labels of a ChartSeries so there are no overlaps. All supported chart series are guaranteed to have this feature enabled out-of-the-box.
    /// </summary>
    public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        /// <summary>
        /// Fallback distance GetSmartStep uses when the point mark and the label are at distance
        /// zero; halving it there gives a step of 2.
        /// </summary>
        internal const int DefaultDistance = 4;
        /// <summary>
        /// Upper bound of the multiplier loops that start at -2, so each bounded slot generator
        /// makes MaxDistance + 2 = 52 passes before ending.
        /// </summary>
        internal const int MaxDistance = 50;
        /// <summary>
        /// Fraction of the plot length below which two successive extrema count as level; with a
        /// plot 400 units tall, maxDelta is 0.06 * 400 = 24.
        /// </summary>
        private const double MaxLineDeviationPercent = 0.06;

        private bool shouldMinimizeConnectorConflictsCache;

        /// <summary>
        /// Builds a new info that keeps the data point, default slot and visual of info but takes
        /// the given final slot and connector; only these five members are set on the new object.
        /// </summary>
        internal static ChartSeriesLabelPositionInfo Copy(ChartSeriesLabelPositionInfo info, RadRect newLabelLayoutslot, List<Point> connector)
        {
            return new ChartSeriesLabelPositionInfo()
            {
                DataPoint = info.DataPoint,
                DefaultLayoutSlot = info.DefaultLayoutSlot,
                Visual = info.Visual,
                Connector = connector,
                FinalLayoutSlot = newLabelLayoutslot,
            };
        }

        /// <summary>
        /// Tests the label only against entries with a lower index, whose FinalLayoutSlot was
        /// already settled earlier in the same placement pass, so earlier labels keep their place
        /// and later ones must move around them. Index 0 has nothing to test and returns false.
        /// </summary>
        internal static bool IntersectsPreviousLabels(RadRect label, IList<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            // check if the label overlaps other labels
            for (int i = index - 1; i >= 0; i--)
            {
                if (ChartSmartLabelsStrategy.Overlap(label, labelPositionInfos[i].FinalLayoutSlot))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts two rectangles as overlapping only when they share more than eps on both axes;
        /// edges that touch or cut in by less than eps do not count. For example, label1 at X 0
        /// with width 10 and label2 at X 10 give 10 &lt; 10 - 0.001, which is false. A rectangle
        /// with zero or negative width or height never overlaps anything.
        /// </summary>
        internal static bool Overlap(RadRect label1, RadRect label2, double eps = 0.001)
        {
            bool overlap = label1.X + eps < label2.Right && label2.X < label1.Right - eps &&
                label1.Y + eps < label2.Bottom && label2.Y < label1.Bottom - eps &&
                label1.Width > 0 && label1.Height > 0 &&
                label2.Width > 0 && label2.Height > 0;

            return overlap;
        }

        /// <summary>
        /// Derives the gap between a point mark and a label, and the unit of the widening search
        /// offsets, from the distance RadMath.GetDistance reports between the two rectangles. The
        /// result is half that distance but never below 2: distance 10 gives 5, distance 3 gives
        /// 1.5 raised to 2, and distance 0 falls back to DefaultDistance and gives 2.
        /// </summary>
        internal static double GetSmartStep(RadRect pointMark, RadRect label)
        {
            double distance = RadMath.GetDistance(pointMark, label);
            if (distance == 0)
            {
                distance = DefaultDistance;
            }

            var step = distance / 2;
            if (step < 2)
            {
                step = 2;
            }

            return step;
        }

        /// <summary>
        /// Aligns the specified slot to the PlotAreaClip.
        /// </summary>
        /// <param name="slot">The slot that should be aligned.</param>
        /// <param name="plotAreaClip">The plot area clip.</param>
        /// <param name="horizontalZoomRange">The horizontal zoom range.</param>
        /// <param name="verticalZoomRange">The vertical zoom range.</param>
        internal static RadRect Align(RadRect slot, RadRect plotAreaClip, ValueRange<decimal> horizontalZoomRange, ValueRange<decimal> verticalZoomRange)
        {
            // Each edge is pulled back inside the clip only when the zoom range on that axis
            // reaches its end on that side; when the range stops short of that end, a slot past
            // that edge is left where it is.
            var result = slot;
            // Right edge: any overflow past the clip's Right is subtracted. For example, slot
            // Right 510 with clip Right 500 moves X left by 10.
            if (horizontalZoomRange.Maximum == 1)
            {
                result.X = result.X - Math.Max(0, slot.Right - plotAreaClip.Right);
            }
            // Left edge: a slot starting before the clip's X moves right by the shortfall. Both
            // corrections are measured on the unaligned slot, so for a slot wider than the clip
            // both apply, and their sum decides X.
            if (horizontalZoomRange.Minimum == 0)
            {
                result.X = result.X + Math.Max(0, plotAreaClip.X - slot.X);
            }
            // The vertical range pairs the other way round: its Minimum goes with the bottom edge
            // and its Maximum with the top edge.
            if (verticalZoomRange.Minimum == 0)
            {
                result.Y = result.Y - Math.Max(0, slot.Bottom - plotAreaClip.Bottom);
            }
            if (verticalZoomRange.Maximum == 1)
            {
                result.Y = result.Y + Math.Max(0, plotAreaClip.Y - slot.Y);
            }

            return result;
        }

        /// <summary>
        /// Calculates the positions of all supplied labels.
        /// </summary>
        /// <param name="plotAreaClip">The clip bounds of the plot area.</param>
        /// <param name="labelPositionInfos">List of <see cref="ChartSeriesLabelPositionInfo"/>.</param>
        protected internal sealed override void CalculateLabelsPositions(RadRect plotAreaClip, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            // Every label gets its FinalLayoutSlot from the candidate search before any connector
            // step runs.
            CalculateLabelsPositionsBySeriesType(plotAreaClip, labelPositionInfos);

            // The connector and swap passes run only when ShouldMinimizeConnectorConflicts is set.
            // They run in this fixed order over the same collection, with connectors calculated
            // first and final connectors last.
            if (this.ShouldMinimizeConnectorConflicts)
            {
                CalculateConnectors(labelPositionInfos);
                SwapReversedLabels(labelPositionInfos);
                SwapLabelsForConnectorsThatOverlapPointMarks(labelPositionInfos);
                SwapLabelsForConnectorsThatOverlapLabels(labelPositionInfos);
                SwapLabelsIfPointMarkLabelDistanceWillDecrease(labelPositionInfos);
                SwapLabelsForIntersectingConnectors(labelPositionInfos);
                CalculateFinalConnectors(labelPositionInfos);
            }
        }

        /// <summary>
        /// Places labels one by one in collection order, so each label's choice depends on the
        /// FinalLayoutSlot of every label before it. The context is rebuilt only when the presenter
        /// reference differs from the previous entry's, so consecutive labels of one series share
        /// it; if the labels of two series are interleaved, each context is rebuilt whenever its
        /// series reappears.
        /// </summary>
        private static void CalculateLabelsPositionsBySeriesType(RadRect plotAreaClip, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            IChartElementPresenter presenter = null;
            SmartLabelsStrategySeriesContext context = null;
            for (var i = 0; i < labelPositionInfos.Count; i++)
            {
                if (!object.ReferenceEquals(presenter, labelPositionInfos[i].DataPoint.Presenter))
                {
                    presenter = labelPositionInfos[i].DataPoint.Presenter;
                    context = BuildContext(plotAreaClip, labelPositionInfos[i]);
                }

                // The data point's own layout slot is the point mark that candidates are offset
                // from; DefaultLayoutSlot is the label's unplaced position.
                var pointMark = labelPositionInfos[i].DataPoint.layoutSlot;
                var label = labelPositionInfos[i].DefaultLayoutSlot;
                // CollectionIndex indexes the context's connector direction array, which has one
                // entry per item in the series' data point list.
                var pointIndex = labelPositionInfos[i].DataPoint.CollectionIndex;
                IEnumerable<RadRect> finalSlots;

                // Choice order: any series given connector directions (line, spline, scatter line
                // and area kinds) uses the direction-driven generator even if another flag is also
                // set. After that come point and scatter point series, then bar series, then the
                // default sweep.
                if (context.ConnectorDirections != null)
                {
                    finalSlots = GetLineSeriesSmartSlots(pointMark, label, pointIndex, context.ConnectorDirections, context.IsVerticalSeries );
                }
                else if (context.IsPointSeries || context.IsScatterPointSeries)
                {
                    finalSlots = GetPointSeriesSmartSlots(pointMark, label);
                }
                else if (context.IsBarSeries)
                {
                    finalSlots = GetBarSeriesSmartSlots(pointMark, label, context.IsVerticalSeries);
                }
                else
                {
                    finalSlots = GetDefaultSeriesSmartSlots(pointMark, label, context.IsVerticalSeries);
                }

                // The generators are lazy, so only as many candidates are built as the search
                // consumes before it accepts one.
                CalculateFinalLayoutSlot(plotAreaClip, label, finalSlots, labelPositionInfos, i, context);
            }
        }

        /// <summary>
        /// Takes the first acceptable candidate and stores it as the label's FinalLayoutSlot; each
        /// candidate is aligned to the plot clip before it is tested.
        /// </summary>
        private static void CalculateFinalLayoutSlot(RadRect plotAreaClip, RadRect label, IEnumerable<RadRect> smartSlots, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index, SmartLabelsStrategySeriesContext context)
        {
            // Records the unaligned candidates already seen, because the line and smile generators
            // yield their preferred slots again on every pass; a repeat is skipped without any
            // geometry test.
            var processedSlots = new HashSet<RadRect>();
            var finalSlot = label;
            foreach (var slot in smartSlots)
            {
                finalSlot = Align(slot, plotAreaClip, context.Chart.horizontalZoomRange, context.Chart.verticalZoomRange);
                // The conditions short-circuit from left to right, so every candidate is added to
                // the set and the costlier geometry tests run only for new ones. The point mark
                // test covers every info in the collection, including the label's own point. The
                // line test runs only when IsLineSeries is set, which excludes spline series.
                if (!processedSlots.Add(slot)
                    || ChartSmartLabelsStrategy.IntersectsPreviousLabels(finalSlot, labelPositionInfos, index)
                    || (!context.CanLabelOverlapPointMark && ChartSmartLabelsStrategy.IntersectsPointMarks(finalSlot, labelPositionInfos))
                    || context.IsLineSeries && ChartSmartLabelsStrategy.IntersectsLineSeries(finalSlot, labelPositionInfos[index].DataPoint.CollectionIndex, context))
                {
                    continue;
                }

                break;
            }

            // When every candidate is rejected, the last aligned candidate is kept, not the
            // default slot; the default slot remains only if the generator yields nothing.
            labelPositionInfos[index].FinalLayoutSlot = finalSlot;
        }

        /// <summary>
        /// Gathers the per-series facts that placement needs: the chart (for its zoom ranges), the
        /// data points, the series kind flags, the orientation, axis inversion and, for line-like
        /// and area series, the connector direction of each point. The presenter is cast directly
        /// to ChartSeries.
        /// </summary>
        private static SmartLabelsStrategySeriesContext BuildContext(RadRect plotAreaClip, ChartSeriesLabelPositionInfo labelPositionInfo)
        {
            var context = new SmartLabelsStrategySeriesContext();
            context.Series = (ChartSeries)labelPositionInfo.DataPoint.Presenter;
            context.Chart = context.Series.chart;
            // DataPointsInternal is cast to IList<DataPoint>; the connector directions and the
            // line segment tests index this list by CollectionIndex.
            context.DataPoints = (IList<DataPoint>)context.Series.Model.DataPointsInternal;

            // Bar, range bar and OHLC labels may sit on their point mark, so the
            // IntersectsPointMarks test is skipped for them.
            context.CanLabelOverlapPointMark = context.Series is RangeBarSeries
                || context.Series is BarSeries
                || context.Series is OhlcSeriesBase;
            context.IsBarSeries = context.Series is BarSeries;
            context.IsSplineSeries = context.Series is SplineSeries;
            // IsLineSeries is left false for splines, so a series that matches both types counts
            // only as a spline: it gets connector directions but no line segment test.
            if (!context.IsSplineSeries)
            {
                context.IsLineSeries = context.Series is LineSeries;
            }
            context.IsPointSeries = context.Series is PointSeries;

            bool isAreaScatterSeries = context.Series is ScatterAreaSeries;
            // An area scatter series is not treated as a scatter line series, so it takes the area
            // branch below instead.
            bool isLineScatterSeries = context.Series is ScatterLineSeries && !isAreaScatterSeries;
            context.IsScatterSeries = context.Series is ScatterPointSeries;
            // Scatter series that are also scatter line series do not count as point-like here;
            // they are placed by connector directions instead.
            context.IsScatterPointSeries = context.IsScatterSeries && !isLineScatterSeries;
            // Only scatter series read the inversion of their first axis, which HandleInverseAxis
            // then uses.
            if (context.IsScatterSeries)
            {
                var model = (ISeriesModelWithAxes)context.Series.Model;
                context.IsScatterHorizontalAxisInverse = model.FirstAxis.IsInverse;
            }
            var seriesModel = context.Series.Model;

            // The plot direction is read with Vertical passed as the default value.
            context.IsVerticalSeries = AxisPlotDirection.Vertical == seriesModel.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical);
            context.IsCategoricalAxisInverse = IsCategoricalAxisInverse(context.Series as CategoricalSeries);
            context.IsNumericalAxisInverse = IsNumericalAxisInverse(context.Series);

            // For vertical series the compared coordinate is screen Y. For horizontal series it is
            // -X, so a point further right compares as smaller, just as a higher point does in the
            // vertical case, and the same extremum logic applies. plotLength follows the matching
            // clip dimension.
            if (context.IsLineSeries || context.IsSplineSeries)
            {
                Func<RadPoint, double> middleCoordinate = p => p.Y;
                double plotLength = plotAreaClip.Height;

                if (!context.IsVerticalSeries)
                {
                    middleCoordinate = p => -p.X;
                    plotLength = plotAreaClip.Width;
                }

                context.ConnectorDirections = GenerateConnectorDirections(context, middleCoordinate, plotLength);
            }

            // Scatter line series always compare by Y and use the plot height, whatever the
            // orientation; because this runs after the line block, this assignment wins if both
            // apply.
            if (isLineScatterSeries)
            {
                Func<RadPoint, double> middleCoordinateY = p => p.Y;
                double plotLengthY = plotAreaClip.Height;

                context.ConnectorDirections = GenerateConnectorDirections(context, middleCoordinateY, plotLengthY);
            }

            // Area series are handled last, so the directions from GenerateAreaConnectorDirections
            // replace any set above.
            if (isAreaScatterSeries || context.Series is AreaSeries)
            {
                Func<RadPoint, double> middleCoordinate = p => p.Y;
                double plotLength = plotAreaClip.Height;

                if (!context.IsVerticalSeries)
                {
                    middleCoordinate = p => -p.X;
                    plotLength = plotAreaClip.Width;
                }

                context.ConnectorDirections = GenerateAreaConnectorDirections(context, middleCoordinate, plotLength);
            }

            return context;
        }

        /// <summary>
        /// A candidate is rejected for a line series if it crosses a segment between two non-empty
        /// neighbouring points, searched outward from the labelled point on both sides.
        /// </summary>
        private static bool IntersectsLineSeries(RadRect finalSlot, int dataPointIndex, SmartLabelsStrategySeriesContext context)
        {
            return SlotIntersectsPointToTheRight(finalSlot, dataPointIndex, context) || SlotIntersectsPointToTheLeft(finalSlot, dataPointIndex, context);
        }

        /// <summary>
        /// Walks the segments (i - 1, i) to the right of the labelled point. The walk stops once
        /// the start point of a segment lies wholly past the label along the category direction: X
        /// for vertical series and Y for horizontal ones, with the sense flipped when the
        /// categorical axis is inverse.
        /// </summary>
        private static bool SlotIntersectsPointToTheRight(RadRect finalSlot, int dataPointIndex, SmartLabelsStrategySeriesContext context)
        {
            IList<DataPoint> dataPoints = context.DataPoints;
            for (int i = dataPointIndex + 2; i < (dataPoints.Count - 1); i++)
            {
                // Segments that touch an empty point are skipped.
                if (!dataPoints[i - 1].isEmpty && !dataPoints[i].isEmpty)
                {
                    if (i != dataPointIndex + 1)
                    {
                        var prevSlot = dataPoints[i - 1].layoutSlot;
                        if (context.IsVerticalSeries && ((!context.IsCategoricalAxisInverse && finalSlot.Right < prevSlot.X) || (context.IsCategoricalAxisInverse && prevSlot.Right < finalSlot.X))
                            || !context.IsVerticalSeries && ((!context.IsCategoricalAxisInverse && finalSlot.Bottom < prevSlot.Y) || (context.IsCategoricalAxisInverse && prevSlot.Bottom < finalSlot.Y)))
                        {
                            break;
                        }
                    }

                    // Segments run between point centers and are tested with
                    // IntersectsLineOptimized on the candidate rectangle.
                    var prevPoint = dataPoints[i - 1].layoutSlot.Center;
                    var currentPoint = dataPoints[i].layoutSlot.Center;
                    if (finalSlot.IntersectsLineOptimized(prevPoint.X, prevPoint.Y, currentPoint.X, currentPoint.Y))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the segments (i - 1, i) backward, starting from the one that ends just after the
        /// labelled point, and skips indices past the end of the list.
        /// </summary>
        private static bool SlotIntersectsPointToTheLeft(RadRect finalSlot, int dataPointIndex, SmartLabelsStrategySeriesContext context)
        {
            IList<DataPoint> dataPoints = context.DataPoints;
            for (int i = dataPointIndex + 1; i > 0; i--)
            {
                if (i >= dataPoints.Count)
                {
                    continue;
                }

                // Stops at the first point other than the labelled one that lies entirely on
                // either side of the label along the category direction: X for vertical series, Y
                // for horizontal ones.
                if (context.IsVerticalSeries && i != dataPointIndex && ((finalSlot.Right < dataPoints[i].layoutSlot.X) || (dataPoints[i].layoutSlot.Right < finalSlot.X)))
                {
                    break;
                }
                else if (!context.IsVerticalSeries && i != dataPointIndex && ((finalSlot.Bottom < dataPoints[i].layoutSlot.Y) || (dataPoints[i].layoutSlot.Bottom < finalSlot.Y)))
                {
                    break;
                }

                // Only segments between two non-empty points are tested.
                if (!dataPoints[i - 1].isEmpty && !dataPoints[i].isEmpty)
                {
                    var prevPoint = dataPoints[i - 1].layoutSlot.Center;
                    var currentPoint = dataPoints[i].layoutSlot.Center;
                    if (finalSlot.IntersectsLineOptimized(prevPoint.X, prevPoint.Y, currentPoint.X, currentPoint.Y))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tests the candidate against the layout slot of every data point in the collection,
        /// across all series in it, including the point the label belongs to. The comparisons are
        /// strict, so edges may touch, and a zero-sized label never overlaps.
        /// </summary>
        private static bool IntersectsPointMarks(RadRect label, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                var slot = labelPositionInfos[i].DataPoint.layoutSlot;
                var overlap = label.X < slot.Right
                    && label.Right > slot.X
                    && label.Y < slot.Bottom
                    && label.Bottom > slot.Y
                    && label.Width > 0
                    && label.Height > 0;
                if (overlap)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns rect moved by (x, y) with its size unchanged; every slot generator builds its
        /// candidates through it.
        /// </summary>
        private static RadRect Shift(RadRect rect, double x, double y)
        {
            return new RadRect(rect.X + x, rect.Y + y, rect.Width, rect.Height);
        }

        /// <summary>
        /// The slots of the generator for the series orientation, which stops after MaxDistance + 2
        /// passes, so the order is left, right, then widening vertical steps from -2 * step.
        /// </summary>
        private static IEnumerable<RadRect> GetDefaultSeriesSmartSlots(RadRect pointMark, RadRect label, bool isSeriesVertical)
        {
            return isSeriesVertical ?
                    GetSlotsForDefaultVerticalSeries(pointMark, label) :
                    GetSlotsForDefaultHorizontalSeries(pointMark, label);
        }

        /// <summary>
        /// The horizontal offset is half the label width plus half the point mark width plus 1 plus
        /// the step: a label 40 wide, a mark 8 wide and a step of 2 give 20 + 4 + 1 + 2 = 27 to
        /// each side. With that step, the vertical offsets run -4, -2, 0 and on up to 98.
        /// </summary>
        private static IEnumerable<RadRect> GetSlotsForDefaultVerticalSeries(RadRect pointMark, RadRect label)
        {
            for (var multplier = -2; multplier < MaxDistance; multplier++)
            {
                var pointLabelDistance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                var smartStep = pointLabelDistance * multplier;

                yield return Shift(label, -((label.Width / 2) + (pointMark.Width / 2) + 1 + pointLabelDistance), smartStep);
                yield return Shift(label, ((label.Width / 2) + (pointMark.Width / 2) + 1 + pointLabelDistance), smartStep);
            }
        }

        /// <summary>
        /// Mirror of the vertical sweep: above and then below the default slot, by half heights
        /// plus the step (with no extra 1 here), while the horizontal offset sweeps from -2 to 49
        /// steps.
        /// </summary>
        private static IEnumerable<RadRect> GetSlotsForDefaultHorizontalSeries(RadRect pointMark, RadRect label)
        {
            for (var multplier = -2; multplier < MaxDistance; multplier++)
            {
                var pointLabelDistance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                var smartStep = pointLabelDistance * multplier;

                yield return Shift(label, smartStep, -((label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance));
                yield return Shift(label, smartStep, ((label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance));
            }
        }

        /// <summary>
        /// A generator of MaxDistance + 2 passes. Each pass re-yields the preferred slots, then
        /// slots above and below the last preferred one, then slots to the side shifted by
        /// multiplier * gap. The consumer stops at the first slot that fits; repeated rects are
        /// skipped by the caller's set.
        /// </summary>
        private static IEnumerable<RadRect> GetLineSeriesSmartSlots(RadRect pointMark, RadRect label, int pointIndex, ConnectorDirection[] connectorDirections, bool isVerticalSeries)
        {
            // Each pass rebuilds the preferred slots from scratch. After the first pass the
            // caller's HashSet drops those repeats, so only the four extra slots add new
            // candidates.
            for (var multiplier = -2; multiplier < MaxDistance; multiplier++)
            {
                var preferredSlots = GetPreferredSlotsForLineSeries(pointMark, label, pointIndex, isVerticalSeries, connectorDirections);
                foreach (var preferredSlot in preferredSlots)
                {
                    yield return preferredSlot;
                }

                var gap = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                double stepX = multiplier * gap; // stepX is the x-coordinate of the left upper point of the slot relative to the left upper point of the point.
                // The slots above and below are offset from the last preferred slot by one label
                // height plus two gaps; for example, height 14 and gap 2 give 18.
                double stepY = label.Height + 2 * gap;
                // Last() re-enumerates preferredSlots, which is finite for every direction, as the
                // smile generator also stops after MaxDistance + 2 passes.
                yield return Shift(preferredSlots.Last(), 0, -stepY);
                yield return Shift(preferredSlots.Last(), 0, stepY);
                // The side slots start to the right of the point and move left as the multiplier
                // grows. With mark width 8 and gap 2, multiplier -2 gives an X shift of 4 + 8 + 2
                // = 14, multiplier 0 gives 10 and multiplier 49 gives -88. Each is placed one gap
                // below and then one gap above.
                yield return Shift(label, -stepX + pointMark.Width + gap, gap);
                yield return Shift(label, -stepX + pointMark.Width + gap, -gap);
            }
        }

        /// <summary>
        /// Yields the two best slots for the point's direction, best first. For horizontal series,
        /// Left and Right are handled in the opposite order from vertical series, so the same
        /// direction value lands on the opposite side. Smile and Frown both go to the smile
        /// generator, which stops after MaxDistance + 2 passes.
        /// </summary>
        private static IEnumerable<RadRect> GetPreferredSlotsForLineSeries(RadRect pointMark, RadRect label, int pointIndex, bool isVerticalSeries, ConnectorDirection[] connectorDirections)
        {
            if (isVerticalSeries)
            {
                // Each case other than Smile and Frown yields the slot on the named side first and
                // then the one on the opposite side (BottomLeft then TopRight, Top then Bottom,
                // and so on). Each slot is offset from the point mark's top-left corner by the
                // label size plus one smart step. A direction value with no case yields nothing.
                switch (connectorDirections[pointIndex])
                {
                    case ConnectorDirection.Smile:
                    case ConnectorDirection.Frown:
                        foreach (var slot in GetSmileSlotsForVerticalLineSeries(pointMark, label, connectorDirections[pointIndex]))
                        {
                            yield return slot;
                        }

                        break;
                    case ConnectorDirection.Top:
                        // Top centres the slot over the point by offsetting half the mark width
                        // less half the label width, and places it so that it ends one step above
                        // the mark.
                        yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                        yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                        break;
                    case ConnectorDirection.Bottom:
                        yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                        yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                        break;
                    case ConnectorDirection.BottomLeft:
                        yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                        yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                        break;
                    case ConnectorDirection.BottomRight:
                        yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                        yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                        break;
                    case ConnectorDirection.TopLeft:
                        yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                        yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                        break;
                    case ConnectorDirection.TopRight:
                        yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                        yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                        break;
                    case ConnectorDirection.Right:
                        yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height / 2 - label.Height / 2);
                        yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height / 2 - label.Height / 2);
                        break;
                    case ConnectorDirection.Left:
                        yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height / 2 - label.Height / 2);
                        yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height / 2 - label.Height / 2);
                        break;
                }

                yield break;
            }

            switch (connectorDirections[pointIndex])
            {
                case ConnectorDirection.Smile:
                case ConnectorDirection.Frown:
                    foreach (var slot in GetSmileSlotsForVerticalLineSeries(pointMark, label, connectorDirections[pointIndex]))
                    {
                        yield return slot;
                    }

                    break;
                case ConnectorDirection.Top:
                    yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                    yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                    break;
                case ConnectorDirection.Bottom:
                    yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                    yield return Shift(pointMark, pointMark.Width / 2 - label.Width / 2, -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                    break;
                case ConnectorDirection.BottomLeft:
                    yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                    yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                    break;
                case ConnectorDirection.BottomRight:
                    yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                    yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                    break;
                case ConnectorDirection.TopLeft:
                    yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                    yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                    break;
                case ConnectorDirection.TopRight:
                    yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), -(label.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)));
                    yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label));
                    break;
                // Points that HandleHorizontalSeries mapped from Top arrive as Right and so try
                // the left-hand slot first; those mapped from Bottom arrive as Left and try the
                // right-hand slot first.
                case ConnectorDirection.Left:
                    yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height / 2 - label.Height / 2);
                    yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height / 2 - label.Height / 2);
                    break;
                case ConnectorDirection.Right:
                    yield return Shift(pointMark, -(label.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label)), pointMark.Height / 2 - label.Height / 2);
                    yield return Shift(pointMark, pointMark.Width + ChartSmartLabelsStrategy.GetSmartStep(pointMark, label), pointMark.Height / 2 - label.Height / 2);
                    break;
            }
        }

        /// <summary>
        /// Smile tries the default slot shifted up-left and then down-right; Frown tries down-left
        /// and then up-right. Each pass then adds four secondary slots around the point mark, which
        /// grow with the multiplier.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileSlotsForVerticalLineSeries(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
            for (var multiplier = -2; multiplier < MaxDistance; multiplier++)
            {
                var preferredSlots = direction == ConnectorDirection.Smile ?
                                        GetSmileRisingPreferredSlots(pointMark, label) :
                                        GetSmileDecliningPreferredSlots(pointMark, label);
                foreach (var preferredSlot in preferredSlots)
                {
                    yield return preferredSlot;
                }

                var pointLabelDistance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                var smartStep = pointLabelDistance * multiplier;

                // smartStep carries the multiplier's sign, so the secondary offsets shrink at
                // negative multipliers: with a step of 2 and multiplier -2, smartStep is -4.
                var secondarySlots = direction == ConnectorDirection.Smile ?
                                        GetSmileRisingSecondarySlots(pointMark, label.Width, label.Height, smartStep, multiplier) :
                                        GetSmileDecliningSecondarySlots(pointMark, label.Width, label.Height, smartStep, multiplier);
                foreach (var secondarySlot in secondarySlots)
                {
                    yield return secondarySlot;
                }
            }
        }

        /// <summary>
        /// Offsets from the default slot by half sizes plus the step, with 1 more horizontally: a
        /// label 40 by 14, a mark 8 by 8 and a step of 2 give (-27, -13) and then (27, 13).
        /// </summary>
        private static IEnumerable<RadRect> GetSmileRisingPreferredSlots(RadRect pointMark, RadRect label)
        {
            var distance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            yield return Shift(label, -((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), -((label.Height / 2) + (pointMark.Height / 2) + distance));
            yield return Shift(label, ((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), ((label.Height / 2) + (pointMark.Height / 2) + distance));
        }

        /// <summary>
        /// Offsets from the point mark: up and down by the label height plus step, then left by the
        /// label width plus |iteration| times step, and right by the mark width plus the same
        /// amount. Since step already includes the iteration, step 2 with iteration 3 gives step 6
        /// and 3 * 6 = 18, while iteration -2 gives step -4 and a side shift 8 short of the width.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileRisingSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            var stepToTheTop = labelHeight + step;
            var stepToTheLeftOfTheLabel = labelWidth + Math.Abs(iteration) * step;
            var stepToTheRightOfTheLabel = pointMark.Width + Math.Abs(iteration) * step;

            yield return Shift(pointMark, 0, -stepToTheTop);
            yield return Shift(pointMark, 0, stepToTheTop);
            yield return Shift(pointMark, -stepToTheLeftOfTheLabel, 0);
            yield return Shift(pointMark, stepToTheRightOfTheLabel, 0);
        }

        /// <summary>
        /// Same offsets as the rising case with the vertical signs swapped: down-left first, then
        /// up-right.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileDecliningPreferredSlots(RadRect pointMark, RadRect label)
        {
            var distance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            yield return Shift(label, -((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), ((label.Height / 2) + (pointMark.Height / 2) + distance));
            yield return Shift(label, ((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), -((label.Height / 2) + (pointMark.Height / 2) + distance));
        }

        /// <summary>
        /// Same four offsets as the rising secondary slots, but tried sideways first and vertically
        /// second.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileDecliningSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            var stepToTheTop = labelHeight + step;
            var stepToTheLeftOfTheLabel = labelWidth + Math.Abs(iteration) * step;
            var stepToTheRightOfTheLabel = pointMark.Width + Math.Abs(iteration) * step;

            yield return Shift(pointMark, -stepToTheLeftOfTheLabel, 0);
            yield return Shift(pointMark, stepToTheRightOfTheLabel, 0);
            yield return Shift(pointMark, 0, -stepToTheTop);
            yield return Shift(pointMark, 0, stepToTheTop);
        }

        private static IEnumerable<RadRect> GetFrownSlotsForVerticalLineSeries(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
            for (var multiplier = -2; multiplier < int.MaxValue; multiplier++)
            {
                var preferredSlots = direction == ConnectorDirection.Smile ?
                                        GetFrownRisingPreferredSlots(pointMark, label) :
                                        GetFrownDecliningPrimarySlots(pointMark, label);
                foreach (var preferredSlot in preferredSlots)
                {
                    yield return preferredSlot;
                }

                var pointLabelDistance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                var smartStep = pointLabelDistance * multiplier;

                var secondarySlots = direction == ConnectorDirection.Smile ?
                                        GetFrownRisingSecondarySlots(pointMark, label.Width, label.Height, smartStep, multiplier) :
                                        GetFrownDecliningSecondarySlots(pointMark, label.Width, label.Height, smartStep, multiplier);
                foreach (var secondarySlot in secondarySlots)
                {
                    yield return secondarySlot;
                }
            }
        }

        private static IEnumerable<RadRect> GetFrownRisingPreferredSlots(RadRect pointMark, RadRect label)
        {
            var distance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            yield return Shift(label, -((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), ((label.Height / 2) + (pointMark.Height / 2) + distance));
            yield return Shift(label, ((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), -((label.Height / 2) + (pointMark.Height / 2) + distance));
        }

        private static IEnumerable<RadRect> GetFrownRisingSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            var stepToTheTop = labelHeight + step;
            var stepToTheLeftOfTheLabel = labelWidth + Math.Abs(iteration) * step;
            var stepToTheRightOfTheLabel = pointMark.Width + Math.Abs(iteration) * step;

            yield return Shift(pointMark, -stepToTheLeftOfTheLabel, 0);
            yield return Shift(pointMark, stepToTheRightOfTheLabel, 0);
            yield return Shift(pointMark, 0, -stepToTheTop);
            yield return Shift(pointMark, 0, stepToTheTop);
        }

        private static IEnumerable<RadRect> GetFrownDecliningPrimarySlots(RadRect pointMark, RadRect label)
        {
            var distance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            yield return Shift(label, -((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), -((label.Height / 2) + (pointMark.Height / 2) + distance));
            yield return Shift(label, ((label.Width / 2) + ((pointMark.Width / 2) + 1) + distance), ((label.Height / 2) + (pointMark.Height / 2) + distance));
        }

        private static IEnumerable<RadRect> GetFrownDecliningSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            var stepToTheTop = labelHeight + step;
            var stepToTheLeftOfTheLabel = labelWidth + Math.Abs(iteration) * step;
            var stepToTheRightOfTheLabel = pointMark.Width + Math.Abs(iteration) * step;

            yield return Shift(pointMark, 0, -stepToTheTop);
            yield return Shift(pointMark, 0, stepToTheTop);
            yield return Shift(pointMark, -stepToTheLeftOfTheLabel, 0);
            yield return Shift(pointMark, stepToTheRightOfTheLabel, 0);
        }

        private static IEnumerable<RadRect> GetOpenBracketPositionsForHorizontaLineSeries(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
            for (var multiplier = -2; multiplier < int.MaxValue; multiplier++)
            {
                var pointLabelDistance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                var smartStep = pointLabelDistance * multiplier;

                if (direction == ConnectorDirection.Bottom)
                {
                    yield return Shift(label, smartStep, (label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance);

                    yield return Shift(label, smartStep, -((label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance));
                }
                else
                {
                    yield return Shift(label, smartStep, -((label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance));

                    yield return Shift(label, smartStep, (label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance);
                }
            }
        }

        private static IEnumerable<RadRect> GetClosingBracketPositionsForHorizontaLineSeries(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
            for (var multiplier = -2; multiplier < int.MaxValue; multiplier++)
            {
                var pointLabelDistance = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
                var smartStep = pointLabelDistance * multiplier;

                if (direction == ConnectorDirection.Top)
                {
                    yield return Shift(label, smartStep, (label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance);

                    yield return Shift(label, smartStep, -((label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance));
                }
                else
                {
                    yield return Shift(label, smartStep, -((label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance));

                    yield return Shift(label, smartStep, (label.Height / 2) + (pointMark.Height / 2) + pointLabelDistance);
                }
            }
        }

        /// <summary>
        /// Assigns a ConnectorDirection to every data point from the line's shape along
        /// middleCoordinate. The line is cut at local extrema into runs, and
        /// UpdateConnectorDirections classifies each run. The array is then remapped for horizontal
        /// series and inverse axes. An empty series gives an empty array.
        /// </summary>
        private static ConnectorDirection[] GenerateConnectorDirections(SmartLabelsStrategySeriesContext context, Func<RadPoint, double> middleCoordinate, double plotLength)
        {
            var dataPoints = context.DataPoints;
            var connectorDirections = new ConnectorDirection[dataPoints.Count];
            // Runs whose two end extrema differ by less than maxDelta are treated as level.
            var maxDelta = MaxLineDeviationPercent * plotLength;

            if (dataPoints.Count == 0)
            {
                return connectorDirections;
            }

            // The first in-range point becomes the starting extremum, and nextIsHigher records
            // whether the following point, if also in range, has a smaller coordinate. If no point
            // is in range, the start stays at index 0 with a NaN coordinate, every comparison
            // below fails and a single run covers the whole series.
            var nextIsHigher = false;
            var lastExtremumIndex = 0;
            var lastExtremumCenterY = double.NaN;

            for (var i = 0; i < dataPoints.Count; i++)
            {
                if (dataPoints[i].IsInPlotRange)
                {
                    lastExtremumIndex = i;
                    lastExtremumCenterY = middleCoordinate(dataPoints[i].layoutSlot.Center);
                    if (i + 1 < dataPoints.Count && dataPoints[i + 1].IsInPlotRange)
                    {
                        nextIsHigher = middleCoordinate(dataPoints[i + 1].layoutSlot.Center) < lastExtremumCenterY;
                    }

                    break;
                }
            }

            // Scans inner points only, because each test also reads point i + 1; points outside
            // the plot range are never chosen as extrema.
            for (var i = lastExtremumIndex + 1; i + 1 < dataPoints.Count; i++)
            {
                if (dataPoints[i].IsInPlotRange)
                {

                    var extremumCenterY = middleCoordinate(dataPoints[i].layoutSlot.Center);

                    // Point i closes a run when its coordinate is larger than both the last
                    // extremum's and the next point's; the left-hand comparison is against the
                    // last extremum, not point i - 1. After that, nextIsHigher is true.
                    if (lastExtremumCenterY < extremumCenterY
                        && dataPoints[i + 1].IsInPlotRange && middleCoordinate(dataPoints[i + 1].layoutSlot.Center) < extremumCenterY)
                    {
                        UpdateConnectorDirections(connectorDirections, dataPoints, lastExtremumIndex, i, middleCoordinate(dataPoints[i].layoutSlot.Center), nextIsHigher, middleCoordinate, maxDelta);
                        lastExtremumIndex = i;
                        lastExtremumCenterY = extremumCenterY;
                        nextIsHigher = true;
                    }

                    // Mirror case: a coordinate smaller than both closes a run and sets
                    // nextIsHigher to false.
                    if (extremumCenterY < lastExtremumCenterY
                        && dataPoints[i + 1].IsInPlotRange && extremumCenterY < middleCoordinate(dataPoints[i + 1].layoutSlot.Center))
                    {
                        UpdateConnectorDirections(connectorDirections, dataPoints, lastExtremumIndex, i, middleCoordinate(dataPoints[i].layoutSlot.Center), nextIsHigher, middleCoordinate, maxDelta);
                        lastExtremumIndex = i;
                        lastExtremumCenterY = extremumCenterY;
                        nextIsHigher = false;
                    }
                }
            }

            // The final run always ends at the last point, whether or not that point is in the
            // plot range.
            UpdateConnectorDirections(connectorDirections, dataPoints, lastExtremumIndex, dataPoints.Count - 1, middleCoordinate(dataPoints.Last().layoutSlot.Center), nextIsHigher, middleCoordinate, maxDelta);

            // The horizontal remapping runs before the inverse-axis one, so the inverse-axis step
            // sees the already remapped values.
            HandleHorizontalSeries(context, connectorDirections);
            HandleInverseAxis(context, connectorDirections);

            return connectorDirections;
        }

        /// <summary>
        /// Mirrors the diagonals when the category axis, or for scatter series the first axis, is
        /// inverse. For vertical series, left and right swap. For horizontal series only a
        /// categorical inversion counts, and top and bottom swap. Top, Bottom, Left and Right never
        /// change here.
        /// </summary>
        private static void HandleInverseAxis(SmartLabelsStrategySeriesContext context, ConnectorDirection[] connectorDirections)
        {
            if (context.IsCategoricalAxisInverse || context.IsScatterHorizontalAxisInverse)
            {
                if (context.IsVerticalSeries)
                {
                    for (var i = 0; i < connectorDirections.Length; i++)
                    {
                        if (connectorDirections[i] == ConnectorDirection.TopRight)
                        {
                            connectorDirections[i] = ConnectorDirection.TopLeft;
                        }
                        else if (connectorDirections[i] == ConnectorDirection.BottomRight)
                        {
                            connectorDirections[i] = ConnectorDirection.BottomLeft;
                        }
                        else if (connectorDirections[i] == ConnectorDirection.BottomLeft)
                        {
                            connectorDirections[i] = ConnectorDirection.BottomRight;
                        }
                        else if (connectorDirections[i] == ConnectorDirection.TopLeft)
                        {
                            connectorDirections[i] = ConnectorDirection.TopRight;
                        }
                    }
                }
                else if (context.IsCategoricalAxisInverse)
                {
                    for (var i = 0; i < connectorDirections.Length; i++)
                    {
                        if (connectorDirections[i] == ConnectorDirection.TopRight)
                        {
                            connectorDirections[i] = ConnectorDirection.BottomRight;
                        }
                        else if (connectorDirections[i] == ConnectorDirection.BottomRight)
                        {
                            connectorDirections[i] = ConnectorDirection.TopRight;
                        }
                        else if (connectorDirections[i] == ConnectorDirection.BottomLeft)
                        {
                            connectorDirections[i] = ConnectorDirection.TopLeft;
                        }
                        else if (connectorDirections[i] == ConnectorDirection.TopLeft)
                        {
                            connectorDirections[i] = ConnectorDirection.BottomLeft;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For horizontal series, Top becomes Right, Bottom becomes Left, and TopLeft and
        /// BottomRight swap, while TopRight and BottomLeft stay. Before this step, arrays from
        /// GenerateConnectorDirections hold only Top, Bottom and the four diagonals, so Left and
        /// Right appear there only through this step.
        /// </summary>
        private static void HandleHorizontalSeries(SmartLabelsStrategySeriesContext context, ConnectorDirection[] connectorDirections)
        {
            if (!context.IsVerticalSeries)
            {
                for (var i = 0; i < connectorDirections.Length; i++)
                {
                    if (connectorDirections[i] == ConnectorDirection.Top)
                    {
                        connectorDirections[i] = ConnectorDirection.Right;
                    }
                    else if (connectorDirections[i] == ConnectorDirection.BottomRight)
                    {
                        connectorDirections[i] = ConnectorDirection.TopLeft;
                    }
                    else if (connectorDirections[i] == ConnectorDirection.Bottom)
                    {
                        connectorDirections[i] = ConnectorDirection.Left;
                    }
                    else if (connectorDirections[i] == ConnectorDirection.TopLeft)
                    {
                        connectorDirections[i] = ConnectorDirection.BottomRight;
                    }
                }
            }
        }

        /// <summary>
        /// Classifies each point of one run, from after lastExtremumIndex up to and including
        /// newExtremumIndex, against the midpoint of the two extremum coordinates. With isSmile
        /// true and extrema at 100 and 200, mode is 150: a point at 199.95 lies within 0.1 of the
        /// new extremum and gets Top, a point at 180 gets BottomRight and a point at 120 gets
        /// TopLeft.
        /// </summary>
        private static void UpdateConnectorDirections<T>(ConnectorDirection[] connectorDirections, IList<T> dataPoints, int lastExtremumIndex, int newExtremumIndex, double newExtremumCenterY, bool isSmile, Func<RadPoint, double> middleCoordinate, double maxDelta) where T : DataPoint
        {
            var lastExtremumCenterY = middleCoordinate(dataPoints[lastExtremumIndex].layoutSlot.Center);
            var mode = (lastExtremumCenterY + middleCoordinate(dataPoints[newExtremumIndex].layoutSlot.Center)) / 2;

            // Every run after the first starts past its opening extremum, which the previous run
            // already classified; only a run that starts at index 0 includes that index.
            for (var i = lastExtremumIndex == 0 ? 0 : lastExtremumIndex + 1; i <= newExtremumIndex; i++)
            {
                var curCenterY = middleCoordinate(dataPoints[i].layoutSlot.Center);

                // Points within 0.1 of the closing extremum's coordinate are treated as that
                // extremum.
                if (Math.Abs(curCenterY - newExtremumCenterY) <= 0.1)
                {
                    connectorDirections[i] = isSmile ? ConnectorDirection.Top : ConnectorDirection.Bottom;
                }
                else if (mode < curCenterY)
                {
                    // Points past the midpoint toward larger coordinates take a bottom diagonal,
                    // whose side depends on isSmile.
                    connectorDirections[i] = isSmile ? ConnectorDirection.BottomRight : ConnectorDirection.BottomLeft;
                }
                else
                {
                    connectorDirections[i] = isSmile ? ConnectorDirection.TopLeft : ConnectorDirection.TopRight;
                }
            }

            // When a run is level, its inner points lose their diagonal side and keep only top or
            // bottom, while both end points keep theirs. For example, with maxDelta 24, extrema at
            // 100 and 120 count as level.
            if (Math.Abs(lastExtremumCenterY - newExtremumCenterY) < maxDelta)
            {
                for (var i = lastExtremumIndex + 1; i < newExtremumIndex; i++)
                {
                    if (connectorDirections[i] == ConnectorDirection.TopRight || connectorDirections[i] == ConnectorDirection.TopLeft)
                    {
                        connectorDirections[i] = ConnectorDirection.Top;
                    }
                    else if (connectorDirections[i] == ConnectorDirection.BottomRight || connectorDirections[i] == ConnectorDirection.BottomLeft)
                    {
                        connectorDirections[i] = ConnectorDirection.Bottom;
                    }
                }
            }
        }
    }
}
