using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace Telerik.Charting
{
    /// <summary>
    /// Numeric helpers of the chart's layout.
    /// </summary>
    internal static class RadMath
    {
        internal static bool IsZero(double value)
        {
            return Math.Abs(value) < 1e-10;
        }

        /// <summary>
        /// The values lie no further apart than the tolerance.
        /// </summary>
        internal static bool AreClose(double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) <= tolerance;
        }

        internal static bool AreClose(double value1, double value2)
        {
            if (value1 == value2)
            {
                return true;
            }

            double eps = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * 2.2204460492503131e-016;
            double delta = value1 - value2;
            return -eps < delta && eps > delta;
        }

        /// <summary>
        /// A pan offset in whole pixels (away from zero at .5), so panned visuals stay sharp.
        /// </summary>
        internal static double RoundPanOffset(double offset)
        {
            return Math.Round(offset, MidpointRounding.AwayFromZero);
        }

        internal static double Coerce(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        internal static bool IsZero(this decimal value)
        {
            return value == 0m;
        }

        internal static bool IsOne(this decimal value)
        {
            return value == 1m;
        }

        /// <summary>
        /// The point at the angle (in degrees, clockwise on screen from the X axis) on the circle around the center.
        /// </summary>
        internal static RadPoint GetArcPoint(double angle, RadPoint center, double radius)
        {
            double radians = angle * Math.PI / 180;
            return new RadPoint(center.X + Math.Cos(radians) * radius, center.Y + Math.Sin(radians) * radius);
        }

        /// <summary>
        /// The two nearest points, one of each list.
        /// </summary>
        internal static void FindClosestPoints(List<Point> points1, List<Point> points2, out Point closestPoint1, out Point closestPoint2)
        {
            closestPoint1 = new Point();
            closestPoint2 = new Point();
            double minDistance = double.PositiveInfinity;
            foreach (Point point1 in points1)
            {
                foreach (Point point2 in points2)
                {
                    double distance = GetPointDistance(point1.X, point2.X, point1.Y, point2.Y);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestPoint1 = point1;
                        closestPoint2 = point2;
                    }
                }
            }
        }

        /// <summary>
        /// The gap between two rectangles: the distance between their nearest points, 0 where they touch or overlap.
        /// </summary>
        internal static double GetDistance(RadRect rect1, RadRect rect2)
        {
            double dx = Math.Max(0, Math.Max(rect1.X - rect2.Right, rect2.X - rect1.Right));
            double dy = Math.Max(0, Math.Max(rect1.Y - rect2.Bottom, rect2.Y - rect1.Bottom));
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal static double GetPointDistance(double x1, double x2, double y1, double y2)
        {
            double dx = x1 - x2;
            double dy = y1 - y2;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }

    /// <summary>
    /// Conversions of data values (numbers, numeric text) to doubles.
    /// </summary>
    internal static class NumericConverter
    {
        internal static bool TryConvertToDouble(object value, out double result)
        {
            result = 0;
            if (value == null || value is string || value is DateTime || !(value is IConvertible))
            {
                return false;
            }

            try
            {
                result = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        internal static bool TryConvertToNullableDouble(object value, out double? result)
        {
            double number;
            bool success = TryConvertToDouble(value, out number);
            result = success ? number : (double?)null;
            return success || value == null;
        }

        /// <summary>
        /// Numbers convert as they are, text is read as a number of the current culture.
        /// </summary>
        internal static bool TryConvertAndParseToDouble(object value, out double result)
        {
            string text = value as string;
            if (text != null)
            {
                return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result);
            }

            return TryConvertToDouble(value, out result);
        }
    }

    /// <summary>
    /// A linear numeric axis; the rules of the chart's numeric axes.
    /// </summary>
    internal class LinearAxisModel : NumericalAxisModel
    {
        /// <summary>
        /// The value the ticks are counted from (one tick stands on it); null counts them from 0.
        /// </summary>
        internal decimal? TickOrigin { get; set; }

        internal static bool IsValidDouble(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }
    }

    /// <summary>
    /// Range and step rules shared by the numeric axes, and the numeric axis of the 2D chart (its range and ticks in AxisModel.cs).
    /// </summary>
    internal abstract partial class NumericalAxisModel : AxisModel
    {
        /// <summary>
        /// The user's value kept within min-max; null when the user set none.
        /// </summary>
        internal static object GetSafeRangeValue(double? value, double min, double max)
        {
            if (value == null)
            {
                return null;
            }

            return RadMath.Coerce(value.Value, min, max);
        }

        /// <summary>
        /// The round step nearest above <paramref name="step"/>: a value of the basis (for example 1, 2, 5) times a power of
        /// ten; each <paramref name="stepIncrement"/> moves to the next larger such step.
        /// </summary>
        internal static double NormalizeStep(double step, int stepIncrement, double[] basis)
        {
            if (step <= 0 || !LinearAxisModel.IsValidDouble(step))
            {
                return step;
            }

            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(step)));
            double normalized = step / magnitude;
            int index = 0;
            while (index < basis.Length && basis[index] < normalized && !RadMath.AreClose(basis[index], normalized))
            {
                index++;
            }

            index += stepIncrement;
            magnitude *= Math.Pow(10, index / basis.Length);
            return basis[index % basis.Length] * magnitude;
        }

        internal static class RangeCalculator
        {
            /// <summary>
            /// A remainder of the range by the step, with floating-point residue (almost zero or almost a whole step) taken
            /// as zero.
            /// </summary>
            internal static double RoundMod(double mod, double step)
            {
                if (Math.Abs(mod) < step * 1e-10 || Math.Abs(Math.Abs(mod) - step) < step * 1e-10)
                {
                    return 0;
                }

                return mod;
            }
        }
    }
}
