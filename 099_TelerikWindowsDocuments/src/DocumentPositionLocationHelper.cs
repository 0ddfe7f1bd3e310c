/*
 * Finds the inline layout box nearest to a point, for hit testing. GetLayoutBoxByPosition first
 * descends to the innermost container whose bounds contain the point, then searches that subtree
 * for the closest valid inline box, comparing candidates pairwise with IsBetterSolution. The
 * recursive searches share their best box through a ref parameter that each call can replace.
 * Lines and child boxes lying wholly above the point are skipped, and a search stops once a line
 * or child brings no better candidate. GetCenter and GetLineY supply the line-aware geometry used
 * in the comparison.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents
{
    internal static class DocumentPositionLocationHelper
    {
        public static LayoutBox GetLayoutBoxByPosition(PointF point, LayoutBox root)
        {
            LayoutBox iterativeLayoutBox = null;
            // Falls back to the root when no bounding container holds the point, so the leaf
            // search then covers the whole tree.
            GetContainingContainer(point, root, ref iterativeLayoutBox);
            iterativeLayoutBox = iterativeLayoutBox != null ? iterativeLayoutBox : root;
            LayoutBox result= null;
            GetNearestLeafBoxByPosition(point, iterativeLayoutBox, ref result);
            return result;
        }

        private static void GetContainingContainer(PointF point, LayoutBox root, ref LayoutBox containingContainer)
        {
            // Only container boxes that have children are examined, so a leaf box never becomes
            // the containing container.
            foreach (LayoutBox childBox in root.ChildLayoutBoxes)
            {
                if (childBox.IsContainerBox && DocumentStructureCollection.HasChildren(childBox))
                {
                    // A box that bounds its children is recorded only when it contains the point,
                    // and the first such sibling ends the scan; a box that does not bound its
                    // children is entered without being recorded, and the scan goes on to its
                    // siblings.
                    if (childBox.BoundsChildBoxes)
                    {
                        if (childBox.ControlBoundingRectangle.Contains(point))
                        {
                            containingContainer = childBox;
                            // Paragraphs are not entered, because the leaf search walks their
                            // lines itself.
                            if (!(childBox is ParagraphLayoutBox))
                            {
                                GetContainingContainer(point, childBox, ref containingContainer);
                            }
                            return;
                        }
                    }
                    else
                    {
                        if (!(childBox is ParagraphLayoutBox))
                        {
                            GetContainingContainer(point, childBox, ref containingContainer);
                        }
                    }
                }
            }
        }

        private static bool GetNearestLeafBoxByPosition(PointF point, LayoutBox root, ref LayoutBox currentSolution)
        {
            bool found = false;

            // Paragraphs with lines are searched line by line; any other box, or a paragraph with
            // no lines, goes to the child-box branch.
            ParagraphLayoutBox paragraphRoot = root as ParagraphLayoutBox;
            if (paragraphRoot != null && paragraphRoot.LineInfos.Any())
            {
                ParagraphLineInfo previousInfo = null, lastInfo = paragraphRoot.LineInfos.Last();
                foreach (ParagraphLineInfo lineInfo in paragraphRoot.LineInfos)
                {
                    //Optimization for large documents - skip lines which cannot contain the position
                    if (previousInfo != null && !ReferenceEquals(lineInfo, lastInfo))
                    {
                        // A line is skipped when both its bottom and the previous line's bottom
                        // are less than point.Y; the first and last lines are never skipped.
                        // Example: line bottoms 20, 40, 60, 80 and point.Y 65 skip the second and
                        // third lines, but the first and the last are searched.
                        double firstLineBottom = previousInfo.GetLineBottom();
                        double secondLineBottom = lineInfo.GetLineBottom();
                        if (firstLineBottom < point.Y && secondLineBottom < point.Y)
                        {
                            previousInfo = lineInfo;
                            continue;
                        }
                    }

                    bool lineContainsPosition = false;

                    // Walks sibling inline boxes from the line's first box until a box belongs to
                    // another line or none remain.
                    for (InlineLayoutBox inlineBox = lineInfo.FirstInlineBox;
                        inlineBox != null && ReferenceEquals(inlineBox.LineInfo, lineInfo);
                        inlineBox = (InlineLayoutBox)DocumentStructureCollection.GetNextSibling(inlineBox))
                    {
                        if (IsBetterSolution((InlineLayoutBox)currentSolution, inlineBox, point))
                        {
                            currentSolution = inlineBox;
                            found = true;
                            lineContainsPosition = true;
                        }
                    }

                    // Once a candidate exists, a line that improves nothing ends the loop; a line
                    // that did improve the solution lets the search go on to the next line.
                    if (found && !lineContainsPosition)
                    {
                        // No need to search in next lines
                        // because we found a box and this is not a close one
                        break;
                    }

                    previousInfo = lineInfo;
                }
            }
            else
            {
                foreach (LayoutBox childBox in root.ChildLayoutBoxes)
                {
                    // Only children that have children are searched here; leaf children of a
                    // non-paragraph box are not compared.
                    if (DocumentStructureCollection.HasChildren(childBox))
                    {
                        LayoutBox nextChildBox = DocumentStructureCollection.GetNextSibling(childBox);
                        if (nextChildBox != null)
                        {
                            RectangleF tableRect = childBox.ControlBoundingRectangle;
                            // A child is skipped when both its bottom and its next sibling's
                            // bottom are less than point.Y; a child with no next sibling is always
                            // searched.
                            if (tableRect.Bottom < point.Y)
                            {
                                if (nextChildBox.ControlBoundingRectangle.Bottom < point.Y)
                                {
                                    continue;
                                }
                            }
                        }

                        // found is overwritten for each searched child, so the return value
                        // reflects only the last one, and the first searched child whose search
                        // returns false ends the scan.
                        found = GetNearestLeafBoxByPosition(point, childBox, ref currentSolution);
                        if (!found)
                        {
                            break;
                        }
                    }
                }
            }

            return found;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use GetLayoutBoxByPosition instead of this method.")]
        [Browsable(false)]
        internal static LayoutBox GetLayoutBoxByPositionObsolete(PointF position, LayoutBox root)
        {
            // Searches from the root without first narrowing the search to a containing container.
            LayoutBox currentSolution = null;
            GetNearestLeafBoxByPositionObsolete(position, root, ref currentSolution);
            return currentSolution;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use GetNearestLeafBoxByPosition instead of this method.")]
        [Browsable(false)]
        private static bool GetNearestLeafBoxByPositionObsolete(
            PointF position, LayoutBox root, ref LayoutBox currentSolution)
        {
            bool found = false;

            foreach (LayoutBox childBox in root.ChildLayoutBoxes)
            {
                // Leaf children are compared directly as inline boxes, while containers go through
                // the current leaf search.
                if (!childBox.IsContainerBox)
                {
                    if (IsBetterSolution((InlineLayoutBox)currentSolution, (InlineLayoutBox)childBox, position))
                    {
                        currentSolution = childBox;
                        found = true;
                    }
                }
                else
                {
                    found = GetNearestLeafBoxByPosition(position, childBox, ref currentSolution);
                    if (!found)
                    {
                        break;
                    }
                }
            }
            return found;
        }

        private static bool IsBetterSolution(InlineLayoutBox currentSolution, InlineLayoutBox candidateSolution, PointF point)
        {
            // An invalid candidate never wins, even when there is no current solution.
            if (!candidateSolution.IsValidPosition)
            {
                return false;
            }

            // Any valid candidate beats having no solution.
            if (currentSolution == null)
            {
                return true;
            }

            PointF currentSolutionCenter = GetCenter(currentSolution);
            PointF candidateSolutionCenter = GetCenter(candidateSolution);

            float verticalDistance1 = Math.Abs(currentSolutionCenter.Y - point.Y);
            float verticalDistance2 = Math.Abs(candidateSolutionCenter.Y - point.Y);

            // Boxes on the same line are compared only by horizontal position.
            if (ReferenceEquals(currentSolution.LineInfo, candidateSolution.LineInfo))
            {
                // A current box strictly spanning point.X is kept, and a candidate whose span
                // includes point.X, edges included, wins. Otherwise the nearer edge decides and
                // ties keep the current box. Example: with point.X 50, current spanning 10 to 30
                // (edge distance 20) and candidate spanning 60 to 80 (distance 10), the candidate
                // wins.
                if (currentSolution.ControlBoundingRectangle.Left < point.X && currentSolution.ControlBoundingRectangle.Right > point.X)
                {
                    return false;
                }

                if (candidateSolution.ControlBoundingRectangle.Left <= point.X && candidateSolution.ControlBoundingRectangle.Right >= point.X)
                {
                    return true;
                }

                double currentSolutionDistance = Math.Min(
                    Math.Abs(currentSolution.ControlBoundingRectangle.Left - point.X),
                    Math.Abs(currentSolution.ControlBoundingRectangle.Right - point.X));
                double candidateSolutionDistance = Math.Min(
                    Math.Abs(candidateSolution.ControlBoundingRectangle.Left - point.X),
                    Math.Abs(candidateSolution.ControlBoundingRectangle.Right - point.X));
                return currentSolutionDistance > candidateSolutionDistance;
            }
            else
            {
                // On different lines the vertical distance of the centers decides, and when the
                // two distances are close by DoubleUtil.AreClose the horizontal distance of the
                // centers breaks the tie. Example: point.Y 100, current center Y 90 and candidate
                // center Y 104 give 10 against 4, so the candidate wins.
                if (DoubleUtil.AreClose(verticalDistance1, verticalDistance2))
                {
                    float horizontalDistance1 = Math.Abs(currentSolutionCenter.X - point.X);
                    float horizontalDistance2 = Math.Abs(candidateSolutionCenter.X - point.X);

                    return horizontalDistance1 > horizontalDistance2;
                }

                return verticalDistance1 > verticalDistance2;
            }
        }

        private static PointF GetCenter(InlineLayoutBox layoutBox)
        {
            RectangleF rectangle = layoutBox.ControlBoundingRectangle;
            float lineY = GetLineY(layoutBox, rectangle);
            // Y is the larger of the line's middle and the box's own middle. Example: line top
            // 100, line height 20 and box center Y 108 give max(110, 108) = 110.
            PointF result = new PointF
            {
                X = (rectangle.Left + rectangle.Right) / 2.0f,
                Y = Math.Max((lineY + (lineY + layoutBox.LineInfo.Height)) / 2.0f, rectangle.Center.Y)
            };
            return result;
        }
        
        internal static float GetLineY(InlineLayoutBox box)
        {
            return GetLineY(box, box.ControlBoundingRectangle);
        }

        private static float GetLineY(InlineLayoutBox box, RectangleF boundingRectangle)
        {
            // Moves the box top up by the gap between the line's baseline offset and the box's
            // own, giving the line top used by GetCenter. Example: box top 105, line baseline
            // offset 15 and box baseline offset 10 give 100.
            return boundingRectangle.Top - (box.LineInfo.BaselineOffset - box.BaselineOffset);
        }
        
        private static float GetSquaredDistanceFromPointToRectangle(RectangleF rectangle, PointF point)
        {
            // Per-axis distances from the point to the rectangle are zero where the point lies
            // inside that span. Example: a rectangle spanning X 10 to 20 and Y 0 to 10, with point
            // (25, 5), gives 5 and 0, so the squared distance is 25.
            float xCoeficient = GetCoeficient(rectangle.Left, rectangle.Right, point.X);
            float yCoeficient = GetCoeficient(rectangle.Top, rectangle.Bottom, point.Y);

            return xCoeficient * xCoeficient + yCoeficient * yCoeficient;
        }

        private static float GetCoeficient(float a1, float a2, float p)
        {
            if (p < a1)
            {
                return a1 - p;
            }

            if (p > a2)
            {
                return p - a2;
            }

            return 0;
        }
    }
}
