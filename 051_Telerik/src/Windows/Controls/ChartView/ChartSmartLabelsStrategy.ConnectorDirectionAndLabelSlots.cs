/*
 * Builds candidate rectangles for moving a chart label off its preferred slot, plus the set of
 * directions a label connector can take. The three static iterators each yield rectangles with the
 * label's own size, starting with small offsets and widening outward. Because they are iterators,
 * candidates are only built as far as the caller enumerates them. The vertical and horizontal
 * generators work from the point mark and the label's current side of it, while the surrounding
 * generator works from an existing slot and a step from GetSmartStep.
 */
using System.Collections.Generic;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Provides a label placement strategy that maximizes the readability of the labels by preventing intersections. It operates in 3 main steps:
    /// 1. For each data point a preferred label slot is determined (above, below, right, left or inside the visual point container).
    /// 2. Perform label slot optimizations in a certain direction. 
    ///    If the optimizer can not sort out all intersections it will call the next one - <see cref="ChartSmartLabelsStrategy.ChartSmartLabelsAdvancedOptimizer"/>
    /// </summary>
    public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        #region Connector types

        /// <summary>
        /// Indetermined is the first member, so it is the enum's default (zero) value; the
        /// remaining members cover eight compass directions plus Smile and Frown.
        /// </summary>
        private enum ConnectorDirection
        {
            Indetermined,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left,
            TopLeft,
            Smile,
            Frown
        }
        #endregion

        #region Candidate slots

        /// <summary>
        /// The label keeps its width and is centered horizontally on the mark; only its Y changes,
        /// and every offset is kept below 50 units.
        /// </summary>
        private static IEnumerable<RadRect> GetVerticalLabelSlots(RadRect pointMark, RadRect label, double step)
        {
            // A label whose top equals the mark's top counts as above.
            bool isAbove = label.Y <= pointMark.Y;
            RadPoint center = pointMark.Center;
            double left = center.X - label.Width / 2d;

            if (isAbove)
            {
                // First moves the label further up from its flush position above the mark, for one
                // to six steps.
                for (int i = 1; i < 7 && i * step < 50d; i++)
                {
                    yield return new RadRect(left, pointMark.Y - label.Height - i * step, label.Width, label.Height);
                }

                // Then, starting at the flush position (i = 0), moves the label back down toward
                // and over the mark.
                for (int i = 0; i < 7 && i * step < 50d; i++)
                {
                    yield return new RadRect(left, pointMark.Y - label.Height + i * step, label.Width, label.Height);
                }

                // Past seven steps it alternates up and down, but the 50-unit cap ends this early:
                // with step 10, the first two loops stop at i = 4 and this loop yields nothing.
                for (int i = 7; i < MaxDistance && i * step < 50d; i++)
                {
                    yield return new RadRect(left, pointMark.Y - label.Height - i * step, label.Width, label.Height);
                    yield return new RadRect(left, pointMark.Y - label.Height + i * step, label.Width, label.Height);
                }
            }
            else
            {
                // Below the mark, up to nine steps are tried on each side before alternating,
                // anchored at the mark's bottom edge.
                for (int i = 1; i < 10 && i * step < 50d; i++)
                {
                    yield return new RadRect(left, pointMark.Bottom + i * step, label.Width, label.Height);
                }

                for (int i = 0; i < 10 && i * step < 50d; i++)
                {
                    yield return new RadRect(left, pointMark.Bottom - i * step, label.Width, label.Height);
                }

                for (int i = 10; i < MaxDistance && i * step < 50d; i++)
                {
                    yield return new RadRect(left, pointMark.Bottom + i * step, label.Width, label.Height);
                    yield return new RadRect(left, pointMark.Bottom - i * step, label.Width, label.Height);
                }
            }
        }

        /// <summary>
        /// The label is centered vertically on the mark and moved mostly along X, with offsets
        /// capped by maxOffset.
        /// </summary>
        private static IEnumerable<RadRect> GetHorizontalLabelSlots(RadRect pointMark, RadRect label, double step)
        {
            RadPoint center = pointMark.Center;
            bool isLeft = label.X <= pointMark.X;
            double maxOffset = 150d;
            double top = center.Y - label.Height / 2d;

            if (isLeft)
            {
                // This X puts the label's right edge on the mark's left edge.
                double right = pointMark.X - label.Width;

                for (int i = 1; i < 15 && i * step < maxOffset; i++)
                {
                    yield return new RadRect(right - i * step, top, label.Width, label.Height);
                }

                // Each horizontal step is combined with three vertical nudges of a third of a
                // step, up and down. The cap here uses step / 3, so it admits more steps: with
                // step 20, the straight loop above stops at i = 7 (140) but this one runs to i =
                // 14.
                for (int i = 1; i < 15 && i * step / 3d < maxOffset; i++)
                {
                    for (int j = 1; j < 4; j++)
                    {
                        yield return new RadRect(right - i * step, top + j * step / 3d, label.Width, label.Height);
                        yield return new RadRect(right - i * step, top - j * step / 3d, label.Width, label.Height);
                    }
                }

                // Then, starting flush (i = 0), moves the label right, back over the mark.
                for (int i = 0; i < 15 && i * step < maxOffset; i++)
                {
                    yield return new RadRect(right + i * step, top, label.Width, label.Height);
                }

                // Only reachable when 15 steps stay under maxOffset, i.e. step below 10; with step
                // 5, i runs from 15 to 29.
                for (int i = 15; i < 60 && i * step < maxOffset; i++)
                {
                    yield return new RadRect(right - i * step, top, label.Width, label.Height);
                    yield return new RadRect(right + i * step, top, label.Width, label.Height);

                    for (int j = 1; j < 4 && i * step / 3d < maxOffset; j++)
                    {
                        yield return new RadRect(right - i * step, top + j * step / 3d, label.Width, label.Height);
                        yield return new RadRect(right - i * step, top - j * step / 3d, label.Width, label.Height);
                    }
                }
            }
            else
            {
                // Mirror of the left case: the label's left edge starts at the mark's right edge
                // and moves right first.
                double left = pointMark.Right;

                for (int i = 1; i < 15 && i * step < maxOffset; i++)
                {
                    yield return new RadRect(left + i * step, top, label.Width, label.Height);
                }

                // Same vertical nudges by thirds of a step as on the left side, with the same
                // looser cap.
                for (int i = 1; i < 15 && i * step / 3d < maxOffset; i++)
                {
                    for (int j = 1; j < 4; j++)
                    {
                        yield return new RadRect(left + i * step, top + j * step / 3d, label.Width, label.Height);
                        yield return new RadRect(left + i * step, top - j * step / 3d, label.Width, label.Height);
                    }
                }

                // Starting flush, moves the label back left over the mark.
                for (int i = 0; i < 15 && i * step < maxOffset; i++)
                {
                    yield return new RadRect(left - i * step, top, label.Width, label.Height);
                }

                for (int i = 15; i < 60 && i * step < maxOffset; i++)
                {
                    yield return new RadRect(left + i * step, top, label.Width, label.Height);
                    yield return new RadRect(left - i * step, top, label.Width, label.Height);

                    for (int j = 1; j < 4 && i * step / 3d < maxOffset; j++)
                    {
                        yield return new RadRect(left + i * step, top + j * step / 3d, label.Width, label.Height);
                        yield return new RadRect(left + i * step, top - j * step / 3d, label.Width, label.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Yields 24 shifted copies of the slot on a grid of whole steps: eight in the ring one
        /// step away, then sixteen in the ring two steps away.
        /// </summary>
        private static IEnumerable<RadRect> GetSurroundingLabelSlots(ChartSeriesLabelPositionInfo info, RadRect slot)
        {
            // Computed once, on the first MoveNext, from the data point's layout slot and the
            // label's default layout slot.
            double step = ChartSmartLabelsStrategy.GetSmartStep(info.DataPoint.layoutSlot, info.DefaultLayoutSlot);

            // First ring around the slot.
            yield return new RadRect(slot.X + step, slot.Y, slot.Width, slot.Height);
            // With Y growing downward, the first ring goes clockwise: right, bottom-right, bottom,
            // bottom-left, left, top-left, top, top-right.
            yield return new RadRect(slot.X + step, slot.Y + step, slot.Width, slot.Height);
            yield return new RadRect(slot.X, slot.Y + step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - step, slot.Y + step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - step, slot.Y, slot.Width, slot.Height);
            yield return new RadRect(slot.X - step, slot.Y - step, slot.Width, slot.Height);
            yield return new RadRect(slot.X, slot.Y - step, slot.Width, slot.Height);
            yield return new RadRect(slot.X + step, slot.Y - step, slot.Width, slot.Height);

            // Second ring around the slot.
            yield return new RadRect(slot.X + 2d * step, slot.Y - step, slot.Width, slot.Height);
            // The second ring starts just above the right middle, runs down the right side and
            // continues clockwise, ending at the top-right corner.
            yield return new RadRect(slot.X + 2d * step, slot.Y, slot.Width, slot.Height);
            yield return new RadRect(slot.X + 2d * step, slot.Y + step, slot.Width, slot.Height);
            yield return new RadRect(slot.X + 2d * step, slot.Y + 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X + step, slot.Y + 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X, slot.Y + 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - step, slot.Y + 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - 2d * step, slot.Y + 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - 2d * step, slot.Y + step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - 2d * step, slot.Y, slot.Width, slot.Height);
            yield return new RadRect(slot.X - 2d * step, slot.Y - step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - 2d * step, slot.Y - 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X - step, slot.Y - 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X, slot.Y - 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X + step, slot.Y - 2d * step, slot.Width, slot.Height);
            yield return new RadRect(slot.X + 2d * step, slot.Y - 2d * step, slot.Width, slot.Height);
        }

        #endregion
    }
}
