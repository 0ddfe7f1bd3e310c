/*
 * Builds the geometry and texture for the tiles mode of the data-point colorizer, where each data
 * point is drawn as a flat-colored tile made of its own vertices. The constructor does all the
 * work at once: it arranges the data points into a grid and pads the grid with a border ring. It
 * then asks SurfaceTilesProvider for tiles and emits four or five vertices per tile. Finally it
 * packs each distinct color into one pixel of a small bitmap and points every vertex's texture
 * coordinate at its tile's pixel. The getters only return these cached results, and
 * SurfaceSeries3DDataPointColorizer creates one instance per colorization run in
 * OnColorizationStarted and drops it in OnColorizationFinished.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Result of BuildColorMatrix: indexes runs parallel to the helper's surface points and holds,
    /// for each one, a position in colors, which has one entry per distinct color. rowsCount and
    /// colsCount give the grid the colors are laid into, and GetPixelCoordinates uses rowsCount as
    /// the pixel width.
    /// </summary>
    internal class ColorMatrixContext
    {
        internal List<int> indexes;
        internal List<FastColor> colors;
        internal int rowsCount;
        internal int colsCount;
    }

    internal class SurfaceTilesHelper : ISurfaceColorizerHelper
    {
        /// <summary>
        /// The build steps read the data points and display direction from this context, not from
        /// the context later passed to the getters.
        /// </summary>
        SurfaceSeries3DColorizerContext contextCache;

        /// <summary>
        /// Supplies each data point's color through its overridable GetDataPointColor.
        /// </summary>
        SurfaceSeries3DDataPointColorizer colorizer;

        /// <summary>
        /// Outputs of the build: triangle indexes point into surfacePoints, and texture coordinate
        /// i belongs to surface point i. Any of these stays null when the build stops early, and
        /// the colorizer then returns null for that part.
        /// </summary>
        List<SurfacePointInfo> surfacePoints;
        List<int> triangleIndexes;
        ImageBrush brush;
        List<Point> textureCoordinates;

        /// <summary>
        /// Order matters: the brush and texture coordinates are derived from the surface points
        /// produced by the first call.
        /// </summary>
        internal SurfaceTilesHelper(SurfaceSeries3DColorizerContext context, SurfaceSeries3DDataPointColorizer colorizer)
        {
            this.contextCache = context;
            this.colorizer = colorizer;

            this.BuildSurfacePointsAndTriangleIndexes();
            this.BuildBrushAndTextureCoordinates();
        }

        /// <summary>
        /// The getters ignore their context argument and return the cached objects; the colorizer
        /// builds its returned collections from them.
        /// </summary>
        public List<Point> GetTextureCoordinates(SurfaceSeries3DColorizerContext context)
        {
            return this.textureCoordinates;
        }

        public Brush GetBrush(SurfaceSeries3DColorizerContext context)
        {
            return this.brush;
        }

        public List<SurfacePointInfo> GetSurfacePoints(SurfaceSeries3DColorizerContext context)
        {
            return this.surfacePoints;
        }

        public List<int> GetTriangleIndexes(SurfaceSeries3DColorizerContext context)
        {
            return this.triangleIndexes;
        }

        /// <summary>
        /// Needs a non-empty first row, because the width of every row is taken from row 0.
        /// </summary>
        private static SurfacePointInfo[][] CreateExtendedSurfacePointsArray(SurfacePointInfo[][] surfacePointsArray)
        {
            // create a 2d array with each side larger by 2 
            // e.g. 3 x 5 becomes 5 x 7
            var extendedSurfacePointsArray = TabularTriangleIndexer.CreateJaggedArray(surfacePointsArray.Length + 2, surfacePointsArray[0].Length + 2);
            TransferSurfacePoints(surfacePointsArray, extendedSurfacePointsArray);
            // Runs after the transfer, because the extension reads the inner points just placed.
            ExtendSurfacePointsArray(extendedSurfacePointsArray);

            return extendedSurfacePointsArray;
        }

        private static void TransferSurfacePoints(SurfacePointInfo[][] sourceArray, SurfacePointInfo[][] targetArray)
        {
            var rowsCount = targetArray.Length;
            var colsCount = targetArray[0].Length;

            // copy data from sourceArray to the center of targetArray
            for (int row = 1; row < rowsCount - 1; row++)
            {
                for (int col = 1; col < colsCount - 1; col++)
                {
                    // sourceArray[row - 1][col - 1] corresponds to targetArray[row][col]
                    targetArray[row][col] = sourceArray[row - 1][col - 1];
                }
            }
        }

        /// <summary>
        /// Fills the border ring around the copied grid. Each new border point takes the data point
        /// of its inner neighbour, so a border tile later gets that neighbour's color.
        /// </summary>
        private static void ExtendSurfacePointsArray(SurfacePointInfo[][] extendedSurfacePointsArray)
        {
            Point3D? edgePoint;
            var rowsCount = extendedSurfacePointsArray.Length;
            var colsCount = extendedSurfacePointsArray[0].Length;

            int lastRowIndex = rowsCount - 1;
            int lastColIndex = colsCount - 1;

            // extend in horizontal direction
            for (int row = 0; row < rowsCount; row++)
            {
                // Reads the point further inside (column 2) and the one next to the edge (column
                // 1). With a single source column, column 2 is the empty border column, so
                // TryGetEdgePoint gives null and nothing is added.
                edgePoint = TryGetEdgePoint(
                extendedSurfacePointsArray[row][2],
                extendedSurfacePointsArray[row][1],
                2);

                if (edgePoint.HasValue)
                {
                    extendedSurfacePointsArray[row][0] = new SurfacePointInfo(extendedSurfacePointsArray[row][1].AssociatedDataPoint, edgePoint.Value);
                }

                // Mirror of the left side, using the last two inner columns.
                edgePoint = TryGetEdgePoint(
                    extendedSurfacePointsArray[row][lastColIndex - 2],
                    extendedSurfacePointsArray[row][lastColIndex - 1],
                    2);

                if (edgePoint.HasValue)
                {
                    extendedSurfacePointsArray[row][lastColIndex] = new SurfacePointInfo(extendedSurfacePointsArray[row][lastColIndex - 1].AssociatedDataPoint, edgePoint.Value);
                }
            }

            // extend in vertical direction
            for (int col = 0; col < colsCount; col++)
            {
                // Runs after the horizontal pass, so at column 0 and the last column it reads the
                // border points written there and fills the four corners. With a single source
                // row, row 2 is the empty border row and nothing is added.
                edgePoint = TryGetEdgePoint(
                    extendedSurfacePointsArray[2][col],
                    extendedSurfacePointsArray[1][col],
                    2);

                if (edgePoint.HasValue)
                {
                    extendedSurfacePointsArray[0][col] = new SurfacePointInfo(extendedSurfacePointsArray[1][col].AssociatedDataPoint, edgePoint.Value);
                }

                edgePoint = TryGetEdgePoint(
                    extendedSurfacePointsArray[lastRowIndex - 2][col],
                    extendedSurfacePointsArray[lastRowIndex - 1][col],
                    2);

                if (edgePoint.HasValue)
                {
                    extendedSurfacePointsArray[lastRowIndex][col] = new SurfacePointInfo(extendedSurfacePointsArray[lastRowIndex - 1][col].AssociatedDataPoint, edgePoint.Value);
                }
            }
        }

        /// <summary>
        /// Returns null when either neighbour is missing, as for still-empty border cells.
        /// Otherwise the point comes from Math3D.GetPoint with the two centers and relative
        /// position 2.
        /// </summary>
        private static Point3D? TryGetEdgePoint(SurfacePointInfo surfacePoint1, SurfacePointInfo surfacePoint2, int relativePosition)
        {
            if (surfacePoint1 == null || surfacePoint2 == null)
            {
                return null;
            }

            return Math3D.GetPoint(surfacePoint1.PointCenter, surfacePoint2.PointCenter, relativePosition);
        }

        /// <summary>
        /// Produces one tile vertex for every 2x2 block of neighbouring cells, so the result is one
        /// smaller in each direction: a 7 x 5 extended grid gives 6 x 4 vertices. Cells stay null
        /// where TryGetTileVertex yields no value, and the vertices carry no data point.
        /// </summary>
        private static SurfacePointInfo[][] CreateTilesVerticesArray(SurfacePointInfo[][] extendedSurfacePointsArray, Axis3DType displayDirection)
        {
            var rowsCount = extendedSurfacePointsArray.Length;
            var colsCount = extendedSurfacePointsArray[0].Length;

            // array of tile vertices; one vertex per tile
            var tileVerticesArray = TabularTriangleIndexer.CreateJaggedArray(rowsCount - 1, colsCount - 1);

            SurfacePointInfo mainPoint;
            SurfacePointInfo rightPoint;
            SurfacePointInfo rightDownPoint;
            SurfacePointInfo downPoint;
            Point3D? tileVertex;

            for (int row = 0; row < rowsCount - 1; row++)
            {
                for (int col = 0; col < colsCount - 1; col++)
                {
                    mainPoint = extendedSurfacePointsArray[row][col];
                    rightPoint = extendedSurfacePointsArray[row][col + 1];
                    rightDownPoint = extendedSurfacePointsArray[row + 1][col + 1];
                    downPoint = extendedSurfacePointsArray[row + 1][col];

                    tileVertex = SurfaceTilesProvider.TryGetTileVertex(mainPoint, rightPoint, rightDownPoint, downPoint, displayDirection);
                    if (tileVertex.HasValue)
                    {
                        tileVerticesArray[row][col] = new SurfacePointInfo(null, tileVertex.Value);
                    }
                }
            }

            return tileVerticesArray;
        }

        /// <summary>
        /// Fills rowsCount pixels along x before moving to the next y: with rowsCount 3, index 7
        /// gives x 1, y 2.
        /// </summary>
        private static IntPoint GetPixelCoordinates(int index, int rowsCount)
        {
            IntPoint retPoint = new IntPoint { x = (index % rowsCount), y = (index / rowsCount) };
            return retPoint;
        }

        /// <summary>
        /// Every early return leaves surfacePoints and triangleIndexes null, which also stops the
        /// brush step, so the colorizer returns null for every part.
        /// </summary>
        private void BuildSurfacePointsAndTriangleIndexes()
        {
            if (contextCache.DataPoints.Count == 0)
            {
                return;
            }
            
            // resolve displayAxisType and axis1/2Models
            CartesianChart3DModel chartModel = ((SurfaceSeries3D)this.contextCache.DataPoints[0].Presenter).chart.model;
            List<SurfacePointInfo> allSurfacePoints = SurfaceRenderer3D.GetSurfacePointsList(this.contextCache.DataPoints);
            Axis3DType displayDirection = this.contextCache.ActualDisplayDirection;

            TabularTriangleIndexer indexer = new TabularTriangleIndexer(chartModel);
            DisplayDirectionHelper helper = indexer.InitializeAxesTypesAndModels(displayDirection);
            // Both axis models are needed for arranging the points into a grid below; if either is
            // missing the build stops.
            if (helper.axis1Model == null || helper.axis2Model == null)
            {
                return;
            }

            // organize points in 2d array, e.g. 5 x 3
            SurfacePointInfo[][] surfacePointsArray = indexer.PrepareInfosArray(allSurfacePoints, helper);
            // An empty grid or empty first row would break the extension, which reads row 0 and
            // the cells at index 1 and 2.
            if (surfacePointsArray == null || surfacePointsArray.Length == 0 || surfacePointsArray[0].Length == 0)
            {
                return;
            }

            // put surfacePoints in the center of another 2d array, one row and one column larger on each side
            // e.g. if surfacePointsArray has a dimension of 5 x 3, extendedSurfacePointsArray will be 7 x 5
            SurfacePointInfo[][] extendedSurfacePointsArray = CreateExtendedSurfacePointsArray(surfacePointsArray);

            // create an auxiliary 2d array of 'tile vertices'; one surface point per tile (a tile consists of four surface points)
            SurfacePointInfo[][] tileVerticesArray = CreateTilesVerticesArray(extendedSurfacePointsArray, displayDirection);

            // calculate extended tiles
            List<TileInfo> extendedTiles = SurfaceTilesProvider.GetTiles(extendedSurfacePointsArray, tileVerticesArray, helper);

            // create lists of triangles and unique surface points
            BuildSurfacePointsAndTriangleIndexes(extendedTiles);
        }

        private void BuildSurfacePointsAndTriangleIndexes(List<TileInfo> tiles)
        {
            // although tile = 4 surface points (unique) + 1 tile vertex (shared), overestimation saves memory reallocations
            this.surfacePoints = new List<SurfacePointInfo>(5 * tiles.Count);
            // A tile with a center needs five points and twelve indexes (four triangles), the most
            // any tile uses.
            this.triangleIndexes = new List<int>(12 * tiles.Count);

            foreach (var tile in tiles)
            {
                this.ProcessTile(tile);
            }
        }

        /// <summary>
        /// Each tile appends its own vertices and never reuses earlier ones, so neighbouring tiles
        /// share no vertices. All of a tile's points carry the same data point and thus map to one
        /// pixel.
        /// </summary>
        private void ProcessTile(TileInfo tile)
        {
            if (tile.center.HasValue)
            {
                this.ProcessTileWithCenter(tile);
            }
            else
            {
                this.ProcessTileWithoutCenter(tile);
            }
        }

        /// <summary>
        /// Adds the center, then the corners in the order top-left, top-right, bottom-right,
        /// bottom-left. Four triangles fan out from the center, the last one closing back to
        /// top-left. Indexes are absolute: if 10 points already exist, the center is 10 and the
        /// first triangle is 10, 11, 12.
        /// </summary>
        private void ProcessTileWithCenter(TileInfo tile)
        {
            var pts = this.surfacePoints;

            int centerIndex = pts.Count;
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.center.Value));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.topLeft));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.topRight));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.bottomRight));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.bottomLeft));

            this.AddTriangleIndexes(centerIndex, centerIndex + 1, centerIndex + 2);
            this.AddTriangleIndexes(centerIndex, centerIndex + 2, centerIndex + 3);
            this.AddTriangleIndexes(centerIndex, centerIndex + 3, centerIndex + 4);
            this.AddTriangleIndexes(centerIndex, centerIndex + 4, centerIndex + 1);
        }

        private void AddTriangleIndexes(int index1, int index2, int index3)
        {
            this.triangleIndexes.Add(index1);
            this.triangleIndexes.Add(index2);
            this.triangleIndexes.Add(index3);
        }

        /// <summary>
        /// Splits the quad along the top-left to bottom-right diagonal into corners 0, 1, 2 and 0,
        /// 2, 3 relative to the first inserted index.
        /// </summary>
        private void ProcessTileWithoutCenter(TileInfo tile)
        {
            var pts = this.surfacePoints;

            int firstInsertedIndex = pts.Count;
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.topLeft));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.topRight));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.bottomRight));
            pts.Add(new SurfacePointInfo(tile.original.AssociatedDataPoint, tile.bottomLeft));

            this.AddTriangleIndexes(firstInsertedIndex, firstInsertedIndex + 1, firstInsertedIndex + 2);
            this.AddTriangleIndexes(firstInsertedIndex, firstInsertedIndex + 2, firstInsertedIndex + 3);
        }
        
        private void BuildBrushAndTextureCoordinates()
        {
            if (this.surfacePoints == null)
            {
                return;
            }

            ColorMatrixContext matrix = BuildColorMatrix();
            // rowsCount is zero only when no color was collected, for example when there were no
            // tiles; the brush and texture coordinates then stay null.
            if (matrix.rowsCount == 0)
            {
                return;
            }

            BuildBrush(matrix);
            BuildTextureCoordinates(matrix);
        }
        
        /// <summary>
        /// Calls GetDataPointColor only when the data point differs from that of the previous
        /// surface point. ProcessTile appends each tile's points together under one data point, so
        /// this happens at most once per tile. The dictionary merges equal colors, so two data
        /// points with the same color share one entry.
        /// </summary>
        private ColorMatrixContext BuildColorMatrix()
        {
            int indexInColorMatrixList = -1;
            SurfaceDataPoint3D currentDataPoint = null;
            Dictionary<FastColor, int> colorIndexes = new Dictionary<FastColor, int>();
            ColorMatrixContext colorMatrixResult = new ColorMatrixContext();
            colorMatrixResult.indexes = new List<int>(this.surfacePoints.Count);
            colorMatrixResult.colors = new List<FastColor>(256); // 16 x 16 seems reasonable initial value

            // iterate over all surface points, adding new color to the Color scrap when the datapoint changes
            foreach (var surfacePoint in this.surfacePoints)
            {
                if (currentDataPoint != surfacePoint.AssociatedDataPoint)
                {
                    currentDataPoint = surfacePoint.AssociatedDataPoint;

                    // extract color, convert it to FastColor
                    var unconvertedColor = this.colorizer.GetDataPointColor(surfacePoint);
                    var convertedColor = new FastColor
                                            {
                                                a = unconvertedColor.A,
                                                r = unconvertedColor.R,
                                                g = unconvertedColor.G,
                                                b = unconvertedColor.B
                                            };

                    // if the surface point color not already in the index - generate a new entry 
                    if (!colorIndexes.TryGetValue(convertedColor, out indexInColorMatrixList))
                    {
                        // New colors get consecutive indexes, matching their position in colors.
                        indexInColorMatrixList = colorIndexes.Count;
                        colorIndexes[convertedColor] = indexInColorMatrixList;
                        colorMatrixResult.colors.Add(convertedColor);
                    }
                }

                // surface points belonging to the same datapoint have same color - assign its index in the color scrap
                colorMatrixResult.indexes.Add(indexInColorMatrixList);
            }

            // Lays the colors into a near-square grid: for 5 colors, rowsCount is ceil(sqrt 5) = 3
            // and colsCount is ceil(5 / 3) = 2, giving 6 slots.
            colorMatrixResult.rowsCount = (int)Math.Ceiling(Math.Sqrt(colorMatrixResult.colors.Count));
            colorMatrixResult.colsCount = (int)Math.Ceiling((1.0 * colorMatrixResult.colors.Count) / colorMatrixResult.rowsCount);

            return colorMatrixResult;
        }

        // builds brush containing all colors, arranged in square
        private void BuildBrush(ColorMatrixContext colorMatrix)
        {
            // generate color map
            BitmapPixelWriter pixelWriter = new BitmapPixelWriter(0, colorMatrix.rowsCount, 0, colorMatrix.colsCount);

            int total = colorMatrix.colors.Count;
            for (int i = 0; i < total; i++)
            {
                // extract i-th color and its location in the strip
                var fastColor = colorMatrix.colors[i];
                // Each distinct color takes exactly one pixel, at the spot derived from its index.
                var location = GetPixelCoordinates(i, colorMatrix.rowsCount);

                // 'paint' with this color at that location
                pixelWriter.WriteColor(location.x, location.y, fastColor);
            }

            // create brush from color map
            BitmapSource bitmap = pixelWriter.CreateBitmapSource();
            this.brush = new ImageBrush(bitmap) { ViewportUnits = BrushMappingMode.Absolute };
        }

        // build texture coordinates, pointing to the location of the color in the color map
        private void BuildTextureCoordinates(ColorMatrixContext colorMatrix)
        {
            // One coordinate per surface point, in the same order as the surface points.
            int total = colorMatrix.indexes.Count;
            this.textureCoordinates = new List<Point>(total);

            for (int i = 0; i < total; i++)
            {
                // extract the intensity
                IntPoint location = GetPixelCoordinates(colorMatrix.indexes[i], colorMatrix.rowsCount);

                // create relative coordinates
                // since it is absolute mode, we are pointing at the middle of the pixel, that is the +0.5
                double u = (1.0 * location.x + 0.5) / colorMatrix.rowsCount;
                // Divides x by rowsCount and y by colsCount, matching the pixel layout: with a 3
                // by 2 grid, color index 4 lies at x 1, y 1, giving (1.5 / 3, 1.5 / 2) = (0.5,
                // 0.75).
                double v = (1.0 * location.y + 0.5) / colorMatrix.colsCount;
                this.textureCoordinates.Add(new Point(u, v));
            }
        }
    }
}
