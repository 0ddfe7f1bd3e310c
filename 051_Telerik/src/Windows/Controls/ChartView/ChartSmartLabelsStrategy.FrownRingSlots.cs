/*
 * Lazily yields candidate rectangles, each the size of the label, placed around a data point's
 * mark rectangle, for the smart-label placement to try in turn. Each generator gets a step size
 * from GetSmartStep and moves outward from the mark one step at a time. Most loops stop once the
 * offset reaches 50 units. GetFrownLabelSlots2 and GetFrownLabelSlots3 pass their ring index to a
 * secondary helper, which adds extra sweeps from the fourth ring onward. Because every method is
 * an iterator, a caller that stops enumerating early never computes the remaining slots.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        /// <summary>
        /// Yields the slots above the mark: the direction-specific preferred slots first, then
        /// label-centred slots straight above, then a widening fan that drifts left and right as it
        /// rises.
        /// </summary>
        private static IEnumerable<RadRect> GetFrownLabelSlots1(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
            // Only TopLeft and TopRight have a preferred list; any other direction leaves this
            // null and goes straight to the generic search below.
            IEnumerable<RadRect> preferredSlots = null;
            if (direction == ConnectorDirection.TopLeft)
            {
                preferredSlots = GetFrownRisingPreferredSlots(pointMark, label);
            }
            else if (direction == ConnectorDirection.TopRight)
            {
                preferredSlots = GetFrownDecliningPrimarySlots(pointMark, label);
            }

            if (preferredSlots != null)
            {
                foreach (var slot in preferredSlots)
                {
                    yield return slot;
                }
            }

            var center = pointMark.Center;
            var smartStep = GetSmartStep(pointMark, label);

            // Reorders the first four vertical offsets so that indices 0, 1, 2, 3 map to 2, 3, 1,
            // 0 steps above the mark; indices from 4 on map to themselves.
            Func<int, int> verticalOrder = i =>
            {
                switch (i)
                {
                    case 3:
                        return 0;
                    case 2:
                        return 1;
                    case 1:
                        return 3;
                    case 0:
                        return 2;
                }

                return i;
            };

            // For example, with smartStep 10, i runs from 0 to 4 and yields labels 2, 3, 1, 0 and
            // 4 steps above the mark. Each label is centred on the mark's centre, with its bottom
            // edge at pointMark.Y.
            for (int i = 0; i * smartStep < 50; i++)
            {
                int yIndex = verticalOrder(i);
                yield return new RadRect(center.X - label.Width / 2, pointMark.Y - label.Height - yIndex * smartStep, label.Width, label.Height);
            }

            // Ring dy sits dy steps up. With smartStep 10 and dy 2, dx runs 0..1, giving the
            // centred slot and slots shifted 10 left and right at 20 above.
            for (int dy = 0; dy * smartStep < 50; dy++)
            {
                for (int dx = 0; dx <= dy / 2; dx++)
                {
                    yield return new RadRect(center.X - label.Width / 2 - dx * smartStep, pointMark.Y - label.Height - dy * smartStep, label.Width, label.Height);
                    yield return new RadRect(center.X - label.Width / 2 + dx * smartStep, pointMark.Y - label.Height - dy * smartStep, label.Width, label.Height);
                }

                // This completes the outer corners of ring dy. With dy 2, dyy is only 2, so slots
                // 20 left and 20 right sit 20 above the mark.
                for (int dyy = dy / 2 + 1; dyy <= dy; dyy++)
                {
                    yield return new RadRect(center.X - label.Width / 2 - dy * smartStep, pointMark.Y - label.Height - dyy * smartStep, label.Width, label.Height);
                    if (dyy != 0)
                    {
                        yield return new RadRect(center.X - label.Width / 2 + dy * smartStep, pointMark.Y - label.Height - dyy * smartStep, label.Width, label.Height);
                        yield return new RadRect(center.X - label.Width / 2 + dy * smartStep, pointMark.Y - label.Height - dyy * smartStep, label.Width, label.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Places the label up and to the left of the mark, with the label's bottom-right corner
        /// relative to the mark's top-left corner. It yields the one-step diagonal first and then
        /// searches rings of growing size.
        /// </summary>
        private static IEnumerable<RadRect> GetFrownLabelSlots2(RadRect pointMark, RadRect label)
        {
            var smartStep = GetSmartStep(pointMark, label);
            yield return new RadRect(
                pointMark.X - label.Width - smartStep,
                pointMark.Y - label.Height - smartStep,
                label.Width,
                label.Height);

            // Ring j sits j steps out. As i falls from j to 0, the first slot moves left along the
            // ring's top edge and the second moves up along its left edge, so both reach the
            // corner j left and j up.
            for (int j = 0; j * smartStep < 50; j++)
            {
                for (int i = j; i >= 0; i--)
                {
                    yield return new RadRect(
                        pointMark.X - label.Width - (j - i) * smartStep,
                        pointMark.Y - label.Height - j * smartStep,
                        label.Width,
                        label.Height);

                    yield return new RadRect(
                        pointMark.X - label.Width - j * smartStep,
                        pointMark.Y - label.Height - (j - i) * smartStep,
                        label.Width,
                        label.Height);
                }

                // From ring 4 on, this adds the column and row sweeps that reach back past the
                // mark; see GetFrownRisingSecondarySlots.
                foreach (var rect in GetFrownRisingSecondarySlots(pointMark, label.Width, label.Height, smartStep, j))
                {
                    yield return rect;
                }
            }
        }

        /// <summary>
        /// Mirrors GetFrownLabelSlots2 on the right. The label's left edge sits at or beyond
        /// pointMark.Right, and its bottom edge sits at or above the mark's top.
        /// </summary>
        private static IEnumerable<RadRect> GetFrownLabelSlots3(RadRect pointMark, RadRect label)
        {
            var center = pointMark.Center;
            var smartStep = GetSmartStep(pointMark, label);

            yield return new RadRect(
                pointMark.Right + smartStep,
                pointMark.Y - label.Height - smartStep,
                label.Width,
                label.Height);

            // As in the left-hand version, the two slots of ring j walk along the top edge and the
            // right edge and meet at the corner j steps right and j steps up.
            for (int j = 0; j * smartStep < 50; j++)
            {
                for (int i = j; i >= 0; i--)
                {
                    yield return new RadRect(
                        pointMark.Right + (j - i) * smartStep,
                        pointMark.Y - label.Height - j * smartStep,
                        label.Width,
                        label.Height);

                    yield return new RadRect(
                        pointMark.Right + j * smartStep,
                        pointMark.Y - label.Height - (j - i) * smartStep,
                        label.Width,
                        label.Height);
                }

                foreach (var rect in GetFrownDecliningSecondarySlots(pointMark, label.Width, label.Height, smartStep, j))
                {
                    yield return rect;
                }
            }
        }

        /// <summary>
        /// Yields nothing before iteration 4. At iteration 4 it catches up by sweeping rings 0 to 4
        /// together. After that it sweeps only the ring it is given. Together with the caller's
        /// loop, this covers each ring once.
        /// </summary>
        private static IEnumerable<RadRect> GetFrownRisingSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            int firstIteration = 4;
            if (iteration < firstIteration)
            {
                yield break;
            }

            int j = iteration;
            int count = 1;
            // The first call resets j to 0 and sets count to 5, so the while loop below processes
            // j = 0, 1, 2, 3, 4.
            if (iteration == firstIteration)
            {
                j = 0;
                count += firstIteration;
            }

            while (count > 0)
            {
                // This is a column to the left of the mark that starts with the label's bottom on
                // the mark's top and moves down. For example, with Y 100, Bottom 110, labelHeight
                // 20 and step 5, y runs 80, 85, ... 115. At 120 the y-minus-Bottom check passes 5,
                // so that value is not yielded.
                for (int i = 0; ; i++)
                {
                    var y = pointMark.Y - labelHeight + i * step;
                    // if the slot is far below the pointMark.Bottom stop the loop
                    if (y - pointMark.Bottom > step)
                    {
                        break;
                    }

                    yield return new RadRect(
                            pointMark.X - labelWidth - j * step,
                            y,
                            labelWidth,
                            labelHeight);
                }

                // This is a row j steps above the mark that starts with the label's right edge on
                // the mark's left edge. It moves right until the label's left edge is more than
                // one step past pointMark.Right.
                for (int i = 0; ; i++)
                {
                    var x = pointMark.X - labelWidth + i * step;
                    // if the slot is far right of the pointMark.Right stop the loop
                    if (x - pointMark.Right > step)
                    {
                        break;
                    }

                    yield return new RadRect(
                            x,
                            pointMark.Y - labelHeight - j * step,
                            labelWidth,
                            labelHeight);
                }

                count -= 1;
                j += 1;
            }
        }

        /// <summary>
        /// Mirrors GetFrownRisingSecondarySlots on the right side and uses the same rule: nothing
        /// before iteration 4, then rings 0 to 4, then one ring per call.
        /// </summary>
        private static IEnumerable<RadRect> GetFrownDecliningSecondarySlots(RadRect pointMark, double labelWidth, double labelHeight, double step, int iteration)
        {
            if (iteration < 4)
            {
                yield break;
            }

            int j = iteration;
            int count = 1;
            if (iteration == 4)
            {
                j = 0;
                count += 4;
            }

            while (count > 0)
            {
                // This is a column j steps right of the mark, moving down from the mark's top
                // until its top edge is more than one step below pointMark.Bottom.
                for (int i = 0; ; i++)
                {
                    var y = pointMark.Y - labelHeight + i * step;
                    // if the slot is far below the pointMark.Bottom stop the loop
                    if (y - pointMark.Bottom > step)
                    {
                        break;
                    }

                    yield return new RadRect(
                            pointMark.Right + j * step,
                            y,
                            labelWidth,
                            labelHeight);
                }

                // This is a row above the mark that starts at the label's left edge on
                // pointMark.Right and moves left. It stops once the label's right edge is more
                // than one step left of pointMark.X.
                for (int i = 0; ; i++)
                {
                    var x = pointMark.Right - i * step;
                    var labelRight = x + labelWidth;
                    // if the slot is far left of the pointMark.X stop the loop
                    if (pointMark.X - labelRight > step)
                    {
                        break;
                    }

                    yield return new RadRect(
                            x,
                            pointMark.Y - labelHeight - j * step,
                            labelWidth,
                            labelHeight);
                }

                count -= 1;
                j += 1;
            }
        }

        //ISO space around pointMark
        private static IEnumerable<RadRect> GetFrownLabelSlots5(RadRect pointMark, RadRect label, ConnectorDirection direction)
        {
			// Only BottomLeft and TopLeft add diagonal bands, below or above the mark on its left.
			// Every direction then gets the vertically centred slots to the left and to the right.
			double smartStep = GetSmartStep(pointMark, label);
            var center = pointMark.Center;

            // below
            if (direction == ConnectorDirection.BottomLeft)
            {
                // Band k holds 3(k+1) slots. For i = k they sit 1 to 3 steps left and k+1 steps
                // down. For i = 0 they sit 3k+1 to 3k+3 steps left and one step down. The
                // 3*k*smartStep bound limits the band's horizontal reach.
                for (int k = 0; k < 20 && 3 * k * smartStep < 50; k++)
                {
                    for (int i = k; i >= 0; i--)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            yield return new RadRect(
                                pointMark.X - label.Width - ((k - i) * 3 + j) * smartStep,
                                pointMark.Bottom + (i + 1) * smartStep,
                                label.Width,
                                label.Height);
                        }
                    }
                }

                // This slot, one step left and one step down, ends the below-left group after the
                // bands.
                yield return new RadRect(
                    pointMark.X - label.Width - smartStep,
                    pointMark.Bottom + smartStep,
                    label.Width,
                    label.Height);
            }

            // above
            if (direction == ConnectorDirection.TopLeft)
            {
                // These are the same bands as in the BottomLeft case, reflected above the mark,
                // with the label's bottom edge (i+1) steps above pointMark.Y.
                for (int k = 0; k < 20 && 3 * k * smartStep < 50; k++)
                {
                    for (int i = k; i >= 0; i--)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            yield return new RadRect(
                                pointMark.X - label.Width - ((k - i) * 3 + j) * smartStep,
                                pointMark.Y - label.Height - (i + 1) * smartStep,
                                label.Width,
                                label.Height);
                        }
                    }
                }

                yield return new RadRect(
                    pointMark.X - label.Width - smartStep,
                    pointMark.Y - label.Height - smartStep,
                    label.Width,
                    label.Height);
            }

            // left
            for (int j = 1; j < 5 && j * smartStep < 50; j++)
            {
                // The label's vertical centre is on the mark's centre, with its right edge 1 to 4
                // steps left of pointMark.X.
                yield return new RadRect(
                    pointMark.X - label.Width - j * smartStep,
                    center.Y - label.Height / 2,
                    label.Width,
                    label.Height);
            }

            // Integer division makes k/3 zero for k below 3, so those distances yield nothing. For
            // k from 3 to 5, only j = 0 runs. At k = 6, j reaches 1 and adds slots one step above
            // and one step below the centre line.
            for (int k = 1; k < 30 && k * smartStep < 50; k++)
            {
                for (int j = 0; j < k / 3; j++)
                {
                    yield return new RadRect(
                        pointMark.X - label.Width - k * smartStep,
                        center.Y - label.Height / 2,
                        label.Width,
                        label.Height);

                    yield return new RadRect(
                        pointMark.X - label.Width - k * smartStep,
                        center.Y - label.Height / 2 - j * smartStep,
                        label.Width,
                        label.Height);

                    yield return new RadRect(
                        pointMark.X - label.Width - k * smartStep,
                        center.Y - label.Height / 2 + j * smartStep,
                        label.Width,
                        label.Height);
                }
            }

            // right
            for (int i = 1; i < 10 && i * smartStep < 50; i++)
            {
                // These are up to nine centred slots starting one step right of pointMark.Right.
                // That is more than on the left side, which gets four.
                yield return new RadRect(
                    pointMark.Right + i * smartStep,
                    center.Y - label.Height / 2,
                    label.Width,
                    label.Height);
            }

            // This fans out on the right in the same way as on the left, but with a lower cap of
            // 20 on k.
            for (int k = 1; k < 20 && k * smartStep < 50; k++)
            {
                for (int j = 0; j < k / 3; j++)
                {
                    yield return new RadRect(
                        pointMark.Right + k * smartStep,
                        center.Y - label.Height / 2,
                        label.Width,
                        label.Height);

                    yield return new RadRect(
                        pointMark.Right + k * smartStep,
                        center.Y - label.Height / 2 - j * smartStep,
                        label.Width,
                        label.Height);

                    yield return new RadRect(
                        pointMark.Right + k * smartStep,
                        center.Y - label.Height / 2 + j * smartStep,
                        label.Width,
                        label.Height);
                }
            }
        }
    }
}
