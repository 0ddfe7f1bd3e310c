using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Charting
{
    /// <summary>
    /// A point of the chart's layout.
    /// </summary>
    public struct RadPoint
    {
        public static readonly RadPoint Empty = new RadPoint();

        public double X;
        public double Y;

        public RadPoint(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public Point ToPoint()
        {
            return new Point(this.X, this.Y);
        }

        public override string ToString()
        {
            return this.X + ", " + this.Y;
        }
    }

    /// <summary>
    /// A point of the 3D chart's space.
    /// </summary>
    public struct RadPoint3D
    {
        public double X;
        public double Y;
        public double Z;

        public RadPoint3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public Point3D ToPoint3D()
        {
            return new Point3D(this.X, this.Y, this.Z);
        }

        public static bool operator ==(RadPoint3D point1, RadPoint3D point2)
        {
            return point1.X == point2.X && point1.Y == point2.Y && point1.Z == point2.Z;
        }

        public static bool operator !=(RadPoint3D point1, RadPoint3D point2)
        {
            return !(point1 == point2);
        }

        public override bool Equals(object obj)
        {
            return obj is RadPoint3D && (RadPoint3D)obj == this;
        }

        public override int GetHashCode()
        {
            return this.X.GetHashCode() ^ this.Y.GetHashCode() ^ this.Z.GetHashCode();
        }

        public override string ToString()
        {
            return this.X + ", " + this.Y + ", " + this.Z;
        }
    }

    /// <summary>
    /// A size of the chart's layout; <see cref="Invalid"/> stands for "not measured".
    /// </summary>
    public struct RadSize
    {
        public static readonly RadSize Empty = new RadSize();
        public static readonly RadSize Invalid = new RadSize(-1, -1);

        public double Width;
        public double Height;

        public RadSize(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public static bool operator ==(RadSize size1, RadSize size2)
        {
            return size1.Width == size2.Width && size1.Height == size2.Height;
        }

        public static bool operator !=(RadSize size1, RadSize size2)
        {
            return !(size1 == size2);
        }

        public override bool Equals(object obj)
        {
            return obj is RadSize && (RadSize)obj == this;
        }

        public override int GetHashCode()
        {
            return this.Width.GetHashCode() ^ this.Height.GetHashCode();
        }
    }

    /// <summary>
    /// A rectangle of the chart's layout; <see cref="Invalid"/> (all NaN) stands for "not arranged".
    /// </summary>
    public struct RadRect
    {
        public static readonly RadRect Empty = new RadRect();
        public static readonly RadRect Invalid = new RadRect(double.NaN, double.NaN, double.NaN, double.NaN);

        public double X;
        public double Y;
        public double Width;
        public double Height;

        public RadRect(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public RadRect(double width, double height)
            : this(0, 0, width, height)
        {
        }

        public RadRect(RadPoint point1, RadPoint point2)
        {
            this.X = Math.Min(point1.X, point2.X);
            this.Y = Math.Min(point1.Y, point2.Y);
            this.Width = Math.Abs(point2.X - point1.X);
            this.Height = Math.Abs(point2.Y - point1.Y);
        }

        public RadRect(RadPoint location, RadSize size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public double Left
        {
            get { return this.X; }
        }

        public double Top
        {
            get { return this.Y; }
        }

        public double Right
        {
            get { return this.X + this.Width; }
        }

        public double Bottom
        {
            get { return this.Y + this.Height; }
        }

        public RadPoint Location
        {
            get { return new RadPoint(this.X, this.Y); }
        }

        public RadSize Size
        {
            get { return new RadSize(this.Width, this.Height); }
        }

        public RadPoint Center
        {
            get { return new RadPoint(this.X + this.Width / 2, this.Y + this.Height / 2); }
        }

        public static RadRect Round(RadRect rect)
        {
            return new RadRect(Math.Round(rect.X), Math.Round(rect.Y), Math.Round(rect.Width), Math.Round(rect.Height));
        }

        public bool Contains(double x, double y)
        {
            return x >= this.X && x <= this.Right && y >= this.Y && y <= this.Bottom;
        }

        public bool IntersectsWith(RadRect rect)
        {
            return rect.X <= this.Right && rect.Right >= this.X && rect.Y <= this.Bottom && rect.Bottom >= this.Y;
        }

        /// <summary>
        /// True when the rectangles overlap or lie within the tolerance of each other.
        /// </summary>
        public bool IntersectsWith(RadRect rect, double tolerance)
        {
            return rect.X <= this.Right + tolerance && rect.Right >= this.X - tolerance && rect.Y <= this.Bottom + tolerance && rect.Bottom >= this.Y - tolerance;
        }

        /// <summary>
        /// True when the segment from (x1, y1) to (x2, y2) touches the rectangle: an end inside it, or a crossing with
        /// one of its sides.
        /// </summary>
        internal bool IntersectsLineOptimized(double x1, double y1, double x2, double y2)
        {
            if (this.Contains(x1, y1) || this.Contains(x2, y2))
            {
                return true;
            }

            return RadLine.LinesIntersect(x1, y1, x2, y2, this.X, this.Y, this.Right, this.Y) ||
                   RadLine.LinesIntersect(x1, y1, x2, y2, this.Right, this.Y, this.Right, this.Bottom) ||
                   RadLine.LinesIntersect(x1, y1, x2, y2, this.Right, this.Bottom, this.X, this.Bottom) ||
                   RadLine.LinesIntersect(x1, y1, x2, y2, this.X, this.Bottom, this.X, this.Y);
        }

        /// <summary>
        /// The corners and the middles of the sides of the rectangle, clockwise from the top left corner.
        /// </summary>
        internal static List<Point> GenerateEightPositions(RadRect rect)
        {
            double centerX = rect.X + rect.Width / 2;
            double centerY = rect.Y + rect.Height / 2;
            return new List<Point>
            {
                new Point(rect.X, rect.Y),
                new Point(centerX, rect.Y),
                new Point(rect.Right, rect.Y),
                new Point(rect.Right, centerY),
                new Point(rect.Right, rect.Bottom),
                new Point(centerX, rect.Bottom),
                new Point(rect.X, rect.Bottom),
                new Point(rect.X, centerY)
            };
        }

        /// <summary>
        /// The middles of the sides of the rectangle, clockwise from the top.
        /// </summary>
        internal static List<Point> GenerateFourMiddlePositions(RadRect rect)
        {
            double centerX = rect.X + rect.Width / 2;
            double centerY = rect.Y + rect.Height / 2;
            return new List<Point>
            {
                new Point(centerX, rect.Y),
                new Point(rect.Right, centerY),
                new Point(centerX, rect.Bottom),
                new Point(rect.X, centerY)
            };
        }

        public Rect ToRect()
        {
            return new Rect(this.X, this.Y, Math.Max(0, this.Width), Math.Max(0, this.Height));
        }

        public static bool operator ==(RadRect rect1, RadRect rect2)
        {
            return rect1.X == rect2.X && rect1.Y == rect2.Y && rect1.Width == rect2.Width && rect1.Height == rect2.Height;
        }

        public static bool operator !=(RadRect rect1, RadRect rect2)
        {
            return !(rect1 == rect2);
        }

        public override bool Equals(object obj)
        {
            return obj is RadRect && (RadRect)obj == this;
        }

        public override int GetHashCode()
        {
            return this.X.GetHashCode() ^ this.Y.GetHashCode() ^ this.Width.GetHashCode() ^ this.Height.GetHashCode();
        }

        public override string ToString()
        {
            return this.X + ", " + this.Y + ", " + this.Width + ", " + this.Height;
        }
    }

    /// <summary>
    /// A line between two layout points.
    /// </summary>
    public struct RadLine
    {
        public double X1;
        public double Y1;
        public double X2;
        public double Y2;

        public RadLine(RadPoint point1, RadPoint point2)
        {
            this.X1 = point1.X;
            this.Y1 = point1.Y;
            this.X2 = point2.X;
            this.Y2 = point2.Y;
        }

        /// <summary>
        /// True when the segment from (x1, y1) to (x2, y2) meets the segment from (x3, y3) to (x4, y4).
        /// </summary>
        internal static bool LinesIntersect(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            double d1 = Cross(x3, y3, x4, y4, x1, y1);
            double d2 = Cross(x3, y3, x4, y4, x2, y2);
            double d3 = Cross(x1, y1, x2, y2, x3, y3);
            double d4 = Cross(x1, y1, x2, y2, x4, y4);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            {
                return true;
            }

            return (d1 == 0 && OnSegment(x3, y3, x4, y4, x1, y1)) || (d2 == 0 && OnSegment(x3, y3, x4, y4, x2, y2)) ||
                   (d3 == 0 && OnSegment(x1, y1, x2, y2, x3, y3)) || (d4 == 0 && OnSegment(x1, y1, x2, y2, x4, y4));
        }

        /// <summary>
        /// Where the line through the first two points meets the line through the other two; none for parallel lines.
        /// </summary>
        internal static Point? FindLinesIntersection(Point line1Start, Point line1End, Point line2Start, Point line2End)
        {
            double dx1 = line1End.X - line1Start.X;
            double dy1 = line1End.Y - line1Start.Y;
            double dx2 = line2End.X - line2Start.X;
            double dy2 = line2End.Y - line2Start.Y;
            double denominator = dx1 * dy2 - dy1 * dx2;
            if (denominator == 0)
            {
                return null;
            }

            double t = ((line2Start.X - line1Start.X) * dy2 - (line2Start.Y - line1Start.Y) * dx2) / denominator;
            return new Point(line1Start.X + t * dx1, line1Start.Y + t * dy1);
        }

        /// <summary>
        /// Where the line through the two points, prolonged both ways, meets the sides of the rectangle.
        /// </summary>
        internal static List<Point> IntersectionPointsOnRectangle_ForLinesProlonged(Point point1, Point point2, RadRect rect)
        {
            List<Point> result = new List<Point>();
            Point[] corners = { new Point(rect.X, rect.Y), new Point(rect.Right, rect.Y), new Point(rect.Right, rect.Bottom), new Point(rect.X, rect.Bottom) };
            for (int i = 0; i < 4; i++)
            {
                Point sideStart = corners[i];
                Point sideEnd = corners[(i + 1) % 4];
                Point? crossing = FindLinesIntersection(point1, point2, sideStart, sideEnd);
                if (crossing.HasValue &&
                    crossing.Value.X >= Math.Min(sideStart.X, sideEnd.X) - Epsilon && crossing.Value.X <= Math.Max(sideStart.X, sideEnd.X) + Epsilon &&
                    crossing.Value.Y >= Math.Min(sideStart.Y, sideEnd.Y) - Epsilon && crossing.Value.Y <= Math.Max(sideStart.Y, sideEnd.Y) + Epsilon &&
                    !result.Contains(crossing.Value))
                {
                    result.Add(crossing.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Where the line through the two points meets the ellipse inscribed in the rectangle, the point with the
        /// smaller X first; both NaN when the line misses the ellipse.
        /// </summary>
        internal static void IntersectionPointOnEllipse(Rect ellipseRect, Point point1, Point point2, out Point left, out Point right)
        {
            left = new Point(double.NaN, double.NaN);
            right = new Point(double.NaN, double.NaN);

            double a = ellipseRect.Width / 2;
            double b = ellipseRect.Height / 2;
            if (a <= 0 || b <= 0)
            {
                return;
            }

            double cx = ellipseRect.X + a;
            double cy = ellipseRect.Y + b;
            double x0 = (point1.X - cx) / a;
            double y0 = (point1.Y - cy) / b;
            double dx = (point2.X - point1.X) / a;
            double dy = (point2.Y - point1.Y) / b;

            double qa = dx * dx + dy * dy;
            double qb = 2 * (x0 * dx + y0 * dy);
            double qc = x0 * x0 + y0 * y0 - 1;
            double discriminant = qb * qb - 4 * qa * qc;
            if (qa == 0 || discriminant < 0)
            {
                return;
            }

            double root = Math.Sqrt(discriminant);
            double t1 = (-qb - root) / (2 * qa);
            double t2 = (-qb + root) / (2 * qa);
            Point first = new Point(point1.X + t1 * (point2.X - point1.X), point1.Y + t1 * (point2.Y - point1.Y));
            Point second = new Point(point1.X + t2 * (point2.X - point1.X), point1.Y + t2 * (point2.Y - point1.Y));
            if (first.X <= second.X)
            {
                left = first;
                right = second;
            }
            else
            {
                left = second;
                right = first;
            }
        }

        private const double Epsilon = 1e-9;

        private static double Cross(double ax, double ay, double bx, double by, double px, double py)
        {
            return (bx - ax) * (py - ay) - (by - ay) * (px - ax);
        }

        private static bool OnSegment(double ax, double ay, double bx, double by, double px, double py)
        {
            return px >= Math.Min(ax, bx) && px <= Math.Max(ax, bx) && py >= Math.Min(ay, by) && py <= Math.Max(ay, by);
        }
    }

    /// <summary>
    /// A line between two points of the 3D chart's space.
    /// </summary>
    public struct RadLine3D
    {
        public RadPoint3D Point1;
        public RadPoint3D Point2;

        public RadLine3D(RadPoint3D point1, RadPoint3D point2)
        {
            this.Point1 = point1;
            this.Point2 = point2;
        }
    }

    /// <summary>
    /// A range between two values; the minimum is not above the maximum in a valid range.
    /// </summary>
    public struct ValueRange<T> where T : IComparable<T>
    {
        internal T minimum;
        internal T maximum;

        public ValueRange(T minimum, T maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        public T Minimum
        {
            get { return this.minimum; }
            set { this.minimum = value; }
        }

        public T Maximum
        {
            get { return this.maximum; }
            set { this.maximum = value; }
        }

        public bool IsInRangeInclusive(T value)
        {
            return value.CompareTo(this.minimum) >= 0 && value.CompareTo(this.maximum) <= 0;
        }

        public static bool operator ==(ValueRange<T> range1, ValueRange<T> range2)
        {
            return range1.minimum.CompareTo(range2.minimum) == 0 && range1.maximum.CompareTo(range2.maximum) == 0;
        }

        public static bool operator !=(ValueRange<T> range1, ValueRange<T> range2)
        {
            return !(range1 == range2);
        }

        public override bool Equals(object obj)
        {
            return obj is ValueRange<T> && (ValueRange<T>)obj == this;
        }

        public override int GetHashCode()
        {
            return this.minimum.GetHashCode() ^ this.maximum.GetHashCode();
        }

        public override string ToString()
        {
            return "[" + this.minimum + ", " + this.maximum + "]";
        }
    }

    public enum Axis3DType
    {
        X,
        Y,
        Z
    }

    /// <summary>
    /// Where the data points of an axis are plotted: on the ticks, between them, or on them with half a step of space at the ends.
    /// </summary>
    public enum AxisPlotMode
    {
        BetweenTicks,
        OnTicks,
        OnTicksPadded
    }

    /// <summary>
    /// The directions in which a numeric axis may extend its range past the data to round values.
    /// </summary>
    [Flags]
    public enum NumericalAxisRangeExtendDirection
    {
        None = 0,
        Positive = 1,
        Negative = 2,
        Both = Positive | Negative
    }

    public enum AxisTickDirection3D
    {
        Up,
        UpRight,
        Right,
        RightDown,
        Down,
        DownLeft,
        Left,
        LeftUp
    }

    /// <summary>
    /// The planes on which the 3D chart draws grid lines.
    /// </summary>
    [Flags]
    public enum CartesianChart3DGridLinesVisibility
    {
        None = 0,
        X = 1,
        Y = 2,
        Z = 4,
        All = X | Y | Z
    }

    public enum PlaneType3D
    {
        XY,
        XZ,
        YZ
    }

    /// <summary>
    /// How an axis avoids overlapping labels: by a larger step, or by a larger step and range.
    /// </summary>
    public enum AxisSmartLabelsMode
    {
        None,
        SmartStep,
        SmartStepAndRange
    }

    public enum AxisLastLabelVisibility
    {
        Visible,
        Hidden,
        Clip
    }

    /// <summary>
    /// How an axis fits labels that don't fit beside each other: not at all, on more lines, or turned by the
    /// axis' label rotation angle.
    /// </summary>
    public enum AxisLabelFitMode
    {
        None,
        MultiLine,
        Rotate
    }

    /// <summary>
    /// The lines of a cartesian chart's grid that are drawn: those across the horizontal axis' ticks (X), those
    /// across the vertical axis' ticks (Y), both or none.
    /// </summary>
    [Flags]
    public enum GridLineVisibility
    {
        None = 0,
        X = 1,
        Y = 2,
        XY = X | Y
    }

    /// <summary>
    /// Which of a cartesian chart's grid lines of one direction are drawn: the first, those between, the last.
    /// </summary>
    [Flags]
    public enum GridLineRenderMode
    {
        First = 1,
        Inner = 2,
        Last = 4,
        All = First | Inner | Last
    }
}
