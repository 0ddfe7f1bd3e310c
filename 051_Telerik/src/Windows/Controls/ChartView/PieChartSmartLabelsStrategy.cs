/*
 * Computes the final layout slots of pie chart labels for the selected display mode.
 * CalculateLabelsPositions stores the plot-area clip, a center point and the view's zoom ranges in
 * fields. It then dispatches to one of five layouts: a spiral search around each default slot, an
 * "outside" layout that splits labels into top, right, bottom and left groups, and three spider
 * layouts that split labels into a left and a right column stacked by OverlapResolver. Every
 * helper reads the stored fields, so they must be set first. The steps hand results to each other
 * through each info's FinalLayoutSlot, which is written in stages and read back later, so the
 * order of calls inside each layout matters.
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
	/// Represent a strategy for positioning the labels of a pie chart.
	/// </summary>
	public class PieChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
    {
        #region m_* global variables
        /// <summary>
        /// Pie center used for every ellipse and ray computation. CalculateLabelsPositions sets it
        /// to half of the clip's width and height.
        /// </summary>
        private Point center;
        /// <summary>
        /// Clip rectangle from the latest CalculateLabelsPositions call. It bounds label positions
        /// and sizes the pie: radius = min(Width, Height) * RadiusFactor / 2.
        /// </summary>
        private RadRect plotAreaClipCache;
        /// <summary>
        /// Backing field for DisplayMode. CalculateLabelsPositions compares it against each mode to
        /// choose the layout.
        /// </summary>
        private PieChartLabelsDisplayMode displayModeCache;

        /// <summary>
        /// Zoom ranges passed to ChartSmartLabelsStrategy.Align. They are refreshed from the first
        /// label's view on each call that has labels; otherwise they keep their previous values.
        /// </summary>
        private ValueRange<decimal> horizontalZoomRange = new ValueRange<decimal>();
        private ValueRange<decimal> verticalZoomRange = new ValueRange<decimal>();
        #endregion

        /// <summary>
        /// Quadrant in which a stack of center labels grows. "Top" members stack toward smaller Y.
        /// "Right" members put the label's left edge at the arc end point, while the left ones put
        /// its right edge there.
        /// </summary>
        private enum PieChartLabelsDirectionHelper
		{
			TopRight = 0,
			BottomRight = 1,
			BottomLeft = 2,
			TopLeft = 3,
        }

        /// <summary>
        /// Per-label working record used by the splitting and stacking steps. It pairs the info
        /// with its normalized mid angle and an overlap flag that is captured once, when the labels
        /// are split.
        /// </summary>
        private class PieLabelInfo
        {
            public ChartSeriesLabelPositionInfo Info;
            public double Angle;
            /// <summary>
            /// Set when this label's FinalLayoutSlot, as it stood during splitting, overlaps any
            /// other label's slot. HandleCenterLabels restacks a center group only if one of its
            /// members has this flag.
            /// </summary>
            public bool DumbOutsideSlotIntersectsOtherDumbOutsideSlots;
        }

        #region New spider logic

        /// <summary>
        /// Spider layout. Labels are first placed beside their ejected arc end points and split
        /// into a left and a right column. Each column then gets one shared edge that hugs the pie.
        /// </summary>
        private void CalculateLabelsPositionsAlignedToPie(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            // Must run first: SplitLabels reads the overlap flags and GetVerticalLabelPositions
            // reads the Y values from the FinalLayoutSlot written here.
            EnsureFinalSlotsAreLeftRight(labelPositionInfos);

            List<PieLabelInfo> leftLabels, rightLabels;
            SplitLabels(labelPositionInfos, out leftLabels, out rightLabels);

            this.HandleLeftLabelsAlignedToPie(leftLabels);
            this.HandleRightLabelsAlignedToPie(rightLabels);
        }

        /// <summary>
        /// Finds one common right edge, `left`, for the whole left column. It takes the minimum of
        /// three things: the pie's left edge, each arc end point minus its margin, and, for each
        /// label, the pie's left crossing at the label's nearer edge minus the margin. Every label
        /// is then right-aligned to that edge at its stacked Y.
        /// </summary>
        private void HandleLeftLabelsAlignedToPie(List<PieLabelInfo> labels)
        {
            var verticalPositions = this.GetVerticalLabelPositions(labels);
            PieSeries pie = null;
            Rect ellipse = Rect.Empty;
            double left = double.MaxValue;
            for (int i = 0; i < labels.Count; i++)
            {
                // The ellipse is rebuilt only when the presenter differs from the previous
                // label's, so labels from different series each use their own RadiusFactor.
                if (pie != labels[i].Info.DataPoint.Presenter)
                {
                    pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                    // Example: a 400x300 clip with RadiusFactor 0.8 gives diameter 240 and radius
                    // 120, so the ellipse spans center ± 120.
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);
                    left = Math.Min(left, this.center.X - radius);
                }

                var position = labels[i].Info.FinalLayoutSlot;
                var margin = Math.Abs(labels[i].Info.DefaultMargin.Left);

                Point arcEndpoint = pie.GetArcEndPoint((PieDataPoint)labels[i].Info.DataPoint);
                left = Math.Min(left, arcEndpoint.X - margin);

                // Labels in the upper half (angle 180 and above) are tested at their bottom edge,
                // and lower ones at their top edge. In both cases this is the edge nearer the
                // pie's horizontal middle, where the pie is wider.
                double yIntersection = IsTopSide(labels[i].Angle) ? verticalPositions[i] + position.Height : verticalPositions[i];
                Point p, p2;
                // The horizontal line at yIntersection is crossed with the pie ellipse; p is used
                // as the left crossing and p2 as the right one. If the line misses the ellipse and
                // the coordinates come back NaN, the comparison below is false and `left` stays
                // unchanged.
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(0, yIntersection), new Point(1, yIntersection), out p, out p2);
                if (p.X - margin < left)
                {
                    left = p.X - margin;
                }
            }

            for (int i = 0; i < labels.Count; i++)
            {
                var position = labels[i].Info.FinalLayoutSlot;
                // Right-aligns the label to `left`, but never starts left of the clip. Example:
                // left 150 and width 60 give x 90; left 40 and width 60 give x = clip.X.
                double x = Math.Max(this.plotAreaClipCache.X, left - position.Width);
                labels[i].Info.FinalLayoutSlot = new RadRect(x, verticalPositions[i], position.Width, position.Height);
            }
        }

        /// <summary>
        /// Mirror of HandleLeftLabelsAlignedToPie. It takes the maximum of the pie's right edge,
        /// each arc end point plus its margin, and each right crossing plus its margin. The result
        /// becomes the shared left edge of the right column.
        /// </summary>
        private void HandleRightLabelsAlignedToPie(List<PieLabelInfo> labels)
        {
            var verticalPositions = this.GetVerticalLabelPositions(labels);
            PieSeries pie = null;
            Rect ellipse = Rect.Empty;
            double right = double.MinValue;
            for (int i = 0; i < labels.Count; i++)
            {
                if (pie != labels[i].Info.DataPoint.Presenter)
                {
                    pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);
                    right = Math.Max(right, this.center.X + radius);
                }

                var position = labels[i].Info.FinalLayoutSlot;
                // The horizontal gap uses the absolute value of DefaultMargin.Left on this side as
                // well.
                var margin = Math.Abs(labels[i].Info.DefaultMargin.Left);
                Point arcEndpoint = pie.GetArcEndPoint((PieDataPoint)labels[i].Info.DataPoint);
                right = Math.Max(right, arcEndpoint.X + margin);

                double yIntersection = IsTopSide(labels[i].Angle) ? verticalPositions[i] + position.Height : verticalPositions[i];
                Point p, p2;
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(0, yIntersection), new Point(1, yIntersection), out p, out p2);
                if (right < p2.X + margin)
                {
                    right = p2.X + margin;
                }
            }

            for (int i = 0; i < labels.Count; i++)
            {
                var position = labels[i].Info.FinalLayoutSlot;
				// Keeps the label's right edge inside the clip. If the label is too wide, it is
				// pulled left of `right`, toward the pie.
				double x = Math.Min(right, this.plotAreaClipCache.Right - position.Width);
                labels[i].Info.FinalLayoutSlot = new RadRect(x, verticalPositions[i], position.Width, position.Height);
            }
        }

        /// <summary>
        /// SpiderAlignedOutwards layout. It uses the same placement and split as the spider layout,
        /// but each column shares its outer edge, so labels line up toward the plot border instead
        /// of toward the pie.
        /// </summary>
        private void CalculateLabelsPositionsAlignedToBorder(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            EnsureFinalSlotsAreLeftRight(labelPositionInfos);

            List<PieLabelInfo> leftLabels, rightLabels;
            SplitLabels(labelPositionInfos, out leftLabels, out rightLabels);

            this.HandleLeftLabelsAlignedToBorders(leftLabels);
            this.HandleRightLabelsAlignedToBorders(rightLabels);
        }

        /// <summary>
        /// `left` becomes the smallest label X that keeps every label clear of its arc end point
        /// and of the pie at its stacked Y. All labels in the column are then left-aligned to it,
        /// so their left edges form one line.
        /// </summary>
        private void HandleLeftLabelsAlignedToBorders(List<PieLabelInfo> labels)
        {
            var verticalPositions = this.GetVerticalLabelPositions(labels);
            PieSeries pie = null;
            Rect ellipse = Rect.Empty;
            double left = double.MaxValue;
            for (int i = 0; i < labels.Count; i++)
            {
                if (pie != labels[i].Info.DataPoint.Presenter)
                {
                    pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);
                }

                var position = labels[i].Info.FinalLayoutSlot;
                var margin = Math.Abs(labels[i].Info.DefaultMargin.Left);
                Point arcEndpoint = pie.GetArcEndPoint((PieDataPoint)labels[i].Info.DataPoint);
                // Unlike the pie-aligned variant, the width is subtracted here, so `left` is a
                // label's left edge rather than its right edge.
                left = Math.Min(left, arcEndpoint.X - margin - position.Width);

                double yIntersection = IsTopSide(labels[i].Angle) ? verticalPositions[i] + position.Height : verticalPositions[i];
                Point p, p2;
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(0, yIntersection), new Point(1, yIntersection), out p, out p2);
                if (p.X - margin - position.Width < left)
                {
                    left = p.X - margin - position.Width;
                }
            }

            // Example: a computed left of -15 with clip.X 0 becomes 0. The widest labels may then
            // reach back toward the pie.
            left = Math.Max(left, this.plotAreaClipCache.X);

            for (int i = 0; i < labels.Count; i++)
            {
                var position = labels[i].Info.FinalLayoutSlot;
                labels[i].Info.FinalLayoutSlot = new RadRect(left, verticalPositions[i], position.Width, position.Height);
            }
        }

        /// <summary>
        /// Mirror of HandleLeftLabelsAlignedToBorders. `right` is the largest right edge needed to
        /// clear every arc end point and pie crossing; it is capped at the clip's right edge and
        /// shared by all labels.
        /// </summary>
        private void HandleRightLabelsAlignedToBorders(List<PieLabelInfo> labels)
        {
            var verticalPositions = this.GetVerticalLabelPositions(labels);
            PieSeries pie = null;
            Rect ellipse = Rect.Empty;
            double right = double.MinValue;
            for (int i = 0; i < labels.Count; i++)
            {
                if (pie != labels[i].Info.DataPoint.Presenter)
                {
                    pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);
                }

                Point arcEndpoint = pie.GetArcEndPoint((PieDataPoint)labels[i].Info.DataPoint);
                var margin = Math.Abs(labels[i].Info.DefaultMargin.Left);

                var position = labels[i].Info.FinalLayoutSlot;
                right = Math.Max(right, arcEndpoint.X + margin + position.Width);

                double yIntersection = IsTopSide(labels[i].Angle) ? verticalPositions[i] + position.Height : verticalPositions[i];
                Point p, p2;
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(0, yIntersection), new Point(1, yIntersection), out p, out p2);
                if (right < p2.X + margin + position.Width)
                {
                    right = p2.X + margin + position.Width;
                }
            }

            right = Math.Min(right, this.plotAreaClipCache.Right);

            for (int i = 0; i < labels.Count; i++)
            {
                var position = labels[i].Info.FinalLayoutSlot;
                // Right-aligns each label to the shared edge, so narrower labels start further
                // right.
                labels[i].Info.FinalLayoutSlot = new RadRect(right - position.Width, verticalPositions[i], position.Width, position.Height);
            }
        }

        /// <summary>
        /// Creates a PieLabelInfo for every label and assigns it to the right column when
        /// IsRightSide holds, otherwise to the left column. Both columns are then sorted top to
        /// bottom, which the stacking and shifting helpers assume, because they treat index j - 1
        /// as the label directly above j.
        /// </summary>
        private static void SplitLabels(IList<ChartSeriesLabelPositionInfo> labelPositionInfos, out List<PieLabelInfo> leftLabels, out List<PieLabelInfo> rightLabels)
        {
            leftLabels = new List<PieLabelInfo>();
            rightLabels = new List<PieLabelInfo>();

            foreach (var info in labelPositionInfos)
            {
                var pieInfo = new PieLabelInfo();
                pieInfo.Info = info;
                pieInfo.Angle = PieChartSmartLabelsStrategy.GetMidAngle(info);
                // Overlap is judged on FinalLayoutSlot as it stands now, so the calling layout
                // must already have written the initial slots.
                pieInfo.DumbOutsideSlotIntersectsOtherDumbOutsideSlots = IntersectsFinalSlots(info, labelPositionInfos);

                if (IsRightSide(pieInfo.Angle))
                {
                    rightLabels.Add(pieInfo);
                }
                else
                {
                    leftLabels.Add(pieInfo);
                }
            }

            // Angles from 270 upward are mapped to negative values so the right column runs
            // continuously from the top through 0 down to 90. For example, 280, 10 and 80 sort as
            // -80, 10, 80.
            rightLabels = rightLabels.OrderBy(t => t.Angle >= 270 ? t.Angle - 360 : t.Angle).ToList();
            // Left angles lie in (90, 270]. Descending order runs from 270 (top) through 180 down
            // toward 90, matching the top-to-bottom order of the right column.
            leftLabels = leftLabels.OrderByDescending(t => t.Angle).ToList();
        }

        /// <summary>
        /// Moves positions[index] up by offset and pushes the labels above only as far as needed.
        /// At each step the offset shrinks to the current overlap with the label above, and the
        /// walk stops once no overlap remains. Example with tops [0, 30, 60], heights 20, index 2,
        /// offset 15: the tops become 45 and then 25 (the overlap was 5), and label 0 is left in
        /// place.
        /// </summary>
        private static void ShiftLabelsUp(List<PieLabelInfo> labels, List<double> positions, int index, double offset)
        {
            for (int j = index; j >= 0; j--)
            {
                positions[j] -= offset;
                if (0 < j)
                {
                    // The overlap uses DefaultLayoutSlot.Height of the label above. A value of
                    // zero or less means a gap is left, and the propagation ends.
                    offset = Math.Min(offset, positions[j - 1] + labels[j - 1].Info.DefaultLayoutSlot.Height - positions[j]);
                    if (offset <= 0)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Downward mirror of ShiftLabelsUp. It moves positions[index] down by offset and pushes
        /// following labels only by the remaining overlap with the label just shifted.
        /// </summary>
        private static void ShiftLabelsDown(List<PieLabelInfo> labels, List<double> positions, int index, double offset)
        {
            for (int j = index; j < labels.Count; j++)
            {
                positions[j] += offset;
                if (j + 1 < labels.Count)
                {
                    offset = Math.Min(offset, positions[j] + labels[j].Info.DefaultLayoutSlot.Height - positions[j + 1]);
                    if (offset <= 0)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sets each FinalLayoutSlot to the default-sized rectangle placed beside the ejected arc
        /// end point. The rectangle is centered vertically on that point and starts at margin to
        /// its right, or ends at margin to its left, depending on IsRightSide. Example: end point
        /// (300, 100), margin 5 and size 60x20 on the right side give the rectangle (305, 90, 60,
        /// 20), which is then passed through Align.
        /// </summary>
        private void EnsureFinalSlotsAreLeftRight(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            PieSeries pie = null;
            foreach (var info in labelPositionInfos)
            {
                if (pie != info.DataPoint.Presenter)
                {
                    pie = (PieSeries)info.DataPoint.Presenter;
                }

                double margin = Math.Abs(info.DefaultMargin.Left);
                double angle = GetMidAngle(info);

            	var arcEndpoint = GetEjectedArcEndPoint(info);
            	double top, left;
                top = arcEndpoint.Y - info.DefaultLayoutSlot.Height / 2;
                left = IsRightSide(angle) ? arcEndpoint.X + margin : arcEndpoint.X - margin - info.DefaultLayoutSlot.Width;

                var ellipsePosiotion = new RadRect(left, top, info.DefaultLayoutSlot.Width, info.DefaultLayoutSlot.Height);
                ellipsePosiotion = ChartSmartLabelsStrategy.Align(ellipsePosiotion, this.plotAreaClipCache, this.horizontalZoomRange, this.verticalZoomRange);
                info.FinalLayoutSlot = ellipsePosiotion;
            }
        }
        #endregion

        #region CalculateLabelsPositionsSpiderRetracted
        /// <summary>
        /// SpiderUnaligned layout. It uses the same placement, split and vertical stacking as the
        /// other spider layouts, but each label's X is computed on its own instead of being shared
        /// by the column.
        /// </summary>
        private void CalculateLabelsPositionsSpiderRetracted(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            EnsureFinalSlotsAreLeftRight(labelPositionInfos);

            List<PieLabelInfo> leftLabels, rightLabels;
            SplitLabels(labelPositionInfos, out leftLabels, out rightLabels);

            this.HandleLeftLabelsSpiderRetracted(leftLabels);
            this.HandleRightLabelsSpiderRetracted(rightLabels);
        }

        /// <summary>
        /// Puts each left label's right edge margin units left of whichever is further left: its
        /// ejected arc end point or the pie's left crossing at the label's nearer edge. Example:
        /// end point X 150, crossing 140, margin 5 and width 60 give x = 140 - 5 - 60 = 75, which
        /// is then clamped to clip.X.
        /// </summary>
        private void HandleLeftLabelsSpiderRetracted(List<PieLabelInfo> labels)
        {
            PieSeries pie = null;
            Rect ellipse = Rect.Empty;
            var verticalPositions = this.GetVerticalLabelPositions(labels);
            for (int i = 0; i < labels.Count; i++)
            {
                if (pie != labels[i].Info.DataPoint.Presenter)
                {
                    pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);
                }

            	var arcEndpoint = GetEjectedArcEndPoint(labels[i].Info);
            	double margin = Math.Abs(labels[i].Info.DefaultMargin.Left);

                var position = labels[i].Info.FinalLayoutSlot;

            	double left = arcEndpoint.X;
                double yIntersection = IsTopSide(labels[i].Angle) ? verticalPositions[i] + position.Height : verticalPositions[i];
                Point p, p2;
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(0, yIntersection), new Point(1, yIntersection), out p, out p2);
                if (p.X < left)
                {
                    left = p.X;
				}

            	double x = left - margin - position.Width;
                x = Math.Max(this.plotAreaClipCache.X, x);
                labels[i].Info.FinalLayoutSlot = new RadRect(x, verticalPositions[i], position.Width, position.Height);
            }
        }

		/// <summary>
		/// Puts each right label's left edge at the larger of the ejected end point X plus margin
		/// and the pie's right crossing plus margin. It is then clamped so the label's right edge
		/// stays within the clip.
		/// </summary>
		private void HandleRightLabelsSpiderRetracted(List<PieLabelInfo> labels)
        {
            PieSeries pie = null;
            Rect ellipse = Rect.Empty;
            var verticalPositions = this.GetVerticalLabelPositions(labels);
            for (int i = 0; i < labels.Count; i++)
            {
                if (pie != labels[i].Info.DataPoint.Presenter)
                {
                    pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);
                }

                Point arcEndpoint = GetEjectedArcEndPoint(labels[i].Info);
                var margin = Math.Abs(labels[i].Info.DefaultMargin.Left);

                var position = labels[i].Info.FinalLayoutSlot;
            	double left = arcEndpoint.X + margin;
                double yIntersection = IsTopSide(labels[i].Angle) ? verticalPositions[i] + position.Height : verticalPositions[i];
                Point p, p2;
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(left, yIntersection), new Point(left + 1, yIntersection), out p, out p2);
                if (left < p2.X + margin)
                {
                    left = p2.X + margin;
                }

                left = Math.Min(left, this.plotAreaClipCache.Right - position.Width);

                labels[i].Info.FinalLayoutSlot = new RadRect(left, verticalPositions[i], position.Width, position.Height);
            }
        }
        #endregion

        /// <summary>
        /// Builds (top, height) tuples from the current FinalLayoutSlots in list order and lets
        /// OverlapResolver stack them between the clip's top and bottom. It then adjusts the result
        /// for a selected slice. The returned tops are parallel to `labels`, so callers index them
        /// by the same i.
        /// </summary>
        private List<double> GetVerticalLabelPositions(List<PieLabelInfo> labels)
        {
            var slots = new List<OverlapResolver.PositionLengthTuple>();
            foreach (var label in labels)
            {
                var slot = new OverlapResolver.PositionLengthTuple(label.Info.FinalLayoutSlot.Y, label.Info.FinalLayoutSlot.Height);
                slots.Add(slot);
            }

            var positions = OverlapResolver.ResolveConflictsByStacking(slots, this.plotAreaClipCache.Y, this.plotAreaClipCache.Bottom);
            this.HandleSelectedSlices(labels, positions);
            return positions;
        }

        /// <summary>
        /// Only the first selected label in the list is handled. Its top is moved toward just above
        /// its arc end point (upper half) or just below it (lower half). The move is limited by the
        /// free space that GetMaxOffsetToTop or GetMaxOffsetToBottom reports, and neighbors are
        /// pushed along through ShiftLabelsUp or ShiftLabelsDown.
        /// </summary>
        private void HandleSelectedSlices(List<PieLabelInfo> labels, List<double> positions)
        {
            int selectedSliceIndex = -1;
            for (int i = 0; i < labels.Count; i++)
            {
                if (labels[i].Info.DataPoint.IsSelected)
                {
                    selectedSliceIndex = i;
                    break;
                }
            }

            if (selectedSliceIndex == -1)
            {
                return;
            }

            var info = labels[selectedSliceIndex].Info;
            var midAngle = GetMidAngle(info);
            var arcEndpoint = ((PieSeries)info.DataPoint.Presenter).GetArcEndPoint((PieDataPoint)info.DataPoint);

            // This is the Y the label's top should sit at: above the end point by the height and
            // DefaultMargin.Bottom in the upper half, or below it by DefaultMargin.Top otherwise.
            var expectedBottomPosition = IsTopSide(midAngle) ? arcEndpoint.Y - info.DefaultLayoutSlot.Height - info.DefaultMargin.Bottom : arcEndpoint.Y + info.DefaultMargin.Top;
            // A positive offset means the stacked label sits below its target and must move up.
            // Example: a stacked top of 200 and a target of 170 give 30; if only 12 units are free
            // above, the label moves up by 12.
            var offset = positions[selectedSliceIndex] - expectedBottomPosition;
            if (offset > 0)
            {
                var maxOffset = this.GetMaxOffsetToTop(labels, positions, selectedSliceIndex);
                offset = Math.Min(offset, maxOffset);
                ShiftLabelsUp(labels, positions, selectedSliceIndex, offset);
            }
            else if (offset < 0)
            {
                var maxOffset = this.GetMaxOffsetToBottom(labels, positions, selectedSliceIndex);
                // offset is negative here, so it is negated before being capped by the free space
                // below.
                offset = Math.Min(-offset, maxOffset);
                ShiftLabelsDown(labels, positions, selectedSliceIndex, offset);
            }
        }

        /// <summary>
        /// Sums the gaps from the clip's top down through the label at index. Any real overlap (a
        /// gap below -0.001) resets the sum, so only space below the last overlap counts. Example
        /// with clip Y 0, tops [5, 30], heights 20 and index 1: the gaps are 5 and 30 - 25 = 5,
        /// which gives 10.
        /// </summary>
        private double GetMaxOffsetToTop(List<PieLabelInfo> labels, List<double> positions, int index)
        {
            double previousBottom = this.plotAreaClipCache.Y;
            double maxOffset = 0;
            for (int i = 0; i <= index; i++)
            {
                if (positions[i] - previousBottom < -0.001)
                {
                    maxOffset = 0;
                }
                else
                {
                    maxOffset += (positions[i] - previousBottom);
                }

                previousBottom = positions[i] + labels[i].Info.FinalLayoutSlot.Height;
            }

            return maxOffset;
        }

        /// <summary>
        /// Bottom-up mirror of GetMaxOffsetToTop. It sums the gaps between the clip's bottom and
        /// the labels from the last one up through index, resetting the sum on any overlap.
        /// </summary>
        private double GetMaxOffsetToBottom(List<PieLabelInfo> labels, List<double> positions, int index)
        {
            double bottomPosition = this.plotAreaClipCache.Bottom;
            double maxOffset = 0;
            for (int i = labels.Count - 1; i >= index; i--)
            {
                var bottom = positions[i] + labels[i].Info.FinalLayoutSlot.Height;
                if (bottomPosition - bottom < -0.001)
                {
                    maxOffset = 0;
                }
                else
                {
                    maxOffset += (bottomPosition - bottom);
                }

                bottomPosition = positions[i];
            }

            return maxOffset;
        }

        /// <summary>
        /// Arc end point pushed outward by DefaultMargin.Left, clamped to between 4 and 10. It is
        /// computed with PieSeries.GetArcEndPoint at radius + margin and the point's
        /// OffsetFromCenter. Example: a margin of 15 is used as 10, and a margin of 0 as 4.
        /// </summary>
        private Point GetEjectedArcEndPoint(ChartSeriesLabelPositionInfo info)
        {
            PieDataPoint dataPoint = (PieDataPoint)info.DataPoint;
            PieSeries pie = (PieSeries)dataPoint.Presenter;
            double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
            double radius = diameter / 2;
            double margin = Math.Abs(info.DefaultMargin.Left);
        	if (10 < margin)
        	{
        		margin = 10;
            } 
            else if (margin < 4)
        	{
        		margin = 4;
        	}

			Point arcEndpoint = PieSeries.GetArcEndPoint(dataPoint, this.center, radius + margin, dataPoint.OffsetFromCenter);
            return arcEndpoint;
        }

        /// <summary>
        /// Gets or sets the display mode by which the pie chart labels will be
        /// displayed.
        /// </summary>
        /// <value>The display mode.</value>
        public PieChartLabelsDisplayMode DisplayMode
        {
            get
            {
                return this.displayModeCache;
            }
            set
            {
                // Listeners are notified only on an actual change, so assigning the current mode
                // again triggers nothing.
                if (this.displayModeCache != value)
                {
                    this.displayModeCache = value;
                    NotifyListeners();
                }
            }
        }
    
        /// <summary>
        /// Calculates the positions of the the specified labels.
        /// </summary>
        /// <param name="plotAreaClip">The clip rectangle of the plot area.</param>
        /// <param name="labelPositionInfos">The infos containing the destination slot of each label.</param>
        protected internal override void CalculateLabelsPositions(RadRect plotAreaClip, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            // These fields must be refreshed before dispatching, because every layout helper reads
            // them.
            this.plotAreaClipCache = plotAreaClip;
            this.center = new Point(this.plotAreaClipCache.Width / 2, this.plotAreaClipCache.Height / 2);
            if (labelPositionInfos.Count > 0)
            {
				// The zoom ranges come from the first label's chart view; all labels are assumed
				// to share it.
				this.horizontalZoomRange = labelPositionInfos[0].DataPoint.chartArea.view.HorizontalZoomRange;
				this.verticalZoomRange = labelPositionInfos[0].DataPoint.chartArea.view.VerticalZoomRange;
            }

            // A mode that matches none of the five branches leaves every FinalLayoutSlot as it
            // was.
            if (this.displayModeCache == PieChartLabelsDisplayMode.Default)
            {
                this.CalculateLabelsPositionsBasic(labelPositionInfos);
            }
            else if (this.displayModeCache == PieChartLabelsDisplayMode.Outside)
            {
                this.CalculateLabelsPositionsOutside(labelPositionInfos);
            }
            else if (this.displayModeCache == PieChartLabelsDisplayMode.SpiderUnaligned)
            {
                this.CalculateLabelsPositionsSpiderRetracted(labelPositionInfos);
            }
            else if (this.displayModeCache == PieChartLabelsDisplayMode.Spider)
            {
                this.CalculateLabelsPositionsAlignedToPie(labelPositionInfos);
            }
            else if (this.displayModeCache == PieChartLabelsDisplayMode.SpiderAlignedOutwards)
            {
                this.CalculateLabelsPositionsAlignedToBorder(labelPositionInfos);
            }
		}

        /// <summary>
        /// The right side covers angles in [0, 90] and (270, 360). For example, 90 counts as right
        /// and 270 counts as left.
        /// </summary>
        private static bool IsRightSide(double angle)
		{
            return angle <= 90 || 270 < angle;
        }

        /// <summary>
        /// Angles in [180, 360) are treated as the upper half; the rest of the code places these
        /// labels above their end points.
        /// </summary>
        private static bool IsTopSide(double angle)
		{
            return (180 <= angle);
		}

        /// <summary>
        /// Finds the longest run of consecutive labels whose default slots intersect their
        /// successor and picks the middle of that run. It returns all labels ordered outward from
        /// there, alternating between the two sides. Example: with 6 labels where pairs (1,2) and
        /// (2,3) intersect, the run is [1, 4), the start is 2, and the order is 2, 1, 3, 0, 4, 5.
        /// With no intersecting pairs, the start is 0 and the original order is kept.
        /// </summary>
        private static List<ChartSeriesLabelPositionInfo> GetInfosOrderdByMaxConflicts(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            int indexOfMaximumConflictsStart = -1;
            int indexOfMaximumConflictsEnd = -1;
            int indexOfCurrentConflictsStart = -1;
            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                if (i < labelPositionInfos.Count - 1)
                {
                    if (labelPositionInfos[i].DefaultLayoutSlot.IntersectsWith(labelPositionInfos[i + 1].DefaultLayoutSlot))
                    {
                        if (indexOfCurrentConflictsStart != -1)
                        {
                            continue;
                        }

                        indexOfCurrentConflictsStart = i;
                    }
                    else if (indexOfCurrentConflictsStart != -1 && 
                        indexOfMaximumConflictsEnd - indexOfMaximumConflictsStart < i + 1 - indexOfCurrentConflictsStart)
                    {
                        indexOfMaximumConflictsStart = indexOfCurrentConflictsStart;
                        indexOfMaximumConflictsEnd = i + 1;
                        indexOfCurrentConflictsStart = -1;
                    }
                }
                else if (indexOfCurrentConflictsStart != -1 && 
                    indexOfMaximumConflictsEnd - indexOfMaximumConflictsStart < i + 1 - indexOfCurrentConflictsStart)
                {
                    indexOfMaximumConflictsStart = indexOfCurrentConflictsStart;
                    indexOfMaximumConflictsEnd = i + 1;
                    indexOfCurrentConflictsStart = -1;
                }
            }

            if (indexOfMaximumConflictsStart == -1)
            {
                indexOfMaximumConflictsStart = 0;
            }
            else
            {
                // Midpoint of the run's [start, end) range, using integer division; (1 + 4) / 2 =
                // 2.
                indexOfMaximumConflictsStart = (indexOfMaximumConflictsStart + indexOfMaximumConflictsEnd) / 2;
            }

            var result = new List<ChartSeriesLabelPositionInfo>();
            foreach (var index in GenerateIndexes(indexOfMaximumConflictsStart, labelPositionInfos.Count))
            {
                result.Add(labelPositionInfos[index]);
            }

            return result;
        }

        /// <summary>
        /// Yields every index in [0, count) exactly once, in the order startIndex, startIndex - 1,
        /// startIndex + 1, startIndex - 2, and so on. Once one side runs out, the other side
        /// continues alone.
        /// </summary>
        private static IEnumerable<int> GenerateIndexes(int startIndex, int count)
        {
            for (int i = 0; i < count; i++)
            {
                int index;
                if (startIndex + i < count)
                {
                    index = startIndex + i;
                    yield return index;
                }

                if (0 <= startIndex - i - 1)
                {
                    index = startIndex - i - 1;
                    yield return index;
                }
            }
        }

        /// <summary>
        /// Candidate slots of the label's size. Their top-left corners lie on square rings around
        /// the default corner, with ring radius 0 to 49 in 1-unit steps. The unshifted slot comes
        /// last, so it is the fallback when nothing fits. A ring of radius r gives 8 * (r + 1)
        /// points, some of them repeated, for 10,200 candidates plus the fallback.
        /// </summary>
        private static IEnumerable<RadRect> GetSlotsInRadius(RadRect label)
        {
            Point position = new Point(label.X, label.Y);
            for (int radius = 0; radius < 50; radius++)
            {
                foreach (var point in GetPointsInRadius(position, radius))
                {
                    yield return new RadRect(point.X, point.Y, label.Width, label.Height);
                }
            }

            yield return label;
        }

        /// <summary>
        /// Points at exactly Chebyshev distance `radius` from center, walking each side of the
        /// square outward from its middle. At radius 0 all eight yields equal center.
        /// </summary>
        private static IEnumerable<Point> GetPointsInRadius(Point center, int radius)
        {
            for (int i = 0; i <= radius; i++)
            {
                yield return new Point(center.X + i, center.Y - radius);
                yield return new Point(center.X - i, center.Y - radius);
                yield return new Point(center.X + radius, center.Y + i);
                yield return new Point(center.X + radius, center.Y - i);
                yield return new Point(center.X + i, center.Y + radius);
                yield return new Point(center.X - i, center.Y + radius);
                yield return new Point(center.X - radius, center.Y + i);
                yield return new Point(center.X - radius, center.Y - i);
            }
        }

        /// <summary>
        /// Reports whether the rectangle touches any label's arc end point, including its own. Each
        /// end point is treated as a 5x5 box starting 2 units up and left of it. The strict
        /// comparisons make mere edge contact not count, and an empty rectangle never intersects.
        /// </summary>
        private static bool IntersectsArcEndPoints(RadRect label, IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            PieSeries pie = null;

            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                if (pie != labelPositionInfos[i].DataPoint.Presenter)
                {
                    pie = (PieSeries)labelPositionInfos[i].DataPoint.Presenter;
                }

                var arcEndpoint = pie.GetArcEndPoint((PieDataPoint)labelPositionInfos[i].DataPoint);
                var arcEndpointRect = new RadRect(arcEndpoint.X - 2, arcEndpoint.Y - 2, 5, 5);
                var intersects = label.X < arcEndpointRect.Right && label.Right > arcEndpointRect.X
                    && label.Y < arcEndpointRect.Bottom && label.Bottom > arcEndpointRect.Y
                    && label.Width > 0 && label.Height > 0;

                if (intersects)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Default layout. Labels are processed in conflict order, and each takes the first aligned
        /// candidate from GetSlotsInRadius that IntersectsPreviousLabels rejects for index i and
        /// that touches no arc end point. If no candidate qualifies, realSlot is left as the
        /// aligned default slot, because that is yielded last.
        /// </summary>
        private void CalculateLabelsPositionsBasic(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            List<ChartSeriesLabelPositionInfo> infosOrderdByMaxConflicts = GetInfosOrderdByMaxConflicts(labelPositionInfos);

            IChartView view = null;
            if (infosOrderdByMaxConflicts.Count > 0)
            {
                // `view` stays null only when there are no labels, in which case the loop below
                // never uses it.
                view = infosOrderdByMaxConflicts[0].DataPoint.chartArea.view;
            }

            for (int i = 0; i < infosOrderdByMaxConflicts.Count; i++)
            {
                RadRect realSlot = RadRect.Empty;
                foreach (var position in GetSlotsInRadius(infosOrderdByMaxConflicts[i].DefaultLayoutSlot))
                {
                    realSlot = ChartSmartLabelsStrategy.Align(position, this.plotAreaClipCache, view.HorizontalZoomRange, view.VerticalZoomRange);
                    if (!ChartSmartLabelsStrategy.IntersectsPreviousLabels(realSlot, infosOrderdByMaxConflicts, i) 
                        && !IntersectsArcEndPoints(realSlot, infosOrderdByMaxConflicts))
                    {
                        break;
                    }
                }

                infosOrderdByMaxConflicts[i].FinalLayoutSlot = realSlot;
            }
        }

        #region CalculateLabelsPositionsOutside

        /// <summary>
        /// Mid angle of the slice, start + sweep / 2, normalized into [0, 360). A NaN angle becomes
        /// 0. Examples: start 350 with sweep 40 gives 370, which becomes 10; -30 becomes ((-30 %
        /// 360) + 360) % 360 = 330.
        /// </summary>
        internal static double GetMidAngle(ChartSeriesLabelPositionInfo info)
        {
            PieDataPoint dataPoint = (PieDataPoint)info.DataPoint;
            double midAngle = dataPoint.startAngle + dataPoint.sweepAngle / 2.0;
            if (double.IsNaN(midAngle))
            {
                midAngle = 0;
            }

            midAngle = ((midAngle % 360.0) + 360.0) % 360.0;
            return midAngle;
        }

        /// <summary>
        /// Outside-layout split by mid angle. Right takes [0, 75] and [285, 360), left takes [105,
        /// 255], top takes (255, 285), and bottom takes the rest, (75, 105). Side labels whose
        /// slots overlap a top or bottom label are then moved into that center group. The top group
        /// is checked first, so a label moved there is no longer a candidate for bottom.
        /// </summary>
        private static void SplitLabels(IList<ChartSeriesLabelPositionInfo> labelPositionInfos, out List<PieLabelInfo> topLabels, out List<PieLabelInfo> rightLabels, out List<PieLabelInfo> bottomLabels, out List<PieLabelInfo> leftLabels)
        {
            topLabels = new List<PieLabelInfo>();
            rightLabels = new List<PieLabelInfo>();
            bottomLabels = new List<PieLabelInfo>();
            leftLabels = new List<PieLabelInfo>();

            foreach (var info in labelPositionInfos)
            {
                var pieInfo = new PieLabelInfo();
                pieInfo.Info = info;
                pieInfo.Angle = PieChartSmartLabelsStrategy.GetMidAngle(info);
                pieInfo.DumbOutsideSlotIntersectsOtherDumbOutsideSlots = IntersectsFinalSlots(info, labelPositionInfos);
                if (pieInfo.Angle <= 75 || 285 <= pieInfo.Angle)
                {
                    rightLabels.Add(pieInfo);
                }
                else if (105 <= pieInfo.Angle && pieInfo.Angle <= 255)
                {
                    leftLabels.Add(pieInfo);
                }
                else if (255 < pieInfo.Angle && pieInfo.Angle < 285)
                {
                    topLabels.Add(pieInfo);
                }
                else
                {
                    bottomLabels.Add(pieInfo);
                }
            }

            //move all right labels that intersect the top group to the top group
            TransferIntersectingLabels(topLabels, rightLabels);

            //move all left labels that intersect the top group to the top group
            TransferIntersectingLabels(topLabels, leftLabels);

            //move all right labels that intersect the bottom group to the bottom group
            TransferIntersectingLabels(bottomLabels, rightLabels);

            //move all left labels that intersect the bottom group to the bottom group
            TransferIntersectingLabels(bottomLabels, leftLabels);
        }

        /// <summary>
        /// Each call tests group2 only against group1's members as they were before the call.
        /// Labels moved in the same call are not tested against each other, but they do count in
        /// later calls.
        /// </summary>
        private static void TransferIntersectingLabels(List<PieLabelInfo> group1, List<PieLabelInfo> group2)
        {
            var labelsFromGroup2ThatIntersectGroup1 = PieChartSmartLabelsStrategy.GetLabelsFromGroup2ThatIntersectGroup1(group1, group2);
            foreach (var label in labelsFromGroup2ThatIntersectGroup1)
            {
                group2.Remove(label);
            }

            group1.AddRange(labelsFromGroup2ThatIntersectGroup1);
        }

        /// <summary>
        /// Stacks labels one after another from the first label's arc end point. currenTop is
        /// shared by reference, so each search continues from where the previous label was placed.
        /// A label for which no spot is found keeps its slot, but it still becomes the obstacle for
        /// the next label.
        /// </summary>
        private static void CalculateCenterLabelsPositions(List<PieLabelInfo> labels, PieChartLabelsDirectionHelper direction)
        {
            double currenTop = double.NaN;
            ChartSeriesLabelPositionInfo previousInfo = null;
            for (int i = 0; i < labels.Count; i++)
            {
                var result = FindPositionForCenterLabel(labels[i], previousInfo, direction, ref currenTop);

                if (result.HasValue)
                {
                    labels[i].Info.FinalLayoutSlot = result.Value;
                }

                previousInfo = labels[i].Info;
            }
        }

        /// <summary>
        /// Returns, in group2 order, each group2 label whose FinalLayoutSlot overlaps any group1
        /// slot within a 0.001 tolerance.
        /// </summary>
        private static List<PieLabelInfo> GetLabelsFromGroup2ThatIntersectGroup1(List<PieLabelInfo> group1, List<PieLabelInfo> group2)
        {
            List<PieLabelInfo> result = new List<PieLabelInfo>();
            for (var i = 0; i < group2.Count; i++)
            {
                var arrangedLayout = group2[i];
                foreach (var layout in group1)
                {
                    if (ChartSmartLabelsStrategy.Overlap(layout.Info.FinalLayoutSlot, arrangedLayout.Info.FinalLayoutSlot, 0.001))
                    {
                        result.Add(arrangedLayout);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Bounding box of the labels' FinalLayoutSlots. For an empty list every coordinate stays
        /// NaN, and callers test for NaN to detect an empty group.
        /// </summary>
        private static RadRect GetLabelsWrapperRect(List<PieLabelInfo> labels)
        {
            double left = double.NaN;
            double top = double.NaN;
            double right = double.NaN;
            double bottom = double.NaN;

            foreach (var info in labels)
            {
                if (double.IsNaN(left) || info.Info.FinalLayoutSlot.X < left)
                {
                    left = info.Info.FinalLayoutSlot.X;
                }

                if (double.IsNaN(right) || right < info.Info.FinalLayoutSlot.Right)
                {
                    right = info.Info.FinalLayoutSlot.Right;
                }

                if (double.IsNaN(top) || info.Info.FinalLayoutSlot.Y < top)
                {
                    top = info.Info.FinalLayoutSlot.Y;
                }

                if (double.IsNaN(bottom) || bottom < info.Info.FinalLayoutSlot.Bottom)
                {
                    bottom = info.Info.FinalLayoutSlot.Bottom;
                }
            }

            return new RadRect(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Keeps X fixed at the arc end point: the label's left edge for right directions, its
        /// right edge for left ones. Y starts at currenTop, stepping one unit up or down per try
        /// for at most 150 tries, until the rectangle no longer overlaps previousInfo's slot. It
        /// returns null when every try fails. currenTop is left at the last Y tried.
        /// </summary>
        private static RadRect? FindPositionForCenterLabel(PieLabelInfo pieInfo, ChartSeriesLabelPositionInfo previousInfo,
             PieChartLabelsDirectionHelper direction, ref double currenTop)
        {
            var arcEndpoint = ((PieSeries)pieInfo.Info.DataPoint.Presenter).GetArcEndPoint((PieDataPoint)pieInfo.Info.DataPoint);
            bool verticalUp = direction == PieChartLabelsDirectionHelper.TopLeft || direction == PieChartLabelsDirectionHelper.TopRight;
            bool horizontalRight = direction == PieChartLabelsDirectionHelper.TopRight || direction == PieChartLabelsDirectionHelper.BottomRight;

            if (double.IsNaN(currenTop))
            {
                // On the first label, currenTop is seeded so the label sits just above (up) or
                // just below (down) its end point, with a gap of at least 2.
                double margin = Math.Max(2, Math.Abs(pieInfo.Info.DefaultMargin.Left));
                if (verticalUp)
                {
                    currenTop = arcEndpoint.Y - pieInfo.Info.FinalLayoutSlot.Height - margin;
                }
                else
                {
                    currenTop = arcEndpoint.Y + margin;
                }
            }

            for (int step = 0; step < 150; step++)
            {
                double currentLeft = horizontalRight ? arcEndpoint.X : arcEndpoint.X - pieInfo.Info.FinalLayoutSlot.Width;
            	var rect = new RadRect(currentLeft, currenTop,
                    pieInfo.Info.FinalLayoutSlot.Width, pieInfo.Info.FinalLayoutSlot.Height);
                if (previousInfo == null || !ChartSmartLabelsStrategy.Overlap(previousInfo.FinalLayoutSlot, rect, 0.001))
                {
                    return rect;
                }

                currenTop = currenTop + (verticalUp ? -1 : 1);
            }

            return null;
        }

        /// <summary>
        /// Compares by reference, so the label is not tested against itself. Any overlap with
        /// another slot, within a 0.001 tolerance, returns true.
        /// </summary>
        private static bool IntersectsFinalSlots(ChartSeriesLabelPositionInfo info, IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            foreach (var chartSeriesLabelPositionInfo in labelPositionInfos)
            {
                if (info != chartSeriesLabelPositionInfo && ChartSmartLabelsStrategy.Overlap(info.FinalLayoutSlot, chartSeriesLabelPositionInfo.FinalLayoutSlot, 0.001))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Outside-layout initial placement. Each label is placed by PieSeries.CalculateLabelRect
        /// on a ring at radius + margin + OffsetFromCenter * radius, then aligned to the clip and
        /// zoom ranges. The radius is recomputed whenever the presenter changes.
        /// </summary>
        private void EnsureFinalSlotsAreOutsideSlots(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            PieSeries pie = null;
            double radius = double.NaN;
            foreach (var info in labelPositionInfos)
            {
                if (pie != info.DataPoint.Presenter)
                {
                    pie = (PieSeries)info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    radius = diameter / 2;
                }

                var dataPoint = (PieDataPoint)info.DataPoint;
                var margin = Math.Abs(info.DefaultMargin.Left);
                var size = new RadSize(info.DefaultLayoutSlot.Width, info.DefaultLayoutSlot.Height);
                var ellipsePosiotion = PieSeries.CalculateLabelRect(this.center, size, dataPoint, radius + margin + dataPoint.OffsetFromCenter * radius, -margin);

                ellipsePosiotion = ChartSmartLabelsStrategy.Align(ellipsePosiotion, this.plotAreaClipCache, this.horizontalZoomRange, this.verticalZoomRange);
                info.FinalLayoutSlot = ellipsePosiotion;
            }
        }

        /// <summary>
        /// Outside layout. The steps are: initial ring slots, the four-way split, restacking the
        /// top and bottom center groups, fitting the side columns around all center labels, and
        /// finally moving center stacks away when they still overlap a side column. That last step
        /// re-fits the side column concerned.
        /// </summary>
        private void CalculateLabelsPositionsOutside(IList<ChartSeriesLabelPositionInfo> labelPositionInfos)
        {
            EnsureFinalSlotsAreOutsideSlots(labelPositionInfos);

            List<PieLabelInfo> topLabels, rightLabels, bottomLabels, leftLabels;
            SplitLabels(labelPositionInfos, out topLabels, out rightLabels, out bottomLabels, out leftLabels);

            List<PieLabelInfo> leftTopLabels, rightTopLabels;
            HandleCenterLabels(topLabels, out leftTopLabels, out rightTopLabels, true);

            List<PieLabelInfo> leftBottomLabels, rightBottomLabels;
            HandleCenterLabels(bottomLabels, out leftBottomLabels, out rightBottomLabels, false);

            // Every center label, top and bottom, is passed as an obstacle that side labels must
            // avoid.
            var allCenterLabels = topLabels.Select(t => t.Info).Union(bottomLabels.Select(t => t.Info)).ToList();

            HandleSideLabels(rightLabels, allCenterLabels, true, this.plotAreaClipCache.Y, this.plotAreaClipCache.Bottom);
            HandleSideLabels(leftLabels, allCenterLabels, false, this.plotAreaClipCache.Y, this.plotAreaClipCache.Bottom);

            // The same left-top list is passed both as the stack to move and as the top bound, so
            // the bound is measured after the move.
            MoveCenterLabelsToMakeSpaceForSideLabels(leftLabels, leftTopLabels, PieChartLabelsDirectionHelper.TopLeft, leftTopLabels, leftBottomLabels);
            MoveCenterLabelsToMakeSpaceForSideLabels(rightLabels, rightTopLabels, PieChartLabelsDirectionHelper.TopRight, rightTopLabels, rightBottomLabels);
            MoveCenterLabelsToMakeSpaceForSideLabels(leftLabels, leftBottomLabels, PieChartLabelsDirectionHelper.BottomLeft, leftTopLabels, leftBottomLabels);
            MoveCenterLabelsToMakeSpaceForSideLabels(rightLabels, rightBottomLabels, PieChartLabelsDirectionHelper.BottomRight, rightTopLabels, rightBottomLabels);
        }

        /// <summary>
        /// Splits a center group by IsRightSide and orders each half by angle (descending for
        /// right-top and left-bottom, ascending for the other two). Index 0 is the first label
        /// stacked. The halves are always produced, even when the group is left untouched.
        /// </summary>
        private void HandleCenterLabels(List<PieLabelInfo> centerLabels, out List<PieLabelInfo> leftLabels, out List<PieLabelInfo> rightLabels, bool areTopLabels)
        {
            if (areTopLabels)
            {
                rightLabels = centerLabels.Where(t => IsRightSide(t.Angle)).OrderByDescending(t => t.Angle).ToList();
                leftLabels = centerLabels.Where(t => !IsRightSide(t.Angle)).OrderBy(t => t.Angle).ToList();
            }
            else
            {
                rightLabels = centerLabels.Where(t => IsRightSide(t.Angle)).OrderBy(t => t.Angle).ToList();
                leftLabels = centerLabels.Where(t => !IsRightSide(t.Angle)).OrderByDescending(t => t.Angle).ToList();
            }

            // If no member overlapped another label initially, the ring slots are kept and the
            // restacking below is skipped.
            if (!centerLabels.Any(t => t.DumbOutsideSlotIntersectsOtherDumbOutsideSlots))
            {
                return;
            }

            PieChartLabelsDirectionHelper leftDirection = areTopLabels ? PieChartLabelsDirectionHelper.TopLeft : PieChartLabelsDirectionHelper.BottomLeft;
            PieChartLabelsDirectionHelper rightDirection = areTopLabels ? PieChartLabelsDirectionHelper.TopRight : PieChartLabelsDirectionHelper.BottomRight;

            if (rightLabels.Any(t => t.DumbOutsideSlotIntersectsOtherDumbOutsideSlots))
            {
                CalculateCenterLabelsPositions(rightLabels, rightDirection);
            }

            if (leftLabels.Any(t => t.DumbOutsideSlotIntersectsOtherDumbOutsideSlots))
            {
                CalculateCenterLabelsPositions(leftLabels, leftDirection);
            }

            // Stacks are balanced in both directions: labels from the end of the left stack may
            // move onto the right one, then the reverse.
            TryToEvenCenterLabelsStacks(leftLabels, rightLabels, rightDirection);
            TryToEvenCenterLabelsStacks(rightLabels, leftLabels, leftDirection);

            HandleCenterLabelsThatAreOutsidePlotArea(leftLabels, rightLabels, areTopLabels);
            AlignCenterLabelsToPlotAreaHorizontally(leftLabels, rightLabels, areTopLabels);
        }

        /// <summary>
        /// If a stack's last, outermost label ends above Y 0 (top group) or below the clip's bottom
        /// (bottom group), that stack is realigned vertically. The lambdas put a left label's right
        /// edge 1 unit right of the ray crossing, and a right label's left edge 1 unit left of it.
        /// </summary>
        private void HandleCenterLabelsThatAreOutsidePlotArea(List<PieLabelInfo> leftLabels, List<PieLabelInfo> rightLabels, bool topLabels)
        {
            if ((topLabels && leftLabels.Count > 0 && leftLabels[leftLabels.Count - 1].Info.FinalLayoutSlot.Y < 0)
                || (!topLabels && leftLabels.Count > 0 && this.plotAreaClipCache.Bottom < leftLabels[leftLabels.Count - 1].Info.FinalLayoutSlot.Bottom))
            {
                this.AlignCenterLabelsToPlotAreaVertically(leftLabels, topLabels, (x, width) => x - width + 1);
            }

            if ((topLabels && rightLabels.Count > 0 && rightLabels[rightLabels.Count - 1].Info.FinalLayoutSlot.Y < 0)
                || (!topLabels && rightLabels.Count > 0 && this.plotAreaClipCache.Bottom < rightLabels[rightLabels.Count - 1].Info.FinalLayoutSlot.Bottom))
            {
                this.AlignCenterLabelsToPlotAreaVertically(rightLabels, topLabels, (x, width) => x - 1);
            }
        }

        /// <summary>
        /// Sorts the side labels top to bottom, as in SplitLabels. OverlapResolver then spreads
        /// their tops between the given Y limits, and CalculateBestSlots sets X so each label
        /// clears the pie and the already positioned labels. The input list keeps its order.
        /// </summary>
        private void HandleSideLabels(List<PieLabelInfo> labels, List<ChartSeriesLabelPositionInfo> positionedLabels, bool areRightLabels, double plotAreaClipY, double plotAreaClipBottom)
        {
            List<PieLabelInfo> orderdLabels;

            if (areRightLabels)
            {
                orderdLabels = labels.OrderBy(t => t.Angle >= 270 ? t.Angle - 360 : t.Angle).ToList();
            }
            else
            {
                orderdLabels = labels.OrderByDescending(t => t.Angle).ToList();
            }

            var slots = new List<OverlapResolver.PositionLengthTuple>();
            foreach (var label in orderdLabels)
            {
                var slot = new OverlapResolver.PositionLengthTuple(label.Info.FinalLayoutSlot.Y, label.Info.FinalLayoutSlot.Height);
                slots.Add(slot);
            }

            var resolved1 = OverlapResolver.ResolveConflictsByCenteringConflictGroups(slots, plotAreaClipY, plotAreaClipBottom);
            this.CalculateBestSlots(orderdLabels, resolved1, positionedLabels, areRightLabels);
        }

        /// <summary>
        /// Measures how far a center stack intrudes on a side column. For top stacks this is the
        /// center's bottom minus the side's top, capped by the room above the center stack; bottom
        /// stacks use the mirror. Example: center 30..90, side top 70 and clip Y 0 give min(20, 30)
        /// = 20, so the stack moves up by 20.
        /// </summary>
        private void MoveCenterLabelsToMakeSpaceForSideLabels(List<PieLabelInfo> sideLabels, List<PieLabelInfo> centerLabels, PieChartLabelsDirectionHelper direction, List<PieLabelInfo> topLabels, List<PieLabelInfo> bottomLabels)
        {
            if (sideLabels.Count == 0 || centerLabels.Count == 0)
            {
                return;
            }

            RadRect centerWrapperRect = GetLabelsWrapperRect(centerLabels);
            RadRect sideWrapperRect = GetLabelsWrapperRect(sideLabels);

            var intersectionAmount = double.NaN;
            if (direction == PieChartLabelsDirectionHelper.TopLeft || direction == PieChartLabelsDirectionHelper.TopRight)
            {
                intersectionAmount = Math.Min(centerWrapperRect.Bottom - sideWrapperRect.Y, centerWrapperRect.Y - this.plotAreaClipCache.Y);
            }
            else
            {
                intersectionAmount = Math.Min(sideWrapperRect.Bottom - centerWrapperRect.Y, this.plotAreaClipCache.Bottom - centerWrapperRect.Bottom);
            }

            if (0 < intersectionAmount)
            {
                MoveCenterLabelsToMakeSpaceForSideLabels(centerLabels, sideLabels, intersectionAmount, centerWrapperRect.Y, centerWrapperRect.Bottom, direction, topLabels, bottomLabels);
            }
        }

        /// <summary>
        /// Shifts every center label by the offset, up for top directions and down otherwise. The
        /// side column is then re-fitted between the bottom of the top stack and the top of the
        /// bottom stack, falling back to the clip's edges when a stack is empty. The shifted center
        /// labels are the only obstacles.
        /// </summary>
        private void MoveCenterLabelsToMakeSpaceForSideLabels(List<PieLabelInfo> centerLabels, List<PieLabelInfo> sideLabels, double centerLabelsOffset, double centerLabelsTop, double centerLabelsBottom, PieChartLabelsDirectionHelper direction, List<PieLabelInfo> topLabels, List<PieLabelInfo> bottomLabels)
        {
            var verticalDifferenceCoeff = direction == PieChartLabelsDirectionHelper.TopLeft ||
                direction == PieChartLabelsDirectionHelper.TopRight
                ? -1
                : 1;
            foreach (var label in centerLabels)
            {
                var position = label.Info.FinalLayoutSlot;
                label.Info.FinalLayoutSlot = new RadRect(position.X, position.Y + verticalDifferenceCoeff * centerLabelsOffset, position.Width, position.Height);
            }

            centerLabelsBottom += verticalDifferenceCoeff * centerLabelsOffset;
            centerLabelsTop += verticalDifferenceCoeff * centerLabelsOffset;

            var topLabelsBounds = GetLabelsWrapperRect(topLabels);
            var bottomLabelsBounds = GetLabelsWrapperRect(bottomLabels);

            // A NaN bound means the stack is empty, so the clip's edge is the limit instead.
            double topBorderLimit = double.IsNaN(topLabelsBounds.Bottom) ? this.plotAreaClipCache.Y : topLabelsBounds.Bottom;
            double bottomBCoreBoundsorderLimit = double.IsNaN(bottomLabelsBounds.Y) ? this.plotAreaClipCache.Bottom : bottomLabelsBounds.Y;

            var isRightSide = direction == PieChartLabelsDirectionHelper.TopRight || direction == PieChartLabelsDirectionHelper.BottomRight;

            this.HandleSideLabels(sideLabels, centerLabels.Select(t => t.Info).ToList(), isRightSide, topBorderLimit, bottomBCoreBoundsorderLimit);
        }

        /// <summary>
        /// For each label, X starts margin units (at least 2) beside its arc end point, and Y comes
        /// from the resolved tops. X is then pushed past the pie ellipse's crossing at the label's
        /// nearer edge: at least p2.X on the right, or at most p.X minus the width on the left. A
        /// NaN crossing is ignored. CalculateBestSlot does the final search.
        /// </summary>
        private void CalculateBestSlots(List<PieLabelInfo> labels, List<double> positions, List<ChartSeriesLabelPositionInfo> positionedLabels, bool areRightLabels)
        {
            for (int i = 0; i < labels.Count; i++)
            {
                RadRect position = labels[i].Info.FinalLayoutSlot;
                var pie = (PieSeries)labels[i].Info.DataPoint.Presenter;
                Point arcEndpoint = pie.GetArcEndPoint((PieDataPoint)labels[i].Info.DataPoint);
                double margin = Math.Max(2d, Math.Abs(labels[i].Info.DefaultMargin.Left));
                double left = areRightLabels ? arcEndpoint.X + margin : arcEndpoint.X - margin - position.Width;
                double top = positions[i];

                double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                double radius = diameter / 2;
                var ellipse = new Rect(this.center.X - radius, this.center.Y - radius, 2 * radius, 2 * radius);

                Point p, p2;
                var yIntersection = IsTopSide(labels[i].Angle) ? top + position.Height : top;
                RadLine.IntersectionPointOnEllipse(ellipse, new Point(position.X, yIntersection), new Point(position.Right, yIntersection), out p, out p2);
                if (areRightLabels && !double.IsNaN(p2.X))
                {
                    left = Math.Max(left, p2.X);
                }

                if (!areRightLabels && !double.IsNaN(p.X))
                {
                    left = Math.Min(left, p.X - position.Width);
                }

                this.CalculateBestSlot(labels[i].Info, left, top, areRightLabels, positionedLabels);
            }
        }

        /// <summary>
        /// Tries up to 100 aligned rectangles, shifting outward one unit per try (right for right
        /// labels, left for left ones). The first that intersects none of positionedLabels wins. If
        /// all fail, the raw (x, y) slot is used without Align.
        /// </summary>
        private void CalculateBestSlot(ChartSeriesLabelPositionInfo info, double x, double y, bool rightLabels, List<ChartSeriesLabelPositionInfo> positionedLabels)
        {
            for (int j = 0; j < 100; j++)
            {
                double difference = rightLabels ? j : -j;
                var rect = new RadRect(x + difference, y, info.FinalLayoutSlot.Width, info.FinalLayoutSlot.Height);
                rect = ChartSmartLabelsStrategy.Align(rect, this.plotAreaClipCache, this.horizontalZoomRange, this.verticalZoomRange);
                if (!ChartSmartLabelsStrategy.IntersectsPreviousLabels(rect, positionedLabels, positionedLabels.Count))
                {
                    info.FinalLayoutSlot = rect;
                    return;
                }
            }

			info.FinalLayoutSlot = new RadRect(x, y, info.FinalLayoutSlot.Width, info.FinalLayoutSlot.Height);
		}

        /// <summary>
        /// Moves labels from the end of stack1 onto stack2 while stack2 stays no taller than
        /// stack1. Each moved label is stacked past stack2's last label with
        /// FindPositionForCenterLabel. The loop stops at the first label that would overshoot or
        /// for which no position is found.
        /// </summary>
        private void TryToEvenCenterLabelsStacks(List<PieLabelInfo> stack1, List<PieLabelInfo> stack2, PieChartLabelsDirectionHelper direction)
        {
            bool fillFromTop = direction == PieChartLabelsDirectionHelper.TopLeft
                || direction == PieChartLabelsDirectionHelper.TopRight;

            for (int i = stack1.Count - 1; i >= 0; i--)
            {
                var label = stack1[i];
                RadRect group1Wrapper = GetLabelsWrapperRect(stack1);
                RadRect group2Wrapper = GetLabelsWrapperRect(stack2);

                double currentTop = fillFromTop ? group2Wrapper.Y : group2Wrapper.Bottom;
                // With stack2 empty, its wrapper is NaN, so neither height test can break the
                // loop.
                if (fillFromTop && currentTop - label.Info.FinalLayoutSlot.Height < group1Wrapper.Y)
                {
                    break;
                }

                if (!fillFromTop && group1Wrapper.Bottom < currentTop + label.Info.FinalLayoutSlot.Height)
                {
                    break;
                }

                // An empty stack2 has no edge to stack against. The first moved label starts just
                // outside the pie: above its top by margin and height, or below it using half the
                // chart's available height plus the radius and margin.
                if (stack2.Count == 0)
                {
                    var pie = (PieSeries)label.Info.DataPoint.Presenter;
                    double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                    double radius = diameter / 2;
                    double margin = Math.Max(2, Math.Abs(label.Info.DefaultMargin.Left));

                    if (fillFromTop)
                    {
                        currentTop = this.center.Y - radius - margin;
                        currentTop -= label.Info.FinalLayoutSlot.Height;
                    }
                    else
                    {
                        currentTop = pie.Chart.availableSize.Height / 2 + radius + margin;
                    }
                }

                ChartSeriesLabelPositionInfo previousInfo = null;
                if (stack2.Count > 0)
                {
                    previousInfo = stack2[stack2.Count - 1].Info;
                }

                var result = FindPositionForCenterLabel(label, previousInfo, direction, ref currentTop);
                
                if (result == null)
                {
                    break;
                }

                stack1.RemoveAt(i);
                stack2.Add(label);
                label.Info.FinalLayoutSlot = result.Value;
            }
        }

        /// <summary>
        /// Pulls a stack that spills past the clip back inside. First the whole stack shifts toward
        /// the pie, by at most the gap between its first label and the pie edge. Any remaining
        /// excess is absorbed by re-placing labels from the first one outward along the rays
        /// through their arc end points, each a label height further along. Once the heights placed
        /// reach the remaining excess, the rest of the labels simply move by that amount.
        /// </summary>
        private void AlignCenterLabelsToPlotAreaVertically(List<PieLabelInfo> labels, bool areTopLabels, Func<double, double, double> getLeft)
        {
            double min;
            if (!areTopLabels)
            {
                // min is how far the outermost label exceeds the clip. A value of zero or less
                // means the stack already fits.
                min = labels[labels.Count - 1].Info.FinalLayoutSlot.Bottom - this.plotAreaClipCache.Bottom;
            }
            else
            {
                min = this.plotAreaClipCache.Y - labels[labels.Count - 1].Info.FinalLayoutSlot.Y;
            }

            double offsetFromMaxLocation = 0;
            int direction = areTopLabels ? 1 : -1;
            if (0 < min)
            {
                var pie = (PieSeries)labels[0].Info.DataPoint.Presenter;
                double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                double radius = diameter / 2;
                double centerVerical = this.center.Y - radius;
                
                // The gap between the innermost label and the pie edge: the pie top minus the
                // label's bottom for top stacks, or the label's top minus the pie bottom for
                // bottom stacks.
                offsetFromMaxLocation = areTopLabels
                    ? centerVerical - labels[0].Info.FinalLayoutSlot.Bottom
                    : labels[0].Info.FinalLayoutSlot.Y - centerVerical - 2 * radius;
                offsetFromMaxLocation = Math.Min(offsetFromMaxLocation, min);
                foreach (var info in labels)
                {
                    info.Info.FinalLayoutSlot = new RadRect(info.Info.FinalLayoutSlot.X, info.Info.FinalLayoutSlot.Y + direction * offsetFromMaxLocation, info.Info.FinalLayoutSlot.Width, info.Info.FinalLayoutSlot.Height);
                }

                min -= offsetFromMaxLocation;
            }

            offsetFromMaxLocation = 0;
            {
                var position = labels[0].Info.FinalLayoutSlot;
                var arcEndpoint = ((PieSeries)labels[0].Info.DataPoint.Presenter).GetArcEndPoint((PieDataPoint)labels[0].Info.DataPoint);

            	double y = arcEndpoint.Y;
                // Top stacks are re-placed starting 4 units below the first end point, one height
                // lower each time. Bottom stacks start 4 units plus a height above it, one height
                // higher each time.
                y = areTopLabels ? y + 4 : y - 4 - position.Height;

                for (int i = 0; i < labels.Count; i++)
                {
                    position = labels[i].Info.FinalLayoutSlot;
                    // Example with a remaining excess of 30 and heights of 20: labels 0 and 1 are
                    // re-placed (sum 40), then label 2 onward just move by 40. With an excess of
                    // 0, every label moves by 0.
                    if (min <= offsetFromMaxLocation)
                    {
                        labels[i].Info.FinalLayoutSlot = new RadRect(position.X, position.Y + direction * offsetFromMaxLocation, position.Width, position.Height);
						continue;
                    }

                    arcEndpoint = ((PieSeries)labels[i].Info.DataPoint.Presenter).GetArcEndPoint((PieDataPoint)labels[i].Info.DataPoint);

                    // Crosses the horizontal line at y with the ray from the center through the
                    // label's end point. With no crossing, the label keeps its X.
                    Point? result = RadLine.FindLinesIntersection(new Point(0, y), new Point(1, y), this.center, arcEndpoint);
                    double left = position.X;
                    if (result.HasValue)
                    {
                        left = getLeft(result.Value.X, position.Width);
                    }

                    labels[i].Info.FinalLayoutSlot = new RadRect(left, y, position.Width, position.Height);
                    y = areTopLabels ? y + position.Height : y - position.Height;
                    offsetFromMaxLocation += position.Height;
                }
            }
        }

        /// <summary>
        /// Adjusts only labels reaching past the pie's vertical extent (tops at or above the pie
        /// top, or bottoms at or below the pie bottom). On the left, each right edge is raised to
        /// at least its width past clip.X and at least the previous adjusted edge, then capped at
        /// the last label's end point X. Example: right edges 100 and 90 with widths 50 become 100
        /// and 100.
        /// </summary>
        private void AlignCenterLabelsToPlotAreaHorizontally(List<PieLabelInfo> leftLabels, List<PieLabelInfo> rightLabels, bool areTopLabels)
        {
            double top = double.NaN;
            double bottomBoundOfSomeLabel = double.NaN;
            double maximumLeft = center.X;
            if (0 < leftLabels.Count)
            {
                var pie = (PieSeries)leftLabels[0].Info.DataPoint.Presenter;
                double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                double radius = diameter / 2;
                top = this.center.Y - radius;
                bottomBoundOfSomeLabel = this.center.Y + radius;
                var arcEndpoint = pie.GetArcEndPoint((PieDataPoint)leftLabels[leftLabels.Count - 1].Info.DataPoint);
                maximumLeft = arcEndpoint.X;
            }

            double left = double.NaN;
            for (int i = 0; i < leftLabels.Count; i++)
            {
                if (areTopLabels && top < leftLabels[i].Info.FinalLayoutSlot.Y)
                {
                    continue;
                }
                else if (!areTopLabels && leftLabels[i].Info.FinalLayoutSlot.Bottom < bottomBoundOfSomeLabel)
                {
                    continue;
                }

                double currentLeft = leftLabels[i].Info.FinalLayoutSlot.Right;
                currentLeft = Math.Max(currentLeft, leftLabels[i].Info.FinalLayoutSlot.Width + this.plotAreaClipCache.X);
                if (!double.IsNaN(left))
                {
                    currentLeft = Math.Max(currentLeft, left);
                }

                currentLeft = Math.Min(currentLeft, maximumLeft);

                var position = leftLabels[i].Info.FinalLayoutSlot;
                leftLabels[i].Info.FinalLayoutSlot = new RadRect(currentLeft - position.Width, position.Y, position.Width, position.Height);
                left = currentLeft;
            }

            double minimumRight = this.center.X;
            if (0 < rightLabels.Count)
            {
                var pie = (PieSeries)rightLabels[0].Info.DataPoint.Presenter;
                double diameter = Math.Min(this.plotAreaClipCache.Width, this.plotAreaClipCache.Height) * pie.RadiusFactor;
                double radius = diameter / 2;
                top = this.center.Y - radius;
                bottomBoundOfSomeLabel = this.center.Y + radius;
                var arcEndpoint = pie.GetArcEndPoint((PieDataPoint)rightLabels[rightLabels.Count - 1].Info.DataPoint);
                minimumRight = arcEndpoint.X;
            }

            double right = double.NaN;
            for (int i = 0; i < rightLabels.Count; i++)
            {
                if (areTopLabels && top < rightLabels[i].Info.FinalLayoutSlot.Y)
                {
                    continue;
                }
                else if (!areTopLabels && rightLabels[i].Info.FinalLayoutSlot.Bottom < bottomBoundOfSomeLabel)
                {
                    continue;
                }

                double currentRight = rightLabels[i].Info.FinalLayoutSlot.X;
                // Mirror for the right stack: each left edge is kept so the label fits before the
                // clip's right edge and does not go right of the previous adjusted edge. It never
                // goes left of the last right label's end point X.
                currentRight = Math.Min(currentRight, this.plotAreaClipCache.Right - rightLabels[i].Info.FinalLayoutSlot.Width);
                if (!double.IsNaN(right))
                {
                    currentRight = Math.Min(currentRight, right);
                }

                currentRight = Math.Max(currentRight, minimumRight);
                var position = rightLabels[i].Info.FinalLayoutSlot;
                rightLabels[i].Info.FinalLayoutSlot = new RadRect(currentRight, position.Y, position.Width, position.Height);
                right = currentRight;
            }
        }

        #endregion
    }
}
