/*
 * Draws strikethrough lines over visible text whose resolved span properties ask for
 * strikethrough. UpdateUIViewPortOverride walks the visible boxes and buffers consecutive struck
 * boxes through AddNextBlock. It flushes the buffer at each new line segment, each box without
 * strikethrough and each direction change. FlushRectangles splits the buffer further wherever
 * color, font size or baseline alignment changes, and draws each piece with the plain line
 * provider.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.UI.UIProviders;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    /// <summary>
    /// Takes care for painting the strikethrough text decorations next to RichTextBox' Text Content.
    /// </summary>
    public class StrikethroughTextDecorationUILayer : DecorationUILayerBase
    {
        /// <summary>
        /// Struck boxes of the current run; FlushRectangles empties it.
        /// </summary>
        private List<SpanLayoutBox> strikethroughRectangles;
        private IUnderlineUIDecorationProvider decorationUIProvider;

        /// <summary>
        /// Initializes a new instance of StrikethroughTextDecorationUILayer.
        /// </summary>
        public StrikethroughTextDecorationUILayer()
        {
            this.strikethroughRectangles = new List<SpanLayoutBox>();
            this.decorationUIProvider = UnderlineTypes.Line;
        }

        /// <summary>
        /// Gets Name of layer.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get
            {
                return DefaultUILayers.StrikethroughDecoration;
            }
        }

        /// <summary>
        /// Line thickness scales with the font: 16 gives 1, 24 gives 1.5.
        /// </summary>
        private static double GetStrikethroughHeightByFontSize(double fontSize)
        {
            return fontSize / 16.0;
        }

        /// <summary>
        /// Updates the UI of the Layer based on the text box layout boxes. <see cref="UILayerUpdateContext" />.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            ParagraphLineSegmentInfo lineInfo = null;
            bool? lastWasRtl = null;
            foreach (SpanLayoutBox spanBox in context.GetVisibleTextLayoutBoxes())
            {
                if (lastWasRtl == null)
                {
                    lastWasRtl = spanBox.IsRtl;
                }

                // A line cannot continue across line segments, so a new segment flushes the
                // current run.
                if (lineInfo != spanBox.LineSegmentInfo)
                {
                    this.FlushRectangles(context);
                    lineInfo = spanBox.LineSegmentInfo;
                }

                var uiProperties = UIHelper.GetSpanUIProperties(context, spanBox.AssociatedSpan);
                if (uiProperties.Strikethrough)
                {
                    // A change of text direction starts a new run, since left-to-right and
                    // right-to-left boxes grow the rectangle from opposite edges.
                    if (spanBox.IsRtl == lastWasRtl)
                    {
                        this.AddNextBlock(spanBox);
                    }
                    else
                    {
                        this.FlushRectangles(context);
                        this.AddNextBlock(spanBox);
                    }
                }
                else
                {
                    // A box without strikethrough ends the run, so lines never bridge unstruck
                    // text.
                    this.FlushRectangles(context);
                }

                lastWasRtl = spanBox.IsRtl;
            }

            this.FlushRectangles(context);
        }

        private void AddNextBlock(SpanLayoutBox spanBox)
        {
            this.strikethroughRectangles.Add(spanBox);
        }

        /// <summary>
        /// Builds line rectangles from the buffered boxes. A piece starts at a box's X, at half its
        /// desired height below the top, with a thickness from its font size. Left-to-right boxes
        /// extend the right edge; right-to-left boxes keep the first box's right edge and move X
        /// left. A change in color, font size or baseline alignment emits the current piece and
        /// starts a new one.
        /// </summary>
        private void FlushRectangles(UILayerUpdateContext context)
        {
            if (this.strikethroughRectangles.Count == 0)
            {
                return;
            }

            // Tracking starts from the first box, so that box never triggers a split.
            SpanProperties properties = UIHelper.GetSpanUIProperties(context, this.strikethroughRectangles[0].AssociatedSpan);
            Color foreColor = properties.ForeColor;
            double fontSize = this.strikethroughRectangles[0].AssociatedSpan.CalculateFinalFontSize();
            BaselineAlignment baselineAlignment = this.strikethroughRectangles[0].AssociatedSpan.BaselineAlignment;
            RectangleF rectangle = RectangleF.Empty;
            float baselineRightEdge = 0;
            foreach (var rect in this.strikethroughRectangles)
            {
                RectangleF existingRect = rect.ControlBoundingRectangle;
                var spanInfo = rect.AssociatedSpan;
                properties = UIHelper.GetSpanUIProperties(context, spanInfo);
                if (foreColor != properties.ForeColor
                    || fontSize != spanInfo.CalculateFinalFontSize()
                    || baselineAlignment != spanInfo.BaselineAlignment)
                {
                    if (rectangle != RectangleF.Empty)
                    {
                        UIElement uiElement = this.decorationUIProvider.CreateDecorationUI(rectangle, foreColor);
                        this.AddDecorationElement(uiElement);
                        rectangle = RectangleF.Empty;
                    }

                    foreColor = properties.ForeColor;
                    fontSize = spanInfo.CalculateFinalFontSize();
                    baselineAlignment = spanInfo.BaselineAlignment;
                }

                if (rectangle == RectangleF.Empty) // If they are on the same line.
                {
                    if (rect.IsRtl)
                    {
                        baselineRightEdge = existingRect.Right;
                    }

                    rectangle.X = existingRect.X;
                    // Half the box height puts the line through the middle: a box 20 high gets Y =
                    // top + 10.
                    float calculatedHeight = rect.DesiredSize.Height / 2f;

                    // adjust the height if super script
                    if (rect.AssociatedSpan.BaselineAlignment == BaselineAlignment.Superscript)
                    {
                        // Superscript lines are moved up by the subscript font factor, because a
                        // superscript box's glyphs sit higher than its middle.
                        calculatedHeight *= (float)Span.SUBSCRIPT_FONT_SIZE_FACTOR;
                    }

                    rectangle.Y = existingRect.Top + calculatedHeight;
                    rectangle.Width = existingRect.Width;
                    rectangle.Height = (float)GetStrikethroughHeightByFontSize(spanInfo.CalculateFinalFontSize());
                }
                else if (!rect.IsRtl)
                {
                    // Left-to-right: X=10, W=20 followed by a box with right edge 50 gives W=40.
                    rectangle.Width = existingRect.Right - rectangle.X;
                }
                else
                {
                    // get the left edge and subtract the baseline right edge to get the width
                    rectangle.X = existingRect.X;
                    // Right-to-left: with the edge at 70 and a new box at X=30, the result is
                    // X=30, W=40.
                    rectangle.Width = baselineRightEdge - existingRect.X;
                }
            }

            if (rectangle != RectangleF.Empty)
            {
                UIElement uiElement = this.decorationUIProvider.CreateDecorationUI(rectangle, foreColor);
                this.AddDecorationElement(uiElement);
            }

            // Emptied so the next run starts fresh.
            this.strikethroughRectangles.Clear();
        }
    }
}
