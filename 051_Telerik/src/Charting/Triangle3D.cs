/*
 * Holds three corner entries, each a corner letter with its projected point, as one triangle built
 * by CreatePlotAreaProjectionTriangles for point-in-triangle tests.
 */
namespace Telerik.Charting
{
    internal struct Triangle3D
    {
        internal readonly PlotAreaVertexProjectionTuple3D Point1;

        internal readonly PlotAreaVertexProjectionTuple3D Point2;

        internal readonly PlotAreaVertexProjectionTuple3D Point3;

        internal Triangle3D(PlotAreaVertexProjectionTuple3D point1, PlotAreaVertexProjectionTuple3D point2, PlotAreaVertexProjectionTuple3D point3)
        {
            this.Point1 = point1;
            this.Point2 = point2;
            this.Point3 = point3;
        }
    }
}
