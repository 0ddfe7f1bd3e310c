/*
 * Builds two-sided WPF surface models whose colors are baked into a bitmap texture instead of
 * being stored per vertex. There are two paths. A regular grid of points and colors becomes two
 * triangles per cell, and its texture is interpolated quad by quad at a fixed pixel spacing.
 * Scattered colored points are projected onto the plane perpendicular to an axis, scaled to pixel
 * units, triangulated by TriangulationGenerator, and painted triangle by triangle with a flood
 * fill of barycentric colors. Both paths write BGRA32 pixels through CreateImage and freeze the
 * geometry and the brush. GetTwoSidedSurfaceModel then puts that one brush on both faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal static class ColoredSurfaceGenerator
    {
        /// <summary>
        /// Points and colors are indexed [row, column], and each dimension needs at least two
        /// entries to form a cell. The texture is (rows - 1) and (columns - 1) spacings in size, so
        /// the grid corners line up with its texture coordinates.
        /// </summary>
        public static GeometryModel3D GenerateSurface(Point3D[,] points, Color[,] colors, int texturePixelsBetweenColors)
        {
            var geometry = GenerateGeometry(points);
            // Freezing makes the geometry and brush read-only, so WPF can share them without
            // change tracking.
            geometry.Freeze();
            var texture = GenerateColoredTexture(colors, texturePixelsBetweenColors);
            texture.Freeze();
            return GetTwoSidedSurfaceModel(geometry, texture);
        }

        /// <summary>
        /// The same projected points drive the triangulation, the texture coordinates and the
        /// rasterizing. The indices therefore refer to both coloredPoints and projectedPoints,
        /// which stay parallel arrays.
        /// </summary>
        public static GeometryModel3D GenerateSurface(TriangulationAlgorithm algorithm, ColoredPoint[] coloredPoints, Axis3DType projectionAxis, int textureWidth, int textureHeight)
        {
            Point[] projectedPoints = ProjectPointsInTextureSpace(coloredPoints, projectionAxis, textureWidth, textureHeight);
            int[] indices = TriangulationGenerator.GenerateTriangleIndices(algorithm, projectedPoints).ToArray();

            MeshGeometry3D geometry = GenerateGeometry(coloredPoints, projectedPoints, indices, textureWidth, textureHeight);
            geometry.Freeze();

            ImageBrush texture = GenerateColoredTexture(coloredPoints, projectedPoints, indices, textureWidth, textureHeight);
            texture.Freeze();

            return GetTwoSidedSurfaceModel(geometry, texture);
        }
        
        /// <summary>
        /// Rasterizes each triangle into a nullable color grid indexed [x, y]. The fill starts at
        /// the triangle's centroid and spreads through 3x3 neighbourhoods. It colors a pixel only
        /// while that point's barycentric coordinates are all non-negative. Pixels covered by no
        /// triangle stay null and come out transparent. Pixels shared by neighbouring triangles
        /// take the color of the triangle painted last.
        /// </summary>
        private static ImageBrush GenerateColoredTexture(ColoredPoint[] coloredPoints, Point[] texureSpacePoints, int[] triangleIndices, int width, int height)
        {
            var textureColors = new Color?[width, height];
            var transparent = Color.FromArgb(0, 0, 0, 0);

            for (int i = 0; i < triangleIndices.Length; i += 3)
            {
                var pointA = texureSpacePoints[triangleIndices[i + 0]];
                var pointB = texureSpacePoints[triangleIndices[i + 1]];
                var pointC = texureSpacePoints[triangleIndices[i + 2]];
                var triangleColors = new Color[]
                {
                    coloredPoints[triangleIndices[i + 0]].Color,
                    coloredPoints[triangleIndices[i + 1]].Color,
                    coloredPoints[triangleIndices[i + 2]].Color
                };

                // start with triangle centroid
                var pointsQueue = new Queue<Point>();
                // The centroid of a non-degenerate triangle lies inside it, so the fill begins at
                // an inside point. For example, A(0,0), B(6,0), C(0,3) give the centroid (2,1).
                pointsQueue.Enqueue(new Point((pointA.X + pointB.X + pointC.X) / 3, (pointA.Y + pointB.Y + pointC.Y) / 3));

                // The visited set is kept per triangle, so every triangle can reach pixels already
                // painted by others. A point can be queued twice before it is processed, and the
                // Add check below drops the repeat.
                var processedPoints = new HashSet<Point>();
                while (pointsQueue.Count > 0)
                {
                    var currentPoint = pointsQueue.Dequeue();

                    // if the point is already processed we continue
                    if (!processedPoints.Add(currentPoint))
                    {
                        continue;
                    }

                    var barycentricCoordinates = RadMathExtensions.GetBarycentricCoordinates(currentPoint, pointA, pointB, pointC);

                    // disregard points outside the triangle
                    var isInsideTriangle =
                        RadMathExtensions.IsGreaterThanOrEqualTo(barycentricCoordinates.X, 0) &&
                        RadMathExtensions.IsGreaterThanOrEqualTo(barycentricCoordinates.Y, 0) &&
                        RadMathExtensions.IsGreaterThanOrEqualTo(barycentricCoordinates.Z, 0);
                    // Points outside the triangle neither get painted nor spread further, which
                    // keeps each fill inside its own triangle.
                    if (!isInsideTriangle) continue;

                    // Truncation maps the fractional centroid and integer neighbours to the pixel
                    // that contains them.
                    var pixelX = (int)currentPoint.X;
                    var pixelY = (int)currentPoint.Y;
                    // The X, Y and Z weights pair with the colors of A, B and C in that order.
                    textureColors[pixelX, pixelY] = GetInterpolatedColor(new double[] { barycentricCoordinates.X, barycentricCoordinates.Y, barycentricCoordinates.Z }, triangleColors);

                    // enqueue the 3x3 neighbourhood, which is within the textture bounds and not processed
                    // this is needed in case the triangle's visual points are less than the texture's pixels
                    for (int i2 = -1; i2 <= 1; i2++)
                    {
                        for (int j = -1; j <= 1; j++)
                        {
                            int neighbourX = pixelX + i2;
                            int neighbourY = pixelY + j;
                            var nextPoint = new Point(neighbourX, neighbourY);
                            if (0 <= neighbourX && neighbourX < width && 0 <= neighbourY && neighbourY < height && !processedPoints.Contains(nextPoint))
                            {
                                pointsQueue.Enqueue(nextPoint);
                            }
                        }
                    }
                }
            }

            // CreateImage asks for each pixel once. The nullable grid decides between the
            // interpolated color and full transparency.
            var bitmapSource = CreateImage(width, height,
                (x, y) =>
                {
                    var color = textureColors[x, y];
                    if (color == null)
                    {
                        // filled gaps between triangles must be transparent
                        return transparent;
                    }

                    return color.Value;
                });

            var texture = new ImageBrush((ImageSource)bitmapSource);
            texture.ViewportUnits = BrushMappingMode.Absolute;
            return texture;
        }
        
        /// <summary>
        /// Positions keep the original 3D points. Texture coordinates divide each pixel position by
        /// the texture size to fall in [0, 1]. For example, (150, 40) on a 300 x 80 texture gives
        /// (0.5, 0.5).
        /// </summary>
        private static MeshGeometry3D GenerateGeometry(ColoredPoint[] coloredPoints, Point[] textureSpacePoints, int[] triangleIndices, int textureWidth, int textureHeight)
        {
            var geometry = new MeshGeometry3D();
            foreach (var coloredPoint in coloredPoints)
            {
                geometry.Positions.Add(coloredPoint.Point);
            }
            foreach (var index in triangleIndices)
            {
                geometry.TriangleIndices.Add(index);
            }
            foreach (var textureSpacePoint in textureSpacePoints)
            {
                geometry.TextureCoordinates.Add(new Point(textureSpacePoint.X / textureWidth, textureSpacePoint.Y / textureHeight));
            }
            return geometry;
        }
        
        /// <summary>
        /// Drops the projection axis and finds the bounding box of the remaining coordinates. It
        /// then scales and shifts so the box fills [0, width] x [0, height]. For example, X values
        /// from 2 to 6 with a width of 100 give a scale of 25 and an offset of -50, so 2 maps to 0,
        /// 4 to 50 and 6 to 100. An axis with zero extent gets a scale of 0, so every point
        /// collapses to 0 on it instead of dividing by zero.
        /// </summary>
        private static Point[] ProjectPointsInTextureSpace(ColoredPoint[] coloredPoints, Axis3DType projectionAxis, int textureWidth, int textureHeight)
        {
            var projectedPoints = new Point[coloredPoints.Length];
            double minProjectedX = double.MaxValue;
            double minProjectedY = double.MaxValue;
            double maxProjectedX = double.MinValue;
            double maxProjectedY = double.MinValue;
            for (int i = 0; i < projectedPoints.Length; i++)
            {
                var point = coloredPoints[i].Point;
                var projectedPoint = ProjectPoint(point, projectionAxis);
                minProjectedX = Math.Min(minProjectedX, projectedPoint.X);
                minProjectedY = Math.Min(minProjectedY, projectedPoint.Y);
                maxProjectedX = Math.Max(maxProjectedX, projectedPoint.X);
                maxProjectedY = Math.Max(maxProjectedY, projectedPoint.Y);

                projectedPoints[i] = projectedPoint;
            }

            double projectedWidth = maxProjectedX - minProjectedX;
            double projectedHeight = maxProjectedY - minProjectedY;
            double widthScale = projectedWidth == 0 ? 0 : (double)textureWidth / projectedWidth;
            double heightScale = projectedHeight == 0 ? 0 : (double)textureHeight / projectedHeight;
            var normalizationMatrix = new Matrix(widthScale, 0, 0, heightScale, -minProjectedX * widthScale, -minProjectedY * heightScale);
            for (int i = 0; i < projectedPoints.Length; i++)
            {
                projectedPoints[i] = normalizationMatrix.Transform(projectedPoints[i]);
            }

            return projectedPoints;
        }

        /// <summary>
        /// Keeps the two coordinates other than the given axis, in their X, Y, Z order.
        /// </summary>
        private static Point ProjectPoint(Point3D point, Axis3DType projectionAxis)
        {
            switch (projectionAxis)
            {
                case Axis3DType.X:
                    return new Point(point.Y, point.Z);
                case Axis3DType.Y:
                    return new Point(point.X, point.Z);
                case Axis3DType.Z:
                    return new Point(point.X, point.Y);
                default:
                    throw new NotSupportedException(string.Format("Not supported Axis3DType: {0}", projectionAxis));
            }
        }


        /// <summary>
        /// Positions are stored row by row, with index column + row * columns. Every cell except
        /// those on the last row or column adds two triangles sharing the diagonal from (i, j) to
        /// (i + 1, j + 1). In a grid with 3 columns, cell (0, 0) gives triangles 0, 4, 1 and 0, 3,
        /// 4. Rows map to texture U and columns to V, which matches the colors[x, y] lookup in the
        /// texture.
        /// </summary>
        private static MeshGeometry3D GenerateGeometry(Point3D[,] points)
        {
            MeshGeometry3D geometry = new MeshGeometry3D();
            var rowsCount = points.GetLength(0);
            var columnsCount = points.GetLength(1);
            for (int i = 0; i < rowsCount; i++)
            {
                for (int j = 0; j < columnsCount; j++)
                {
                    // fill positions buffer
                    geometry.Positions.Add(points[i, j]);

                    // fill texture coordinates buffer
                    geometry.TextureCoordinates.Add(new Point(i / (double)(rowsCount - 1), j / (double)(columnsCount - 1)));

                    // fill triangle indices
                    if (i < rowsCount - 1 && j < columnsCount - 1)
                    {
                        geometry.TriangleIndices.Add(GetPositionIndex(i, j, columnsCount));
                        geometry.TriangleIndices.Add(GetPositionIndex(i + 1, j + 1, columnsCount));
                        geometry.TriangleIndices.Add(GetPositionIndex(i, j + 1, columnsCount));

                        geometry.TriangleIndices.Add(GetPositionIndex(i, j, columnsCount));
                        geometry.TriangleIndices.Add(GetPositionIndex(i + 1, j, columnsCount));
                        geometry.TriangleIndices.Add(GetPositionIndex(i + 1, j + 1, columnsCount));
                    }
                }
            }
            return geometry;
        }

        private static int GetPositionIndex(int rowIndex, int columnIndex, int columnsCount)
        {
            return columnIndex + (rowIndex * columnsCount);
        }

        /// <summary>
        /// For example, 3 x 3 colors with a spacing of 10 give a 20 x 20 texture. Pixels 0 to 9
        /// fall in quad 0 and pixels 10 to 19 in quad 1, so quadX + 1 never goes past the last
        /// color. The spacing must be at least 2, because the quad width spacing - 1 is used as a
        /// divisor.
        /// </summary>
        private static ImageBrush GenerateColoredTexture(Color[,] colors, int texturePixelsBetweenColors)
        {
            var rowsCount = colors.GetLength(0);
            var columnsCount = colors.GetLength(1);
            var textureWidth = (rowsCount - 1) * texturePixelsBetweenColors;
            var textureHeight = (columnsCount - 1) * texturePixelsBetweenColors;

            var bitmapSource = CreateImage(textureWidth, textureHeight, (x, y) =>
                GetInterpolatedColor(x, y, texturePixelsBetweenColors, colors));

            ImageBrush texture = new ImageBrush(bitmapSource);
            texture.ViewportUnits = BrushMappingMode.Absolute;
            return texture;
        }

        /// <summary>
        /// Calls the callback for each pixel, row by row. The stride is width * 4 bytes with no
        /// padding, at 96 dpi. With a width of 20, the stride is 80 and pixel (3, 2) starts at byte
        /// 2 * 80 + 3 * 4 = 172.
        /// </summary>
        private static BitmapSource CreateImage(int width, int height, Func<int, int, Color> getPixelColorFromXYCoordinates)
        {
            PixelFormat pixelFormat = PixelFormats.Bgra32;
            int bytesPerPixel = pixelFormat.BitsPerPixel / 8;
            int stride = width * bytesPerPixel;

            byte[] pixelBytes = new byte[height * stride];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    var color = getPixelColorFromXYCoordinates(x, y);
                    // for BGRA32 byte[0], byte[1], byte[2], byte[3] are B - Blue, G - Green, R - Red, A - Alpha
                    int baseIndex = (y * stride) + (x * bytesPerPixel);
                    pixelBytes[baseIndex + 0] = color.B; // blue
                    pixelBytes[baseIndex + 1] = color.G; // green
                    pixelBytes[baseIndex + 2] = color.R; // red
                    pixelBytes[baseIndex + 3] = color.A; // alpha
                }
            }

            // Create a BitmapSource from PixelBytes
            var bitmapSource = BitmapSource.Create(width, height, 96, 96, pixelFormat, null, pixelBytes, stride);
            return bitmapSource;
        }

        /// <summary>
        /// Within a quad, the last pixel has a relative coordinate of exactly 1 and so takes the
        /// next grid color. For example, with a spacing of 10, pixel (13, 7) is in quad (1, 0) with
        /// relative (0.33, 0.78). Because relativeX &lt; relativeY, it blends colors[1,0],
        /// colors[2,1] and colors[1,1].
        /// </summary>
        private static Color GetInterpolatedColor(int pixelX, int pixelY, int texturePixelsBetweenColors, Color[,] colors)
        {
            // find the two dimensional indexes of the quad
            int quadX = pixelX / texturePixelsBetweenColors;
            int quadY = pixelY / texturePixelsBetweenColors;

            // calculate the relative XY coordinates in the quad, norlalized to [0, 1] for both coordinates
            // the division by 'pixelsBetweenData - 1' assures us that the coordinate we obtain is relative to the pixels between indexes
            double quadWidth = texturePixelsBetweenColors - 1;
            var relativeX = (pixelX - (quadX * texturePixelsBetweenColors)) / quadWidth;
            var relativeY = (pixelY - (quadY * texturePixelsBetweenColors)) / quadWidth;

            // the diagonal from (0,0) to (1,1) splits the quad in two triangles;
            // the third vertex is (1,0) when relativeX >= relativeY and (0,1) otherwise
            Point trianglePointA = new Point(0, 0); // shared diagonal point
            Point trianglePointB = new Point(1, 1); // shared diagonal point
            Point trianglePointA2 = new Point(1, 0); // third vertex when relativeX >= relativeY
            Point trianglePointB2 = new Point(0, 1); // third vertex when relativeX < relativeY

            Point trianglePointC = new Point(relativeX, relativeY);
            var relativePosition = relativeX - relativeY;
            var closestTrianglePointD = relativePosition < 0 ? trianglePointB2 : trianglePointA2; // return the point in the relative triangle

            // The weights follow the order of the (0,0) corner, the (1,1) corner and the third
            // vertex, matching the order of quadColors below.
            var barycentricCoordinates = RadMathExtensions.GetBarycentricCoordinates(trianglePointC, trianglePointA, trianglePointB, closestTrianglePointD);

            double[] barycentricCoordinatesArray = new double[] { barycentricCoordinates.X, barycentricCoordinates.Y, barycentricCoordinates.Z };
            Color[] quadColors = new Color[]
            {
                colors[quadX, quadY], // color at (0,0)
                colors[quadX + 1, quadY + 1], // color at (1,1)
                relativePosition < 0 ? colors[quadX, quadY + 1] /*(0,1)*/ : colors[quadX + 1, quadY] /*(1,0)*/
            };

            return GetInterpolatedColor(barycentricCoordinatesArray, quadColors);
        }

        /// <summary>
        /// Each channel is the weighted sum of the three vertex colors, and the byte cast truncates
        /// the result. For example, weights 0.5, 0.25, 0.25 with reds 200, 100, 0 give a red of
        /// 125.
        /// </summary>
        private static Color GetInterpolatedColor(double[] barycentricCoordinatesArray, Color[] triangleColors)
        {
            double sumAlpha = 0;
            double sumRed = 0;
            double sumGreen = 0;
            double sumBlue = 0;
            for (int vertexIndex = 0; vertexIndex < 3; vertexIndex++)
            {
                sumAlpha += barycentricCoordinatesArray[vertexIndex] * triangleColors[vertexIndex].A;
                sumRed += barycentricCoordinatesArray[vertexIndex] * triangleColors[vertexIndex].R;
                sumGreen += barycentricCoordinatesArray[vertexIndex] * triangleColors[vertexIndex].G;
                sumBlue += barycentricCoordinatesArray[vertexIndex] * triangleColors[vertexIndex].B;
            }

            return Color.FromArgb((byte)sumAlpha, (byte)sumRed, (byte)sumGreen, (byte)sumBlue);
        }

        /// <summary>
        /// Putting the same texture on the front and back materials shows the surface in the same
        /// colors from either side. Both materials are frozen, like the geometry and brush they
        /// wrap.
        /// </summary>
        private static GeometryModel3D GetTwoSidedSurfaceModel(MeshGeometry3D geometry, ImageBrush texture)
        {
            var model = new GeometryModel3D();
            model.Geometry = geometry;
            model.Material = new DiffuseMaterial(texture);
            model.Material.Freeze();
            model.BackMaterial = new DiffuseMaterial(texture);
            model.BackMaterial.Freeze();
            return model;
        }
    }
}
