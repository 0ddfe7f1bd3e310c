/*
 * Maintains a history tree of triangles used to find the triangle that contains a new point during
 * incremental triangulation. AddInnerVertex walks down from the root triangles through
 * parent-to-child links to a leaf that contains the vertex. It then splits that leaf, or every
 * triangle on a side the vertex lies on, and records the old triangles as parents of the new ones.
 * TryFlipEdge runs a circumcircle test on the two triangles on an edge, read from the
 * IEdgeTrianglesProvider. After a flip it hangs the new pair under the nearest common ancestor of
 * the old pair, or adds them to the root set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Is not re-entrant! However multiple instances can be used concurrently.
    /// </summary>
    internal class TrianglesGraph
    {
        //One to many parent-children relation
        private readonly Dictionary<Triangle, HashSet<Triangle>> parentToChildren;
        /// <summary>
        /// Inverse of parentToChildren. The two maps describe the same tree, and every method that
        /// changes one also changes the other. Each child has a single parent because
        /// AddParentChildrenMappings overwrites any earlier entry.
        /// </summary>
        private readonly Dictionary<Triangle, Triangle> childToParent;
        /// <summary>
        /// Starting points of the point search. A triangle with no childToParent entry is expected
        /// to be here, and RemoveLeafTriangle relies on that when it drops such a triangle from
        /// this set.
        /// </summary>
        private readonly HashSet<Triangle> rootTriangles;

        /// <summary>
        /// Supplies the triangles that share an edge. The graph only queries it and never adds or
        /// removes triangles in it.
        /// </summary>
        private readonly IEdgeTrianglesProvider edgeTrianglesProvider;

        /// <summary>
        /// Keyed by triangle instance, and entries are only ever added, so each triangle's circle
        /// is computed at most once for the life of the graph.
        /// </summary>
        private readonly Dictionary<Triangle, Circle> triangleToCircumscribedCircle; //Cache for the circumscribing circles

        /// <summary>
        /// Creates instance and adds its items in the graph as root triangles. 
        /// It is assumed that  they are connected via a contract and the don't contain a reference to their parent 
        /// </summary>
        public TrianglesGraph(IEnumerable<Triangle> rootNonIntersectingTriangles,
            IEdgeTrianglesProvider edgeTrianglesProvider)
        {
            this.parentToChildren = new Dictionary<Triangle, HashSet<Triangle>>();
            this.childToParent = new Dictionary<Triangle, Triangle>();
            // Copying into a set collapses root triangles the set sees as equal, so the search
            // tests each root once.
            this.rootTriangles = new HashSet<Triangle>(rootNonIntersectingTriangles);

            this.edgeTrianglesProvider = edgeTrianglesProvider;

            this.triangleToCircumscribedCircle = new Dictionary<Triangle, Circle>();
        }

        /// <summary>
        /// Searches tree reachable from rootNode for a triangle which contains splitVertex.
        /// If such is found its split and information about the resulting triangles returned.
        /// </summary>
        public TriangleSplitInfo AddInnerVertex(Vertex vertex)
        {
            // Breadth-first descent: each pass of the outer loop handles one depth of the tree,
            // starting with all roots.
            Queue<Triangle> trianglesToCheck = new Queue<Triangle>(this.rootTriangles);
            while (trianglesToCheck.Count > 0)
            {
                // The count is taken before any children are enqueued, so the inner loop consumes
                // exactly the current level and leaves only the next level in the queue.
                int currentCheckCount = trianglesToCheck.Count;
                // Reset for each level. Once a containing triangle is found, the rest of the level
                // is still dequeued but not tested, so only that triangle's children form the next
                // level. A vertex on a side shared by two triangles therefore follows whichever of
                // them is dequeued first.
                bool vertexIsInRootTriangle = false;
                for (int i = 0; i < currentCheckCount; i++)
                {
                    Triangle nextTriangleToCheck = trianglesToCheck.Dequeue();
                    if (vertexIsInRootTriangle) //If meanwhile its detected that splitVertex is in some root triangle skip further checking
                    {
                        continue;
                    }

                    Point3D barycentricCoordinates = vertex.Position.GetBarycentricCoordinates(
                        nextTriangleToCheck.A.Position, nextTriangleToCheck.B.Position, nextTriangleToCheck.C.Position);

                    // All three coordinates non-negative means inside or on the boundary. For
                    // example, (0.5, 0.5, 0) lies on the side opposite the third corner and still
                    // counts as inside.
                    bool vertexIsInsideTriangle =
                        barycentricCoordinates.X.IsGreaterThanOrEqualTo(0) &&
                        barycentricCoordinates.Y.IsGreaterThanOrEqualTo(0) &&
                        barycentricCoordinates.Z.IsGreaterThanOrEqualTo(0);

                    if (vertexIsInsideTriangle)
                    {
                        vertexIsInRootTriangle = true;
                        // A triangle with children has already been split or flipped, so the
                        // search goes one level deeper. A triangle with no entry, or with an empty
                        // children set, is treated as a current leaf and split.
                        if (parentToChildren.TryGetValue(nextTriangleToCheck, out var children) && children.Count > 0)
                        {
                            foreach (Triangle child in children)
                            {
                                trianglesToCheck.Enqueue(child);
                            }
                        }
                        else
                        {
                            return this.SplitTriangles(nextTriangleToCheck, vertex, barycentricCoordinates);
                        }
                    }
                }
            }

            // Reached when some level has no triangle containing the vertex, and also when the
            // root set is empty.
            throw new ArgumentException("Vertex must be inside in some of the existing triangles!");
        }

        /// <summary>
        /// Determines if rotating edge to the opposite description would increase area covered by triangles
        /// that the edge belongs to. Computationally costly as the operation requires detection of circumscribing
        /// circles for triangles.
        /// If true is returned flips the edge as well.
        /// </summary>
        public bool TryFlipEdge(Edge edge, out Triangle[] flipedTriangles)
        {
            // Materialized so the count can be checked and the two triangles indexed.
            Triangle[] edgeTriangles = this.edgeTrianglesProvider.GetTriangles(edge).ToArray();
            // Only an edge shared by exactly two triangles is considered. A boundary edge with one
            // triangle, or any other count, gives false with a null result.
            if (edgeTriangles.Length == 2)
            {
                // Tests each triangle's off-edge corner against the other triangle's circumcircle.
                // If the first call fails it sets the out value to null, and the second call then
                // overwrites it.
                return this.TryFlipEdgeIfSecondTriangleIsInsideFirstOneCircumscribedCircle(edge, edgeTriangles[0], edgeTriangles[1], out flipedTriangles)
                    || this.TryFlipEdgeIfSecondTriangleIsInsideFirstOneCircumscribedCircle(edge, edgeTriangles[1], edgeTriangles[0], out flipedTriangles);
            }

            flipedTriangles = null;
            return false;
        }

        /// <summary>
        /// Solves for the circumcenter c from c·(B−A) = (|B|²−|A|²)/2 and c·(C−A) = (|C|²−|A|²)/2,
        /// which make c equally far from A, B and C. Example: A(0,0), B(2,0), C(0,2) give a
        /// right-hand side of (2, 2) and a matrix that scales by 2, so c = (1, 1) and the squared
        /// radius is 2.
        /// </summary>
        private static Circle CalculateCircumscribedCircle(Triangle triangle)
        {
            Point ptA = triangle.A.Position;
            Point ptB = triangle.B.Position;
            Point ptC = triangle.C.Position;

            Vector vecAB = ptB - ptA;
            Vector vecAC = ptC - ptA;
            // WPF's Matrix.Transform multiplies a row vector, so these entries map a point p to
            // (p·AB, p·AC), the left-hand sides of the two equations.
            Matrix matA = new Matrix(vecAB.X, vecAC.X, vecAB.Y, vecAC.Y, 0, 0);
            // Collinear vertices make the determinant zero, and Matrix.Invert throws in that case.
            matA.Invert();
            Point matB = new Point(
                0.5 * (ptB.X * ptB.X + ptB.Y * ptB.Y - ptA.X * ptA.X - ptA.Y * ptA.Y),
                0.5 * (ptC.X * ptC.X + ptC.Y * ptC.Y - ptA.X * ptA.X - ptA.Y * ptA.Y));
            System.Windows.Point ptCenter = matA.Transform(matB);
            // The squared radius is stored, so callers compare squared distances and never need a
            // square root.
            double radiusSq = (ptA - ptCenter).LengthSquared;

            return new Circle(ptCenter, radiusSq);
        }

        /// <summary>
        /// Cuts one triangle along the line from its corner opposite edgeToSplit to splitVertex,
        /// which lies on that edge. The caller passes the two halves of the split edge as
        /// startConnection and endConnection, so both triangles on the edge reuse the same Edge
        /// objects. The new triangles keep the convention that Sides[i] is the side opposite
        /// Vertices[i].
        /// </summary>
        private static void SplitEdge(Triangle triangle, Edge edgeToSplit, Vertex splitVertex, Edge startConnection, Edge endConnection,
            out Edge middleEdge, out Edge startNeighbour, out Edge endNeighbour, out Triangle splittedStart, out Triangle splittedEnd)
        {
            //Find oposite vertex and neightbours
            Vertex oppositeVertex = null;
            startNeighbour = null; endNeighbour = null;
            for (int i = 0; i < 3; i++)
            {
                Vertex vertex = triangle.Vertices[i];
                Edge side = triangle.Sides[i];

                if (side != edgeToSplit)
                {
                    // The non-split side that touches edgeToSplit.Start goes to the start half.
                    // The other non-split side touches End.
                    if (side.Start == edgeToSplit.Start || side.End == edgeToSplit.Start)
                    {
                        startNeighbour = side;
                    }
                    else
                    {
                        endNeighbour = side;
                    }
                }

                if (vertex != edgeToSplit.Start && vertex != edgeToSplit.End)
                {
                    oppositeVertex = vertex;
                }
            }

            middleEdge = new Edge(oppositeVertex, splitVertex);
            // Start half: middleEdge lies opposite Start, startNeighbour (Start to opposite
            // corner) lies opposite splitVertex, and startConnection (splitVertex to Start) lies
            // opposite the shared corner.
            splittedStart = new Triangle(edgeToSplit.Start, splitVertex, oppositeVertex, middleEdge, startNeighbour, startConnection);
            // The end half mirrors this: endNeighbour lies opposite splitVertex, middleEdge
            // opposite End, and endConnection opposite the shared corner.
            splittedEnd = new Triangle(splitVertex, edgeToSplit.End, oppositeVertex, endNeighbour, middleEdge, endConnection);
        }

        /// <summary>
        /// Flips when the corner of second that is off edge lies inside the circumcircle of first.
        /// Only first's circle is computed here, and the caller swaps the arguments to test the
        /// other direction.
        /// </summary>
        private bool TryFlipEdgeIfSecondTriangleIsInsideFirstOneCircumscribedCircle(Edge edge, Triangle first, Triangle second, out Triangle[] flipedTriangles)
        {
            if (!this.triangleToCircumscribedCircle.TryGetValue(first, out Circle circumscribedCircle))
            {
                circumscribedCircle = CalculateCircumscribedCircle(first);
                this.triangleToCircumscribedCircle.Add(first, circumscribedCircle);
            }

            // Because Sides[i] is opposite Vertices[i], the index of the shared edge in second's
            // sides is also the index of second's corner off that edge.
            int edgeToOppositeVertexIndex = Array.IndexOf(second.Sides, edge);
            Vertex secondTriangleVertexToCheck = second.Vertices[edgeToOppositeVertexIndex];

            // The comparison is less-than, so a corner that lands on the circle, such as the
            // fourth corner of a square, does not cause a flip.
            if ((secondTriangleVertexToCheck.Position - circumscribedCircle.Center).LengthSquared.IsLessThan(circumscribedCircle.RadiusSquared))
            {
                flipedTriangles = this.FlipEdge(edge, first, second);
                return true;
            }

            flipedTriangles = null;
            return false;
        }

        /// <summary>
        /// Replaces the two triangles on edgeToFlip with two triangles on the other diagonal.
        /// Example: edge S–E shared by (S, E, P) and (S, E, Q) becomes P–Q, with triangles (P, Q,
        /// S) and (P, Q, E). The four outer sides are reused and sorted by whether they touch S or
        /// E.
        /// </summary>
        private Triangle[] FlipEdge(Edge edgeToFlip, Triangle firstTriangle, Triangle secondTriangle)
        {
            Edge firstNeighbourConnectedToEdgesStart = null;
            Edge firstNeighbourConnectedToEdgesEnd = null;
            Edge secondNeighbourConnectedToEdgesStart = null;
            Edge secondNeighbourConnectedToEdgesEnd = null;
            Vertex firstTrianglesOppositeVertex = null;
            Vertex secondTrianglesOppositeVertex = null;

            for (int i = 0; i < 3; i++)
            {
                Edge firstTrianglesSide = firstTriangle.Sides[i];
                Edge secondTrianglesSide = secondTriangle.Sides[i];
                if (firstTrianglesSide == edgeToFlip)
                {
                    firstTrianglesOppositeVertex = firstTriangle.Vertices[i];
                }
                else if (firstTrianglesSide.Start == edgeToFlip.Start || firstTrianglesSide.End == edgeToFlip.Start)
                {
                    firstNeighbourConnectedToEdgesStart = firstTrianglesSide;
                }
                else
                {
                    firstNeighbourConnectedToEdgesEnd = firstTrianglesSide;
                }

                if (secondTrianglesSide == edgeToFlip)
                {
                    secondTrianglesOppositeVertex = secondTriangle.Vertices[i];
                }
                else if (secondTrianglesSide.Start == edgeToFlip.Start || secondTrianglesSide.End == edgeToFlip.Start)
                {
                    secondNeighbourConnectedToEdgesStart = secondTrianglesSide;
                }
                else
                {
                    secondNeighbourConnectedToEdgesEnd = secondTrianglesSide;
                }
            }

            Edge middleEdge = new Edge(firstTrianglesOppositeVertex, secondTrianglesOppositeVertex);
            // Sides follow the opposite-corner rule: the second triangle's side at S (Q–S) faces
            // P, the first triangle's side at S (P–S) faces Q, and the new diagonal faces S.
            Triangle newTriangleFromStart = new Triangle(firstTrianglesOppositeVertex, secondTrianglesOppositeVertex, edgeToFlip.Start, secondNeighbourConnectedToEdgesStart, firstNeighbourConnectedToEdgesStart, middleEdge);
            Triangle newTriangleFromEnd = new Triangle(firstTrianglesOppositeVertex, secondTrianglesOppositeVertex, edgeToFlip.End, secondNeighbourConnectedToEdgesEnd, firstNeighbourConnectedToEdgesEnd, middleEdge);

            // The mesh held by the edge provider is not changed here; only the search tree is
            // updated.
            this.ApplyFlippedTrianglesParentChanges(newTriangleFromStart, newTriangleFromEnd, firstTriangle, secondTriangle);

            return new Triangle[] { newTriangleFromStart, newTriangleFromEnd };
        }

        /// <summary>
        /// Keeps the search tree usable after a flip. The new pair covers the same area as the old
        /// pair, so it is hung under the old pair's nearest common ancestor. Any ancestors between
        /// that node and an old triangle are flattened, with their remaining leaves moved directly
        /// under the common ancestor. Otherwise a point in the area the old triangle covered would
        /// descend into such an ancestor and find no leaf that contains it.
        /// </summary>
        private void ApplyFlippedTrianglesParentChanges(Triangle firstFlippedTriangle, Triangle secondFlippedTriangle, Triangle firstBeforeFlip, Triangle secondBeforeFlip)
        {
            //Remove triangles from the parentToChildren mapping
            //So that if we have new entry for the key in further mapping it doesn't contain these ones
            bool flipedTrianglesHaveSameParent = this.TryFindCommonParent(firstBeforeFlip, secondBeforeFlip, out Triangle firstPreviousBranchParent, out Triangle secondPreviousBranchParent, out Triangle commonParent);

            // An old triangle without a childToParent entry is a root and is dropped from the
            // root set instead.
            this.RemoveLeafTriangle(firstBeforeFlip);
            // Removal comes before flattening, so the old triangles are not re-attached as leaves.
            // A parent left with an empty children set is then discarded by FlattenBranch rather
            // than kept as a leaf.
            this.RemoveLeafTriangle(secondBeforeFlip);

            // A previous branch parent that differs from the old triangle means the old triangle
            // sits more than one level below the common ancestor, so that intermediate branch is
            // collapsed.
            if (firstPreviousBranchParent != firstBeforeFlip)
            {
                this.FlattenBranch(firstPreviousBranchParent, commonParent);
            }

            if (secondPreviousBranchParent != secondBeforeFlip)
            {
                this.FlattenBranch(secondPreviousBranchParent, commonParent);
            }

            if (flipedTrianglesHaveSameParent)
            {
                this.AddParentChildrenMappings(commonParent, firstFlippedTriangle);
                this.AddParentChildrenMappings(commonParent, secondFlippedTriangle);
            }
            else
            {
                //We didn't find common parent, so these flipped triangles will be root ones
                this.rootTriangles.Add(firstFlippedTriangle);
                this.rootTriangles.Add(secondFlippedTriangle);
            }
        }

        /// <summary>
        /// Removes branchParent and every node below it from the tree. Each former leaf is attached
        /// directly to leafsNextParent, or to the root set when leafsNextParent is null. Nodes that
        /// still have a children entry, even an empty one, are dropped; nodes without one are
        /// treated as leaves.
        /// </summary>
        private void FlattenBranch(Triangle branchParent, Triangle leafsNextParent)
        {
            Queue<Triangle> triangleToRemove = new Queue<Triangle>();
            triangleToRemove.Enqueue(branchParent);

            HashSet<Triangle> leafsParentsChildren;
            if (leafsNextParent == null)
            {
                this.rootTriangles.Remove(branchParent);
                leafsParentsChildren = null;
            }
            else
            {
                leafsParentsChildren = this.parentToChildren[leafsNextParent];
                // branchParent is detached first, so the leaves re-attached below can no longer be
                // reached through it.
                this.childToParent.Remove(branchParent);
                leafsParentsChildren.Remove(branchParent);
            }

            while (triangleToRemove.Count > 0)
            {
                Triangle currentTriangle = triangleToRemove.Dequeue();

                // For an inner node, its children are detached and queued and its own entry is
                // removed, so the whole branch disappears level by level.
                if (this.parentToChildren.TryGetValue(currentTriangle, out var children))
                {
                    foreach (var child in children)
                    {
                        this.childToParent.Remove(child);
                        triangleToRemove.Enqueue(child);
                    }
                    this.parentToChildren.Remove(currentTriangle);
                }
                else
                {
                    if (leafsNextParent != null)
                    {
                        //One of the removed branches is former leaf, move it to become a leaf again
                        this.childToParent[currentTriangle] = leafsNextParent;
                        leafsParentsChildren.Add(currentTriangle);
                    }
                    else
                    {
                        // One of the removed branches is former leaf
                        // and its parent is undetermined so the triangle becomes a root one 
                        // and is moved to the root nodes
                        this.rootTriangles.Add(currentTriangle);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up from both triangles in turn, one parent per chain per pass, and records every
        /// parent reached in one set. The first parent that is already in the set is a common
        /// ancestor. The previous-branch outputs are the nodes just below that ancestor on each
        /// chain, or the topmost node reached when there is none; a triangle with no parent reports
        /// itself. Returns false when both chains end at roots without meeting.
        /// </summary>
        private bool TryFindCommonParent(Triangle firstLeafTriangle, Triangle secondLeafTriangle, out Triangle firstPreviousBranchParent, out Triangle secondPreviousBranchParent, out Triangle commonParent)
        {
            Triangle firstTriangleParent = firstLeafTriangle;
            Triangle secondTriangleParent = secondLeafTriangle;
            firstPreviousBranchParent = null;
            secondPreviousBranchParent = null;

            HashSet<Triangle> parents = new HashSet<Triangle>();
            commonParent = null;

            List<Triangle> lookedForFirstParents = new List<Triangle>();
            List<Triangle> lookedForSecondParents = new List<Triangle>();

            while (commonParent == null)
            {
                //Check parents of the first triangle
                if (firstTriangleParent != null)
                {
                    lookedForFirstParents.Add(firstTriangleParent);
                    firstPreviousBranchParent = firstTriangleParent;

                    // A failed lookup sets firstTriangleParent to null, which stops this chain.
                    // The set is only updated when a parent actually exists.
                    if (this.childToParent.TryGetValue(firstTriangleParent, out firstTriangleParent)
                        && !parents.Add(firstTriangleParent))
                    {
                        commonParent = firstTriangleParent;

                        //With this process of moving through the nodes upwards
                        //we won't necessarily find the first node that has both branches as children, but some further parent.
                        //The first parent of a deeper node can also be a parent of the other search chain.
                        //Therefore we need to look for the node that has both the chains as its child.
                        int foundInSecondsParentsIndex = lookedForSecondParents.IndexOf(commonParent);
                        // Same correction as for the second chain below, applied to the second
                        // chain's recorded nodes.
                        if(foundInSecondsParentsIndex > 0)
                        {
                            secondPreviousBranchParent = lookedForSecondParents[foundInSecondsParentsIndex - 1];
                        }
                    }
                }

                //Check parents of the second triangle
                if (commonParent == null && secondTriangleParent != null)
                {
                    lookedForSecondParents.Add(secondTriangleParent);
                    secondPreviousBranchParent = secondTriangleParent;

                    if (this.childToParent.TryGetValue(secondTriangleParent, out secondTriangleParent)
                        && !parents.Add(secondTriangleParent))
                    {
                        commonParent = secondTriangleParent;

                        //With this process of moving through the nodes upwards
                        //we won't necessarily find the first node that has both branches as children, but some further parent.
                        //The first parent of a deeper node can also be a parent of the other search chain.
                        //Therefore we need to look for the node that has both the chains as its child.
                        int foundInFirstsParentsIndex = lookedForFirstParents.IndexOf(commonParent);
                        // Example: chains first→P→R and second→Y→Z→P. On the third pass the first
                        // chain has already recorded R, and the second chain reaches P, which is
                        // already in the set. P is at index 1 in the first chain's list, so the
                        // entry before it, first itself, is P's child on that chain, not R.
                        if (foundInFirstsParentsIndex > 0)
                        {
                            firstPreviousBranchParent = lookedForFirstParents[foundInFirstsParentsIndex - 1];
                        }
                    }
                }

                // Ends the search when both chains have run past their roots.
                if (commonParent == null && firstTriangleParent == null && secondTriangleParent == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Chooses the split from the barycentric coordinates. A coordinate of 1 means the vertex
        /// coincides with a corner and nothing changes. A zero at index i means the vertex lies on
        /// Sides[i], opposite Vertices[i]; for example (0.4, 0.6, 0) lies between Vertices[0] and
        /// Vertices[1]. Otherwise the vertex is strictly inside and the triangle is cut into three.
        /// </summary>
        private TriangleSplitInfo SplitTriangles(Triangle triangle, Vertex splitVertex, Point3D barycentricCoordinates)
        {
            double[] barycentricCoordinatesScalars = new double[3] { barycentricCoordinates.X, barycentricCoordinates.Y, barycentricCoordinates.Z };
            int? triangleEdgeIndexOnWhichLies = null; //If the split vertex lies exactly on an edge of a triangle
            for (int i = 0; i < 3; i++)
            {
                double barycentricCoordinate = barycentricCoordinatesScalars[i];
                // Checked in the same loop as zero: for (0, 0, 1) the zeros record an edge index,
                // but the loop returns at the 1, so a corner never reaches the edge split.
                if (barycentricCoordinate.IsEqualTo(1))
                {
                    return TriangleSplitInfo.Empty;//If duplicate is added just ignore.
                }
                else if (barycentricCoordinate.IsZero())
                {
                    triangleEdgeIndexOnWhichLies = i;
                }
            }

            if (triangleEdgeIndexOnWhichLies.HasValue) //Share edge with an existing split. Split the neighbour as well.
            {
                Edge commonEdge = triangle.Sides[triangleEdgeIndexOnWhichLies.Value];
                return this.SplitTrianglesWithSplitVertexOnEdge(commonEdge, splitVertex);
            }
            return this.SplitTriangleWithMiddleSplitVertex(triangle, splitVertex);

        }

        /// <summary>
        /// Splits each triangle the provider reports on edgeToSplit into two halves around
        /// splitVertex. Each old triangle becomes the parent of its two halves. The two new
        /// half-edges are shared by all halves, so neighbouring triangles keep common Edge objects.
        /// </summary>
        private TriangleSplitInfo SplitTrianglesWithSplitVertexOnEdge(Edge edgeToSplit, Vertex splitVertex)
        {
            List<Triangle> splitTrianglesOlds = new List<Triangle>();
            List<Triangle> splitTrianglesNews = new List<Triangle>();
            List<Edge> edgesAdded = new List<Edge>();
            List<Edge> edgesRemoved = new List<Edge>();

            Edge edgeToSplitRelatedToStartVertex = new Edge(splitVertex, edgeToSplit.Start);
            Edge edgeToSplitRelatedToEndVertex = new Edge(splitVertex, edgeToSplit.End);
            edgesAdded.Add(edgeToSplitRelatedToStartVertex);
            edgesAdded.Add(edgeToSplitRelatedToEndVertex);

            foreach (var triangle in this.edgeTrianglesProvider.GetTriangles(edgeToSplit))
            {
                SplitEdge(triangle, edgeToSplit, splitVertex, edgeToSplitRelatedToStartVertex, edgeToSplitRelatedToEndVertex,
                    out Edge middleEdge, out Edge startNeigbour, out Edge endNeigbour, out Triangle splittedTriangleStart, out Triangle splittedTriangleEnd);

                edgesAdded.Add(middleEdge);
                edgesRemoved.Add(startNeigbour);
                edgesRemoved.Add(endNeigbour);

                splitTrianglesOlds.Add(triangle);
                splitTrianglesNews.Add(splittedTriangleStart);
                splitTrianglesNews.Add(splittedTriangleEnd);

                // Old triangles stay in the tree as inner nodes, so later searches descend through
                // them to the halves.
                this.AddParentChildrenMappings(triangle, splittedTriangleStart, splittedTriangleEnd);
            }

            return new TriangleSplitInfo(splitTrianglesOlds, splitTrianglesNews, edgesAdded, edgesRemoved);
        }

        /// <summary>
        /// Cuts the triangle into three by joining splitVertex to each corner. New triangle i is
        /// the old one with corner i replaced by splitVertex, and it keeps the old Sides[i]
        /// opposite that corner.
        /// </summary>
        private TriangleSplitInfo SplitTriangleWithMiddleSplitVertex(Triangle triangle, Vertex splitVertex)
        {
            Edge[] addedEdges = new Edge[3]
            {
                new Edge(splitVertex, triangle.Vertices[0]),
                new Edge(splitVertex, triangle.Vertices[1]),
                new Edge(splitVertex, triangle.Vertices[2])
            };

            Triangle[] newTriangles = new Triangle[3];
            for (int i = 0; i < 3; i++)
            {
                Vertex firstVertex = i == 0 ? splitVertex : triangle.Vertices[0];
                Vertex secondVertex = i == 1 ? splitVertex : triangle.Vertices[1];
                Vertex thirdVertex = i == 2 ? splitVertex : triangle.Vertices[2];

                // The remaining sides follow the opposite-corner rule. For i = 0, Vertices[1]
                // faces addedEdges[2] (splitVertex to Vertices[2]) and Vertices[2] faces
                // addedEdges[1].
                Edge firstTriangleSide = i == 0 ? triangle.Sides[0] : i == 1 ? addedEdges[2] : addedEdges[1];
                Edge secondTriangleSide = i == 1 ? triangle.Sides[1] : i == 0 ? addedEdges[2] : addedEdges[0];
                Edge thirdTriangleSide = i == 2 ? triangle.Sides[2] : i == 0 ? addedEdges[1] : addedEdges[0];

                newTriangles[i] = new Triangle(firstVertex, secondVertex, thirdVertex, firstTriangleSide, secondTriangleSide, thirdTriangleSide);
            }

            // The old triangle becomes the parent of all three new triangles, which AddInnerVertex
            // later follows downward.
            this.AddParentChildrenMappings(triangle, newTriangles);
            return new TriangleSplitInfo(Enumerable.Repeat(triangle, 1), newTriangles, addedEdges, triangle.Sides);
        }

        /// <summary>
        /// Detaches a triangle from its parent or from the root set. Its own children entry, if
        /// any, is left in place.
        /// </summary>
        private void RemoveLeafTriangle(Triangle triangle)
        {
            // A triangle with no parent entry is a root and leaves the root set.
            if (!this.childToParent.TryGetValue(triangle, out Triangle parentTriangle))
            {
                this.rootTriangles.Remove(triangle);
                return;
            }
            // The indexer expects the parent to have a children entry, which
            // AddParentChildrenMappings creates before it records any child.
            HashSet<Triangle> siblings = this.parentToChildren[parentTriangle];

            this.childToParent.Remove(triangle);
            siblings.Remove(triangle);
        }

        /// <summary>
        /// Creates the parent's children set on first use and adds each child; overwriting
        /// childToParent keeps one parent per child. It is called with the old triangle after a
        /// split and with the common ancestor after a flip.
        /// </summary>
        private void AddParentChildrenMappings(Triangle parent, params Triangle[] children)
        {
            if (!this.parentToChildren.TryGetValue(parent, out HashSet<Triangle> parentToChildren))
            {
                parentToChildren = new HashSet<Triangle>();
                this.parentToChildren.Add(parent, parentToChildren);
            }

            foreach (var child in children)
            {
                this.childToParent[child] = parent;
                parentToChildren.Add(child);
            }
        }
    }
}
