/*
 * Produces, lazily and in priority order, candidate rectangles where a data point's label may be
 * placed, and this part generates the "smile" candidates that lie below a point mark.
 * GetPhysicalLabelPositionCandidates picks a generator from the series orientation and the point's
 * connector direction. GetIdealSlotsToSmile first yields a diagonal generator's slots for
 * BottomRight or BottomLeft, then slots centred under the mark. The diagonal generators walk
 * growing square rings one step at a time and, from ring 4 on, append sweeps from their secondary
 * helpers. All offsets are multiples of the step from GetSmartStep, and rows stop once j * step
 * reaches 50.
 */
using System.Collections.Generic;
using System;
using Telerik.Charting;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        //// <summary>
        //// Gets ordered by priority enumarable of RadRect that the label can fit in.
        //// </summary>
        //// <param name="pointMark">Mark physicaLabelPosition.</param>
        //// <param name="label">Label physicaLabelPosition.</param>
        //// <param name="pointIndex">Index of the data point.</param>
        //// <param name="isVerticalSeries">Whether the series is vertical.</param>
        //// <param name="connectorDirections">Directions of the connectors of all points.</param>
        //// <returns>Ordered by priority enumarable of RadRect that the label can fit in.</returns>
        private static IEnumerable<RadRect> GetPhysicalLabelPositionCandidates(RadRect pointMark, RadRect label, int pointIndex, bool isVerticalSeries, ConnectorDirection[] connectorDirections)
        {
            // Because this is an iterator, this index and the choice below run only when
            // enumeration starts, so an out-of-range pointIndex surfaces at the first MoveNext,
            // not at the call.
            ConnectorDirection direction = connectorDirections[pointIndex];
            IEnumerable<RadRect> candidates;
            if (isVerticalSeries)
            {
                // For vertical series, any downward direction (BottomRight, Bottom, BottomLeft)
                // takes the smile generator, and every other direction, Left and Right included,
                // takes the frown one.
                if (direction == ConnectorDirection.BottomRight || direction == ConnectorDirection.Bottom || direction == ConnectorDirection.BottomLeft)
                {
                    candidates = ChartSmartLabelsStrategy.GetSmileSlotsForVerticalLineSeries(pointMark, label, direction);
                }
                else
                {
                    candidates = ChartSmartLabelsStrategy.GetFrownSlotsForVerticalLineSeries(pointMark, label, direction);
                }
            }
            else if (direction == ConnectorDirection.BottomLeft || direction == ConnectorDirection.Left || direction == ConnectorDirection.TopLeft)
            {
                // For horizontal series, the three leftward directions take the open-bracket
                // generator, and all other directions, Top and Bottom included, fall to the
                // closing-bracket one.
                candidates = ChartSmartLabelsStrategy.GetOpenBracketPositionsForHorizontaLineSeries(pointMark, label, direction);
            }
            else
            {
                candidates = ChartSmartLabelsStrategy.GetClosingBracketPositionsForHorizontaLineSeries(pointMark, label, direction);
            }

            // Re-yielding keeps the whole method deferred, so the chosen sequence is never
            // materialised here.
            foreach (RadRect candidate in candidates)
            {
                yield return candidate;
            }
        }

        /// <summary>
        /// Adds extra rising slots once the ring index reaches 4: a column right of the mark that
        /// climbs upward, and a row below the mark that slides leftward. Nothing is yielded for
        /// rings 0 to 3.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileRisingSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            int firstIteration = 4;
            if (iteration < firstIteration)
            {
                yield break;
            }

            int l = iteration;

            // At exactly iteration 4 the helper catches up offsets l = 0 to 4 (best = 5 passes).
            // On each later iteration it yields only offset l = iteration, in one pass.
            int best = 1;
            if (iteration == firstIteration)
            {
                l = 0;
                best += firstIteration;
            }

            for (; best > 0; --best, ++l)
            {
                for (int k = 0; ; ++k)
                {
                    // Column pass at horizontal offset l: the label top starts at the mark's
                    // bottom and rises one step per k. It stops once the label's bottom is more
                    // than one step above the mark's top. Example: with mark Y 100, Bottom 110,
                    // label height 20 and step 10, bottom is 130 - 10k, the break needs 10k - 30 >
                    // 10, so k = 0..4 are yielded.
                    double top = pointMark.Bottom - k * step;
                    double bottom = top + labelHeight;
                    bool isOutOfVisibleBounds = pointMark.Y - bottom > step;

                    if (isOutOfVisibleBounds)
                    {
                        break;
                    }

                    RadRect result = new RadRect(pointMark.Right + l * step, top, labelWidth, labelHeight);
                    yield return result;
                }

                // Row pass at vertical offset l: the label starts at the mark's right edge and
                // slides left one step per r until its right edge is more than one step left of
                // the mark's left edge.
                for (int r = 0; ; ++r)
                {
                    double left2 = pointMark.Right - r * step;
                    double right2 = left2 + labelWidth;
                    bool isOutOfVisibleBounds2 = pointMark.X - right2 > step;
                    if (isOutOfVisibleBounds2)
                    {
                        break;
                    }

                    RadRect result = new RadRect(left2, pointMark.Bottom + l * step, labelWidth, labelHeight);
                    yield return result;
                }
            }
        }

        //// <summary>
        //// Gets slots for label.
        //// </summary>
        //// <param name="pointMark">Mark physicaLabelPosition.</param>
        //// <param name="label">Label physicaLabelPosition.</param>
        //// <param name="direction">Direction between mark physicaLabelPosition and label</param>
        //// <returns>Enumarable of possible label physicaLabelPositions.</returns>
        private static IEnumerable<RadRect> GetIdealSlotsToSmile(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
            // Only BottomRight and BottomLeft get a diagonal sequence first, so Bottom goes
            // straight to the centred slots.
            IEnumerable<RadRect> result = null;
            if (direction == ConnectorDirection.BottomRight)
            {
                result = ChartSmartLabelsStrategy.GetSmileRisingPreferredSlots(pointMark, label);
            }
            else if (direction == ConnectorDirection.BottomLeft)
            {
                result = ChartSmartLabelsStrategy.GetSmileDecliningPreferredSlots(pointMark, label);
            }

            if (result != null)
            {
                foreach (var item in result)
                {
                    yield return item;
                }
            }

            RadPoint center = pointMark.Center;
            var step = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            // Reorders the first four vertical offsets so centred slots come two steps down, then
            // three, one and zero. Indices from 4 on pass through unchanged.
            Func<int, int> correctIndex = i => { switch (i)
                {
                    case 3: return 0;
                    case 2: return 1;
                    case 1: return 3;
                    case 0: return 2;
                }

                return i; };

            // With step 10 this yields offsets of 2, 3, 1, 0 and 4 steps below the mark's bottom,
            // each horizontally centred on the mark.
            for (int i = 0; i * step < 50; i++)
            {
                int k = correctIndex(i);
                yield return new RadRect(center.X - label.Width / 2, pointMark.Bottom + k * step, label.Width, label.Height);
            }

            // Next, for each row j, it yields pairs shifted i steps left and right of centre for i
            // from 1 to j. The two inner loops split that range at j / 2 and yield the same
            // shapes, so row 3 gets i = 1 from the first loop and i = 2, 3 from the second, six
            // slots.
            for (int j = 0; j * step < 50; j += 1)
            {
                for (int i = 1; i <= j / 2; i += 1)
                {
                    yield return new RadRect(center.X - label.Width / 2 - i * step, pointMark.Bottom + j * step, label.Width, label.Height);
                    yield return new RadRect(center.X - label.Width / 2 + i * step, pointMark.Bottom + j * step, label.Width, label.Height);
                }
                for (int i = j / 2 + 1; i <= j; i += 1)
                {
                    yield return new RadRect(center.X - label.Width / 2 - i * step, pointMark.Bottom + j * step, label.Width, label.Height);
                    yield return new RadRect(center.X - label.Width / 2 + i * step, pointMark.Bottom + j * step, label.Width, label.Height);
                }
            }
        }

        /// <summary>
        /// Rising diagonal generator for a label below and to the right of the mark, measured from
        /// the mark's right and bottom edges.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileRisingPreferredSlots(RadRect pointMark, RadRect label)
        {
            double step = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            // Top priority: the label's top-left corner sits one step right of and one step below
            // the mark's bottom-right corner.
            yield return new RadRect(pointMark.Right + step, pointMark.Bottom + step, label.Width, label.Height);

            for (int j = 0; j * step < 50; j += 1)
            {
                // For ring j, i counts down from j, so the pair walks the bottom edge (x offset 0
                // to j, y offset j) and the right edge (x offset j, y offset 0 to j) of a square
                // at once. At i = 0 the corner (j, j) is yielded twice, so ring j gives 2(j + 1)
                // rects.
                for (int i = j; i >= 0; i -= 1)
                {
                    yield return new RadRect(pointMark.Right + (j - i) * step, pointMark.Bottom + j * step, label.Width, label.Height);
                    yield return new RadRect(pointMark.Right + j * step, pointMark.Bottom + (j - i) * step, label.Width, label.Height);
                }

                // Secondary slots start only on ring 4, so with step 10 (rings 0 to 4) they appear
                // once, covering offsets 0 to 4.
                foreach (var slot in ChartSmartLabelsStrategy.GetSmileRisingSecondarySlots(pointMark, label.Width, label.Height, step, j))
                {
                    yield return slot;
                }
            }
        }

        /// <summary>
        /// Mirror of the rising generator for a label below and left of the mark: x positions are
        /// measured from the mark's left edge minus the label width, so the label's right edge sits
        /// at or left of that edge.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileDecliningPreferredSlots(RadRect pointMark, RadRect label)
        {
            double step = ChartSmartLabelsStrategy.GetSmartStep(pointMark, label);
            // The label's right edge sits one step left of the mark's left edge, and its top sits
            // one step below the mark's bottom.
            yield return new RadRect(pointMark.X - label.Width - step, pointMark.Bottom + step, label.Width, label.Height);

            for (int j = 0; j * step < 50; j += 1)
            {
                for (int i = j; i >= 0; i -= 1)
                {
                    yield return new RadRect(pointMark.X - label.Width - (j - i) * step, pointMark.Bottom + j * step, label.Width, label.Height);
                    yield return new RadRect(pointMark.X - label.Width - j * step, pointMark.Bottom + (j - i) * step, label.Width, label.Height);
                }

                foreach (var slot in ChartSmartLabelsStrategy.GetSmileDecliningSecondarySlots(pointMark, label.Width, label.Height, step, j))
                {
                    yield return slot;
                }
            }
        }

        /// <summary>
        /// Declining counterpart of the rising secondary helper, with the same gating: nothing
        /// before iteration 4, offsets 0 to 4 at iteration 4, then one offset per iteration.
        /// </summary>
        private static IEnumerable<RadRect> GetSmileDecliningSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            int firstIteration = 4;
            if (iteration < firstIteration)
            {
                yield break;
            }

            int l = iteration;

            int best = 1;
            if (iteration == firstIteration)
            {
                l = 0;
                best += firstIteration;
            }

            for (; best > 0; --best, ++l)
            {
                for (int k = 0; ; ++k)
                {
                    double top = pointMark.Bottom - k * step;
                    double bottom = top + labelHeight;
                    bool isOutOfVisibleBounds = pointMark.Y - bottom > step;

                    if (isOutOfVisibleBounds)
                    {
                        break;
                    }

                    // Column pass l steps further left, rising with the same stop rule as the
                    // rising helper.
                    RadRect result = new RadRect(pointMark.X - labelWidth - l * step, top, labelWidth, labelHeight);
                    yield return result;
                }

                for (int r = 0; ; ++r)
                {
                    // Row pass at vertical offset l: the label starts with its right edge on the
                    // mark's left edge and slides right one step per r. It stops once its left
                    // edge is more than one step right of the mark's left edge.
                    double left2 = pointMark.X - labelWidth + r * step;
                    bool isOutOfVisibleBounds2 = left2 - pointMark.X > step;
                    if (isOutOfVisibleBounds2)
                    {
                        break;
                    }

                    RadRect result = new RadRect(left2, pointMark.Bottom + l * step, labelWidth, labelHeight);
                    yield return result;
                }
            }
        }
    }
}
