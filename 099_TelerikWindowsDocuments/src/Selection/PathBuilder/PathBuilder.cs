using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.DocumentStructure;

namespace Telerik.Windows.Documents.Selection.PathBuilder
{
    /// <summary>
    /// Class that facilitates creation of build-in edges free paths
    /// </summary>
    public class Figure : IEnumerable<PointF>
    {
        /// <summary>
        /// One of the edges of the Figure
        /// </summary>
        public RadLinkedList<PointF> Points = new RadLinkedList<PointF>();
        /// <summary>
        /// List of pairs of segments. Each pair represents an segment which is always inside the figure.
        /// </summary>
        public List<MergeRegion> MergingRegions = new List<MergeRegion>();
        /// <summary>
        /// Current bottom of the figure. Needed for building paths on line after line basis.
        /// </summary>
        public double BottomY;

        /// <summary>
        /// Constructor. Copies rectangle to an internal representation
        /// </summary>
        /// <param name="rect">Rectangle to copy from</param>
        public Figure(RectangleF rect)
        {
            // The order is top-left, top-right, bottom-right, bottom-left, so nodes one and two
            // form the top edge and nodes three and four the bottom edge.
            // RecalculateMergingRegions finds these edges by height.
            this.Points.AddLast(new PointF(rect.Left, rect.Top));
            this.Points.AddLast(new PointF(rect.Right, rect.Top));
            this.Points.AddLast(new PointF(rect.Right, rect.Bottom));
            this.Points.AddLast(new PointF(rect.Left, rect.Bottom));
        }

        /// <summary>
        /// Creates a figure from a range of point nodes
        /// </summary>
        public Figure(RadLinkedListNode<PointF> head, RadLinkedListNode<PointF> tail)
        {
            this.Points = new RadLinkedList<PointF>(head, tail);
        }

        /// <summary>
        /// Usual enumerator for figure points
        /// </summary>
        /// <returns></returns>
        public IEnumerator<PointF> GetEnumerator()
        {
            return this.Points.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Points.GetEnumerator();
        }

        /// <summary>
        /// Heights closer than 0.1 count as the same line.
        /// </summary>
        private static readonly double EPS = 0.1;

        /// <summary>
        /// Calculates merging segments of the figure
        /// </summary>
        public void RecalculateMergingRegions(double newY)
        {
            this.MergingRegions.Clear();
            for (var node = this.Points.First; node != null; node = node.Next)
            {
                // A region is a node at height newY together with the node after it. That
                // following node is skipped, so two regions never share a node. The last node
                // never starts a region, since the closing edge back to First is not checked. For
                // a new rectangle at its Top this yields one region: the top edge.
                if (Math.Abs(node.Value.Y - newY) < EPS && node.Next != null)
                {
                    this.MergingRegions.Add(new MergeRegion(node, node.Next));
                    node = node.Next;
                }
            }
        }

        /// <summary>
        /// Points are compared exactly, not within EPS. Every node at a coordinate that occurs more
        /// than once is removed, not only the extra copies. For example, two joined outlines that
        /// both pass through (10, 20) lose that corner entirely.
        /// </summary>
        internal void ClearDuplicatedPoints()
        {
            List<PointF> list = new List<PointF>();
            foreach (var v in Points)
            {
                list.Add(v);
            }
            list.Sort((p1, p2) => 
            {
                if (p1.Y != p2.Y)
                {
                    return p1.Y.CompareTo(p2.Y);
                }
                return p1.X.CompareTo(p2.X);
            });
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i - 1] == list[i])
                {
                    var node = Points.First;
                    while (node != null)
                    {
                        if (node.Value.X == list[i].X && node.Value.Y == list[i].Y)
                        {
                            var next = node.Next;
                            this.Points.RemoveRange(node, node);
                            node = next;
                        }
                        else
                            node = node.Next;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Class that facilitates create build in edges figures
    /// </summary>
    public class MergeRegion
    {
        /// <summary>
        /// Left node of the segment 
        /// </summary>
        public RadLinkedListNode<PointF> First { get; private set; }
        /// <summary>
        /// Right node of the segment
        /// </summary>
        public RadLinkedListNode<PointF> Second { get; private set; }
        /// <summary>
        /// Leftmost node of any segment
        /// </summary>
        public RadLinkedListNode<PointF> Left { get; private set; }
        /// <summary>
        /// Rightmost node of any segment
        /// </summary>
        public RadLinkedListNode<PointF> Right { get; private set; }
        public MergeRegion(RadLinkedListNode<PointF> first, RadLinkedListNode<PointF> second)
        {
            this.First = first;
            this.Second = second;
            // With equal X, Second becomes Left.
            if (this.First.Value.X < this.Second.Value.X)
            {
                this.Left = this.First;
                this.Right = this.Second;
            }
            else
            {
                this.Left = this.Second;
                this.Right = this.First;
            }
        }
    }

    /// <summary>
    /// Main class which facilitates creation of multiple figures with build-in edges.
    /// One gets multiple "polygons" as a result. Emulates aliasing nature of rendering.
    /// </summary>
    public class RectPathBuilder
    {
        private static readonly float EPS = 0.1f;
        /// <summary>
        /// Holds the Top of the rectangle that opened the current line. Starting at float.MinValue
        /// makes the first rectangle always open a new line.
        /// </summary>
        private float lastBottom = float.MinValue;

        /// <summary>
        /// Figures that are finished and should be returned
        /// </summary>
        private List<Figure> FinishedFigures = new List<Figure>();
        /// <summary>
        /// Figures that are open and can be merged further
        /// </summary>
        private List<Figure> Figures = new List<Figure>();

        public RectPathBuilder() 
        {
        }
        public void AddRect(RectangleF rect)
        {
            // Rectangles must arrive line by line with increasing Top. A Top within EPS of the
            // current line stays on that line, and a larger one first closes the line. lastBottom
            // is set before EndLine because EndLine tests figures against the new value.
            if (rect.Top > lastBottom + EPS)
            {
                lastBottom = rect.Top;
                this.EndLine();
            }
            var f = new Figure(rect);
            f.RecalculateMergingRegions(rect.Top);
            // A rectangle that merged into existing figures is not added on its own.
            if (!IntersectWithMergingSegments(f))
            {
                Figures.Add(f);
            }
        }

        /// <summary>
        /// Obtains list of all figures, that one day can be merged with this.
        /// </summary>
        private IEnumerable<Figure> ListFiguresToIntersect(Figure rect)
        {
            // Each entry holds a figure, the X of the First node of its first or last overlapping
            // edge, and whether it overlaps more than once. A figure that overlaps more than once
            // gets two entries that bracket the figures between them. Example: A touches the
            // rectangle at X 0 and 100, and B at X 50. The sorted entries A, B, A give the order
            // B, A, so enclosed figures merge before the one around them. The walk expects these
            // brackets to nest.
            var segments = new List<Tuple<Figure, float, bool>>();
            foreach (var fig in Figures)
            {
                var points = GetIntersectingSegments(fig, rect);
                if (points.Count > 0)
                {
                    bool spans = points.Count > 1;
                    segments.Add(new Tuple<Figure, float, bool>(fig, points[0].Item1.First.Value.X, spans));
                    if (spans)
                    {
                        segments.Add(new Tuple<Figure, float, bool>(fig, points[points.Count - 1].Item1.First.Value.X, spans));
                    }
                }
            }
            segments.Sort((s1, s2) => s1.Item2.CompareTo(s2.Item2));
            int pointer = 0;
            Action<List<Figure>> enumerateUntilEnd = null;
            enumerateUntilEnd = (list) =>
            {
                if (pointer >= segments.Count)
                    return;
                if (segments[pointer].Item3)
                {
                    var start = segments[pointer].Item1;
                    pointer++;
                    while (segments[pointer].Item1 != start)
                    {
                        enumerateUntilEnd(list);
                    }
                    list.Add(start);
                    pointer++;
                }
                else
                {
                    list.Add(segments[pointer].Item1);
                    pointer++;
                }
            };
            {
                List<Figure> figs = new List<Figure>();
                while (pointer < segments.Count)
                {
                    enumerateUntilEnd(figs);
                }
                return figs;
            }
        }
        /// <summary>
        /// Puts new rectangle to a figure, that is being constructed
        /// </summary>
        /// <param name="rect">New segment to append to existing figures</param>
        /// <returns>True, if merge has been done, false otherwise</returns>
        private bool IntersectWithMergingSegments(Figure rect)
        {
            var toDelete = new List<Figure>();
            bool any = false;
            IEnumerable<Figure> figs = ListFiguresToIntersect(rect);
            foreach (var f in figs)
            {
                // Recomputed here because rect is replaced by the merged figure after each pass.
                var intersectingSegments = GetIntersectingSegments(f, rect);
                if (intersectingSegments.Count < 1)
                    continue;
                MergeFigures(f, rect, intersectingSegments);
                f.ClearDuplicatedPoints();
                // Regions are taken at the current line's top so later rectangles on this line can
                // still join f.
                f.RecalculateMergingRegions(this.lastBottom);
                // From the second merge on, rect is the figure built by the previous merge, now
                // absorbed into f, so it leaves Figures. The original rectangle is never in
                // Figures.
                if (any)
                {
                    toDelete.Add(rect);
                }
                any = true;
                rect = f;
            }
            foreach (var d in toDelete)
            {
                this.Figures.Remove(d);
            }
            return any;
        }

        /// <summary>
        /// Obtains figure and merge region information and merges to figures
        /// </summary>
        private void MergeFigures(Figure fig, Figure rect, List<Tuple<MergeRegion, MergeRegion>> list)
        {
            // For each pair of neighbouring overlaps, the stretch of fig's outline between them is
            // cut out as its own figure. When both overlaps carry a rectangle edge, that figure is
            // final. If those edges differ, it also gets the rectangle's points between them.
            for (int pair = 0; pair < list.Count - 1; pair++)
            {
                var segment = list[pair];
                var next = list[pair + 1];
                var fromThis = next.Item1.Second;
                var toThis = segment.Item1.First;
                fig.Points.RemoveRange(fromThis, toThis);
                //create figure consists of points between [fromThis; toThis)
                var middle = new Figure(fromThis, toThis);
                if (segment.Item2 != null && next.Item2 != null)
                {
                    if (segment.Item2 != next.Item2)
                    {
                        //figure consists of points between [fromRect; toRect)
                        var fromRect = segment.Item2.Second;
                        var toRect = next.Item2.First;
                        rect.Points.RemoveRange(fromRect, toRect);
                        middle.Points.AddRangeAfter(middle.Points.Last, fromRect, toRect);
                    }
                    FinishedFigures.Add(middle);
                }
            }
            // The rectangle's list is rearranged around the First node of its first overlapping
            // edge. It is then spliced into fig after the First node of the last overlap, so both
            // outlines form one.
            if (list[0].Item2 != null)
            {
                rect.Points.MoveNodes(rect.Points, rect.Points.First, list[0].Item2.First);
                fig.Points.AddRangeAfter(list[list.Count - 1].Item1.First, rect.Points.First, rect.Points.Last);
            }
        }

        /// <summary>
        /// Obtains all intersecting segment between two figures.
        /// </summary>
        private static List<Tuple<MergeRegion, MergeRegion>> GetIntersectingSegments(Figure fig1, Figure fig2)
        {
            var res = new List<Tuple<MergeRegion, MergeRegion>>();
            var lst = new List<Tuple<Figure, RadLinkedListNode<PointF>, MergeRegion>>();
            foreach (var t in fig1.MergingRegions)
            {
                lst.Add(new Tuple<Figure, RadLinkedListNode<PointF>, MergeRegion>(fig1, t.Left, t));
                lst.Add(new Tuple<Figure, RadLinkedListNode<PointF>, MergeRegion>(fig1, t.Right, t));
            }
            foreach (var t in fig2.MergingRegions)
            {
                lst.Add(new Tuple<Figure, RadLinkedListNode<PointF>, MergeRegion>(fig2, t.Left, t));
                lst.Add(new Tuple<Figure, RadLinkedListNode<PointF>, MergeRegion>(fig2, t.Right, t));
            }
            // Edge ends are swept in X order. A Left end opens an edge and a Right end closes one.
            // When two edges are open at once, the latest edge opened by each figure is recorded:
            // Item1 from fig1, Item2 from fig2.
            lst.Sort((t1, t2) => t1.Item2.Value.X.CompareTo(t2.Item2.Value.X));
            MergeRegion segment1 = null;
            MergeRegion segment2 = null;

            int pointer = 0;
            foreach (var v in lst)
            {
                if (v.Item2 == v.Item3.Left)
                {
                    pointer++;
                    if (v.Item1 == fig1)
                        segment1 = v.Item3;
                    else
                        segment2 = v.Item3;
                    if (pointer == 2)
                    {
                        res.Add(new Tuple<MergeRegion, MergeRegion>(segment1, segment2));
                    }
                }
                else
                    pointer--;
            }
            return res;
        }

        /// <summary>
        /// Ends a line: makes all intersections/merges not possible.
        /// </summary>
        private void EndLine()
        {
            var finishedFigures = new List<Figure>();
            foreach (var figure in Figures)
            {
                // Only figures with an edge on the new line's top can still grow. The rest are
                // final.
                figure.RecalculateMergingRegions(this.lastBottom);
                if (figure.MergingRegions.Count == 0)
                {
                    finishedFigures.Add(figure);
                }
            }
            finishedFigures.ForEach(f => Figures.Remove(f));
            this.FinishedFigures.AddRange(finishedFigures);
        }
        public IEnumerable<IEnumerable<PointF>> GetFiguresAndStartNew()
        {
            // This runs lazily. The builder is reset only when enumeration passes the last figure,
            // so a caller that stops early or never enumerates keeps the old state. Open figures
            // come before finished ones.
            foreach (var v in this.Figures)
            {
                yield return v;
            }
            foreach (var v in FinishedFigures)
            {
                yield return v;
            }
            this.lastBottom = float.MinValue;
            this.FinishedFigures.Clear();
            this.Figures.Clear();
        }
    }
}
