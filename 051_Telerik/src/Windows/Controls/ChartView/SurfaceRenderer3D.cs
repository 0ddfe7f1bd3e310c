/*
 * Builds one mesh surface for a surface series from its data points and places it in the chart's
 * 3D viewport. On each render that is not skipped, SurfaceRenderer3D creates a colorizer context
 * and lets an optional colorizer supply surface points, triangle indices, texture coordinates and
 * material, falling back to defaults for each piece it does not supply. The fallback triangulation
 * lays the points on a grid: DisplayDirectionHelper picks the two grid axes, TabularIndexHelper
 * ranks their distinct integer coordinates, and TabularTriangleIndexer splits each grid cell into
 * triangles. Triangle indices refer to SurfacePointInfo.positionIndex, which GetSurfacePoints sets
 * from the order of the surface points before the mesh is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents an object that holds a surface point and information about its position and the underlying data point.
    /// </summary>
    public class SurfacePointInfo
    {
        /// <summary>
        /// Position of this point in the context's SurfacePoints. GetSurfacePoints overwrites it on
        /// each render, and the mesh uses it as a vertex index because positions are added in the
        /// same order.
        /// </summary>
        internal int positionIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfacePointInfo" /> class.
        /// </summary>
        /// <param name="associatedDataPoint">The associated data point.</param>
        /// <param name="pointCenter">The center of the data point.</param>
        public SurfacePointInfo(SurfaceDataPoint3D associatedDataPoint, Point3D pointCenter)
        {
            this.AssociatedDataPoint = associatedDataPoint;
            this.PointCenter = pointCenter;
        }

        /// <summary>
        /// Gets the associated underlying <see cref="SurfaceDataPoint3D"/>.
        /// </summary>
        /// <value>The associated data point.</value>
        public SurfaceDataPoint3D AssociatedDataPoint { get; private set; }

        /// <summary>
        /// Gets the position of the point's center in the 3D space.
        /// </summary>
        /// <value>The point center.</value>
        public Point3D PointCenter { get; private set; }
    }

    /// <summary>
    /// Represents a context exposed to a <see cref="SurfaceSeries3DColorizer.Colorizing"/> eventhandler and used to modify the surface shape and appearance.
    /// </summary>
    public class SurfaceSeries3DColorizerContext
    {
        /// <summary>
        /// Both inputs of the resolution made in CreateColorizerContext are kept here, and either
        /// may be null; ActualDisplayDirection holds the result.
        /// </summary>
        internal Axis3DType? automaticDisplayDirection;
        internal Axis3DType? userDefinedDisplayDirection;

        internal SurfaceSeries3DColorizerContext(
            DataPoint3DCollection<SurfaceDataPoint3D> dataPoints,
            Axis3DType? automaticDisplayDirection,
            Axis3DType? userDefinedDisplayDirection,
            Axis3DType actualDisplayDirection)
        {
            this.DataPoints = dataPoints;
            this.automaticDisplayDirection = automaticDisplayDirection;
            this.userDefinedDisplayDirection = userDefinedDisplayDirection;
            this.ActualDisplayDirection = actualDisplayDirection;
        }

        /// <summary>
        /// Gets the surface points that will define the surface shape.
        /// </summary>
        /// <value>The surface points.</value>
        /// <remarks>
        /// If this property is not set explicitly, the <see cref="SurfaceSeries3D.DataPoints"/> collection will be used.
        /// The order of elements of this colleciton is important 
        /// because the <see cref="TriangleIndices"/> collection references them.
        /// </remarks>
        public ReadOnlyCollection<SurfacePointInfo> SurfacePoints { get; internal set; }

        /// <summary>
        /// Gets the effective value of the <see cref="SurfaceSeries3D.DisplayDirection"/> property.
        /// </summary>
        /// <value>The display direction.</value>
        public Axis3DType ActualDisplayDirection { get; private set; }

        /// <summary>
        /// Gets or sets the indices that connect the surface points to form a mesh consisted of 3-point triangles.
        /// </summary>
        /// <value>The triangle indices.</value>
        /// <remarks>
        /// If this property is not set explicitly, the triangle indices will be calculated automatically.
        /// </remarks>
        public Int32Collection TriangleIndices { get; internal set; }

        /// <summary>
        /// Gets the texture coordinates that will be passed to resulting <see cref="MeshGeometry3D"/> unless the <see cref="SurfaceSeries3DColorizer.Material"/> sets its own.
        /// </summary>
        /// <value>The texture coordinates.</value>
        /// <remarks>
        /// You can set this property only in the <see cref="SurfaceSeries3DColorizer.Colorizing"/> event or the <see cref="SurfaceSeries3D.Colorizer"/> property.
        /// If the material that will be used does not require texture coordinates, 
        /// the colorization code will not execute and this collection will be empty.
        /// </remarks>
        public PointCollection TextureCoordinates { get; internal set; }

        /// <summary>
        /// The series' surface data points; GetSurfacePoints builds the default SurfacePoints from
        /// them when the colorizer supplies none.
        /// </summary>
        internal DataPoint3DCollection<SurfaceDataPoint3D> DataPoints { get; private set; }
    }

    /// <summary>
    /// Maps the two grid axes and the display direction onto the X, Y and Z coordinates of a
    /// Point3D. Here column values come from axis1 and row values from axis2. Any axis type other
    /// than X or Y is treated as Z.
    /// </summary>
    internal class DisplayDirectionHelper
    {
        internal Axis3DType axis1Type;
        internal Axis3DType axis2Type;
        internal Axis3DType displayDirection;
        internal ChartAxis3DModel axis1Model;
        internal ChartAxis3DModel axis2Model;

        internal DisplayDirectionHelper(
            Axis3DType displayDirection,
            Axis3DType axis1Type,
            ChartAxis3DModel axis1Model,
            Axis3DType axis2Type,
            ChartAxis3DModel axis2Model)
        {
            this.displayDirection = displayDirection;
            this.axis1Type = axis1Type;
            this.axis1Model = axis1Model;
            this.axis2Type = axis2Type;
            this.axis2Model = axis2Model;
        }

        internal double GetRowCoordinate(Point3D point)
        {
            return GetCoordinate(point, this.axis2Type);
        }

        internal double GetColumnCoordinate(Point3D point)
        {
            return GetCoordinate(point, this.axis1Type);
        }

        internal double GetDisplayDirectionValue(Point3D point)
        {
            return GetCoordinate(point, this.displayDirection);
        }

        /// <summary>
        /// Writes each value into the coordinate of its axis type. If two of the three types
        /// coincide, the later switch overwrites the earlier value and the unassigned coordinate
        /// stays NaN. Example: with display Z, axis1 X and axis2 Y, CreatePoint(3, 5, 7) gives (5,
        /// 3, 7).
        /// </summary>
        internal Point3D CreatePoint(double rowCoordinate, double colCoordinate, double displayDirectionValue)
        {
            double pointX = double.NaN;
            double pointY = double.NaN;
            double pointZ = double.NaN;

            switch (this.axis1Type)
            {
                case Axis3DType.X:
                    pointX = colCoordinate;
                    break;
                case Axis3DType.Y:
                    pointY = colCoordinate;
                    break;
                default:
                    pointZ = colCoordinate;
                    break;
            }

            switch (this.axis2Type)
            {
                case Axis3DType.X:
                    pointX = rowCoordinate;
                    break;
                case Axis3DType.Y:
                    pointY = rowCoordinate;
                    break;
                default:
                    pointZ = rowCoordinate;
                    break;
            }

            switch (this.displayDirection)
            {
                case Axis3DType.X:
                    pointX = displayDirectionValue;
                    break;
                case Axis3DType.Y:
                    pointY = displayDirectionValue;
                    break;
                default:
                    pointZ = displayDirectionValue;
                    break;
            }

            return new Point3D(pointX, pointY, pointZ);
        }

        private static double GetCoordinate(Point3D point, Axis3DType axisType)
        {
            switch (axisType)
            {
                    case Axis3DType.X:
                    return point.X;
                    case Axis3DType.Y:
                    return point.Y;
                default:
                    return point.Z;
            }
        }
    }
    /// <summary>
    /// Turns the distinct integer coordinates along the two grid axes into dense zero-based
    /// indices, giving the grid size and an index lookup per axis model. rowsCount counts distinct
    /// axis1 values and colsCount counts distinct axis2 values.
    /// </summary>
    internal class TabularIndexHelper
    {
        internal int rowsCount;
        internal int colsCount;
        /// <summary>
        /// Keyed by axis model rather than axis type; a null model gets no entry.
        /// </summary>
        private Dictionary<ChartAxis3DModel, Func<int, int>> axisToGetIndexFunc;

        internal TabularIndexHelper(IEnumerable<Point3D> points, DisplayDirectionHelper displayDirectionHelper)
        {
            this.axisToGetIndexFunc = new Dictionary<ChartAxis3DModel, Func<int, int>>();

            HashSet<int> rowValues;
            HashSet<int> colValues;

            PopulateValueSets(points, displayDirectionHelper.axis1Type, displayDirectionHelper.axis2Type, out rowValues, out colValues);
            this.rowsCount = rowValues.Count;
            this.colsCount = colValues.Count;

            this.InitializeGetIndexFunc(displayDirectionHelper.axis1Model, rowValues);
            this.InitializeGetIndexFunc(displayDirectionHelper.axis2Model, colValues);
        }

        /// <summary>
        /// Reads the coordinate for the given axis and truncates it toward zero, so 2.9 and 2.1
        /// both give 2 and -2.9 gives -2. Points that share a truncated value fall into the same
        /// row or column. For a value IsValidDouble rejects, it returns false with int.MinValue.
        /// </summary>
        internal static bool TryGetIntValue(Point3D p, Axis3DType displayDirection, out int intValue)
        {
            double value;

            switch (displayDirection)
            {
                case Axis3DType.X:
                    value = p.X;
                    break;
                case Axis3DType.Y:
                    value = p.Y;
                    break;
                default:
                    value = p.Z;
                    break;
            }

            if (LinearAxisModel.IsValidDouble(value))
            {
                intValue = (int)value;
                return true;
            }
            else
            {
                intValue = int.MinValue;
                return false;
            }
        }

        /// <summary>
        /// The axis model must be one registered by the constructor, and intValue must be one
        /// collected from the points. Otherwise getIndex is null or the lookup has no such key, and
        /// the call throws.
        /// </summary>
        internal int GetIndex(ChartAxis3DModel axisModel, int intValue)
        {
            Func<int, int> getIndex;
            this.axisToGetIndexFunc.TryGetValue(axisModel, out getIndex);
            return getIndex(intValue);
        }

        /// <summary>
        /// Each axis collects its values independently, so a point with one invalid coordinate
        /// still contributes its other one.
        /// </summary>
        private static void PopulateValueSets(
            IEnumerable<Point3D> points,
            Axis3DType axis1Type,
            Axis3DType axis2Type,
            out HashSet<int> valuesSet1,
            out HashSet<int> valuesSet2)
        {
            valuesSet1 = new HashSet<int>();
            valuesSet2 = new HashSet<int>();
            int intValue;
            foreach (var p in points)
            {
                if (TryGetIntValue(p, axis1Type, out intValue))
                {
                    valuesSet1.Add(intValue);
                }
                if (TryGetIntValue(p, axis2Type, out intValue))
                {
                    valuesSet2.Add(intValue);
                }
            }
        }

        /// <summary>
        /// Ranks the values after sorting: for {30, 10, 20} the sorted list is 10, 20, 30, so the
        /// returned function maps 10 to 0, 20 to 1 and 30 to 2. Gaps between values collapse, so
        /// indices are dense.
        /// </summary>
        private static Func<int, int> CreateGetIndexFromCoordinateFunc(HashSet<int> valuesSet)
        {
            var sortedValues = new List<int>(valuesSet);
            sortedValues.Sort();
            var intToDoubleDict = new Dictionary<int, int>();
            for (int i = 0; i < sortedValues.Count; i++)
            {
                intToDoubleDict[sortedValues[i]] = i;
            }

            Func<int, int> func = (intValue) =>
            {
                return intToDoubleDict[intValue];
            };
            return func;
        }

        /// <summary>
        /// A null axis model is skipped, leaving no lookup for that axis.
        /// </summary>
        private void InitializeGetIndexFunc(ChartAxis3DModel axisModel, HashSet<int> valuesSet)
        {
            if (axisModel != null)
            {
                this.axisToGetIndexFunc[axisModel] = CreateGetIndexFromCoordinateFunc(valuesSet);
            }
        }
    }
    /// <summary>
    /// Lays the surface points on a rows-by-columns grid and emits triangle index triples for each
    /// grid cell. The grid is held in infosArray between PrepareInfosArray and ConnectPoints, so
    /// CalculateTriangleIndexes must run them in that order.
    /// </summary>
    internal class TabularTriangleIndexer
    {
        CartesianChart3DModel chartModel;
        List<int> triangleIndexes;
        SurfacePointInfo[][] infosArray;

        internal TabularTriangleIndexer(CartesianChart3DModel chart)
        {
            this.chartModel = chart;
        }

        internal static SurfacePointInfo[][] CreateJaggedArray(int rowsCount, int colsCount)
        {
            var result = new SurfacePointInfo[rowsCount][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new SurfacePointInfo[colsCount];
            }

            return result;
        }

        /// <summary>
        /// On a fresh indexer, when either grid axis model is missing, the grid stays null and the
        /// returned list is empty.
        /// </summary>
        internal List<int> CalculateTriangleIndexes(IEnumerable<SurfacePointInfo> infos, Axis3DType displayDirection)
        {
            this.PrepareInfosArray(infos, displayDirection);
            this.ConnectPoints();
            return this.triangleIndexes;
        }

        /// <summary>
        /// Picks the two axes perpendicular to the display direction, in X, Y, Z order: X gives Y
        /// and Z, Y gives X and Z, and anything else gives X and Y. The models come from the chart
        /// and may be null.
        /// </summary>
        internal DisplayDirectionHelper InitializeAxesTypesAndModels(Axis3DType displayDirection)
        {
            Axis3DType axis1Type;
            ChartAxis3DModel axis1Model;
            Axis3DType axis2Type;
            ChartAxis3DModel axis2Model;

            switch (displayDirection)
            {
                case Axis3DType.X:
                    axis1Type = Axis3DType.Y;
                    axis1Model = this.chartModel.YAxis;
                    axis2Type = Axis3DType.Z;
                    axis2Model = this.chartModel.ZAxis;
                    break;
                case Axis3DType.Y:
                    axis1Type = Axis3DType.X;
                    axis1Model = this.chartModel.XAxis;
                    axis2Type = Axis3DType.Z;
                    axis2Model = this.chartModel.ZAxis;
                    break;
                default:
                    axis1Type = Axis3DType.X;
                    axis1Model = this.chartModel.XAxis;
                    axis2Type = Axis3DType.Y;
                    axis2Model = this.chartModel.YAxis;
                    break;
            }

            return new DisplayDirectionHelper(displayDirection, axis1Type, axis1Model, axis2Type, axis2Model);
        }

        /// <summary>
        /// Returns null without touching infosArray when either grid axis has no model.
        /// </summary>
        internal SurfacePointInfo[][] PrepareInfosArray(IEnumerable<SurfacePointInfo> infos, Axis3DType displayDirection)
        {
            var displayDirectionHelper = this.InitializeAxesTypesAndModels(displayDirection);
            if (displayDirectionHelper.axis1Model == null || displayDirectionHelper.axis2Model == null)
            {
                return null;
            }

            return this.PrepareInfosArray(infos, displayDirectionHelper);
        }

        /// <summary>
        /// The row index is the rank of a point's axis1 value and the column index is the rank of
        /// its axis2 value. Example: centres with axis1 values 0 and 10 and axis2 values 0, 5 and 9
        /// give a 2 by 3 grid, and a point at axis1 10, axis2 9 lands in row 1, column 2.
        /// </summary>
        internal SurfacePointInfo[][] PrepareInfosArray(IEnumerable<SurfacePointInfo> infos, DisplayDirectionHelper displayDirectionHelper)
        {
            var indexHelper = new TabularIndexHelper(infos.Select(i => i.PointCenter), displayDirectionHelper);

            this.infosArray = CreateJaggedArray(indexHelper.rowsCount, indexHelper.colsCount);

            int axis1Value, axis2Value;
            foreach (var info in infos)
            {
                // A point is placed only when both coordinates are valid. Rows and columns were
                // counted from each coordinate separately, so a value seen only on skipped points
                // still adds an empty row or column.
                if (TabularIndexHelper.TryGetIntValue(info.PointCenter, displayDirectionHelper.axis1Type, out axis1Value) &&
                    TabularIndexHelper.TryGetIntValue(info.PointCenter, displayDirectionHelper.axis2Type, out axis2Value))
                {
                    var rowIndex = indexHelper.GetIndex(displayDirectionHelper.axis1Model, axis1Value);
                    var colIndex = indexHelper.GetIndex(displayDirectionHelper.axis2Model, axis2Value);

                    // When several points truncate to the same cell, the first one in enumeration
                    // order is kept and the rest are left out of the triangulation.
                    if (this.infosArray[rowIndex][colIndex] == null)
                    {
                        this.infosArray[rowIndex][colIndex] = info;
                    }
                }
            }

            return this.infosArray;
        }

        /// <summary>
        /// Gives the vertex index of a cell, or null for an empty cell so that any triangle needing
        /// it is skipped.
        /// </summary>
        private static int? TryGetDataPointIndex(SurfacePointInfo surfacePointInfo)
        {
            if (surfacePointInfo != null)
            {
                return surfacePointInfo.positionIndex;
            }

            return null;
        }

        /// <summary>
        /// Each cell is addressed by its top-left corner, so the last row and column are visited
        /// only as right or bottom neighbours. A capacity of 6 per grid position covers two
        /// triangles of three indices per cell. A grid with fewer than two rows or two columns
        /// yields no triangles.
        /// </summary>
        private void ConnectPoints()
        {
            var rowsCount = this.infosArray != null ? this.infosArray.GetLength(0) : 0;
            var colsCount = rowsCount != 0 ? this.infosArray[0].Length : 0;
            this.triangleIndexes = new List<int>(6 * rowsCount * colsCount);

            for (int r = 0; r < rowsCount - 1; r++)
            {
                for (int c = 0; c < colsCount - 1; c++)
                {
                    this.TryConnectPoint(r, c);
                }
            }
        }

        /// <summary>
        /// A cell with corners LT, RT, LB and RB, all present, is split into LT-RT-RB and LT-RB-LB.
        /// If LT is present and RB is missing, the single triangle LT-RT-LB is used. If LT is
        /// missing, RT-RB-LB is tried instead, and other gaps give fewer or no triangles. Example:
        /// vertex indices LT 0, RT 1, LB 3 and RB 4 produce 0,1,4 and 0,4,3.
        /// </summary>
        private void TryConnectPoint(int rowIndex, int colIndex)
        {
            var leftTop = this.infosArray[rowIndex][colIndex];
            if (leftTop != null)
            {
                var rightTop = TryGetDataPointIndex(this.infosArray[rowIndex][colIndex + 1]);
                var rightBottom = TryGetDataPointIndex(this.infosArray[rowIndex + 1][colIndex + 1]);
                var leftBottom = TryGetDataPointIndex(this.infosArray[rowIndex + 1][colIndex]);

                this.TryAddTriangleIndexes(leftTop.positionIndex, rightTop, rightBottom);
                this.TryAddTriangleIndexes(leftTop.positionIndex, rightBottom, leftBottom);

                if (rightTop != null && leftBottom != null && rightBottom == null)
                {
                    this.TryAddTriangleIndexes(leftTop.positionIndex, rightTop, leftBottom);
                }
            }
            else
            {
                var rightSurfacePoint = this.infosArray[rowIndex][colIndex + 1];
                if (rightSurfacePoint != null)
                {
                    var rightBottom = TryGetDataPointIndex(this.infosArray[rowIndex + 1][colIndex + 1]);
                    var leftBottom = TryGetDataPointIndex(this.infosArray[rowIndex + 1][colIndex]);
                    this.TryAddTriangleIndexes(rightSurfacePoint.positionIndex, rightBottom, leftBottom);
                }
            }
        }

        /// <summary>
        /// Adds the triple only when both other corners exist, which keeps the list length a
        /// multiple of three.
        /// </summary>
        private void TryAddTriangleIndexes(int positionIndex, int? index1, int? index2)
        {
            if (index1 != null && index2 != null)
            {
                this.triangleIndexes.Add(positionIndex);
                this.triangleIndexes.Add(index1.Value);
                this.triangleIndexes.Add(index2.Value);
            }
        }
    }
    /// <summary>
    /// Owns one ModelVisual3D whose content is replaced on each rebuild, and keeps the base
    /// renderer's output alongside it.
    /// </summary>
    internal class SurfaceRenderer3D : BubbleRenderer3D
    {
        /// <summary>
        /// Created once and registered for hit testing in the constructor; it stays in the viewport
        /// across renders, and only its Content changes.
        /// </summary>
        internal ModelVisual3D surfaceVisual;
        SurfaceSeries3D surfaceSeriesOwner;
        Int32Collection triangleIndices;
        SurfaceSeries3DColorizer colorizer;

        internal SurfaceRenderer3D(SurfaceSeries3D owner)
            : base(owner)
        {
            this.surfaceSeriesOwner = owner;
            this.surfaceVisual = new ModelVisual3D();
            Chart3DHitTestInfo.GetOrCreateHitTestInfo(this.surfaceVisual);
        }

        /// <summary>
        /// Explicit indices take precedence over the colorizer's and the automatic triangulation.
        /// Assigning a different instance calls MarkArrangeAsInvalid, while reassigning the same
        /// one does nothing.
        /// </summary>
        internal Int32Collection TriangleIndices
        {
            get
            {
                return this.triangleIndices;
            }
            set
            {
                if (this.triangleIndices != value)
                {
                    this.triangleIndices = value;
                    this.MarkArrangeAsInvalid();
                }
            }
        }

        /// <summary>
        /// Optional. When it is null, each colorizer hook in the render falls back to its default
        /// and no colorization events are raised. Changing it calls MarkArrangeAsInvalid in the
        /// same way as TriangleIndices.
        /// </summary>
        internal SurfaceSeries3DColorizer Colorizer
        {
            get
            {
                return this.colorizer;
            }
            set
            {
                if (this.colorizer != value)
                {
                    this.colorizer = value;
                    this.MarkArrangeAsInvalid();
                }
            }
        }

        /// <summary>
        /// Builds one info per data point, in collection order, each placed at the centre of its
        /// layout slot as computed by Math3D.ComputeSafeCenter.
        /// </summary>
        internal static List<SurfacePointInfo> GetSurfacePointsList(DataPoint3DCollection<SurfaceDataPoint3D> dataPoints)
        {
            var count = dataPoints.Count;
            var result = new List<SurfacePointInfo>(count);

            for (int i = 0; i < count; i++)
            {
                SurfaceDataPoint3D dp = dataPoints[i];
                var center = Math3D.ComputeSafeCenter(dp.LayoutSlot.Location, dp.LayoutSlot.Size);
                result.Add(new SurfacePointInfo(dp, center));
            }

            return result;
        }

        /// <summary>
        /// The surface visual leaves the old viewport before the base handles the switch and joins
        /// the new one afterwards; a null surface on either side skips that half.
        /// </summary>
        internal override void OnChartRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            if (oldRenderSurface != null)
            {
                this.owner.chart.viewportManager.Remove(this.surfaceVisual);
            }

            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            if (newRenderSurface != null)
            {
                this.owner.chart.viewportManager.Add(this.surfaceVisual);
            }
        }

        /// <summary>
        /// Rebuilds nothing while the model's arrange is valid; otherwise the surface is rebuilt
        /// before the base renderer runs.
        /// </summary>
        internal override void Render(ChartUpdateContext3D context, IDataPointCollection dataPoints, bool isVisible)
        {
            if (this.owner.model.isArrangeValid)
            {
                return;
            }

            this.RenderSurfaceFromDataPoints(dataPoints);
            base.Render(context, dataPoints, isVisible);
        }

        /// <summary>
        /// Positions are added in SurfacePoints order, which is what makes positionIndex usable as
        /// a vertex index.
        /// </summary>
        private static Point3DCollection CreatePositions(IEnumerable<SurfacePointInfo> infos)
        {
            Point3DCollection result = new Point3DCollection();

            foreach (var info in infos)
            {
                result.Add(info.PointCenter);
            }

            return result;
        }

        /// <summary>
        /// The order of steps matters. ColorizationStarted is raised before SurfacePoints,
        /// TriangleIndices and TextureCoordinates are filled in, and each later step reads what the
        /// earlier one stored on the context. ColorizationFinished comes after the new content is
        /// set. The colorizer's material wins over the series' own, and the same material is used
        /// on both faces.
        /// </summary>
        private void RenderSurfaceFromDataPoints(IDataPointCollection dataPoints)
        {
            var context = this.CreateColorizerContext(dataPoints);
            this.OnColorizationStarted(context);

            context.SurfacePoints = this.GetSurfacePoints(context);

            GeometryModel3D geometryModel = new GeometryModel3D();
            geometryModel.Geometry = this.GenerateMesh(context);

            var material = this.colorizer != null ? this.colorizer.GetMaterial(context) : null;
            material = material ?? this.material;

            geometryModel.Material = material;
            geometryModel.BackMaterial = material;

            this.surfaceVisual.Content = geometryModel;

            this.OnColorizationFinished();
        }

        private void OnColorizationStarted(SurfaceSeries3DColorizerContext context)
        {
            if (this.colorizer != null)
            {
                this.colorizer.RaiseColorizationStarted(context);
            }
        }

        private void OnColorizationFinished()
        {
            if (this.colorizer != null)
            {
                this.colorizer.RaiseColorizationFinished();
            }
        }

        /// <summary>
        /// Uses the automatic display direction from the chart model when it exists and the user
        /// set none or the same one. Otherwise it uses the user's choice, or Z when neither exists.
        /// Examples: automatic Y with user unset gives Y, automatic Y with user X gives X, and
        /// neither gives Z. The cast requires the points to be a DataPoint3DCollection of
        /// SurfaceDataPoint3D.
        /// </summary>
        private SurfaceSeries3DColorizerContext CreateColorizerContext(IDataPointCollection dataPoints)
        {
            var automaticDisplayDirection = BarSeries3DModel.TryGetDisplayDirection(this.owner.chart.model);

            var userDefinedDisplayDirection = this.surfaceSeriesOwner.DisplayDirection;

            Axis3DType actualDisplayDirection;
            if (automaticDisplayDirection.HasValue &&
                (!userDefinedDisplayDirection.HasValue ||
                userDefinedDisplayDirection == automaticDisplayDirection))
            {
                actualDisplayDirection = automaticDisplayDirection.Value;
            }
            else
            {
                actualDisplayDirection = userDefinedDisplayDirection ?? Axis3DType.Z;
            }

            var context = new SurfaceSeries3DColorizerContext(
                (DataPoint3DCollection<SurfaceDataPoint3D>)dataPoints,
                automaticDisplayDirection,
                userDefinedDisplayDirection,
                actualDisplayDirection);
            return context;
        }

        /// <summary>
        /// Precedence: the renderer's own TriangleIndices, then the colorizer's, then the grid
        /// triangulation over context.SurfacePoints. The grid triangulation needs positionIndex
        /// already set by GetSurfacePoints.
        /// </summary>
        private Int32Collection GetTriangleIndices(SurfaceSeries3DColorizerContext context)
        {
            var triangleIndices = this.triangleIndices;

            if (triangleIndices == null && this.colorizer != null)
            {
                triangleIndices = this.colorizer.GetTriangleIndices(context);
            }

            if (triangleIndices != null)
            {
                return triangleIndices;
            }

            var tabularTriangleIndexer = new TabularTriangleIndexer(this.owner.chart.model);
            var triangleIndexes = tabularTriangleIndexer.CalculateTriangleIndexes(context.SurfacePoints, context.ActualDisplayDirection);
            return new Int32Collection(triangleIndexes);
        }

        /// <summary>
        /// Texture coordinates are requested only when a colorizer exists; otherwise the context's
        /// TextureCoordinates stays unset. Freeze also freezes the collections held by the
        /// geometry, including the instances just stored on the context, so they cannot be changed
        /// afterwards.
        /// </summary>
        private MeshGeometry3D GenerateMesh(SurfaceSeries3DColorizerContext colorizerContext)
        {
            MeshGeometry3D geometry = new MeshGeometry3D();

            geometry.Positions = CreatePositions(colorizerContext.SurfacePoints);
            geometry.TriangleIndices = this.GetTriangleIndices(colorizerContext);
            colorizerContext.TriangleIndices = geometry.TriangleIndices;

            if (this.colorizer != null)
            {
                geometry.TextureCoordinates = this.colorizer.GetTextureCoordinates(colorizerContext);
                colorizerContext.TextureCoordinates = geometry.TextureCoordinates;
            }

            geometry.Freeze();
            return geometry;
        }

        /// <summary>
        /// The colorizer's points are used as given; if it returns null or there is no colorizer,
        /// points are built from the data points. positionIndex is then overwritten with each
        /// info's position in the collection, including infos the colorizer supplied, and an info
        /// listed twice keeps the later index.
        /// </summary>
        private ReadOnlyCollection<SurfacePointInfo> GetSurfacePoints(SurfaceSeries3DColorizerContext context)
        {
            ReadOnlyCollection<SurfacePointInfo> surfacePoints = null;

            if (this.colorizer != null)
            {
                surfacePoints = this.colorizer.GetSurfacePoints(context);
            }

            surfacePoints = surfacePoints ?? new ReadOnlyCollection<SurfacePointInfo>(GetSurfacePointsList(context.DataPoints));

            for (int i = 0; i < surfacePoints.Count; i++)
            {
                surfacePoints[i].positionIndex = i;
            }

            return surfacePoints;
        }

    }
}
