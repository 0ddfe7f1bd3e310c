/*
 * Builds the highlight geometry for a document selection. Callers add rectangles for whole layout
 * boxes, table cells or ranges inside paragraphs, and each rectangle larger than one unit in both
 * directions goes to a RectPathBuilder. Nothing reaches the caller's PathGeometry until
 * CloseCurrentFigureAndStartNew runs; it turns the collected figures into closed, filled polylines
 * snapped to half-pixel coordinates. For paragraph ranges, inline boxes are walked from a start
 * box to an end box. Boxes on the same line with the same direction and decimal flag are grouped
 * into runs, and each run becomes a line-height rectangle clipped to the paragraph's parent.
 * Touching runs on one line are merged before they are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection.PathBuilder;
namespace Telerik.Windows.Documents.Selection
{
    public class SelectionUiPathBuilder
    {
        /// <summary>
        /// Tolerance for MergeTouchingRectangles: rectangles whose right edge lies within 1 unit of
        /// the next rectangle's left edge are joined.
        /// </summary>
        private static readonly float EPS = 1f;
        PathGeometry path;
        /// <summary>
        /// Collects rectangles across calls until CloseCurrentFigureAndStartNew flushes them into
        /// path.
        /// </summary>
        RectPathBuilder pathBuilder;

        /// <summary>
        /// A line's own height, plus the paragraph's spacing before if it is the first line and
        /// spacing after if it is the last, so a one-line paragraph gets both; e.g. height 20,
        /// before 6, after 4 gives 30.
        /// </summary>
        internal static float GetLineHeight(ParagraphLayoutBox parentBox, ParagraphLineInfo lineInfo)
        {
            var currLineHeight = lineInfo.Height;
            if (lineInfo.IndexInParagraph == 0)
            {
                currLineHeight += parentBox.ActualSpacingBefore;
            }
            if (lineInfo.IndexInParagraph == parentBox.LineCount - 1)
            {
                currLineHeight += parentBox.ActualSpacingAfter;
            }
            return currLineHeight;
        }

        public SelectionUiPathBuilder(PathGeometry path)
        {
            this.path = path;
            this.pathBuilder = new RectPathBuilder();
        }

        /// <summary>
        /// Each vertex list from the builder becomes one figure: the first vertex is the start
        /// point and the rest form a single polyline, so each list needs at least one vertex for
        /// First() to succeed.
        /// </summary>
        public void CloseCurrentFigureAndStartNew()
        {
            foreach (var vertices in pathBuilder.GetFiguresAndStartNew())
            {
                PolyLineSegment polyLineSegment = new PolyLineSegment();
                PathFigure figure = new PathFigure();
                figure.IsClosed = true;
                figure.IsFilled = true;
                figure.StartPoint = RoundPoint(vertices.First()).ToPoint();
                foreach (var currPoint in vertices.Skip(1))
                {
                    polyLineSegment.Points.Add(RoundPoint(currPoint).ToPoint());
                }
                figure.Segments.Add(polyLineSegment);
                this.path.Figures.Add(figure);
            }
        }

        /// <summary>
        /// Floors each coordinate and adds 0.5, placing vertices on pixel centres; 10.7 becomes
        /// 10.5 and -0.2 becomes -0.5.
        /// </summary>
        private PointF RoundPoint(PointF point)
        {
            return new PointF((float)Math.Floor(point.X) + 0.5f, (float)Math.Floor(point.Y) + 0.5f);
        }

        /// <summary>
        /// Spans the full width of the cell horizontally but only the paragraph's vertical extent,
        /// both taken from the clipped rectangles.
        /// </summary>
        internal void AddParagraphSelectionInCell(ParagraphLayoutBox paragraphBox, TableCellLayoutBox cellBox)
        {
            RectangleF currentRect = new RectangleF();
            RectangleF paragraphBoundingRectangle = paragraphBox.ClippedControlBoundingRectangle;
            RectangleF cellBoundingRectangle = cellBox.ClippedControlBoundingRectangle;
            currentRect.X = cellBoundingRectangle.X;
            currentRect.Y = paragraphBoundingRectangle.Y;
            currentRect.Width = cellBox.ClippedControlBoundingRectangle.Width;
            currentRect.Height = paragraphBoundingRectangle.Height;

            this.AddSegmentToFigure(currentRect);
        }

        internal void AddBoxSelection(LayoutBox box)
        {
            RectangleF boundingRectangle = box.ClippedControlBoundingRectangle;
            // In cases when a table row has a bigger height than the box of the
            // clipped bounding rectangle.
            TableLayoutBox tableBox = box as TableLayoutBox;
            if (tableBox != null && tableBox.StartYOffset > 0)
            {
                // Keeps the clipped X, Y and width but takes the unclipped height less the offset;
                // e.g. box height 100 with StartYOffset 30 gives 70.
                boundingRectangle = new RectangleF(
                    boundingRectangle.X,
                    boundingRectangle.Y,
                    boundingRectangle.Width,
                    box.BoundingRectangle.Height - tableBox.StartYOffset);
            }

            this.AddSegmentToFigure(boundingRectangle);
        }

        /// <summary>
        /// Selects a whole paragraph by stepping from the first child forward and the last child
        /// backward to valid positions. Passing null positions means the first run starts at the
        /// box edge and the end box counts at its full width.
        /// </summary>
        public void AddParagraphBoxSelection(ParagraphLayoutBox layoutBox)
        {
            InlineLayoutBox start = (InlineLayoutBox)DocumentStructureCollection.GetFirstChild(layoutBox);
            start = (InlineLayoutBox)DocumentPosition.GetNextValidPosition(start);

            InlineLayoutBox end = (InlineLayoutBox)DocumentStructureCollection.GetLastChild(layoutBox);
            end = (InlineLayoutBox)DocumentPosition.GetPreviousValidPosition(end);

            this.AddPositionParagraphSelection(layoutBox, start, end, null, null);
        }

        /// <summary>
        /// When this is the first selected block, the walk starts at the box holding position;
        /// otherwise it starts at the paragraph's first valid box. The end is always the box
        /// holding endPosition.
        /// </summary>
        public void AddPositionParagraphSelection(
            ParagraphLayoutBox parentBox,
            DocumentPosition position,
            DocumentPosition endPosition,
            bool isFirstSelectionBlock)
        {
            InlineLayoutBox startBox;
            if (isFirstSelectionBlock)
            {
                startBox = (InlineLayoutBox)position.CurrentPositionHandler.Box;
            }
            else
            {
                startBox = (InlineLayoutBox)DocumentStructureCollection.GetFirstChild(parentBox);
                startBox = (InlineLayoutBox)DocumentPosition.GetNextValidPosition(startBox);
            }

            InlineLayoutBox endBox = (InlineLayoutBox)endPosition.CurrentPositionHandler.Box;

            this.AddPositionParagraphSelection(parentBox, startBox, endBox, position, endPosition);
        }

        private bool IsDecimal(InlineLayoutBox inlineBox)
        {
            var layoutBox = inlineBox as SpanLayoutBox;
            return layoutBox != null && layoutBox.IsDecimal;
        }

        private void AddPositionParagraphSelection(
            ParagraphLayoutBox parentBox,
            InlineLayoutBox startBox,
            InlineLayoutBox endBox,
            DocumentPosition position,
            DocumentPosition endPosition)
        {
            // Walk state: currParagraphLineInfo and currIsRtl/currIsDecimal identify the open run,
            // currLineStartX is its anchor edge, currSelectedLineWidth its width so far, and
            // touchingRectangles buffers finished runs of the current line.
            RectangleF currBoundingRectangle = startBox.ControlBoundingRectangle;

            ParagraphLineInfo currParagraphLineInfo = null;
            float currLineY = GetLineY(startBox);
            float currSelectedLineWidth = 0;
            bool shouldBreak = false;
            InlineLayoutBox currBox = startBox;

            // RTL runs are anchored at the right edge and grow leftwards; LTR runs are anchored at
            // the left edge and grow rightwards.
            float currLineStartX = startBox.IsRtl ? currBoundingRectangle.Right : currBoundingRectangle.Left;
            bool currIsRtl = startBox.IsRtl;
            bool currIsDecimal = this.IsDecimal(startBox);
            List<RectangleF> touchingRectangles = new List<RectangleF>();

            while (currBox != null)
            {
                // Floating boxes add no geometry but still take part in the traversal and can end
                // it.
                if (!(currBox is FloatingBlockLayoutBox))
                {
                    currBoundingRectangle = currBox.ControlBoundingRectangle;
                    var isCurrentBoxEndOfLineFormattingSymbol = IsLineEndBox(currBox);

                    // The open run is closed when the line changes, on the final flush pass, at a
                    // new line segment, when direction or the decimal flag flips, or at an
                    // end-of-line symbol in an RTL paragraph.
                    if (currParagraphLineInfo != currBox.LineInfo ||
                        shouldBreak ||
                        currBox.IsStartOfLineSegment ||
                        currIsRtl != currBox.IsRtl ||
                        currIsDecimal != this.IsDecimal(currBox) ||
                        (isCurrentBoxEndOfLineFormattingSymbol && parentBox.IsRtl))
                    {
                        // We need to start a new line, and add the AddLineSelection from the previous line.
                        if (currParagraphLineInfo != null)
                        {
                            // On the flush pass for the real end box, the width is cut back to the
                            // end caret's X instead of the box's far edge, except for an
                            // end-of-line symbol in an RTL paragraph.
                            if (shouldBreak && currBox == endBox && endPosition != null && (!isCurrentBoxEndOfLineFormattingSymbol || !parentBox.IsRtl))
                            {
                                float endX = endPosition.CurrentPositionHandler.Location.X;

                                // Decimal tabs do not have/move position, so add line X offset to the end position.
                                if (!endPosition.CurrentPositionHandler.CanMoveToPrevious)
                                {
                                    // When the caret cannot move back, its X is replaced: an RTL
                                    // box uses its right edge, and a decimal span uses its left X.
                                    SpanLayoutBox about = currBox as SpanLayoutBox;
                                    if (currBox.IsRtl) // RTL toggle at line end.
                                    {
                                        endX = currBox.IsRtl ? currBoundingRectangle.Right : currBoundingRectangle.Left;
                                    }
                                    else if (about != null && about.IsDecimal) // decimal tab.
                                    {
                                        endX = currBoundingRectangle.X;
                                    }
                                }

                                // E.g. an LTR run anchored at 100 with the caret at 160 gives 60;
                                // an RTL run anchored at 300 with the caret at 240 also gives 60.
                                currSelectedLineWidth = currBox.IsRtl ? currLineStartX - endX : endX - currLineStartX;
                            }

                            // The bounding box of first and last line could have different height than spacing before + line height + spacing after.
                            if(currParagraphLineInfo.IndexInParagraph == 0)
                            {
                                // GetLineHeight adds spacing before for the first line, so the top
                                // moves up by the same amount; line top 50 with spacing 6 makes
                                // the rectangle start at 44.
                                currLineY -= parentBox.ActualSpacingBefore;
                            }

                            // A zero or negative width, such as a caret before the anchor, adds no
                            // rectangle.
                            if (currSelectedLineWidth > 0)
                            {
                                RectangleF currentRect = this.AddLineSelection(
                                    currParagraphLineInfo,
                                    parentBox,
                                    currLineStartX,
                                    currLineY,
                                    currSelectedLineWidth,
                                    currIsRtl);
                                // Clipping to the parent can leave nothing, so empty results are
                                // not buffered.
                                bool hasValidWidthAndHeightForPath = currentRect.Width > 0 && currentRect.Height > 0;
                                if (hasValidWidthAndHeightForPath)
                                {
                                    touchingRectangles.Add(currentRect);
                                }
                            }

                            // Runs split only by direction, decimal flag or segment stay buffered
                            // so abutting pieces on one line can merge; the line's rectangles are
                            // emitted when the line changes or the walk ends.
                            if (currParagraphLineInfo != currBox.LineInfo || shouldBreak)
                            {
                                MergeTouchingRectangles(touchingRectangles);
                                foreach (var rect in touchingRectangles)
                                {
                                    this.AddSegmentToFigure(rect);
                                }

                                touchingRectangles.Clear();
                            }
                        }

                        // We need to start again, so reinitialize!
                        currParagraphLineInfo = currBox.LineInfo;
                        currIsRtl = currBox.IsRtl;
                        currIsDecimal = this.IsDecimal(currBox);

                        // The first run with an explicit start position begins at the caret X.
                        // When the caret cannot move back and the previous sibling has the other
                        // direction, it begins at the box edge instead, and with the same
                        // direction the edge already chosen is kept. E.g. box 100–180 LTR with the
                        // caret at 130 gives width 50.
                        if (currBox == startBox && position != null)
                        {
                            InlineLayoutBox prevBox = DocumentStructureCollection.GetPreviousSibling(currBox) as InlineLayoutBox;

                            if (prevBox != null && !position.CurrentPositionHandler.CanMoveToPrevious)
                            {
                                if (!currBox.IsRtl && prevBox.IsRtl)
                                {
                                    currLineStartX = currBoundingRectangle.Left;
                                }
                                else if (currBox.IsRtl && !prevBox.IsRtl)
                                {
                                    currLineStartX = currBoundingRectangle.Right;
                                }
                            }
                            else
                            {
                                currLineStartX = position.CurrentPositionHandler.Location.X;
                            }

                            currSelectedLineWidth = currBox.IsRtl
                                                     ? currLineStartX - currBoundingRectangle.Left
                                                     : currBoundingRectangle.Right - currLineStartX;
                        }
                        else
                        {
                            currLineStartX = currBox.IsRtl ? currBoundingRectangle.Right : currBoundingRectangle.Left;
                            currSelectedLineWidth = currBoundingRectangle.Width;
                        }

                        currLineY = GetLineY(currBox);
                    }
                    else
                    {
                        // Same run continues: the width stretches from the anchor to this box's
                        // far edge, so any gaps between boxes are covered.
                        currSelectedLineWidth = currBox.IsRtl
                                                 ? currLineStartX - currBoundingRectangle.Left
                                                 : currBoundingRectangle.Right - currLineStartX;
                    }
                }

                // The flush pass has already emitted everything, so the walk ends here.
                if (shouldBreak)
                {
                    return;
                }

                InlineLayoutBox nextSibling = (InlineLayoutBox)DocumentStructureCollection.GetNextSibling(currBox);
                nextSibling = (InlineLayoutBox)DocumentPosition.GetNextValidPosition(nextSibling);

                // When currBox is the end box or the last valid sibling, currBox does not advance.
                // The next iteration handles the same box again with shouldBreak set, which forces
                // the flush and the end-caret trim, then returns.
                shouldBreak = currBox == endBox || nextSibling == null;
                if (!shouldBreak)
                {
                    currBox = nextSibling;
                }
            }
        }

        private static bool IsLineEndBox(InlineLayoutBox inlineLayoutBox)
        {
            var spanLayoutBox = inlineLayoutBox as SpanLayoutBox;
            return spanLayoutBox != null && spanLayoutBox.IsEndOfLineFormattingSymbol();
        }
        /// <summary>
        /// if sequential rectangles should be merged, then merge them
        /// </summary>
        private static void MergeTouchingRectangles(List<RectangleF> list)
        {
            // sort by x , left to right
            list.Sort((r1, r2) => r1.Left.CompareTo(r2.Left));
            // The list is sorted by Left. Each abutting pair is replaced by one rectangle from the
            // current Left to the next Right, keeping the current Y and height, and i steps back
            // so the merged rectangle is tested against its new neighbour. E.g. 0–50 and 50.5–80
            // become 0–80.
            for (int i = 0; i < list.Count - 1; i++)
            {
                RectangleF currentRect = list[i];
                var nextRect = list[i + 1];
                if (Math.Abs(currentRect.X + currentRect.Width - nextRect.X) <= EPS)
                {
                    list.RemoveAt(i);
                    list.RemoveAt(i);
                    list.Insert(i, new RectangleF(currentRect.X, currentRect.Y, nextRect.Right - currentRect.Left, currentRect.Height));
                    // get back one step
                    i--;
                }
            }
        }

        internal static float GetLineY(InlineLayoutBox box)
        {
            // Moves from the box's top to the line's top by the gap between the line baseline and
            // the box baseline; box top 110, line baseline offset 16, box baseline offset 12 gives
            // 106.
            return box.ControlBoundingRectangle.Top - (box.LineInfo.BaselineOffset - box.BaselineOffset);
        }

        private RectangleF AddLineSelection(
            ParagraphLineInfo lineInfo,
            ParagraphLayoutBox parentBox,
            float currLineStartX,
            float currLineY,
            float selectedLineWidth,
            bool currIsRtl)
        {
            // For RTL, the rectangle extends leftwards from the anchor, so its X is the anchor
            // minus the width.
            var currLineHeight = GetLineHeight(parentBox, lineInfo);

            // Takes the Rtl start Width into account.
            RectangleF currentRect = currIsRtl ?
                new RectangleF(currLineStartX - selectedLineWidth, currLineY, selectedLineWidth, currLineHeight) :
                new RectangleF(currLineStartX, currLineY, selectedLineWidth, currLineHeight);

            // Clips to the paragraph's parent, such as a cell or page area; the result is only
            // returned, and the caller decides whether to buffer it.
            currentRect.Intersect(parentBox.Parent.ClippedControlBoundingRectangle);

            return currentRect;
        }

        private void AddSegmentToFigure(RectangleF rect)
        {
            // Rectangles one unit or thinner in either direction are dropped and never reach the
            // path builder.
            if(rect.Width <= 1f || rect.Height <= 1f)
            {
                return;
            }
            this.pathBuilder.AddRect(rect);
        }
    }
}
