/*
 * Turns a grid of surface points into quad tiles for rendering. Each tile is centered on the
 * extended-grid point at [i + 1][j + 1] and takes its corners from the vertex grid at (i, j), (i,
 * j + 1), (i + 1, j + 1) and (i + 1, j). A missing corner is invented from coordinates found in
 * its row and column plus the average display-direction value of the four extended points around
 * it, then cached. GetTiles builds a fresh provider per call, so that cache lasts one call. Corner
 * averaging skips invalid coordinates axis by axis.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class SurfaceTilesProvider
    {
        /// <summary>
        /// Indexed one step down and right of the vertex grid: tile (i, j) uses [i + 1][j + 1], and
        /// inventing vertex (r, c) reads [r][c] through [r + 1][c + 1].
        /// </summary>
        internal SurfacePointInfo[][] extendedSurfacePointsArray;
        internal SurfacePointInfo[][] tilesVerticesArray;
        internal DisplayDirectionHelper displayDirectionHelper;
        /// <summary>
        /// Cache of invented vertices keyed by x = column and y = row; failed attempts are stored
        /// as nullPoint so they are not retried.
        /// </summary>
        internal Dictionary<IntPoint, SurfacePointInfo> inventedInfos;

        private SurfaceTilesProvider(SurfacePointInfo[][] extendedSurfacePointsArray, SurfacePointInfo[][] tilesVerticesArray, DisplayDirectionHelper displayDirectionHelper)
        {
            this.extendedSurfacePointsArray = extendedSurfacePointsArray;
            this.tilesVerticesArray = tilesVerticesArray;
            this.displayDirectionHelper = displayDirectionHelper;
            this.inventedInfos = new Dictionary<IntPoint, SurfacePointInfo>();
        }

        internal static List<TileInfo> GetTiles(SurfacePointInfo[][] extendedInfosArray, SurfacePointInfo[][] sampledInfosArray, DisplayDirectionHelper displayDirectionHelper)
        {
            SurfaceTilesProvider surfaceTilesProvider = new SurfaceTilesProvider(extendedInfosArray, sampledInfosArray, displayDirectionHelper);
            List<TileInfo> surfaceTiles = surfaceTilesProvider.GetSurfaceTiles();
            return surfaceTiles;
        }

        /// <summary>
        /// Picks a tile center from whatever corners exist. All four are averaged; with three, the
        /// two corners next to the missing one form a diagonal whose midpoint is blended with the
        /// opposite corner along the display direction. With two, only a diagonal pair counts,
        /// while two adjacent corners, one corner or none give null.
        /// </summary>
        internal static Point3D? TryGetTileVertex(SurfacePointInfo topLeft, SurfacePointInfo topRight, SurfacePointInfo bottomRight, SurfacePointInfo bottomLeft, Axis3DType displayDirection)
        {
            int existingPointsCount = 0;
            if (topLeft != null)
            {
                existingPointsCount++;
            }

            if (topRight != null)
            {
                existingPointsCount++;
            }

            if (bottomRight != null)
            {
                existingPointsCount++;
            }

            if (bottomLeft != null)
            {
                existingPointsCount++;
            }

            if (existingPointsCount == 4)
            { // full tile
                return GetTileVertex(topLeft, topRight, bottomRight, bottomLeft);
            }

            if (existingPointsCount == 3)
            { // triangle
                if (topLeft == null)
                {
                    return GetTileVertexFromTriangle(bottomLeft, topRight, bottomRight, displayDirection);
                }

                if (topRight == null)
                {
                    return GetTileVertexFromTriangle(topLeft, bottomRight, bottomLeft, displayDirection);
                }

                if (bottomRight == null)
                {
                    return GetTileVertexFromTriangle(bottomLeft, topRight, topLeft, displayDirection);
                }

                return GetTileVertexFromTriangle(topLeft, bottomRight, topRight, displayDirection);
            }

            if (existingPointsCount == 2)
            { // diagonal
                if (topLeft != null && bottomRight != null)
                {
                    return GetTileVertexFromDiagonal(topLeft, bottomRight);
                }

                if (topRight != null && bottomLeft != null)
                {
                    return GetTileVertexFromDiagonal(topRight, bottomLeft);
                }
            }

            return null;
        }

        private static Point3D GetTileVertex(SurfacePointInfo topLeft, SurfacePointInfo topRight, SurfacePointInfo bottomRight, SurfacePointInfo bottomLeft)
        {
            List<Point3D> points = new List<Point3D>()
            {
                topLeft.PointCenter,
                topRight.PointCenter,
                bottomRight.PointCenter,
                bottomLeft.PointCenter
            };
            return GetSafeAveragePoint(points);
        }

        private static Point3D GetTileVertexFromTriangle(SurfacePointInfo diagonalInfo1, SurfacePointInfo diagonalInfo2, SurfacePointInfo thirdInfo, Axis3DType displayDirection)
        {
            Point3D point = GetTileVertexFromDiagonal(diagonalInfo1, diagonalInfo2);
            double safeAverage;
            double value;
            // Example with direction Z: the diagonal midpoint has Z 4 and the third corner Z 10,
            // so Z becomes (4 + 4 + 10) / 3 = 6, weighting the midpoint twice while X and Y stay
            // the midpoint's. If the third value is invalid, the midpoint value is kept.
            switch (displayDirection)
            {
                case Axis3DType.X:
                    safeAverage = GetSafeAverageDouble(point.X, point.X, thirdInfo.PointCenter.X);
                    point = new Point3D(safeAverage, point.Y, point.Z);
                    break;

                case Axis3DType.Y:
                    value = GetSafeAverageDouble(point.Y, point.Y, thirdInfo.PointCenter.Y);
                    point = new Point3D(point.X, value, point.Z);
                    break;

                // Z and any unlisted direction adjust the Z coordinate.
                case Axis3DType.Z:
                default:
                    double newValue = GetSafeAverageDouble(point.Z, point.Z, thirdInfo.PointCenter.Z);
                    point = new Point3D(point.X, point.Y, newValue);
                    break;
            }

            return point;
        }

        private static Point3D GetTileVertexFromDiagonal(SurfacePointInfo diagonalInfo1, SurfacePointInfo diagonalInfo2)
        {
            List<Point3D> diagonalPoints = new List<Point3D>()
            {
                diagonalInfo1.PointCenter,
                diagonalInfo2.PointCenter
            };
            return GetSafeAveragePoint(diagonalPoints);
        }

        /// <summary>
        /// Each axis is averaged only over points whose value passes IsValidDouble, so one bad Z
        /// does not discard that point's X and Y. Example: (0, 0, 1) and (2, 4, invalid Z) give (1,
        /// 2, 1). An axis with no valid values divides 0 by 0 and yields NaN.
        /// </summary>
        private static Point3D GetSafeAveragePoint(List<Point3D> points)
        {
            double sumX = 0;
            double sumY = 0;
            double sumZ = 0;
            int countX = 0;
            int countY = 0;
            int countZ = 0;
            foreach (Point3D point in points)
            {
                if (LinearAxisModel.IsValidDouble(point.X))
                {
                    sumX += point.X;
                    countX++;
                }

                if (LinearAxisModel.IsValidDouble(point.Y))
                {
                    sumY += point.Y;
                    countY++;
                }

                if (LinearAxisModel.IsValidDouble(point.Z))
                {
                    sumZ += point.Z;
                    countZ++;
                }
            }

            Point3D averagePoint = new Point3D(sumX / countX, sumY / countY, sumZ / countZ);
            return averagePoint;
        }

        private static Point3D GetSafeAveragePoint(params Point3D[] points)
        {
            double sumX = 0;
            double sumY = 0;
            double sumZ = 0;
            int countX = 0;
            int countY = 0;
            int countZ = 0;
            foreach (Point3D point in points)
            {
                if (LinearAxisModel.IsValidDouble(point.X))
                {
                    sumX += point.X;
                    countX++;
                }

                if (LinearAxisModel.IsValidDouble(point.Y))
                {
                    sumY += point.Y;
                    countY++;
                }

                if (LinearAxisModel.IsValidDouble(point.Z))
                {
                    sumZ += point.Z;
                    countZ++;
                }
            }

            Point3D averagePoint = new Point3D(sumX / countX, sumY / countY, sumZ / countZ);
            return averagePoint;
        }

        /// <summary>
        /// Averages only the arguments that pass IsValidDouble; with none valid the result is 0 /
        /// 0, which is NaN.
        /// </summary>
        private static double GetSafeAverageDouble(double value1, double value2, double value3)
        {
            double sum = 0.0;
            int count = 0;
            if (LinearAxisModel.IsValidDouble(value1))
            {
                sum += value1;
                count++;
            }

            if (LinearAxisModel.IsValidDouble(value2))
            {
                sum += value2;
                count++;
            }

            if (LinearAxisModel.IsValidDouble(value3))
            {
                sum += value3;
                count++;
            }

            return sum / count;
        }

        private List<TileInfo> GetSurfaceTiles()
        {
            // Assumes at least one row and rows of equal length, since only row 0 sets the column
            // count.
            int tilesVerticesRowsCount = this.tilesVerticesArray.Length;
            int tilesVerticesColumnsCount = this.tilesVerticesArray[0].Length;

            List<TileInfo> tiles = new List<TileInfo>();
            // Tiles span adjacent vertex pairs, so an R by C vertex grid yields at most (R - 1) by
            // (C - 1) tiles.
            for (int i = 0; i < tilesVerticesRowsCount - 1; i++)
            {
                for (int j = 0; j < tilesVerticesColumnsCount - 1; j++)
                {
                    SurfacePointInfo point = this.extendedSurfacePointsArray[i + 1][j + 1];
                    if (point == null)
                    {
                        continue; // do not add tile for missing extendedSurfacePoint
                    }

                    SurfacePointInfo topLeft = this.GetOrInventTileVertix(i, j);
                    SurfacePointInfo topRight = this.GetOrInventTileVertix(i, j + 1);
                    SurfacePointInfo bottomRight = this.GetOrInventTileVertix(i + 1, j + 1);
                    SurfacePointInfo bottomLeft = this.GetOrInventTileVertix(i + 1, j);
                    // A null center means too few usable corners, and the tile is dropped.
                    Point3D? tileCenter = TryGetTileVertex(topLeft, topRight, bottomRight, bottomLeft, this.displayDirectionHelper.displayDirection);
                    // When ArePointsClose with tolerance 1 matches the corners' average to the
                    // data point, the tile's center is left null; otherwise it carries the data
                    // point's own position.
                    if (tileCenter.HasValue)
                    {
                        // optimize for tiles with data points
                        if (Math3D.ArePointsClose(tileCenter.Value, point.PointCenter, 1))
                        {
                            tiles.Add(new TileInfo(point, null, topLeft.PointCenter, topRight.PointCenter, bottomRight.PointCenter, bottomLeft.PointCenter));
                        }
                        else
                        {
                            tiles.Add(new TileInfo(point, point.PointCenter, topLeft.PointCenter, topRight.PointCenter, bottomRight.PointCenter, bottomLeft.PointCenter));
                        }
                    }
                }
            }

            return tiles;
        }

        private SurfacePointInfo GetOrInventTileVertix(int rowIndex, int columnIndex)
        {
            // Real vertices are returned directly and never cached.
            SurfacePointInfo existingPoint = this.tilesVerticesArray[rowIndex][columnIndex];
            if (existingPoint != null)
            {
                return existingPoint;
            }

            IntPoint tilePosition = new IntPoint()
            {
                x = columnIndex,
                y = rowIndex
            };

            // Only the first request for a position tries to invent it; later requests read the
            // cached result, including a cached failure.
            if (!this.inventedInfos.TryGetValue(tilePosition, out existingPoint))
            {
                existingPoint = this.TryInventSurfacePoint(rowIndex, columnIndex);
                if (existingPoint == null)
                {
                    existingPoint = nullPoint;
                }

                this.inventedInfos[tilePosition] = existingPoint;
            }

            // Reference comparison turns the sentinel back into null for callers.
            return (object)existingPoint != (object)nullPoint ? existingPoint : null;
        }

        /// <summary>
        /// The row coordinate comes from the first real vertex in the same column, the column
        /// coordinate from the first real vertex in the same row, and the display-direction value
        /// from the surrounding extended points. If either search finds no vertex, no point is
        /// invented.
        /// </summary>
        private SurfacePointInfo TryInventSurfacePoint(int rowIndex, int columnIndex)
        {
            if (!this.TryGetRowValue(columnIndex, out double rowIndexValue))
            {
                return null;
            }

            if (!this.TryGetColumnValue(rowIndex, out double colIndexValue))
            {
                return null;
            }

            double displayDirectionValue = this.GetAverageDisplayDirectionValue(rowIndex, columnIndex);

            Point3D newPoint = this.displayDirectionHelper.CreatePoint(rowIndexValue, colIndexValue, displayDirectionValue);
            return new SurfacePointInfo(null, newPoint);
        }

        private bool TryGetRowValue(int columnIndex, out double rowCoordinate)
        {
            // Scans rows from the top and takes the first non-null vertex in this column.
            for (int i = 0; i < this.tilesVerticesArray.Length; i++)
            {
                SurfacePointInfo info = this.tilesVerticesArray[i][columnIndex];
                if (info != null)
                {
                    rowCoordinate = this.displayDirectionHelper.GetRowCoordinate(info.PointCenter);
                    return true;
                }
            }

            rowCoordinate = double.NaN;
            return false;
        }

        private bool TryGetColumnValue(int rowIndex, out double colCoordinate)
        {
            SurfacePointInfo[] rowArray = this.tilesVerticesArray[rowIndex];
            for (int i = 0; i < rowArray.Length; i++)
            {
                SurfacePointInfo info = rowArray[i];
                if (info != null)
                {
                    colCoordinate = this.displayDirectionHelper.GetColumnCoordinate(info.PointCenter);
                    return true;
                }
            }

            colCoordinate = double.NaN;
            return false;
        }

        /// <summary>
        /// Example: three surrounding extended points give 2, 4 and 6 and the fourth is null, so
        /// the result is 12 / 3 = 4. With no valid values the result is NaN.
        /// </summary>
        private double GetAverageDisplayDirectionValue(int rowIndex, int columnIndex)
        {
            double sum = 0;
            int validDoublesCount = 0;
            this.TryAddDisplayDirectionValue(this.extendedSurfacePointsArray[rowIndex][columnIndex], ref sum, ref validDoublesCount);
            this.TryAddDisplayDirectionValue(this.extendedSurfacePointsArray[rowIndex][columnIndex + 1], ref sum, ref validDoublesCount);
            this.TryAddDisplayDirectionValue(this.extendedSurfacePointsArray[rowIndex + 1][columnIndex + 1], ref sum, ref validDoublesCount);
            this.TryAddDisplayDirectionValue(this.extendedSurfacePointsArray[rowIndex + 1][columnIndex], ref sum, ref validDoublesCount);
            return sum / validDoublesCount;
        }

        private void TryAddDisplayDirectionValue(SurfacePointInfo surfacePoint, ref double sum, ref int validDoublesCount)
        {
            if (surfacePoint == null)
            {
                return;
            }

            double value = this.displayDirectionHelper.GetDisplayDirectionValue(surfacePoint.PointCenter);
            if (LinearAxisModel.IsValidDouble(value))
            {
                sum += value;
                validDoublesCount++;
            }
        }

        /// <summary>
        /// Shared sentinel meaning 'invention failed' in inventedInfos; it is compared by reference
        /// and never handed out.
        /// </summary>
        private static SurfacePointInfo nullPoint = new SurfacePointInfo(null, default(Point3D));
    }
}
