/*
 * Carries the per-update state of a 3D chart: the point projector, the plot-area size, the eight
 * box corners and centre in 3D, their projected 2D points, the render surface size and whether
 * axes are shown. The first ChartUpdateContext3D constructor derives the box from the size and
 * then projects it, while the second takes both ready-made, which AxisUpdateContext3D uses to
 * share an existing context's geometry. AxisUpdateContext3D adds a lazily computed list of box
 * edges whose end corners are not found inside a triangle of other projected corners, using
 * PlotAreaUtilities3D for the edge and triangle helpers.
 */
namespace Telerik.Charting
{
    using System.Collections.Generic;
    using System.Windows;

    internal class ChartUpdateContext3D
    {
        private PointProjector3D projector;

        private RadSize3D plotAreaSize;

        private PlotArea3D plotArea;

        private PlotAreaProjection3D plotAreaProjection;

        private Size renderSurfaceSize;

        /// <summary>
        /// BuildPlotArea must run before BuildPlotAreaProjection, because the projection reads
        /// this.plotArea and would meet a null box otherwise.
        /// </summary>
        internal ChartUpdateContext3D(PointProjector3D projector, RadSize3D plotAreaSize, Size renderSurfaceSize, bool shouldDisplayAxes)
        {
            this.projector = projector;
            this.plotAreaSize = plotAreaSize;
            this.renderSurfaceSize = renderSurfaceSize;
            this.BuildPlotArea();
            this.BuildPlotAreaProjection();
            this.ShouldDisplayAxes = shouldDisplayAxes;
        }

        /// <summary>
        /// Takes the box and projection as given and builds nothing, so they stay whatever the
        /// caller passed, matching plotAreaSize and the projector only if the caller made them so.
        /// </summary>
        internal ChartUpdateContext3D(PointProjector3D projector, RadSize3D plotAreaSize, PlotArea3D plotArea, PlotAreaProjection3D plotAreaProjection, Size renderSurfaceSize, bool shouldDisplayAxes)
        {
            this.projector = projector;
            this.plotAreaSize = plotAreaSize;
            this.plotArea = plotArea;
            this.plotAreaProjection = plotAreaProjection;
            this.renderSurfaceSize = renderSurfaceSize;
            this.ShouldDisplayAxes = shouldDisplayAxes;
        }

        internal PointProjector3D Projector
        {
            get
            {
                return this.projector;
            }
        }

        internal RadSize3D PlotAreaSize
        {
            get
            {
                return this.plotAreaSize;
            }
        }

        internal PlotArea3D PlotArea
        {
            get
            {
                return this.plotArea;
            }
        }

        internal PlotAreaProjection3D PlotAreaProjection
        {
            get
            {
                return this.plotAreaProjection;
            }
        }

        internal Size RenderSurfaceSize
        {
            get
            {
                return this.renderSurfaceSize;
            }
        }

        internal bool ShouldDisplayAxes { get; private set; }

        /// <summary>
        /// Lays the box out with A at the origin and the size along +X, +Y and +Z. A, B, C and D
        /// have y = 0, E, F, G and H repeat them at y = size.Y, and C and G sit at the far corners.
        /// For a size of 100 x 50 x 80, F is (100, 50, 0) and Center is (50, 25, 40).
        /// </summary>
        private void BuildPlotArea()
        {
            RadSize3D size = this.plotAreaSize;

            this.plotArea = new PlotArea3D()
            {
                A = new RadPoint3D(0, 0, 0),
                B = new RadPoint3D(size.X, 0, 0),
                C = new RadPoint3D(size.X, 0, size.Z),
                D = new RadPoint3D(0, 0, size.Z),
                E = new RadPoint3D(0, size.Y, 0),
                F = new RadPoint3D(size.X, size.Y, 0),
                G = new RadPoint3D(size.X, size.Y, size.Z),
                H = new RadPoint3D(0, size.Y, size.Z),
                Center = new RadPoint3D(size.X / 2, size.Y / 2, size.Z / 2)
            };
        }

        /// <summary>
        /// Projects each corner and the centre through the projector into 2D points, one Project
        /// call per point.
        /// </summary>
        private void BuildPlotAreaProjection()
        {
            this.plotAreaProjection = new PlotAreaProjection3D()
            {
                A = this.projector.Project(this.plotArea.A),
                B = this.projector.Project(this.plotArea.B),
                C = this.projector.Project(this.plotArea.C),
                D = this.projector.Project(this.plotArea.D),
                E = this.projector.Project(this.plotArea.E),
                F = this.projector.Project(this.plotArea.F),
                G = this.projector.Project(this.plotArea.G),
                H = this.projector.Project(this.plotArea.H),
                Center = this.projector.Project(this.plotArea.Center)
            };
        }
    }

    internal class AxisUpdateContext3D : ChartUpdateContext3D
    {
        private List<PlotAreaEdge3D> preferredPlotAreaEdges;

        /// <summary>
        /// Copies the source context's projector, sizes, box, projection and axes flag, so axis
        /// work reuses the geometry already projected instead of projecting again.
        /// </summary>
        internal AxisUpdateContext3D(ChartUpdateContext3D context)
            : base(context.Projector, context.PlotAreaSize, context.PlotArea, context.PlotAreaProjection, context.RenderSurfaceSize, context.ShouldDisplayAxes)
        {
        }

        /// <summary>
        /// Computed on first read and cached for the life of this context; later changes to the
        /// projection's fields are not picked up.
        /// </summary>
        internal List<PlotAreaEdge3D> PreferredPlotAreaEdges
        {
            get
            {
                if (this.preferredPlotAreaEdges == null)
                {
                    this.preferredPlotAreaEdges = ComputePreferredPlotAreaEdges(this.PlotAreaProjection);
                }

                return this.preferredPlotAreaEdges;
            }
        }

        internal Axis3DType AxisType { get; set; }

        /// <summary>
        /// Starts from all twelve edges and drops any edge touching a corner that
        /// GetNonAllowedVertices found inside a triangle of other projected corners. Walking the
        /// indexes downward keeps RemoveAt from shifting entries not yet visited, and the break
        /// stops further checks on an index that was just removed. If no corner is excluded, all
        /// twelve edges remain.
        /// </summary>
        private static List<PlotAreaEdge3D> ComputePreferredPlotAreaEdges(PlotAreaProjection3D plotAreaProjection)
        {
            List<PlotAreaVertexProjectionTuple3D> plotAreaVertices = plotAreaProjection.GetVerticesList();
            List<PlotAreaVertex3D> nonAllowedVertices = GetNonAllowedVertices(plotAreaVertices);
            List<PlotAreaEdge3D> allowedEdges = PlotAreaUtilities3D.CreatePlotAreaEdges();

            for (int i = allowedEdges.Count - 1; i >= 0; i--)
            {
                foreach (PlotAreaVertex3D nonAllowedVertex in nonAllowedVertices)
                {
                    if (PlotAreaUtilities3D.IsVertexContainedInEdge(nonAllowedVertex, allowedEdges[i]))
                    {
                        allowedEdges.RemoveAt(i);
                        break;
                    }
                }
            }

            return allowedEdges;
        }

        /// <summary>
        /// Tests each triangle of three projected corners against every other corner and excludes a
        /// corner when RadMath3D.IsPointInTriangle reports its projected point inside that
        /// triangle. Triangles that use an already excluded corner are skipped, and excluded
        /// corners are not tested again. Each corner is therefore added at most once, and the
        /// result depends on the triangle order from CreatePlotAreaProjectionTriangles.
        /// </summary>
        private static List<PlotAreaVertex3D> GetNonAllowedVertices(List<PlotAreaVertexProjectionTuple3D> plotArea)
        {
            List<PlotAreaVertex3D> nonAllowedVertices = new List<PlotAreaVertex3D>();

            foreach (Triangle3D projectionTriangle in PlotAreaUtilities3D.CreatePlotAreaProjectionTriangles(plotArea))
            {
                Triangle3D triangle = projectionTriangle;

                if (!nonAllowedVertices.Contains(triangle.Point1.Vertex) && !nonAllowedVertices.Contains(triangle.Point2.Vertex) && !nonAllowedVertices.Contains(triangle.Point3.Vertex))
                {
                    for (int i = 0; i < plotArea.Count; i++)
                    {
                        if ((plotArea[i].Vertex != triangle.Point1.Vertex) &&
                            (plotArea[i].Vertex != triangle.Point2.Vertex) &&
                            (plotArea[i].Vertex != triangle.Point3.Vertex) &&
                            (!nonAllowedVertices.Contains(plotArea[i].Vertex)))
                        {
                            bool isVertexOnPalne = RadMath3D.IsPointInTriangle(plotArea[i].Point, triangle.Point1.Point, triangle.Point2.Point, triangle.Point3.Point);

                            if (isVertexOnPalne)
                            {
                                nonAllowedVertices.Add(plotArea[i].Vertex);
                            }
                        }
                    }
                }
            }

            return nonAllowedVertices;
        }
    }

    /// <summary>
    /// Screen-space points of the eight box corners and the centre, filled by
    /// BuildPlotAreaProjection.
    /// </summary>
    internal class PlotAreaProjection3D
    {
        internal RadPoint A;
        internal RadPoint B;
        internal RadPoint C;
        internal RadPoint D;
        internal RadPoint E;
        internal RadPoint F;
        internal RadPoint G;
        internal RadPoint H;
        internal RadPoint Center;

        /// <summary>
        /// Pairs each corner letter with its projected point in order A to H; Center is left out,
        /// so the list always holds eight entries.
        /// </summary>
        internal List<PlotAreaVertexProjectionTuple3D> GetVerticesList()
        {
            List<PlotAreaVertexProjectionTuple3D> vertices = new List<PlotAreaVertexProjectionTuple3D>(8)
            {
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.A, Point = this.A},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.B, Point = this.B},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.C, Point = this.C},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.D, Point = this.D},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.E, Point = this.E},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.F, Point = this.F},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.G, Point = this.G},
                new PlotAreaVertexProjectionTuple3D{Vertex = PlotAreaVertex3D.H, Point = this.H}
            };

            return vertices;
        }
    }

    /// <summary>
    /// The eight box corners and the centre in 3D plot-area coordinates, laid out by BuildPlotArea.
    /// </summary>
    internal class PlotArea3D
    {
        internal RadPoint3D A;
        internal RadPoint3D B;
        internal RadPoint3D C;
        internal RadPoint3D D;
        internal RadPoint3D E;
        internal RadPoint3D F;
        internal RadPoint3D G;
        internal RadPoint3D H;
        internal RadPoint3D Center;
    }

    /// <summary>
    /// Immutable slot along one axis: Position is where the slot starts and Length is its extent;
    /// PointSeries3DModel sets Position to the value's position minus half the length.
    /// </summary>
    internal class AxisPlotInfo3D
    {
        private readonly double position;

        private readonly double length;

        internal AxisPlotInfo3D(double position, double length)
        {
            this.position = position;
            this.length = length;
        }

        internal double Position
        {
            get
            {
                return this.position;
            }
        }

        internal double Length
        {
            get
            {
                return this.length;
            }
        }
    }
}
