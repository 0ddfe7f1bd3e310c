/*
 * Keeps an axis line as a pair of screen points plus the 3D points they come from, and lays out
 * that axis's ticks, labels and title in a 3D chart. When an AxisPresentation3D is constructed it
 * derives, from the 2D end points and the plot area center, the axis's screen angle, the outward
 * tick angle and a coarse tick direction. TryBuildNonOverlappingTicksAndLabels then fills the
 * shared ticks and labels lists and reports whether any two consecutive labels overlap. Update
 * places the title beyond the tick tips and beyond the farthest label, so the lists should be
 * built before it runs. The categorical subclass retries the build with wider label intervals
 * before calling the base Update.
 */
using System.Collections.Generic;

namespace Telerik.Charting
{
    /// <summary>
    /// Generic axis implementation as pair start/end points.
    /// </summary>
    internal class AxisLinePoints
    {
        /// <summary>
        /// The 2D points are used for screen angles and the displaced axis line; the 3D points are
        /// interpolated and then projected when tick and title positions are needed.
        /// </summary>
        internal AxisLinePoints(RadPoint startPoint, RadPoint endPoint, RadPoint3D startPoint3D, RadPoint3D endPoint3D)
        {
            this.StartPoint = startPoint;
            this.EndPoint = endPoint;
            this.StartPoint3D = startPoint3D;
            this.EndPoint3D = endPoint3D;
        }

        internal RadPoint StartPoint
        {
            get;
            private set;
        }

        internal RadPoint EndPoint
        {
            get;
            private set;
        }

        internal RadPoint3D StartPoint3D
        {
            get;
            private set;
        }

        internal RadPoint3D EndPoint3D
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// The axis presentation implements a template method for the update algorithm.
    /// First the axis is prepared (projected) and then child presentations are updated.
    /// </summary>
    internal abstract class AxisPresentation3D
    {
        /// <summary>
        /// Both lists are cleared and refilled by each build attempt; the labels list is read again
        /// by ComputeLabelOffset when the title is placed.
        /// </summary>
        internal List<AxisTickModel3D> ticks;
        internal List<AxisLabelModel3D> labels;

        /// <summary>
        /// Direction of the axis line on screen, measured from the start point to the end point;
        /// ComputeTitleAngle derives the title rotation from it.
        /// </summary>
        internal double axisScreenAngle;
        /// <summary>
        /// Direction from the plot area center to the axis midpoint, so tick tips, the displaced
        /// axis line and the title offsets all point away from the plot area.
        /// </summary>
        internal double tickScreenAngle;

        private ChartAxis3DModel axis;
        private AxisLinePoints axisLinePoints;
        private AxisUpdateContext3D updateContext;
        private AxisTickDirection3D tickDirection;

        /// <summary>
        /// The angles and the tick direction are computed once here, from the given 2D points and
        /// the context's plot area center.
        /// </summary>
        internal AxisPresentation3D(ChartAxis3DModel axis, AxisUpdateContext3D context, AxisLinePoints axisLinePoints, bool shouldDisplayAxis)
        {
            this.axis = axis;
            this.axisLinePoints = axisLinePoints;
            this.updateContext = context;
            this.ShouldDisplayAxis = shouldDisplayAxis;

            this.ticks = new List<AxisTickModel3D>();
            this.labels = new List<AxisLabelModel3D>();

            this.Title = new AxisTitleModel3D(this, axis.axisPresentations.Count);
            this.Title.Content = this.axis.Title;

            // Buckets the same center-to-midpoint angle that tickScreenAngle holds into one of
            // eight directions.
            this.tickDirection = ComputeTicksDirection(
                this.StartPoint, this.EndPoint, context.PlotAreaProjection.Center);

            this.axisScreenAngle = RadMath3D.GetScreenAngleInDegrees(this.StartPoint, this.EndPoint);
            RadPoint midAxisLinePoint = RadMath3D.GetPoint(this.StartPoint, this.EndPoint, 0.5);
            this.tickScreenAngle = RadMath3D.GetScreenAngleInDegrees(context.PlotAreaProjection.Center, midAxisLinePoint);
        }

        internal RadPoint StartPoint
        {
            get
            {
                return this.axisLinePoints.StartPoint;
            }
        }

        internal RadPoint EndPoint
        {
            get
            {
                return this.axisLinePoints.EndPoint;
            }
        }

        internal AxisTickDirection3D TickDirection
        {
            get
            {
                return this.tickDirection;
            }
        }

        internal AxisTitleModel3D Title
        {
            get;
            private set;
        }

        internal bool ShouldDisplayAxis
        {
            get;
            private set;
        }

        /// <summary>
        /// A hidden axis gets no title layout at all; the ticks and labels are left as they were.
        /// </summary>
        internal virtual void Update()
        {
            if (!this.axis.IsVisible)
            {
                return;
            }
            this.UpdateTitle();
        }

        /// <summary>
        /// Clearing first lets a caller retry with other settings without leftovers from an earlier
        /// attempt. When the axis is not displayed this returns true with empty lists.
        /// previousLayoutSlot starts as an all-NaN rectangle, which is what the first label is
        /// compared against.
        /// </summary>
        internal bool TryBuildNonOverlappingTicksAndLabels(bool allowOverlappingLabels)
        {
            this.ClearTicksAndLabels();

            if (!this.ShouldDisplayAxis)
            {
                return true;
            }

            bool ok = true;
            RadRect previousLayoutSlot = new RadRect(double.NaN, double.NaN, double.NaN, double.NaN);
            AxisLabelModel3D label = null;
            RadRect layoutSlot;
            bool intersects;

            // Every tick is kept, even a tick without a label; a tick that yields no label leaves
            // previousLayoutSlot unchanged, so the next label is compared with the last label that
            // was actually produced.
            foreach (AxisTickModel3D tick in this.axis.GenerateTicks(this))
            {
                this.ticks.Add(tick);

                label = this.axis.TryGetLabel(tick, this);
                if (label != null)
                {
                    // Each label must be measured and arranged before its LayoutSlot is read in
                    // the overlap test.
                    label.Measure();
                    ChartAxis3DModel.ArrangeLabel(label, this);
                    this.labels.Add(label);

                    if (!allowOverlappingLabels)
                    {
                        layoutSlot = label.LayoutSlot;

                        intersects = RadMath3D.IntersectsWith(layoutSlot, previousLayoutSlot);
                        if (intersects)
                        {
                            ok = false;
                            // Stops at the first overlap, so the lists hold only the ticks and
                            // labels made up to this point; the caller's next attempt clears them.
                            break;
                        }

                        previousLayoutSlot = layoutSlot;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// normalizedValue 0 gives the start point, 1 the end point and 0.5 the midpoint.
        /// Interpolating in 3D before projecting keeps the result on the projected axis even when
        /// the projection is not linear.
        /// </summary>
        internal RadPoint GetTickPosition(double normalizedValue)
        {
            RadPoint3D position3D = RadMath3D.GetPoint(this.axisLinePoints.StartPoint3D, this.axisLinePoints.EndPoint3D, normalizedValue);
            RadPoint positiion2D = this.updateContext.Projector.Project(position3D);

            return positiion2D;
        }
        
        internal RadSize MeasureTitle()
        {
            return this.axis.MeasureLabel(this.Title);
        }

        internal abstract object TryGetLabelContent(AxisTickModel3D tick);

        /// <summary>
        /// Each of the four main directions owns a band of 15 degrees on either side, and the gaps
        /// between them map to the diagonals. For example, 10 gives Right, 50 gives UpRight, 100
        /// gives Up and 350 falls past 345, so it wraps back to Right.
        /// </summary>
        private static AxisTickDirection3D ComputeTicksDirection(RadPoint startPoint, RadPoint endPoint, RadPoint plotAreaCenter)
        {
            RadPoint midPoint = RadMath3D.GetPoint(startPoint, endPoint, 0.5);
            double screenAngle = RadMath3D.GetScreenAngleInDegrees(plotAreaCenter, midPoint);
            double gap = 15;
            if (screenAngle <= gap)
            {
                return AxisTickDirection3D.Right;
            }
            else if (screenAngle <= 90 - gap)
            {
                return AxisTickDirection3D.UpRight;
            }
            else if (screenAngle <= 90 + gap)
            {
                return AxisTickDirection3D.Up;
            }
            else if (screenAngle <= 180 - gap)
            {
                return AxisTickDirection3D.LeftUp;
            }
            else if (screenAngle <= 180 + gap)
            {
                return AxisTickDirection3D.Left;
            }
            else if (screenAngle <= 270 - gap)
            {
                return AxisTickDirection3D.DownLeft;
            }
            else if (screenAngle <= 270 + gap)
            {
                return AxisTickDirection3D.Down;
            }
            else if (screenAngle <= 360 - gap)
            {
                return AxisTickDirection3D.RightDown;
            }
            else
            {
                return AxisTickDirection3D.Right;
            }
        }

        /// <summary>
        /// Compares the four corners in the order (X,Y), (Right,Y), (Right,Bottom), (X,Bottom); the
        /// &gt;= tests give ties to the earlier corner.
        /// </summary>
        private static DistancePointTuple ComputeFarthestPointFromRectToLine(RadRect layoutSlot, RadLine line)
        {
            RadPoint p0 = new RadPoint(layoutSlot.X, layoutSlot.Y);
            RadPoint p1 = new RadPoint(layoutSlot.Right, layoutSlot.Y);
            RadPoint p2 = new RadPoint(layoutSlot.Right, layoutSlot.Bottom);
            RadPoint p3 = new RadPoint(layoutSlot.X, layoutSlot.Bottom);

            var d0 = RadMath3D.ComputeDistanceFromPointToLine(p0, line);
            var d1 = RadMath3D.ComputeDistanceFromPointToLine(p1, line);
            var d2 = RadMath3D.ComputeDistanceFromPointToLine(p2, line);
            var d3 = RadMath3D.ComputeDistanceFromPointToLine(p3, line);

            double distance;
            RadPoint farthestPoint;

            if (d0 >= d1 && d0 >= d2 && d0 >= d3)
            {
                distance = d0;
                farthestPoint = p0;
            }
            else if (d1 >= d0 && d1 >= d2 && d1 >= d3)
            {
                distance = d1;
                farthestPoint = p1;
            }
            else if (d2 >= d0 && d2 >= d1 && d2 >= d3)
            {
                distance = d2;
                farthestPoint = p2;
            }
            else
            {
                distance = d3;
                farthestPoint = p3;
            }

            return new DistancePointTuple(distance, farthestPoint);
        }

        private void ClearTicksAndLabels()
        {
            this.ticks.Clear();
            this.labels.Clear();
        }

        private void UpdateTitle()
        {
            // Nothing is laid out when there is neither title content nor a title template.
            if (this.Title.Content == null && !this.axis.HasTitleTemplate)
            {
                return;
            }

            this.Title.Measure();

            // Measuring comes first because the angle, the height offset and the centering below
            // all read DesiredSize or Angle.
            double angle = this.ComputeTitleAngle();
            this.Title.Angle = angle;

            RadPoint3D midPoint3D = RadMath3D.GetPoint(this.axisLinePoints.StartPoint3D, this.axisLinePoints.EndPoint3D, 0.5);
            RadPoint midPoint2D = this.updateContext.Projector.Project(midPoint3D);

            RadPoint titleMidPoint = this.GetTitleMidPoint(midPoint2D);

            // Rotates half the title width to the title angle, then shifts the midpoint back by
            // that vector so that the arranged box is centered on the computed midpoint.
            RadPoint topLeft = RadMath3D.Rotate(this.Title.DesiredSize.Width / 2, angle);
            RadPoint titlePosition = new RadPoint(titleMidPoint.X - topLeft.X, titleMidPoint.Y + topLeft.Y);
            
            this.Title.Arrange(new RadRect(titlePosition.X, titlePosition.Y, this.Title.DesiredSize.Width, this.Title.DesiredSize.Height));
        }

        private double ComputeTitleAngle()
        {
            // make sure that the title is never upside down

            if (90 < this.axisScreenAngle && this.axisScreenAngle < 270)
            {
                // Screen angles strictly between 90 and 270 are turned by 180 degrees. For
                // example, 120 gives -60 and then 300, and 200 gives 20. The result therefore lies
                // in [0,90] or [270,360).
                double angle = this.axisScreenAngle - 180;
                if (angle < 0)
                {
                    angle += 360;
                }

                return angle;
            }

            return this.axisScreenAngle;
        }

        private RadPoint GetTitleMidPoint(RadPoint midAxisLinePoint)
        {
            // height offset - to avoid touching the axis

            RadPoint titleMidPoint = midAxisLinePoint;
            // A positive offset moves the title a full title height perpendicular to its own
            // direction, using Title.Angle + 90.
            double heightOffset = this.ComputeTitleHeightOffset(midAxisLinePoint);
            if (heightOffset > 0)
            {
                titleMidPoint = AxisLayoutStrategy3D.GetTickEndPoint(titleMidPoint, this.Title.Angle + 90, heightOffset);
            }

            // tick offset
            titleMidPoint = AxisLayoutStrategy3D.GetTickEndPoint(titleMidPoint, this.tickScreenAngle, this.axis.layoutStrategy.TickLength);

            // label offset
            RadPoint labelOffset = this.ComputeLabelOffset();
            // After the tick-length step, the label offset pushes the title past the outermost
            // label corner.
            titleMidPoint = new RadPoint(titleMidPoint.X + labelOffset.X, titleMidPoint.Y + labelOffset.Y);

            return titleMidPoint;
        }

        /// <summary>
        /// The center-to-midpoint angle is split into quadrants, and each quadrant tests the title
        /// angle, which ComputeTitleAngle keeps in [0,90] or [270,360). For example, with a tick
        /// angle of 45, a title angle of 30 gives the height, a title angle of 60 gives 0 and a
        /// title angle of 300 gives the height.
        /// </summary>
        private double ComputeTitleHeightOffset(RadPoint middleAxisLinePoint)
        {
            double tickScreenAngle = RadMath3D.GetScreenAngleInDegrees(this.updateContext.PlotAreaProjection.Center, middleAxisLinePoint);
            if (tickScreenAngle <= 90)
            {
                if (this.Title.Angle <= 90 && this.Title.Angle < tickScreenAngle)
                {
                    return this.Title.DesiredSize.Height;
                }
                else if (270 <= this.Title.Angle)
                {
                    return this.Title.DesiredSize.Height;
                }
                else
                {
                    return 0;
                }
            }
            else if (tickScreenAngle <= 180)
            {
                if (270 <= this.Title.Angle && tickScreenAngle < this.Title.Angle - 180)
                {
                    return this.Title.DesiredSize.Height;
                }
                else if (this.Title.Angle <= 90)
                {
                    return this.Title.DesiredSize.Height;
                }
                else
                {
                    return 0;
                }
            }
            else if (tickScreenAngle <= 270)
            {
                if (this.Title.Angle <= 90 && tickScreenAngle - 180 <= this.Title.Angle)
                {
                    return this.Title.DesiredSize.Height;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                if (270 <= this.Title.Angle && this.Title.Angle < tickScreenAngle)
                {
                    return this.Title.DesiredSize.Height;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Picks the label whose farthest corner lies farthest from the line through the tick tips,
        /// then returns the vector from that label's tick tip to that corner. The strict comparison
        /// against a starting distance of 0 means that when there are no labels, or every distance
        /// is 0, the result is RadPoint.Empty.
        /// </summary>
        private RadPoint ComputeLabelOffset()
        {
            RadLine displacedAxisLine = this.GetDisplacedAxisLine();
            DistancePointTuple tuple = default(DistancePointTuple);

            AxisLabelModel3D labelWithMaxDistance = null;
            foreach (AxisLabelModel3D label in this.labels)
            {
                var current = AxisPresentation3D.ComputeFarthestPointFromRectToLine(label.LayoutSlot, displacedAxisLine);
                if (tuple.distance < current.distance)
                {
                    tuple = current;
                    labelWithMaxDistance = label;
                }
            }

            if (labelWithMaxDistance == null)
            {
                return RadPoint.Empty;
            }

            // Take the relative label position and project the point on the axis
            double? nullableRelativeTickPosition = this.axis.TryComputeRelativePosition(labelWithMaxDistance.Tick.value);
            // This assumes the chosen label's tick value maps to a relative position, because
            // Value is read without a null check.
            RadPoint tickPosition = this.GetTickPosition(nullableRelativeTickPosition.Value);

            tickPosition = this.axis.layoutStrategy.GetTickEndPoint(tickPosition, this.tickScreenAngle);
            RadPoint labelOffset = new RadPoint(tuple.farthestPoint.X - tickPosition.X, tuple.farthestPoint.Y - tickPosition.Y);
            return labelOffset;
        }

        private RadLine GetDisplacedAxisLine()
        {
            // Moves both ends of the axis out along tickScreenAngle, so the line runs through the
            // tick tips that the label distances are measured from.
            RadPoint startPoint = this.axis.layoutStrategy.GetTickEndPoint(this.StartPoint, this.tickScreenAngle);
            RadPoint endPoint = this.axis.layoutStrategy.GetTickEndPoint(this.EndPoint, this.tickScreenAngle);

            return new RadLine(startPoint, endPoint);
        }

        private struct DistancePointTuple
        {
            internal double distance;
            internal RadPoint farthestPoint;

            internal DistancePointTuple(double distance, RadPoint farthestPoint)
            {
                this.distance = distance;
                this.farthestPoint = farthestPoint;
            }
        }
    }

    internal class CategoricalAxisPresentation3D : AxisPresentation3D
    {
        private CategoricalAxis3DModel axis;
        /// <summary>
        /// Update sets this before each build attempt, and TryGetLabelContent reads it for every
        /// tick.
        /// </summary>
        private int labelInterval;

        internal CategoricalAxisPresentation3D(CategoricalAxis3DModel axis, AxisUpdateContext3D context, AxisLinePoints axisLinePoints, bool shouldDisplayAxis)
            : base(axis, context, axisLinePoints, shouldDisplayAxis)
        {
            this.axis = axis;
        }

        internal override object TryGetLabelContent(AxisTickModel3D tick)
        {
            // Only ticks whose virtualIndex is a multiple of the interval get a label; an interval
            // of 3 labels indices 0, 3, 6 and so on. The interval must be nonzero here.
            if (tick.virtualIndex % this.labelInterval == 0)
            {
                return tick.value;
            }

            return null;
        }

        internal override void Update()
        {
            // Overlap is rejected only for a visible axis in SmartStep mode; in any other case the
            // first attempt is accepted.
            bool isSmartModeOn = this.axis.SmartLabelsMode == AxisSmartLabelsMode.SmartStep;
            bool allowOverlappingLabels = !axis.IsVisible || !isSmartModeOn;
            int categoriesCount = this.axis.categories.Count;

            // The interval starts at LabelInterval and grows by one on each attempt, with at most
            // one attempt per category. For example, if LabelInterval is 1 and intervals 1 and 2
            // overlap, interval 3 succeeds and every third category gets a label. If no attempt
            // succeeds, the last attempt's partial lists remain.
            for (int i = 0; i < categoriesCount; i++)
            {
                this.labelInterval = this.axis.LabelInterval + i;
                if (this.TryBuildNonOverlappingTicksAndLabels(allowOverlappingLabels))
                {
                    break;
                }
            }

            // Runs after the labels are final, because the title offset is measured from them.
            base.Update();
        }
    }
}
