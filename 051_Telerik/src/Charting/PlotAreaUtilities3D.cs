/*
 * Describes the twelve edges of the plot-area box by their corner letters and maps each edge to
 * its corner points. The corners are the ones ChartUpdateContext3D builds: A at the origin, B, C,
 * D with y = 0, and E, F, G, H repeating them at the box height along Y, so the edges fall four to
 * each axis direction. ComputePreferredPlotAreaEdges starts from CreatePlotAreaEdges, runs the
 * projected corners through CreatePlotAreaProjectionTriangles and drops edges with
 * IsVertexContainedInEdge. The GetAxisLinePoints overloads turn an edge into line endpoints, and
 * RemoveNonPeripheralEdges thins a list of candidate edges in place.
 */
namespace Telerik.Charting
{
    using System;
    using System.Collections.Generic;

    internal static class PlotAreaUtilities3D
    {
        /// <summary>
        /// Returns a new list on each call, so callers may remove entries freely, as
        /// ComputePreferredPlotAreaEdges does. The order groups the edges by direction: AB, DC, EF
        /// and HG run along X, AE, BF, DH and CG along Y, and AD, BC, EH and FG along Z.
        /// </summary>
        internal static List<PlotAreaEdge3D> CreatePlotAreaEdges()
        {
            List<PlotAreaEdge3D> edges = new List<PlotAreaEdge3D>(12)
            {
                PlotAreaEdge3D.AB,
                PlotAreaEdge3D.DC,
                PlotAreaEdge3D.EF,
                PlotAreaEdge3D.HG,
                PlotAreaEdge3D.AE,
                PlotAreaEdge3D.BF,
                PlotAreaEdge3D.DH,
                PlotAreaEdge3D.CG,
                PlotAreaEdge3D.AD,
                PlotAreaEdge3D.BC,
                PlotAreaEdge3D.EH,
                PlotAreaEdge3D.FG
            };

            return edges;
        }

        /// <summary>
        /// True only when the vertex is one of the edge's two end corners; for example vertex B
        /// lies on AB, BF and BC and on no other edge. An edge value outside the twelve named ones
        /// throws InvalidOperationException rather than returning false.
        /// </summary>
        internal static bool IsVertexContainedInEdge(PlotAreaVertex3D vertex, PlotAreaEdge3D edge)
        {
            switch (edge)
            {
                case PlotAreaEdge3D.AB:
                    return vertex == PlotAreaVertex3D.A || vertex == PlotAreaVertex3D.B;
                case PlotAreaEdge3D.DC:
                    return vertex == PlotAreaVertex3D.D || vertex == PlotAreaVertex3D.C;
                case PlotAreaEdge3D.EF:
                    return vertex == PlotAreaVertex3D.E || vertex == PlotAreaVertex3D.F;
                case PlotAreaEdge3D.HG:
                    return vertex == PlotAreaVertex3D.H || vertex == PlotAreaVertex3D.G;
                case PlotAreaEdge3D.AE:
                    return vertex == PlotAreaVertex3D.A || vertex == PlotAreaVertex3D.E;
                case PlotAreaEdge3D.BF:
                    return vertex == PlotAreaVertex3D.B || vertex == PlotAreaVertex3D.F;
                case PlotAreaEdge3D.DH:
                    return vertex == PlotAreaVertex3D.D || vertex == PlotAreaVertex3D.H;
                case PlotAreaEdge3D.CG:
                    return vertex == PlotAreaVertex3D.C || vertex == PlotAreaVertex3D.G;
                case PlotAreaEdge3D.AD:
                    return vertex == PlotAreaVertex3D.A || vertex == PlotAreaVertex3D.D;
                case PlotAreaEdge3D.BC:
                    return vertex == PlotAreaVertex3D.B || vertex == PlotAreaVertex3D.C;
                case PlotAreaEdge3D.EH:
                    return vertex == PlotAreaVertex3D.E || vertex == PlotAreaVertex3D.H;
                case PlotAreaEdge3D.FG:
                    return vertex == PlotAreaVertex3D.F || vertex == PlotAreaVertex3D.G;
                default:
                    throw new InvalidOperationException("Unrecognized type.");
            }
        }

        /// <summary>
        /// Builds every unordered triple of distinct entries, taking indexes i &lt; j &lt; k so
        /// each combination appears once and in list order. For the eight corners from
        /// GetVerticesList that is 8*7*6/6 = 56 triangles. A list with fewer than three entries
        /// yields an empty result because the outer loop never runs.
        /// </summary>
        internal static List<Triangle3D> CreatePlotAreaProjectionTriangles(List<PlotAreaVertexProjectionTuple3D> plotArea)
        {
            List<Triangle3D> triangles = new List<Triangle3D>();

            // The bounds Count - 2 and Count - 1 leave room for the two later indexes, so k never
            // runs past the end of the list.
            for (int i = 0; i < plotArea.Count - 2; i++)
            {
                for (int j = i + 1; j < plotArea.Count - 1; j++)
                {
                    for (int k = j + 1; k < plotArea.Count; k++)
                    {
                        triangles.Add(new Triangle3D(plotArea[i], plotArea[j], plotArea[k]));
                    }
                }
            }

            return triangles;
        }

        /// <summary>
        /// Returns the edge's endpoints both as projected 2D points and as 3D box points, in the
        /// order the edge name spells them, so DC gives D then C, not C then D. Unknown edge values
        /// throw InvalidOperationException.
        /// </summary>
        internal static AxisLinePoints GetAxisLinePoints(PlotAreaEdge3D edge, PlotArea3D plotArea, PlotAreaProjection3D plotAreaProjection)
        {
            switch (edge)
            {
                case PlotAreaEdge3D.AB:
                    return new AxisLinePoints(plotAreaProjection.A, plotAreaProjection.B, plotArea.A, plotArea.B);
                case PlotAreaEdge3D.DC:
                    return new AxisLinePoints(plotAreaProjection.D, plotAreaProjection.C, plotArea.D, plotArea.C);
                case PlotAreaEdge3D.EF:
                    return new AxisLinePoints(plotAreaProjection.E, plotAreaProjection.F, plotArea.E, plotArea.F);
                case PlotAreaEdge3D.HG:
                    return new AxisLinePoints(plotAreaProjection.H, plotAreaProjection.G, plotArea.H, plotArea.G);
                case PlotAreaEdge3D.AE:
                    return new AxisLinePoints(plotAreaProjection.A, plotAreaProjection.E, plotArea.A, plotArea.E);
                case PlotAreaEdge3D.BF:
                    return new AxisLinePoints(plotAreaProjection.B, plotAreaProjection.F, plotArea.B, plotArea.F);
                case PlotAreaEdge3D.DH:
                    return new AxisLinePoints(plotAreaProjection.D, plotAreaProjection.H, plotArea.D, plotArea.H);
                case PlotAreaEdge3D.CG:
                    return new AxisLinePoints(plotAreaProjection.C, plotAreaProjection.G, plotArea.C, plotArea.G);
                case PlotAreaEdge3D.AD:
                    return new AxisLinePoints(plotAreaProjection.A, plotAreaProjection.D, plotArea.A, plotArea.D);
                case PlotAreaEdge3D.BC:
                    return new AxisLinePoints(plotAreaProjection.B, plotAreaProjection.C, plotArea.B, plotArea.C);
                case PlotAreaEdge3D.EH:
                    return new AxisLinePoints(plotAreaProjection.E, plotAreaProjection.H, plotArea.E, plotArea.H);
                case PlotAreaEdge3D.FG:
                    return new AxisLinePoints(plotAreaProjection.F, plotAreaProjection.G, plotArea.F, plotArea.G);
                default:
                    throw new InvalidOperationException("Unrecognized type.");
            }
        }

        /// <summary>
        /// Same mapping as the overload above but with only the 3D corners, again in name order;
        /// for a box of size 100 x 50 x 80, edge CG yields (100, 0, 80) and (100, 50, 80).
        /// </summary>
        internal static Tuple<RadPoint3D, RadPoint3D> GetAxisLinePoints(PlotAreaEdge3D edge, PlotArea3D plotArea)
        {
            switch (edge)
            {
                case PlotAreaEdge3D.AB:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.A, plotArea.B);
                case PlotAreaEdge3D.DC:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.D, plotArea.C);
                case PlotAreaEdge3D.EF:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.E, plotArea.F);
                case PlotAreaEdge3D.HG:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.H, plotArea.G);
                case PlotAreaEdge3D.AE:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.A, plotArea.E);
                case PlotAreaEdge3D.BF:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.B, plotArea.F);
                case PlotAreaEdge3D.DH:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.D, plotArea.H);
                case PlotAreaEdge3D.CG:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.C, plotArea.G);
                case PlotAreaEdge3D.AD:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.A, plotArea.D);
                case PlotAreaEdge3D.BC:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.B, plotArea.C);
                case PlotAreaEdge3D.EH:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.E, plotArea.H);
                case PlotAreaEdge3D.FG:
                    return new Tuple<RadPoint3D, RadPoint3D>(plotArea.F, plotArea.G);
                default:
                    throw new InvalidOperationException("Unrecognized type.");
            }
        }

        /// <summary>
        /// Removes at most one edge per call: the X-direction group is tried first, then Y, then Z,
        /// and the first group that removes an edge ends the call. Within a direction the four
        /// parallel edges form a ring around the box, and when three consecutive ones are present
        /// the middle one is removed, the one sharing a face with each of the other two. A list
        /// holding no such run of three is left unchanged.
        /// </summary>
        internal static void RemoveNonPeripheralEdges(List<PlotAreaEdge3D> axisEdges)
        {
            if (RemoveNonPeripheralEdgesOnXAxis(axisEdges))
            {
                return;
            }

            if (RemoveNonPeripheralEdgesOnYAxis(axisEdges))
            {
                return;
            }

            RemoveNonPeripheralEdgesOnZAxis(axisEdges);
        }

        /// <summary>
        /// The X-direction ring is AB, DC, HG, EF, lying at y=0/z=0, y=0/z=Z, y=Y/z=Z and y=Y/z=0.
        /// Returns true once an edge is removed. If all four are present the first test matches and
        /// DC is dropped.
        /// </summary>
        private static bool RemoveNonPeripheralEdgesOnXAxis(List<PlotAreaEdge3D> axisEdges)
        {
            if (axisEdges.Contains(PlotAreaEdge3D.AB) && axisEdges.Contains(PlotAreaEdge3D.DC) && axisEdges.Contains(PlotAreaEdge3D.HG))
            {
                axisEdges.Remove(PlotAreaEdge3D.DC);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.DC) && axisEdges.Contains(PlotAreaEdge3D.HG) && axisEdges.Contains(PlotAreaEdge3D.EF))
            {
                axisEdges.Remove(PlotAreaEdge3D.HG);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.HG) && axisEdges.Contains(PlotAreaEdge3D.EF) && axisEdges.Contains(PlotAreaEdge3D.AB))
            {
                axisEdges.Remove(PlotAreaEdge3D.EF);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.EF) && axisEdges.Contains(PlotAreaEdge3D.AB) && axisEdges.Contains(PlotAreaEdge3D.DC))
            {
                axisEdges.Remove(PlotAreaEdge3D.AB);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The Y-direction ring is AE, BF, CG, DH, lying at x=0/z=0, x=X/z=0, x=X/z=Z and x=0/z=Z.
        /// Each test removes the middle of three consecutive edges and returns true, and false
        /// means the list was untouched.
        /// </summary>
        private static bool RemoveNonPeripheralEdgesOnYAxis(List<PlotAreaEdge3D> axisEdges)
        {
            if (axisEdges.Contains(PlotAreaEdge3D.AE) && axisEdges.Contains(PlotAreaEdge3D.BF) && axisEdges.Contains(PlotAreaEdge3D.CG))
            {
                axisEdges.Remove(PlotAreaEdge3D.BF);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.BF) && axisEdges.Contains(PlotAreaEdge3D.CG) && axisEdges.Contains(PlotAreaEdge3D.DH))
            {
                axisEdges.Remove(PlotAreaEdge3D.CG);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.CG) && axisEdges.Contains(PlotAreaEdge3D.DH) && axisEdges.Contains(PlotAreaEdge3D.AE))
            {
                axisEdges.Remove(PlotAreaEdge3D.DH);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.DH) && axisEdges.Contains(PlotAreaEdge3D.AE) && axisEdges.Contains(PlotAreaEdge3D.BF))
            {
                axisEdges.Remove(PlotAreaEdge3D.AE);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The Z-direction ring is AD, BC, FG, EH, lying at x=0/y=0, x=X/y=0, x=X/y=Y and x=0/y=Y.
        /// For example, with AD, BC and FG present BC is removed, while with only AD and FG, which
        /// are opposite, no test matches.
        /// </summary>
        private static bool RemoveNonPeripheralEdgesOnZAxis(List<PlotAreaEdge3D> axisEdges)
        {
            if (axisEdges.Contains(PlotAreaEdge3D.AD) && axisEdges.Contains(PlotAreaEdge3D.BC) && axisEdges.Contains(PlotAreaEdge3D.FG))
            {
                axisEdges.Remove(PlotAreaEdge3D.BC);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.BC) && axisEdges.Contains(PlotAreaEdge3D.FG) && axisEdges.Contains(PlotAreaEdge3D.EH))
            {
                axisEdges.Remove(PlotAreaEdge3D.FG);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.FG) && axisEdges.Contains(PlotAreaEdge3D.EH) && axisEdges.Contains(PlotAreaEdge3D.AD))
            {
                axisEdges.Remove(PlotAreaEdge3D.EH);
                return true;
            }

            if (axisEdges.Contains(PlotAreaEdge3D.EH) && axisEdges.Contains(PlotAreaEdge3D.AD) && axisEdges.Contains(PlotAreaEdge3D.BC))
            {
                axisEdges.Remove(PlotAreaEdge3D.AD);
                return true;
            }

            return false;
        }
    }
}
