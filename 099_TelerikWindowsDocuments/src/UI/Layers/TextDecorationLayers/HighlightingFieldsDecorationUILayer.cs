/*
 * Field shading is drawn behind text. Nothing is drawn when the mode is Never. In Always mode
 * every visible text box is considered, and in WhenSelected mode only the selected span boxes, or
 * the caret's span box when the selection is empty, are considered. GetHighlightColor picks a
 * color for each box. Neighbouring boxes that share a line segment, color and direction are merged
 * into one rectangle, and AddNextBlock flushes each rectangle into the GeometryGroup of the Path
 * for the current color. Caret moves redraw the layer through the stored LastUpdateContext, but
 * only in WhenSelected mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{

    /// <summary>
    /// Decoration UI layer which shades the fields in the IDocumentEditorPresenterContainer Owner of the UILayerEnumerationContext with the specified in the IDocumentEditorPresenterContainer Color.
    /// </summary>
    public class HighlightingFieldsDecorationUILayer : DecorationUILayerBase
    {
        private IDocumentEditorPresenterContainer editor;

        /// <summary>
        /// The context of the latest update, kept so caret-move handling can redraw without a new
        /// context.
        /// </summary>
        public UILayerUpdateContext LastUpdateContext
        {
            get;
            private set;
        }

        public override string Name
        {
            get
            {
                return DefaultUILayers.HighlightFieldsDecoration;
            }
        }

        /// <summary>
        /// In WhenSelected mode the shading depends on the selection and caret, so the layer asks
        /// to be updated even when it was not invalidated.
        /// </summary>
        public override bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return this.editor.FieldShadingMode == FieldShadingType.WhenSelected;
            }
        }

        private Path CreateNewPath(Color highlightColor)
        {
            SolidColorBrush brush = new SolidColorBrush(highlightColor);

            Path newPath = new Path()
            {
                Fill = brush,
                IsHitTestVisible = false,
            };
            return newPath;
        }

        /// <summary>
        /// A span inside any field gets a fixed gray in Always mode. In WhenSelected mode it gets
        /// the gray when the selection is empty or contains the start of the span's element. Every
        /// other span gets its own HighlightColor, and Transparent means the box is not shaded.
        /// </summary>
        private Color GetHighlightColor(SpanLayoutBox spanBox)
        {
            Color fieldColor = Color.FromArgb(255, 192, 192, 192);
            if (this.Document.IsInAnyField(spanBox.AssociatedSpan))
            {
                if (this.editor.FieldShadingMode == FieldShadingType.Always)
                {
                    return fieldColor;
                }
                else if (this.editor.FieldShadingMode == FieldShadingType.WhenSelected)
                {
                    // The span's start position is built so the selection can be tested against
                    // it.
                    DocumentPosition position = new DocumentPosition(this.editor.Document);
                    position.MoveToStartOfDocumentElement(spanBox.AssociatedDocumentElement);
                    bool shouldShade = this.editor.Document.Selection.IsEmpty || this.editor.Document.Selection.ContainsPosition(position);
                    if (shouldShade)
                    {
                        return fieldColor;
                    }
                }
            }
            return spanBox.AssociatedSpan.HighlightColor;
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            this.editor = context.Presenter.Owner;
            this.LastUpdateContext = context;

            if (this.editor.FieldShadingMode == FieldShadingType.Never)
            {
                return;
            }

            // These hold the state of the current merge: the geometry of the current color's path,
            // the rectangle being grown, the line segment and direction of the last box, the right
            // edge used for right-to-left growth, and the active color.
            GeometryGroup geometryGroup = null;
            PathGeometry pathGeometry = null;
            RectangleF currentRectangle = RectangleF.Empty;
            ParagraphLineSegmentInfo currentLineSegmentInfo = null;
            bool? currentIsRtl = null;
            float currentLineRight = 0;
            Color? currentColor = null;

            IEnumerable<SpanLayoutBox> textBoxes = this.editor.FieldShadingMode == FieldShadingType.Always ? context.GetVisibleTextLayoutBoxes() : this.GetSelectionBoxes();

            if (textBoxes == null)
            {
                return;
            }

            foreach (var spanBox in textBoxes)
            {
                // A null box ends the update at once, before the final flush at the end.
                if (spanBox == null)
                {
                    return;
                }

                bool newColor = false;

                // The first box sets the direction, so the direction test below passes for it.
                if (currentIsRtl == null)
                {
                    currentIsRtl = spanBox.IsRtl;
                }

                Color highlightColor = this.GetHighlightColor(spanBox);

                if (highlightColor != Colors.Transparent)
                {
                    // On a color change the pending rectangle is flushed into the old color's
                    // group. Then a new path with its own group is created and added right away,
                    // and rectangles of the new color go into that group.
                    if (currentColor == null || currentColor.Value != highlightColor)
                    {
                        if (currentRectangle != RectangleF.Empty)
                        {
                            AddNextBlock(geometryGroup, ref pathGeometry, ref currentRectangle);
                        }

                        geometryGroup = new GeometryGroup();
                        pathGeometry = new PathGeometry();
                        currentRectangle = RectangleF.Empty;

                        Path newPath = this.CreateNewPath(highlightColor);
                        newPath.Data = geometryGroup;
                        AddDecorationElement(newPath);

                        // newColor lets the first box of a new color start its rectangle even if
                        // its direction differs from the previous box.
                        newColor = true;
                        currentColor = highlightColor;
                    }
                }

                // A change of line segment flushes the pending rectangle, so no rectangle spans
                // two line segments.
                if (spanBox.LineSegmentInfo != currentLineSegmentInfo)
                {
                    //// New Block
                    if (currentRectangle != RectangleF.Empty)
                    {
                        AddNextBlock(geometryGroup, ref pathGeometry, ref currentRectangle);
                    }

                    currentLineSegmentInfo = spanBox.LineSegmentInfo;
                }

                if (highlightColor != Colors.Transparent)
                {
                    if (spanBox.IsRtl == currentIsRtl || newColor)
                    {
                        //// Add to shading rectangle
                        var spanRectangle = spanBox.ControlBoundingRectangle;

                        if (currentRectangle == RectangleF.Empty)
                        {
                            if (spanBox.IsRtl)
                            {
                                currentLineRight = spanRectangle.Right;
                            }

                            currentRectangle = spanBox.ControlBoundingRectangle;
                            // The rectangle is aligned to the line, not the span. With a line
                            // baseline offset of 12, a span baseline offset of 9 and a span top of
                            // 103, the top becomes 100 and the height becomes the full line
                            // height.
                            currentRectangle.Y = spanRectangle.Top - (spanBox.LineInfo.BaselineOffset - spanBox.BaselineOffset);
                            currentRectangle.Height = spanBox.LineInfo.Height;
                        }
                        else if (!spanBox.IsRtl)
                        {
                            // Left-to-right boxes extend the right edge. With X 10 and a span at X
                            // 40 with width 20, the width becomes 50.
                            currentRectangle.Width = spanRectangle.X + spanRectangle.Width - currentRectangle.X;
                        }
                        else
                        {
                            //// We know the line will no longer be interrupted (because it has some position and color)
                            //// so we apply the rectangle
                            currentRectangle.X = spanRectangle.X;
                            currentRectangle.Width = currentLineRight - spanRectangle.X;
                        }
                    }
                    else if (currentRectangle != RectangleF.Empty)
                    {
                        //// Add the rectangle
                        AddNextBlock(geometryGroup, ref pathGeometry, ref currentRectangle);

                        //// Start new rectangle
                        var spanRectangle = spanBox.ControlBoundingRectangle;

                        if (spanBox.IsRtl)
                        {
                            currentLineRight = spanRectangle.Right;
                        }

                        currentRectangle = spanBox.ControlBoundingRectangle;
                        currentRectangle.Y = spanRectangle.Top - (spanBox.LineInfo.BaselineOffset - spanBox.BaselineOffset);
                        currentRectangle.Height = spanBox.LineInfo.Height;
                    }
                }
                else if (currentRectangle != RectangleF.Empty)
                {
                    //// Add the rectangle
                    AddNextBlock(geometryGroup, ref pathGeometry, ref currentRectangle);
                }

                currentIsRtl = spanBox.IsRtl;
            }

            // The last pending rectangle is flushed after the loop.
            if (currentRectangle != RectangleF.Empty)
            {
                AddNextBlock(geometryGroup, ref pathGeometry, ref currentRectangle);
            }
        }

        /// <summary>
        /// With an empty selection only the caret's span box is yielded. Otherwise the selected
        /// boxes are filtered to span boxes. The sequence is lazy, so the selection is read when it
        /// is enumerated.
        /// </summary>
        private IEnumerable<SpanLayoutBox> GetSelectionBoxes()
        {
            if (this.editor.Document.Selection.IsEmpty)
            {
                SpanLayoutBox spanLayoutBox = this.editor.Document.CaretPosition.GetCurrentSpanBox();
                yield return spanLayoutBox;
            }
            else
            {
                foreach (LayoutBox layoutBox in this.editor.Document.Selection.GetSelectedBoxes())
                {
                    SpanLayoutBox spanLayoutBox = layoutBox as SpanLayoutBox;
                    if (spanLayoutBox != null)
                    {
                        yield return spanLayoutBox;
                    }
                }
            }
        }

        /// <summary>
        /// Each rectangle gets its own PathGeometry in the group. Through the ref parameters the
        /// caller's geometry is replaced by a fresh one and its rectangle is reset to Empty, which
        /// ends the current run.
        /// </summary>
        private static void AddNextBlock(GeometryGroup geometryGroup, ref PathGeometry pathGeometry, ref RectangleF currentRectangle)
        {
            var pathFigure = CreateRectangleFigure(currentRectangle);
            pathGeometry.Figures.Add(pathFigure);
            geometryGroup.Children.Add(pathGeometry);

            pathGeometry = new PathGeometry();
            currentRectangle = RectangleF.Empty;
        }

        private static PathFigure CreateRectangleFigure(RectangleF currentRectangle)
        {
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            pathFigure.IsFilled = true;
            pathFigure.StartPoint = new System.Windows.Point(currentRectangle.Left, currentRectangle.Top);
            PolyLineSegment polyLineSegment = new PolyLineSegment();
            polyLineSegment.Points.Add(new System.Windows.Point(currentRectangle.Left, currentRectangle.Bottom));
            polyLineSegment.Points.Add(new System.Windows.Point(currentRectangle.Right, currentRectangle.Bottom));
            polyLineSegment.Points.Add(new System.Windows.Point(currentRectangle.Right, currentRectangle.Top));
            pathFigure.Segments.Add(polyLineSegment);
            return pathFigure;
        }

        /// <summary>
        /// The caret handler is attached to the new document here and detached from the old one in
        /// OnDocumentChanging, so only the current document's caret triggers redraws.
        /// </summary>
        protected override void OnDocumentChanged()
        {
            base.OnDocumentChanged();

            if (this.Document != null)
            {
                this.Document.CaretPosition.PositionChanged += this.CaretPositionPositionChanged;
            }
        }

        protected override void OnDocumentChanging()
        {
            base.OnDocumentChanging();

            if (this.Document != null)
            {
                this.Document.CaretPosition.PositionChanged -= this.CaretPositionPositionChanged;
            }
        }

        private void CaretPositionPositionChanged(object sender, EventArgs e)
        {
            // Caret moves matter only in WhenSelected mode, so the last context is reused only
            // then.
            if (this.editor.FieldShadingMode == FieldShadingType.WhenSelected)
            {
                this.UpdateViewPort(this.LastUpdateContext);
            }
        }
    }
}
