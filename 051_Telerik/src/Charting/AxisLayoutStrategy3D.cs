/*
 * Places 3D axis tick marks and labels in 2D screen space. TickLength and the instance
 * GetTickEndPoint turn a tick's start point and angle into an end point. GetLabelRect takes a
 * label's base point and the axis tick direction, then picks which corner or edge midpoint of the
 * label's desired size touches that point. For diagonal directions the choice also depends on the
 * axis screen angle, which GetLabelRect first folds to at most 180 degrees.
 */
using System;
using System.Linq;
using System.Windows;

namespace Telerik.Charting
{
    internal class AxisLayoutStrategy3D
    {
        private double tickLength;
   
        internal double TickLength
        {
            get { return this.tickLength; }
            set
            {
                if (this.tickLength != value)
                {
                    // Negative lengths are stored as 0, so a tick is never drawn backwards from
                    // its start point.
                    this.tickLength = Math.Max(0, value);
                }
            }
        }

        internal static RadRect GetLabelRect(AxisLabelModel3D label, AxisPresentation3D axisPresentation)
        {
            double angle = axisPresentation.axisScreenAngle;

            // Angles above 180 lose a half turn, e.g. 270 becomes 90, so the 45 and 135 thresholds
            // in GetLabelTopLeftPoint see one value for an axis and its reversed direction.
            if (angle > 180)
            {
                angle -= 180;
            }

            // The label's BasePoint serves as the tick end point the label must touch; the
            // returned rect keeps the label's desired size unchanged.
            RadPoint labelTopLeftPoint = AxisLayoutStrategy3D.GetLabelTopLeftPoint(label.BasePoint, axisPresentation.TickDirection, angle,
                    label.DesiredSize.Width, label.DesiredSize.Height);
            RadRect rect = new RadRect(labelTopLeftPoint.X, labelTopLeftPoint.Y, label.DesiredSize.Width, label.DesiredSize.Height);
            return rect;
        }

        internal static RadPoint GetTickEndPoint(RadPoint tickStartPoint, double tickAngle, double tickLength)
        {
            RadPoint point = RadMath3D.Rotate(tickLength, tickAngle);
            // The rotated offset's Y is subtracted because screen Y grows downward, so a positive
            // vertical component moves the end point up.
            RadPoint resultPoint = new RadPoint(tickStartPoint.X + point.X, tickStartPoint.Y - point.Y);

            return resultPoint;
        }

        internal RadPoint GetTickEndPoint(RadPoint tickStartPoint, double tickAngle)
        {
            // Uses the stored length, which the TickLength setter has already clamped to zero or
            // more.
            return AxisLayoutStrategy3D.GetTickEndPoint(tickStartPoint, tickAngle, this.tickLength);
        }

        private static RadPoint GetLabelTopLeftPoint(RadPoint tickEndPoint, AxisTickDirection3D tickDirection, double axisScreenAngle, double desiredWidth, double desiredHeight)
        {
            RadPoint labelTopLeftPoint = new RadPoint();
            AxisTickDirection3D direction = tickDirection;
            // Each case anchors the label on the side the tick points to; e.g. Left with a 40x20
            // label and point (100,50) gives top-left (60,40), putting the label's right-edge
            // midpoint on the point.
            switch (direction)
            {
                case AxisTickDirection3D.Left:
                    labelTopLeftPoint = new RadPoint(tickEndPoint.X - desiredWidth, tickEndPoint.Y - desiredHeight / 2);
                    break;
                case AxisTickDirection3D.Up:
                    labelTopLeftPoint = new RadPoint(tickEndPoint.X - desiredWidth / 2, tickEndPoint.Y - desiredHeight);
                    break;
                case AxisTickDirection3D.Right:
                    labelTopLeftPoint = new RadPoint(tickEndPoint.X, tickEndPoint.Y - desiredHeight / 2);
                    break;
                case AxisTickDirection3D.Down:
                    labelTopLeftPoint = new RadPoint(tickEndPoint.X - desiredWidth / 2, tickEndPoint.Y);
                    break;
                case AxisTickDirection3D.LeftUp:
                    // For LeftUp, a folded angle up to 45 puts the label's bottom-right corner on
                    // the point; steeper axes centre its right edge there instead.
                    if (axisScreenAngle <= 45)
                    {
                        labelTopLeftPoint = new RadPoint(
                            tickEndPoint.X - desiredWidth,
                            tickEndPoint.Y - desiredHeight);
                    }
                    else
                    {
                        labelTopLeftPoint = new RadPoint(
                            tickEndPoint.X - desiredWidth,
                            tickEndPoint.Y - desiredHeight / 2);
                    }
                    break;
                case AxisTickDirection3D.UpRight:
                    // For UpRight, a folded angle up to 135 centres the label's left edge on the
                    // point; beyond that its bottom-left corner sits there.
                    if (axisScreenAngle <= 135)
                    {
                        labelTopLeftPoint = new RadPoint(
                                    tickEndPoint.X,
                                    tickEndPoint.Y - desiredHeight / 2);
                    }
                    else
                    {
                        labelTopLeftPoint = new RadPoint(
                                    tickEndPoint.X,
                                    tickEndPoint.Y - desiredHeight);
                    }
                    break;
                case AxisTickDirection3D.RightDown:
                    // For RightDown, a folded angle up to 45 puts the label's top-left corner on
                    // the point; otherwise its left edge is centred there.
                    if (axisScreenAngle <= 45)
                    {
                        labelTopLeftPoint = new RadPoint(
                                    tickEndPoint.X,
                                    tickEndPoint.Y);
                    }
                    else
                    {
                        labelTopLeftPoint = new RadPoint(
                                    tickEndPoint.X,
                                    tickEndPoint.Y - desiredHeight / 2);
                    }
                    break;
                case AxisTickDirection3D.DownLeft:
                    // For DownLeft, a folded angle up to 135 centres the label's right edge on the
                    // point; beyond that its top-right corner sits there.
                    if (axisScreenAngle <= 135)
                    {
                        labelTopLeftPoint = new RadPoint(
                                    tickEndPoint.X - desiredWidth,
                                    tickEndPoint.Y - desiredHeight / 2);
                    }
                    else
                    {
                        labelTopLeftPoint = new RadPoint(
                                    tickEndPoint.X - desiredWidth,
                                    tickEndPoint.Y);
                    }
                    break;
                default:
                    // Any direction value without a case here throws, so a new enum member needs
                    // its own placement branch.
                    throw new InvalidOperationException("Unrecognized type.");
            }

            return labelTopLeftPoint;
        }
    }
}
