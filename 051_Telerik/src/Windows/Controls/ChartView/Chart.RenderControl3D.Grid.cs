/*
 * Builds the 3D meshes for a Cartesian chart's strip lines and grid lines and places them in the
 * chart's viewport. Render does work only when the grid model's arrange flag is cleared, and it
 * first removes the shapes left by the previous pass. Between RenderStarted and RenderFinished, a
 * GridRendererContext3D hands out one shared mesh per material. Each strip or grid line is
 * appended to its mesh as a two-triangle quad shifted away from the plot-area center. The finished
 * meshes are frozen and added as Shape3D objects, and the addedShapes list lets the next pass or a
 * render surface change remove them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class CartesianGridRenderer3D : RendererBase3D
    {
        /// <summary>
        /// Also read by GridRendererContext3D, which takes the per-axis material collections from
        /// it.
        /// </summary>
        internal CartesianChart3DGrid owner;
        /// <summary>
        /// Every Shape3D this renderer has put into the viewport manager; it is cleared only after
        /// each entry has been removed from the viewport.
        /// </summary>
        private List<Shape3D> addedShapes;
        /// <summary>
        /// Half of the model's GridLineThickness, recomputed on each visible render; AddGridLine
        /// widens each line by this amount to either side of its center line.
        /// </summary>
        private double halfGridLineThickness;
        /// <summary>
        /// Exists only between RenderStarted and RenderFinished; AddStripLines and AddGridLines
        /// dereference it, so they must only run inside that window.
        /// </summary>
        private GridRendererContext3D helperContext;

        internal CartesianGridRenderer3D(CartesianChart3DGrid grid)
        {
            this.owner = grid;
            this.addedShapes = new List<Shape3D>();
        }

        /// <summary>
        /// A new render surface drops every shape from the previous one; nothing here clears the
        /// arrange flag, so the shapes are rebuilt only on a later Render that finds the flag
        /// false.
        /// </summary>
        internal override void OnChartRenderSurfaceChanged(System.Windows.Controls.Canvas oldRenderSurface, System.Windows.Controls.Canvas newRenderSurface)
        {
            base.OnChartRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            this.RemoveAddedShapes();
        }

        internal void Render(ChartUpdateContext3D context, bool isVisible)
        {
            // A valid arrange means the shapes already in the viewport are current, so nothing is
            // removed or rebuilt.
            if (this.owner.Model.isArrangeValid)
            {
                return;
            }

            // Old shapes are removed even when the grid is now hidden, so a hidden grid leaves
            // nothing in the viewport.
            this.RemoveAddedShapes();

            if (isVisible)
            {
                this.RenderStarted();
                // Must be computed before AddShapes, which uses it to decide whether grid lines
                // are drawn at all.
                this.halfGridLineThickness = this.owner.Model.GridLineThickness / 2;
                this.AddShapes(this.owner.Model, context.PlotArea.Center);
                this.RenderFinished();
            }

            // Set whether or not anything was drawn, so a hidden grid is not reprocessed until the
            // flag is cleared again.
            this.owner.Model.isArrangeValid = true;
        }

        /// <summary>
        /// Clears the flag that Render checks, so the next Render call rebuilds the whole grid.
        /// </summary>
        internal void MarkArrangeAsInvalid()
        {
            this.owner.model.isArrangeValid = false;
        }

        /// <summary>
        /// Decides which side of the plot-area center a line lies on from two coordinates of its
        /// midpoint; the caller picks which axes these are. When the first coordinate is within 1
        /// unit of the center, the second one decides (true when it is below the center); otherwise
        /// the result is true when the first coordinate is above the center. Example: midpoint
        /// (0.4, 3) against center (0, 5) gives |0.4 - 0| &lt; 1 and 3 &lt; 5, so true.
        /// </summary>
        private static bool ShouldInvertThickness(double middlePointX, double middlePointY, double plotAreaCenterX, double plotAreaCenterY)
        {
            if (Math.Abs(middlePointX - plotAreaCenterX) < 1)
            {
                if (middlePointY < plotAreaCenterY)
                {
                    return true;
                }
            }
            else if (middlePointX > plotAreaCenterX)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends one quad as two triangles. Positions are stored as point0, point2, point1,
        /// point3, so the index triples (n, n+1, n+2) and (n+2, n+1, n+3) form triangles
        /// point0-point2-point1 and point1-point2-point3, which share the point1-point2 edge.
        /// Swapping point1 and point2 reverses both windings, and callers use this to flip the
        /// quad's facing. n is the position count before the call, so many quads can share one
        /// mesh.
        /// </summary>
        private static void AddLine(MeshGeometry3D mesh, Point3D point0, Point3D point1, Point3D point2, Point3D point3)
        {
            int trianglePoint0Index = mesh.Positions.Count;

            mesh.Positions.Add(point0);
            mesh.Positions.Add(point2);
            mesh.Positions.Add(point1);
            mesh.Positions.Add(point3);

            mesh.TriangleIndices.Add(trianglePoint0Index);
            mesh.TriangleIndices.Add(trianglePoint0Index + 1);
            mesh.TriangleIndices.Add(trianglePoint0Index + 2);
            mesh.TriangleIndices.Add(trianglePoint0Index + 2);
            mesh.TriangleIndices.Add(trianglePoint0Index + 1);
            mesh.TriangleIndices.Add(trianglePoint0Index + 3);
        }

        /// <summary>
        /// Turns a strip's two boundary lines into one quad. Corners Line1.Point1 and Line2.Point2
        /// are fixed, while Line1.Point2 and Line2.Point1 trade the point1 and point2 slots
        /// depending on ShouldInvertStripe, which reverses the triangle winding in AddLine. The
        /// side is judged from the midpoint of Line1 only.
        /// </summary>
        private static void AddStripLine(StripLine3D stripLine, Axis3DType axisType, MeshGeometry3D mesh, RadPoint3D plotAreaCenter)
        {
            var middlePoint = RadMath3D.GetPoint(stripLine.Line1.Point1, stripLine.Line1.Point2, 0.5);
            var shouldInvertThickness = ShouldInvertStripe(axisType, middlePoint, plotAreaCenter);
            var point0 = stripLine.Line1.Point1.ToPoint3D();

            Point3D point1, point2;
            var point3 = stripLine.Line2.Point2.ToPoint3D();

            if (shouldInvertThickness)
            {
                point1 = stripLine.Line1.Point2.ToPoint3D();
                point2 = stripLine.Line2.Point1.ToPoint3D();
            }
            else
            {
                point1 = stripLine.Line2.Point1.ToPoint3D();
                point2 = stripLine.Line1.Point2.ToPoint3D();
            }

            // Strip offsets (0.3 to 0.5) are larger than grid-line offsets (0 to 0.2), so a strip
            // ends up farther from the plot-area center than a grid line of the same axis on the
            // same side.
            OffsetLine(true, axisType, middlePoint, plotAreaCenter, ref point0, ref point1, ref point2, ref point3);

            AddLine(mesh, point0, point1, point2, point3);
        }

        /// <summary>
        /// Moves all four corners by the same amount along a single axis, away from the plot-area
        /// center. The axis depends on the line's axis type and on whether a given midpoint
        /// coordinate lies within 1 unit of the center. The sign is negative when the midpoint is
        /// below the center on the chosen axis and positive otherwise, including when the two are
        /// equal.
        /// </summary>
        private static void OffsetLine(bool isStripe, Axis3DType axisType, RadPoint3D middlePoint, RadPoint3D plotAreaCenter, ref Point3D point0, ref Point3D point1, ref Point3D point2, ref Point3D point3)
        {
            var offset = GetLineOffset(isStripe, axisType);
            double xOffset = 0, yOffset = 0, zOffset = 0;

            switch (axisType)
            {
                case Axis3DType.X:
                    // Example for an X strip: midpoint (5, 0.5, 20) and center (5, 0, 10) give
                    // |0.5 - 0| < 1, so the shift is along Z; 20 is not below 10, so zOffset =
                    // +0.3.
                    if (Math.Abs(middlePoint.Y - plotAreaCenter.Y) < 1)
                    {
                        zOffset = middlePoint.Z < plotAreaCenter.Z ? -offset : offset;
                    }
                    else
                    {
                        yOffset = middlePoint.Y < plotAreaCenter.Y ? -offset : offset;
                    }

                    break;
                case Axis3DType.Y:
                    if (Math.Abs(middlePoint.Z - plotAreaCenter.Z) < 1)
                    {
                        xOffset = middlePoint.X < plotAreaCenter.X ? -offset : offset;
                    }
                    else
                    {
                        zOffset = middlePoint.Z < plotAreaCenter.Z ? -offset : offset;
                    }

                    break;
                case Axis3DType.Z:
                    if (Math.Abs(middlePoint.X - plotAreaCenter.X) < 1)
                    {
                        yOffset = middlePoint.Y < plotAreaCenter.Y ? -offset : offset;
                    }
                    else
                    {
                        xOffset = middlePoint.X < plotAreaCenter.X ? -offset : offset;
                    }

                    break;
            }

            // A zero offset, as for X grid lines, leaves the corners untouched.
            if (xOffset != 0)
            {
                point0.X += xOffset;
                point1.X += xOffset;
                point2.X += xOffset;
                point3.X += xOffset;
            }

            if (yOffset != 0)
            {
                point0.Y += yOffset;
                point1.Y += yOffset;
                point2.Y += yOffset;
                point3.Y += yOffset;
            }

            if (zOffset != 0)
            {
                point0.Z += zOffset;
                point1.Z += zOffset;
                point2.Z += zOffset;
                point3.Z += zOffset;
            }
        }

        /// <summary>
        /// All six values are distinct, so no two kinds of element share an offset distance.
        /// </summary>
        private static double GetLineOffset(bool isStripe, Axis3DType axisType)
        {
            //// - for x strip lines => 0.3 units offset;
            //// - for y strip lines => 0.4 units offset;
            //// - for everything else -> 0.5 units offsets.
            if (isStripe)
            {
                switch (axisType)
                {
                    case Axis3DType.X:
                        return 0.3;
                    case Axis3DType.Y:
                        return 0.4;
                    default:
                        return 0.5;
                }
            }


            //// - for x grid lines => no offsets;
            //// - for y grid lines => 0.1 units offsets;
            //// - for everything else -> 0.2 units offsets.
            switch (axisType)
            {
                case Axis3DType.X:
                    return 0;
                case Axis3DType.Y:
                    return .1;
                default:
                    return .2;
            }
        }

        /// <summary>
        /// Passes ShouldInvertThickness the two coordinates other than the line's own axis, in the
        /// cyclic order (Y,Z), (Z,X), (X,Y). AddGridLine uses the same pairs, so strips and grid
        /// lines of one axis flip under the same conditions. Any other axis value throws.
        /// </summary>
        private static bool ShouldInvertStripe(Axis3DType axisType, RadPoint3D middlePoint, RadPoint3D plotAreaCenter)
        {
            switch (axisType)
            {
                case Axis3DType.X:
                    return ShouldInvertThickness(middlePoint.Y, middlePoint.Z, plotAreaCenter.Y, plotAreaCenter.Z);
                case Axis3DType.Y:
                    return ShouldInvertThickness(middlePoint.Z, middlePoint.X, plotAreaCenter.Z, plotAreaCenter.X);
                case Axis3DType.Z:
                    return ShouldInvertThickness(middlePoint.X, middlePoint.Y, plotAreaCenter.X, plotAreaCenter.Y);
                default:
                    throw new InvalidOperationException("Unrecognized type.");
            }
        }

        /// <summary>
        /// Undoes every AddGeometry call since the last removal and leaves the list empty for the
        /// next pass.
        /// </summary>
        private void RemoveAddedShapes()
        {
            foreach (var gridLineAndStripeConnector in this.addedShapes)
            {
                this.owner.chart.viewportManager.Remove(gridLineAndStripeConnector);
            }

            this.addedShapes.Clear();
        }

        /// <summary>
        /// Strips are processed before grid lines, so the GeometryModel3D for each strip material
        /// is created, and later added to the viewport, before any material first met on a grid
        /// line. A grid line whose material is the same instance as a strip's lands in that strip's
        /// mesh, because meshes are keyed by material alone. A thickness of zero or less skips grid
        /// lines entirely.
        /// </summary>
        private void AddShapes(CartesianChart3DGridModel gridModel, RadPoint3D plotAreaCenter)
        {
            this.AddStripLines(gridModel.zStripLines, Axis3DType.Z, plotAreaCenter);
            this.AddStripLines(gridModel.yStripLines, Axis3DType.Y, plotAreaCenter);
            this.AddStripLines(gridModel.xStripLines, Axis3DType.X, plotAreaCenter);

            if (this.halfGridLineThickness > 0)
            {
                this.AddGridLines(gridModel.zGridLines, Axis3DType.Z, plotAreaCenter);
                this.AddGridLines(gridModel.yGridLines, Axis3DType.Y, plotAreaCenter);
                this.AddGridLines(gridModel.xGridLines, Axis3DType.X, plotAreaCenter);
            }
        }

        /// <summary>
        /// Recording the shape here is what lets RemoveAddedShapes take it out of the viewport on
        /// the next pass.
        /// </summary>
        private void AddGeometry(GeometryModel3D geometry)
        {
            var shape = new Shape3D { Content = geometry };
            this.owner.chart.viewportManager.Add(shape);
            this.addedShapes.Add(shape);
        }

        private void AddStripLines(List<StripLine3D> stripLines, Axis3DType axisType, RadPoint3D plotAreaCenter)
        {
            int stripLinesCount = stripLines.Count;

            for (int i = 0; i < stripLinesCount; i++)
            {
                var stripLine = stripLines[i];
                // The tick index picks the material. A null mesh means no material applies to this
                // tick (an empty collection, or an odd tick in alternating mode), so that strip is
                // skipped.
                var mesh = this.helperContext.TryGetOrCreateMeshForStripLine(axisType, stripLine.TickIndex);

                if (mesh != null)
                {
                    AddStripLine(stripLine, axisType, mesh, plotAreaCenter);
                }
            }
        }

        private void AddGridLines(List<GridLine3D> gridLines, Axis3DType axisType, RadPoint3D plotAreaCenter)
        {
            int gridLinesCount = gridLines.Count;

            for (int i = 0; i < gridLinesCount; i++)
            {
                var gridLine = gridLines[i];
                // A null mesh here means the axis has an empty material collection, so its grid
                // lines are not drawn.
                var mesh = this.helperContext.TryGetOrCreateMeshForGridLine(axisType, gridLine.TickIndex);

                if (mesh != null)
                {
                    this.AddGridLine(gridLine, axisType, mesh, plotAreaCenter);
                }
            }
        }

        /// <summary>
        /// Widens a zero-width grid line into a quad along the coordinate of its own axis. point0
        /// and point1 start at Line.Point1, and point2 and point3 start at Line.Point2. Then point0
        /// and point2 move by minus the half thickness and point1 and point3 by plus. When the
        /// thickness is inverted the signs swap, which also reverses the winding in AddLine.
        /// </summary>
        private void AddGridLine(GridLine3D gridLine, Axis3DType axisType, MeshGeometry3D mesh, RadPoint3D plotAreaCenter)
        {
            //// Order of points corresponds to triangle points.
            //// Prepare the points for the following (Up from top-left counter clockwise):
            //// 
            //// 1_0
            //// | |
            //// 2_3
            //// 
            //// 0 - 2 - 1
            //// 2 - 3 - 1

            var point0 = new Point3D(gridLine.Line.Point1.X, gridLine.Line.Point1.Y, gridLine.Line.Point1.Z);
            var point1 = new Point3D(gridLine.Line.Point1.X, gridLine.Line.Point1.Y, gridLine.Line.Point1.Z);
            var point2 = new Point3D(gridLine.Line.Point2.X, gridLine.Line.Point2.Y, gridLine.Line.Point2.Z);
            var point3 = new Point3D(gridLine.Line.Point2.X, gridLine.Line.Point2.Y, gridLine.Line.Point2.Z);
            var middlePoint = RadMath3D.GetPoint(gridLine.Line.Point1, gridLine.Line.Point2, 0.5);
            double halfThicknessToAdd;

            switch (axisType)
            {
                case Axis3DType.X:
                    // Example: an X grid line from (2, 0, 0) to (2, 10, 0) with half thickness 0.5
                    // and no inversion gives point0 (1.5, 0, 0), point1 (2.5, 0, 0), point2 (1.5,
                    // 10, 0) and point3 (2.5, 10, 0).
                    halfThicknessToAdd = ComputeHalfGridLineThickness(middlePoint.Y, middlePoint.Z, plotAreaCenter.Y, plotAreaCenter.Z);
                    point0.X -= halfThicknessToAdd;
                    point2.X -= halfThicknessToAdd;
                    point1.X += halfThicknessToAdd;
                    point3.X += halfThicknessToAdd;
                    break;
                case Axis3DType.Y:
                    halfThicknessToAdd = ComputeHalfGridLineThickness(middlePoint.Z, middlePoint.X, plotAreaCenter.Z, plotAreaCenter.X);
                    point0.Y -= halfThicknessToAdd;
                    point2.Y -= halfThicknessToAdd;
                    point1.Y += halfThicknessToAdd;
                    point3.Y += halfThicknessToAdd;
                    break;
                case Axis3DType.Z:
                    halfThicknessToAdd = ComputeHalfGridLineThickness(middlePoint.X, middlePoint.Y, plotAreaCenter.X, plotAreaCenter.Y);
                    point0.Z -= halfThicknessToAdd;
                    point2.Z -= halfThicknessToAdd;
                    point1.Z += halfThicknessToAdd;
                    point3.Z += halfThicknessToAdd;
                    break;
            }

            // Offsetting comes after widening, so the shift applies to the widened corners; for X
            // grid lines the offset is 0 and the quad stays in place.
            OffsetLine(false, axisType, middlePoint, plotAreaCenter, ref point0, ref point1, ref point2, ref point3);

            AddLine(mesh, point0, point1, point2, point3);
        }

        private double ComputeHalfGridLineThickness(double middlePointX, double middlePointY, double plotAreaCenterX, double plotAreaCenterY)
        {
            // Returns the stored half thickness, negated when ShouldInvertThickness holds for the
            // coordinate pair chosen by the caller.
            return ShouldInvertThickness(middlePointX, middlePointY, plotAreaCenterX, plotAreaCenterY) ? -this.halfGridLineThickness : this.halfGridLineThickness;
        }

        private void RenderStarted()
        {
            // A fresh context is built for each pass, so it picks up whichever material
            // collections the owner holds at that moment.
            this.helperContext = new GridRendererContext3D(this);
        }

        /// <summary>
        /// Geometry and model are frozen before they go to the viewport, so the meshes cannot
        /// change afterwards; the context is then dropped so nothing appends to them.
        /// </summary>
        private void RenderFinished()
        {
            foreach (var geometryModel in this.helperContext.GeometryModels)
            {
                geometryModel.Geometry.Freeze();
                geometryModel.Freeze();
                this.AddGeometry(geometryModel);
            }

            this.helperContext = null;
        }
    }

    /// <summary>
    /// Per-render helper that picks a material for each strip or grid line by axis and tick index,
    /// and groups all lines of one material into a single mesh and GeometryModel3D.
    /// </summary>
    internal class GridRendererContext3D
    {
        private enum GridElementType
        {
            GridLine,
            StripLine
        }

        /// <summary>
        /// Static, so each default material is created once and shared by every instance of this
        /// class.
        /// </summary>
        private static Material defaultGridLineMaterial;
        private static Material defaultStripLineMaterial;
        private MaterialCollection xGridLinesMaterials;
        private MaterialCollection yGridLinesMaterials;
        private MaterialCollection zGridLinesMaterials;
        private MaterialCollection xStripLinesMaterials;
        private MaterialCollection yStripLinesMaterials;
        private MaterialCollection zStripLinesMaterials;
        /// <summary>
        /// Keyed by material only, so grid lines and strips that use the same Material instance
        /// share one mesh.
        /// </summary>
        private Dictionary<Material, MeshGeometry3D> materialToMeshDict;
        /// <summary>
        /// Holds models in order of first use of each material; RenderFinished adds them to the
        /// viewport in this order.
        /// </summary>
        private List<GeometryModel3D> geometryModels;

        internal GridRendererContext3D(CartesianGridRenderer3D renderer)
        {
            this.xGridLinesMaterials = renderer.owner.XGridLinesMaterials;
            this.yGridLinesMaterials = renderer.owner.YGridLinesMaterials;
            this.zGridLinesMaterials = renderer.owner.ZGridLinesMaterials;
            this.xStripLinesMaterials = renderer.owner.XStripLinesMaterials;
            this.yStripLinesMaterials = renderer.owner.YStripLinesMaterials;
            this.zStripLinesMaterials = renderer.owner.ZStripLinesMaterials;
            this.materialToMeshDict = new Dictionary<Material, MeshGeometry3D>();
            this.geometryModels = new List<GeometryModel3D>();
        }

        internal IEnumerable<GeometryModel3D> GeometryModels
        {
            get
            {
                return this.geometryModels;
            }
        }

        internal MeshGeometry3D TryGetOrCreateMeshForGridLine(Axis3DType axisType, int index)
        {
            // Returns null when no material applies, and callers treat that as "do not draw".
            var material = this.TryGetGridLineMaterial(axisType, index);

            if (material == null)
            {
                return null;
            }

            var mesh = this.GetOrCreateMesh(material);

            return mesh;
        }

        internal MeshGeometry3D TryGetOrCreateMeshForStripLine(Axis3DType axisType, int index)
        {
            var material = this.TryGetStripLineMaterial(axisType, index);

            if (material == null)
            {
                return null;
            }

            var mesh = this.GetOrCreateMesh(material);

            return mesh;
        }

        /// <summary>
        /// Three cases: a null collection falls back to the shared default for the element kind, an
        /// empty collection yields null so nothing is drawn, and otherwise materials cycle by tick
        /// index. Example: 3 materials and tick 7 give 7 % 3 = 1, so materials[1] is used.
        /// </summary>
        private static Material TryGetMaterial(MaterialCollection materials, int index, GridElementType elementType)
        {
            // We should wait for the binding to set the materials or use the default ones.
            if (materials == null)
            {
                return GetDefaultMaterial(elementType);
            }

            if (materials.Count == 0)
            {
                return null;
            }

            var idNormalized = index % materials.Count;
            var material = materials[idNormalized];
            return material;
        }

        private static Material GetDefaultMaterial(GridElementType elementType)
        {
            if (elementType == GridElementType.GridLine)
            {
                return GetDefaultGridLineMaterial();
            }

            return GetDefaultStripLineMaterial();
        }

        private static Material GetDefaultGridLineMaterial()
        {
            // Created on first request and reused after that.
            if (defaultGridLineMaterial == null)
            {
                defaultGridLineMaterial = RadCartesianChart3D.CreateGridElementMaterial(Color.FromArgb(191, 228, 228, 228));
            }

            return defaultGridLineMaterial;
        }

        private static Material GetDefaultStripLineMaterial()
        {
            if (defaultStripLineMaterial == null)
            {
                defaultStripLineMaterial = RadCartesianChart3D.CreateGridElementMaterial(Color.FromArgb(191, 242, 242, 242));
            }

            return defaultStripLineMaterial;
        }

        private Material TryGetGridLineMaterial(Axis3DType axisType, int index)
        {
            MaterialCollection materials;

            switch (axisType)
            {
                case Axis3DType.X:
                    materials = this.xGridLinesMaterials;
                    break;
                case Axis3DType.Y:
                    materials = this.yGridLinesMaterials;
                    break;
                case Axis3DType.Z:
                    materials = this.zGridLinesMaterials;
                    break;
                default:
                    materials = null;
                    break;
            }

            var result = TryGetMaterial(materials, index, GridElementType.GridLine);

            return result;
        }

        private Material TryGetStripLineMaterial(Axis3DType axisType, int index)
        {
            MaterialCollection materials;

            switch (axisType)
            {
                case Axis3DType.X:
                    materials = this.xStripLinesMaterials;
                    break;
                case Axis3DType.Y:
                    materials = this.yStripLinesMaterials;
                    break;
                case Axis3DType.Z:
                    materials = this.zStripLinesMaterials;
                    break;
                default:
                    materials = null;
                    break;
            }

            // With no collection or a single material, only even ticks get a material, so stripes
            // alternate with gaps: ticks 0, 2 and 4 are filled, while 1, 3 and 5 are not. With two
            // or more materials every tick is filled and the materials cycle; an empty collection
            // still yields null from TryGetMaterial.
            if (materials == null || materials.Count == 1)
            {
                if (index % 2 == 1)
                {
                    return null;
                }
            }

            var result = TryGetMaterial(materials, index, GridElementType.StripLine);

            return result;
        }

        /// <summary>
        /// The first request for a material creates the GeometryModel3D with an empty mesh and
        /// records the model for RenderFinished. Later requests return the same mesh, so AddLine
        /// keeps appending quads to it.
        /// </summary>
        private MeshGeometry3D GetOrCreateMesh(Material material)
        {
            MeshGeometry3D mesh;
            if (!this.materialToMeshDict.TryGetValue(material, out mesh))
            {
                var geometryModel = new GeometryModel3D { Material = material };
                mesh = new MeshGeometry3D();
                geometryModel.Geometry = mesh;
                this.geometryModels.Add(geometryModel);

                this.materialToMeshDict[material] = mesh;
            }

            return mesh;
        }
    }
}
