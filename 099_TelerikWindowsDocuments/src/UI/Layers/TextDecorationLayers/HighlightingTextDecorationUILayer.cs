/*
 * Paints background highlight bands behind visible text, merging neighbouring span boxes of the
 * same color into single filled rectangles. UpdateUIViewPortOverride stores the presenter owner in
 * the editor field, which GetHighlightColor reads, so colors are resolved only during an update.
 * For each run of one color a new Path with its own GeometryGroup is added to the layer.
 * Rectangles grow box by box and are flushed into the current group by AddNextBlock, which wraps
 * each one in a PathGeometry built by CreateRectangleFigure. A rectangle is flushed when the
 * color, line segment or text direction changes, when a transparent span appears, and at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Point = System.Windows.Point;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    /// <summary>
    /// Highlighting text decoration layer.
    /// </summary>
    public class HighlightingTextDecorationUILayer : DecorationUILayerBase
    {
        private IDocumentEditorPresenterContainer editor;

        /// <summary>
        /// Gets the name of the push layout box decoration layer. This property is used for sorting.
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.HighlightDecoration;
            }
        }

        private System.Windows.Shapes.Path CreateNewPath(Color highlightColor)
        {
            var brush = new SolidColorBrush(highlightColor);
            var result = new System.Windows.Shapes.Path() { Fill = brush, IsHitTestVisible = false };

            return result;
        }

        /// <summary>
        /// Resolution order: a shown comment wins, then merge-field highlighting, then read-only
        /// ranges, and only then the span's own HighlightColor. For a comment, the end of the first
        /// containing CommentRangeStart leads to the comment, and settings derived from the
        /// presenter give the color.
        /// </summary>
        private Color GetHighlightColor(SpanLayoutBox spanBox)
        {
            if (editor.ShowComments && this.Document.IsInComment(spanBox.AssociatedSpan))
            {
                IEnumerable<CommentRangeStart> commentRanges = this.Document.GetContainingAnnotationRanges<CommentRangeStart>(spanBox.AssociatedSpan, false);
                CommentRangeEnd rangeEnd = (CommentRangeEnd)commentRanges.First().End;

                CommentAppearanceSettings settings = rangeEnd.Comment.InitializeCommentSettingsFromPresenter(this.editor);

                return settings.HighlightColor;
            }
            else if (editor.Document.ShowMergeFieldsHighlight && this.Document.IsInMergeField(spanBox.AssociatedSpan))
            {
                return Color.FromArgb(255, 192, 192, 192);
            }
            else if (editor.Document.ShowReadOnlyRangesHighlight && this.Document.IsInAnnotationRange<ReadOnlyRangeStart>(spanBox.AssociatedSpan, false))
            {
                return Color.FromArgb(255, 242, 242, 209);
            }

            return spanBox.AssociatedSpan.HighlightColor;
        }

        /// <summary>
        /// Updates the UI (UIElements in this layer) based on the new viewport.
        /// </summary>
        /// <param name="context">The layer update context.</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            this.editor = context.Presenter.Owner;

            GeometryGroup geometryGroup = null;
            PathGeometry pathGeometry = null;
            RectangleF rectangle = RectangleF.Empty;
            ParagraphLineSegmentInfo lastSegmentInfo = null;
            // Holds the direction of the previous span box; it is null only until the first box is
            // read.
            bool? isRtl = null;
            float rightMostX = 0;
            // Color of the Path currently being filled. A transparent span does not clear it, so
            // when the same color resumes after a gap, the new rectangles go into the same Path.
            Color? previousHightlight = null;

            foreach (SpanLayoutBox spanBox in context.GetVisibleTextLayoutBoxes())
            {
                bool shouldCreateNewPath = false;

                if (isRtl == null)
                {
                    isRtl = spanBox.IsRtl;
                }

                Color highlight = this.GetHighlightColor(spanBox);
                if (highlight != System.Windows.Media.Colors.Transparent)
                {
                    // A new color first flushes the open rectangle into the old group, before
                    // geometryGroup is replaced; in the other order, that rectangle would be drawn
                    // in the new color's Path.
                    if (previousHightlight == null || previousHightlight != highlight)
                    {
                        if (rectangle != RectangleF.Empty)
                        {
                            AddNextBlock(geometryGroup, ref pathGeometry, ref rectangle);
                        }

                        geometryGroup = new GeometryGroup();
                        pathGeometry = new PathGeometry();
                        rectangle = RectangleF.Empty;

                        System.Windows.Shapes.Path path = this.CreateNewPath(highlight);
                        path.Data = geometryGroup;
                        this.AddDecorationElement(path);
                        shouldCreateNewPath = true;

                        previousHightlight = highlight;
                    }
                }

                // Boxes from different line segments are never merged, so a band never spans two
                // segments.
                if (!object.ReferenceEquals(spanBox.LineSegmentInfo, lastSegmentInfo))
                {
                    if (rectangle != RectangleF.Empty)
                    {
                        AddNextBlock(geometryGroup, ref pathGeometry, ref rectangle);
                    }

                    lastSegmentInfo = spanBox.LineSegmentInfo;
                }

                if (highlight != System.Windows.Media.Colors.Transparent)
                {
                    // shouldCreateNewPath forces this branch after a color change; because the
                    // rectangle was just reset, it starts fresh even if the direction flipped.
                    if (spanBox.IsRtl == isRtl || shouldCreateNewPath)
                    {
                        RectangleF spanRect = spanBox.ControlBoundingRectangle;
                        if (rectangle == RectangleF.Empty)
                        {
                            if (spanBox.IsRtl)
                            {
                                rightMostX = spanRect.Right;
                            }

                            rectangle = spanBox.ControlBoundingRectangle;
                            // The band covers the full line height, not just the span: Y moves up
                            // by the gap between the line and span baseline offsets. With line
                            // baseline 12, span baseline 9 and span top 103, Y is 100, and Height
                            // is the line height.
                            rectangle.Y = spanRect.Top - (spanBox.LineInfo.BaselineOffset - spanBox.BaselineOffset);
                            rectangle.Height = spanBox.LineInfo.Height;
                        }
                        else
                        {
                            if (!spanBox.IsRtl)
                            {
                                // Left-to-right growth keeps X and stretches to the new span's
                                // right edge: X 50 and a span at 80 with width 20 give Width 50.
                                rectangle.Width = (spanRect.X + spanRect.Width) - rectangle.X;
                            }
                            else
                            {
                                // For right-to-left boxes X moves to each new span's X, and the
                                // width is measured back to the rightMostX saved when the
                                // rectangle began: rightMostX 200 and span X 150 give X 150 and
                                // Width 50.
                                rectangle.X = spanRect.X;
                                rectangle.Width = rightMostX - spanRect.X;
                            }
                        }
                    }
                    else
                    {
                        // The direction changed within one color, so the open rectangle is closed
                        // and this box starts its own rectangle, sized the same way as a fresh
                        // start.
                        if (rectangle != RectangleF.Empty)
                        {
                            AddNextBlock(geometryGroup, ref pathGeometry, ref rectangle);
                        }

                        rectangle = RectangleF.Empty;
                        RectangleF spanRect = spanBox.ControlBoundingRectangle;

                        if (spanBox.IsRtl)
                        {
                            rightMostX = spanRect.Right;
                        }

                        rectangle = spanBox.ControlBoundingRectangle;
                        rectangle.Y = spanRect.Top - (spanBox.LineInfo.BaselineOffset - spanBox.BaselineOffset);
                        rectangle.Height = spanBox.LineInfo.Height;
                    }
                }
                else if (rectangle != RectangleF.Empty)
                {
                    // A transparent span ends the current band.
                    AddNextBlock(geometryGroup, ref pathGeometry, ref rectangle);
                }

                // Updated after every box, transparent ones included, so each direction check
                // compares against the box just before.
                isRtl = spanBox.IsRtl;
            }

            if (rectangle != RectangleF.Empty)
            {
                AddNextBlock(geometryGroup, ref pathGeometry, ref rectangle);
            }
        }

        /// <summary>
        /// Both ref parameters are reset for the caller: the finished geometry goes into the group,
        /// pathGeometry is replaced with an empty one, and the rectangle becomes Empty, which tells
        /// the loop that no band is open. Callers use it only while a rectangle is open, and that
        /// happens only after a color start created both geometry objects.
        /// </summary>
        private static void AddNextBlock(
            GeometryGroup geometryGroup,
            ref PathGeometry pathGeometry,
            ref RectangleF currentRectangle)
        {
            PathFigure figure = CreateRectangleFigure(currentRectangle);
            pathGeometry.Figures.Add(figure);
            geometryGroup.Children.Add(pathGeometry);

            pathGeometry = new PathGeometry();
            currentRectangle = RectangleF.Empty;
        }

        /// <summary>
        /// Traces top-left, bottom-left, bottom-right and top-right; IsClosed adds the edge back to
        /// the start, and IsFilled lets the Path's brush fill the shape.
        /// </summary>
        private static PathFigure CreateRectangleFigure(RectangleF currentRectangle)
        {
            PathFigure figure = new PathFigure();
            figure.IsClosed = true;
            figure.IsFilled = true;

            figure.StartPoint = new Point(currentRectangle.Left, currentRectangle.Top);

            PolyLineSegment lineSegment = new PolyLineSegment();
            lineSegment.Points.Add(new Point(currentRectangle.Left, currentRectangle.Bottom));
            lineSegment.Points.Add(new Point(currentRectangle.Right, currentRectangle.Bottom));
            lineSegment.Points.Add(new Point(currentRectangle.Right, currentRectangle.Top));

            figure.Segments.Add(lineSegment);
            return figure;
        }
    }
}
