/*
 * Produces candidate rectangles for a label near a data point mark, lazily and in a fixed order.
 * The line-series enumerator first passes on every slot from the preferred-slot helper, which is
 * given the point index, the orientation flag and the connector directions. It then falls back to
 * the point-series candidates. Those candidates depend only on the mark and the label's current
 * rectangle, and no state is shared between calls. Each candidate comes from Shift with a
 * width-based and a height-based offset relative to the label's current position.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

using System.Collections.Generic;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the smart labels strategy applied to RadCartesianChart.
    /// </summary>
    public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        /// <summary>
        /// Concatenates two iterators, so the order is significant: every preferred slot is
        /// produced before any point-series candidate. Because it uses yield return, nothing is
        /// computed until it is enumerated. A consumer that stops at an early slot never runs the
        /// fallback generator at all.
        /// </summary>
        private static IEnumerable<RadRect> GetLineSeriesSmartSlots(RadRect pointMark, RadRect label, int pointIndex, ConnectorDirection[] connectorDirections, bool isVerticalSeries)
        {
            // The preferred slots come first and are passed through unchanged. An empty result
            // simply leaves only the point-series candidates.
            foreach (var localSlot in GetPreferredSlotsForLineSeries(pointMark, label, pointIndex, isVerticalSeries, connectorDirections))
            {
                yield return localSlot;
            }

            // This fallback runs after the preferred slots are used up and adds the generic ring
            // of shifted positions. As a result, duplicates of preferred slots can appear later in
            // the sequence.
            foreach (var localSlot in GetPointSeriesSmartSlots(pointMark, label))
            {
                yield return localSlot;
            }
        }

        /// <summary>
        /// Builds a grid of shifted label rectangles, ordered from small horizontal moves with no
        /// vertical change toward larger combined moves. The branch depends on which side of the
        /// mark's center the label's left edge lies. The first branch yields 81 candidates and the
        /// second yields 41.
        /// </summary>
        private static IEnumerable<RadRect> GetPointSeriesSmartSlots(RadRect pointMark, RadRect label)
        {
            // This is true when the mark's horizontal center is at or left of the label's left
            // edge. A tie (Center.X equal to label.X) also takes this branch. For example, a mark
            // at X=100 with width 10 has its center at 105, so a label starting at 110 comes here.
            if (pointMark.Center.X <= label.X)
            {
                // Pure horizontal steps of a quarter, half, three quarters and a full label width,
                // all with positive width offsets. They are tried before any offset that depends
                // on the mark's position.
                yield return Shift(label, label.Width * 0.25, 0);
                yield return Shift(label, label.Width * 0.50, 0);
                yield return Shift(label, label.Width * 0.75, 0);
                yield return Shift(label, label.Width * 1.00, 0);

                // These offsets are measured from the label's current left edge, so label.X plus
                // the offset equals pointMark.X minus k label widths. For example, with
                // pointMark.X=100, label.X=110 and Width=40, the 1.05 case gives 100-110-42=-52.
                // That puts the left edge at 58 and the right edge at 98, which is two units (0.05
                // of the width) before the mark's left edge. The larger factors move it further
                // the same way.
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, 0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, 0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, 0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, 0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, 0);

                // Each of the nine horizontal offsets above is then combined with vertical offsets
                // of half, one, one and a half and two label heights. The negative height offset
                // comes before the positive one at each size, giving eight candidates per
                // horizontal offset.
                yield return Shift(label, label.Width * 0.25, -label.Height * 0.5);
                yield return Shift(label, label.Width * 0.25, label.Height * 0.5);
                yield return Shift(label, label.Width * 0.25, -label.Height * 1.0);
                yield return Shift(label, label.Width * 0.25, label.Height * 1.0);
                yield return Shift(label, label.Width * 0.25, -label.Height * 1.5);
                yield return Shift(label, label.Width * 0.25, label.Height * 1.5);
                yield return Shift(label, label.Width * 0.25, -label.Height * 2.0);
                yield return Shift(label, label.Width * 0.25, label.Height * 2.0);

                // The same eight vertical steps are paired with a half-width offset. Each group
                // follows the horizontal order used in the pure-horizontal steps at the top of
                // this branch.
                yield return Shift(label, label.Width * 0.50, -label.Height * 0.5);
                yield return Shift(label, label.Width * 0.50, label.Height * 0.5);
                yield return Shift(label, label.Width * 0.50, -label.Height * 1.0);
                yield return Shift(label, label.Width * 0.50, label.Height * 1.0);
                yield return Shift(label, label.Width * 0.50, -label.Height * 1.5);
                yield return Shift(label, label.Width * 0.50, label.Height * 1.5);
                yield return Shift(label, label.Width * 0.50, -label.Height * 2.0);
                yield return Shift(label, label.Width * 0.50, label.Height * 2.0);

                yield return Shift(label, label.Width * 0.75, -label.Height * 0.5);
                yield return Shift(label, label.Width * 0.75, label.Height * 0.5);
                yield return Shift(label, label.Width * 0.75, -label.Height * 1.0);
                yield return Shift(label, label.Width * 0.75, label.Height * 1.0);
                yield return Shift(label, label.Width * 0.75, -label.Height * 1.5);
                yield return Shift(label, label.Width * 0.75, label.Height * 1.5);
                yield return Shift(label, label.Width * 0.75, -label.Height * 2.0);
                yield return Shift(label, label.Width * 0.75, label.Height * 2.0);

                yield return Shift(label, label.Width * 1.00, -label.Height * 0.5);
                yield return Shift(label, label.Width * 1.00, label.Height * 0.5);
                yield return Shift(label, label.Width * 1.00, -label.Height * 1.0);
                yield return Shift(label, label.Width * 1.00, label.Height * 1.0);
                yield return Shift(label, label.Width * 1.00, -label.Height * 1.5);
                yield return Shift(label, label.Width * 1.00, label.Height * 1.5);
                yield return Shift(label, label.Width * 1.00, -label.Height * 2.0);
                yield return Shift(label, label.Width * 1.00, label.Height * 2.0);

                // These groups repeat the mark-relative horizontal offsets, from 1.05 up to 2.00
                // widths, with the eight vertical steps. They make up the last 40 of the 81
                // candidates in this branch.
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, -label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, -label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, -label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, -label.Height * 2.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.05, label.Height * 2.0);

                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, -label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, -label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, -label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, -label.Height * 2.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.25, label.Height * 2.0);

                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, -label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, -label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, -label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, -label.Height * 2.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.50, label.Height * 2.0);

                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, -label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, -label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, -label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, -label.Height * 2.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 1.75, label.Height * 2.0);

                // These are the final candidates of this branch. They pair the largest
                // mark-relative offset with the largest vertical steps of two label heights.
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, -label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, label.Height * 0.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, -label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, label.Height * 1.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, -label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, label.Height * 1.5);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, -label.Height * 2.0);
                yield return Shift(label, pointMark.X - label.X - label.Width * 2.00, label.Height * 2.0);
            }
            else
            {
                // The label's left edge is left of the mark's center here. The same quarter-step
                // horizontal moves are therefore applied with negative width offsets.
                yield return Shift(label, -label.Width * 0.25, 0);
                yield return Shift(label, -label.Width * 0.50, 0);
                yield return Shift(label, -label.Width * 0.75, 0);
                yield return Shift(label, -label.Width * 1.00, 0);

                // Here label.X plus the offset equals pointMark.X plus k label widths, with the
                // mark's left edge as the reference. For example, with pointMark.X=100, label.X=80
                // and Width=40, the 0.05 case gives 100-80+2=22. That moves the left edge to 102,
                // two units right of the mark's left edge. The larger factors move it further
                // right.
                yield return Shift(label, pointMark.X - label.X + label.Width * 0.05, 0);
                yield return Shift(label, pointMark.X - label.X + label.Width * 0.25, 0);
                yield return Shift(label, pointMark.X - label.X + label.Width * 0.50, 0);
                yield return Shift(label, pointMark.X - label.X + label.Width * 0.75, 0);
                yield return Shift(label, pointMark.X - label.X + label.Width * 1.00, 0);

                // Only the four negative width offsets are paired with the eight vertical steps in
                // this branch. The mark-relative offsets above appear only without vertical
                // change, so this branch yields 4+5+32=41 candidates.
                yield return Shift(label, -label.Width * 0.25, -label.Height * 0.5);
                yield return Shift(label, -label.Width * 0.25, label.Height * 0.5);
                yield return Shift(label, -label.Width * 0.25, -label.Height * 1.0);
                yield return Shift(label, -label.Width * 0.25, label.Height * 1.0);
                yield return Shift(label, -label.Width * 0.25, -label.Height * 1.5);
                yield return Shift(label, -label.Width * 0.25, label.Height * 1.5);
                yield return Shift(label, -label.Width * 0.25, -label.Height * 2.0);
                yield return Shift(label, -label.Width * 0.25, label.Height * 2.0);

                yield return Shift(label, -label.Width * 0.50, -label.Height * 0.5);
                yield return Shift(label, -label.Width * 0.50, label.Height * 0.5);
                yield return Shift(label, -label.Width * 0.50, -label.Height * 1.0);
                yield return Shift(label, -label.Width * 0.50, label.Height * 1.0);
                yield return Shift(label, -label.Width * 0.50, -label.Height * 1.5);
                yield return Shift(label, -label.Width * 0.50, label.Height * 1.5);
                yield return Shift(label, -label.Width * 0.50, -label.Height * 2.0);
                yield return Shift(label, -label.Width * 0.50, label.Height * 2.0);

                yield return Shift(label, -label.Width * 0.75, -label.Height * 0.5);
                yield return Shift(label, -label.Width * 0.75, label.Height * 0.5);
                yield return Shift(label, -label.Width * 0.75, -label.Height * 1.0);
                yield return Shift(label, -label.Width * 0.75, label.Height * 1.0);
                yield return Shift(label, -label.Width * 0.75, -label.Height * 1.5);
                yield return Shift(label, -label.Width * 0.75, label.Height * 1.5);
                yield return Shift(label, -label.Width * 0.75, -label.Height * 2.0);
                yield return Shift(label, -label.Width * 0.75, label.Height * 2.0);

                yield return Shift(label, -label.Width * 1.00, -label.Height * 0.5);
                yield return Shift(label, -label.Width * 1.00, label.Height * 0.5);
                yield return Shift(label, -label.Width * 1.00, -label.Height * 1.0);
                yield return Shift(label, -label.Width * 1.00, label.Height * 1.0);
                yield return Shift(label, -label.Width * 1.00, -label.Height * 1.5);
                yield return Shift(label, -label.Width * 1.00, label.Height * 1.5);
                yield return Shift(label, -label.Width * 1.00, -label.Height * 2.0);
                yield return Shift(label, -label.Width * 1.00, label.Height * 2.0);
            }
        }
    }
}
