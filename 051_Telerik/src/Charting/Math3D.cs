/*
 * Static helpers that convert the charting library's Rad 3D point, size and rectangle types into
 * WPF Media3D types and do small vector calculations on them. Sizes are screened with
 * RadMath3D.IsValidSize, so only the dimensions it accepts count towards centres and visibility
 * checks.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Charting
{
    internal static class Math3D
    {
        internal static double ComputeDistance(Point3D p1, Point3D p2)
        {
            // RadMath3D computes the distance from the six unpacked coordinates.
            double dist = RadMath3D.ComputeDistance(p1.X, p1.Y, p1.Z,
                p2.X, p2.Y, p2.Z);

            return dist;
        }

        /// <summary>
        /// Computes a safe centre for 3D models for <see cref="AxisTitleModel3D"/> and <see cref="AxisLabelModel3D"/>.
        /// DataPointModels coordinates are always safe thus have to be treated differently and this function should NOT be used.
        /// </summary>
        internal static Point3D ComputeSafeCenter(RadPoint3D safeLocation, RadSize3D unsafeSize)
        {
            Point3D center = new Point3D(safeLocation.X, safeLocation.Y, safeLocation.Z);
            // Each axis is offset by half its size on its own. An axis whose size IsValidSize
            // rejects keeps the raw location coordinate, so the result is a centre only along the
            // accepted axes.
            if (RadMath3D.IsValidSize(unsafeSize.X))
            {
                center.X += unsafeSize.X / 2;
            }
            if (RadMath3D.IsValidSize(unsafeSize.Y))
            {
                center.Y += unsafeSize.Y / 2;
            }
            if (RadMath3D.IsValidSize(unsafeSize.Z))
            {
                center.Z += unsafeSize.Z / 2;
            }

            return center;
        }

        internal static Point3D ConvertToPoint3D(RadPoint3D radPoint3D)
        {
            return new Point3D(radPoint3D.X, radPoint3D.Y, radPoint3D.Z);
        }

        internal static Size3D ConvertToSize3D(RadSize3D radSize3D)
        {
            return new Size3D(radSize3D.X, radSize3D.Y, radSize3D.Z);
        }

        internal static Rect3D ConvertToRect3D(RadRect3D radRect3D)
        {
            // The Rect3D keeps the RadRect3D location as its corner and is not recentred.
            return new Rect3D(ConvertToPoint3D(radRect3D.Location), ConvertToSize3D(radRect3D.Size));
        }

        internal static Point3D GetPoint(Point3D point1, Point3D point2, double relativePosition)
        {
            // This is linear interpolation: 0 gives point1 and 1 gives point2. The factor is not
            // clamped, so values outside 0..1 extrapolate along the line. For example, from
            // (0,0,0) to (10,20,0) at 0.25 the deltas are 2.5, 5 and 0, which gives (2.5,5,0).
            double dx = (point2.X - point1.X) * relativePosition;
            double dy = (point2.Y - point1.Y) * relativePosition;
            double dz = (point2.Z - point1.Z) * relativePosition;

            Point3D result = new Point3D(point1.X + dx, point1.Y + dy, point1.Z + dz);

            return result;
        }

        internal static bool IsValidVisualSize(RadSize3D size3D)
        {
            var validCount = 0;
            var zeroCount = 0;

            AddValidOrZeroSize(size3D.X, ref validCount, ref zeroCount);
            AddValidOrZeroSize(size3D.Y, ref validCount, ref zeroCount);
            AddValidOrZeroSize(size3D.Z, ref validCount, ref zeroCount);

            // A size counts as drawable when all three lengths pass IsValidSize, or when two pass
            // and the third is exactly zero, which is a flat shape. Two zero lengths, or any
            // rejected length that is not zero, make the result false.
            var result = validCount == 3 || (validCount == 2 && zeroCount == 1);

            return result;
        }

        private static void AddValidOrZeroSize(double length, ref int validSizes, ref int zeroSizes)
        {   
            if (RadMath3D.IsValidSize(length))
            {
                validSizes++;
            }
            else if (length == 0)
            {
                zeroSizes++;
            }
        }

        internal static bool ArePointsClose(Point3D point1, Point3D point2, double vicinity)
        {
            // Closeness is checked on each axis with a strict less-than. The region is therefore a
            // cube around point1 rather than a sphere, and a vicinity of zero or less never
            // matches.
            bool result = 
                Math.Abs(point1.X - point2.X) < vicinity &&                     
                Math.Abs(point1.Y - point2.Y) < vicinity &&
                Math.Abs(point1.Z - point2.Z) < vicinity;

            return result;
        }
    }
}
