/*
 * Draws underlines under visible text by grouping span layout boxes and turning each group into
 * decoration elements added to this layer. UpdateUIViewPortOverride walks the visible text boxes
 * in order and buffers consecutive underlined boxes in underlineRectangles. A group ends on a new
 * line segment, a switch between normal and sub/superscript text, a change of text direction, or a
 * box without underline. FlushRectangles then merges the buffered boxes into rectangles that share
 * color and decoration provider, asks the provider to create the UI, and clears the buffer. The
 * buffer is state shared by both methods, so every pass must end with a flush.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers.TextDecorationLayers
{
    /// <summary>
    /// This layer is responsible for drawing the underline decoration on text content.
    /// </summary>
    public class UnderlineTextDecorationUILayer : DecorationUILayerBase
    {
        /// <summary>
        /// Boxes of the group being collected; FlushRectangles empties it, so it holds nothing
        /// between passes.
        /// </summary>
        private List<SpanLayoutBox> underlineRectangles;

        /// <summary>
        /// Gets the name of the layer.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                return DefaultUILayers.UnderlineDecoration;
            }
        }

        /// <summary>
        /// Gets the underline height in pixels according to the font size specified.
        /// </summary>
        /// <param name="fontSize">Size of the font.</param>
        private static double GetUnderlineHeightByFontSize(double fontSize)
        {
            // Thickness grows linearly with font size: 16 gives 1, 32 gives 2 and 8 gives 0.5.
            return fontSize / 16.0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnderlineTextDecorationUILayer"/> class.
        /// </summary>
        public UnderlineTextDecorationUILayer()
        {
            this.underlineRectangles = new List<SpanLayoutBox>();
        }

        /// <summary>
        /// Provides class handling for the UpdateUIViewPortOverride event that occurs when the UIViewPort is updated.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            // Null means no box has been seen yet; the first box seeds the direction and
            // sub/superscript state.
            ParagraphLineSegmentInfo currentLineSegmentInfo = null;
            bool? currentIsSuperSubScriptLayoutBox = null, currentIsRtl = null;

            foreach (SpanLayoutBox spanBox in context.GetVisibleTextLayoutBoxes())
            {
                if (currentIsRtl == null)
                {
                    currentIsRtl = spanBox.IsRtl;
                }

                // Both Subscript and Superscript boxes are kept apart from normal text for
                // grouping.
                var isSuperSubScriptLayoutBox = spanBox.AssociatedSpan.BaselineAlignment == Telerik.Windows.Documents.Model.BaselineAlignment.Subscript ||
                    spanBox.AssociatedSpan.BaselineAlignment == Telerik.Windows.Documents.Model.BaselineAlignment.Superscript;
                if (currentIsSuperSubScriptLayoutBox == null)
                {
                    currentIsSuperSubScriptLayoutBox = isSuperSubScriptLayoutBox;
                }

                // On the first box the buffer is still empty, so the flush this triggers does
                // nothing.
                if (currentLineSegmentInfo != spanBox.LineSegmentInfo || currentIsSuperSubScriptLayoutBox.Value != isSuperSubScriptLayoutBox)
                {
                    FlushRectangles(context);
                    currentLineSegmentInfo = spanBox.LineSegmentInfo;
                    currentIsSuperSubScriptLayoutBox = isSuperSubScriptLayoutBox;
                }

                // Properties are resolved through UIHelper with the context, and any decoration
                // other than UnderlineTypes.None counts as underlined.
                SpanProperties spanProperties = UIHelper.GetSpanUIProperties(context, spanBox.AssociatedSpan);
                bool hasUnderline = spanProperties.UnderlineDecoration != UnderlineTypes.None;

                if (hasUnderline)
                {
                    // A direction change ends the group, so every group holds boxes of a single
                    // direction, which FlushRectangles relies on when it grows rectangles left or
                    // right.
                    if (spanBox.IsRtl == currentIsRtl)
                    {
                        // This is just a continuation of the pre-existing decorated block.
                        AddNextBlock(spanBox);
                    }
                    else
                    {
                        FlushRectangles(context);
                        AddNextBlock(spanBox);
                    }
                }
                else
                {
                    // A box without underline breaks the run, so underlines separated by plain
                    // text become separate elements.
                    FlushRectangles(context);
                }

                // The direction of every box is tracked, underlined or not.
                currentIsRtl = spanBox.IsRtl;
            }

            // Emits the trailing group; without it the last underlined boxes would not be drawn
            // and would stay buffered for the next pass.
            FlushRectangles(context);
        }

        /// <summary>
        /// Adds the next text run block.
        /// </summary>
        /// <param name="spanBox">The span box.</param>
        private void AddNextBlock(SpanLayoutBox spanBox)
        {
            this.underlineRectangles.Add(spanBox);
        }

        /// <summary>
        /// The get underline color and decoration.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="span">The span.</param>
        /// <param name="color">The color.</param>
        /// <param name="decoration">The decoration.</param>
        private void GetUnderlineColorAndDecoration(UILayerUpdateContext context, Span span, out Color color, out IUnderlineUIDecorationProvider decoration)
        {
            // When the underline color comes from the default value, the fore color is used, so an
            // unset underline color follows the text color.
            var spanProperties = UIHelper.GetSpanUIProperties(context, span);
            color = spanProperties.UnderlineColor;
            if (spanProperties.GetStyleProperty(Span.UnderlineColorProperty).ValueSource == RadValueSource.Default)
            {
                color = spanProperties.ForeColor;
            }
            decoration = spanProperties.UnderlineDecoration;

            // For spans that UIHelper marks for hyperlink style overriding, any value that came
            // from a style is read again from the parent paragraph's style.
            if (UIHelper.ShouldOverrideHyperlinkStyle(span))
            {
                Paragraph paragraph = (Paragraph)span.Parent;
                if (spanProperties.GetStyleProperty(Span.UnderlineDecorationProperty).ValueSource == RadValueSource.Style)
                {
                    if (paragraph != null && paragraph.Style != null)
                    {
                        // If the paragraph style yields no provider, the property's default
                        // provider is used.
                        decoration = paragraph.Style.GetPropertyValue(Span.UnderlineDecorationProperty, null) as IUnderlineUIDecorationProvider;
                    }
                    if (decoration == null)
                    {
                        decoration = Span.UnderlineDecorationProperty.DefaultValue;
                    }
                }

                // The color is replaced when either the underline color or the fore color came
                // from a style, preferring the style's underline color, then its fore color, then
                // the property default.
                if (spanProperties.GetStyleProperty(Span.UnderlineColorProperty).ValueSource == RadValueSource.Style ||
                    spanProperties.GetStyleProperty(Span.ForeColorProperty).ValueSource == RadValueSource.Style)
                {
                    Color? underlineColor = null;
                    if (paragraph != null && paragraph.Style != null)
                    {
                        underlineColor = paragraph.Style.GetPropertyValue(Span.UnderlineColorProperty, null) as Color?;
                        if (!underlineColor.HasValue)
                        {
                            underlineColor = paragraph.Style.GetPropertyValue(Span.ForeColorProperty, null) as Color?;
                        }
                    }
                    if (!underlineColor.HasValue)
                    {
                        underlineColor = Span.UnderlineColorProperty.DefaultValue;
                    }
                    // If no value was found, the color chosen earlier is kept.
                    if (underlineColor.HasValue)
                    {
                        color = underlineColor.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Iterates through all the stored rectangles and generates the underlines for each line of the text box.
        /// </summary>
        /// <param name="context">The context.</param>
        private void FlushRectangles(UILayerUpdateContext context)
        {
            // An empty buffer returns at once, so callers can flush at any boundary.
            if (this.underlineRectangles.Count == 0)
            {
                return;
            }

            // The whole group uses one thickness, the largest of its boxes: font sizes 12 and 24
            // give max(0.75, 1.5) = 1.5.
            float underlineHeight = 0;
            foreach (var spanBox in this.underlineRectangles)
            {
                Span span = spanBox.AssociatedSpan;
                underlineHeight = (float)Math.Max(underlineHeight, GetUnderlineHeightByFontSize(span.CalculateFinalFontSize()));
            }

            // The first box's color and decoration start the comparison.
            Span groupSpan = this.underlineRectangles[0].AssociatedSpan;
            Color currentColor;
            IUnderlineUIDecorationProvider currentDecoration;
            this.GetUnderlineColorAndDecoration(context, groupSpan, out currentColor, out currentDecoration);

            // RectangleF.Empty marks that no rectangle is open.
            RectangleF groupRect = RectangleF.Empty;
            float rtlBoundary = 0;
            foreach (var spanBox in this.underlineRectangles)
            {
                RectangleF spanRect = spanBox.ControlBoundingRectangle;
                groupSpan = spanBox.AssociatedSpan;

                Color spanColor;
                IUnderlineUIDecorationProvider spanDecoration;
                this.GetUnderlineColorAndDecoration(context, groupSpan, out spanColor, out spanDecoration);
                // A change of color or provider closes the open rectangle, emits it with the
                // previous style and starts a new one; providers are compared by reference.
                if (currentColor != spanColor || currentDecoration != spanDecoration)
                {
                    if (groupRect != RectangleF.Empty)
                    {
                        // Here we select the first span on this line to use its color.
                        UIElement underlineElement = currentDecoration.CreateDecorationUI(groupRect, currentColor);
                        // A provider may return null, in which case nothing is added.
                        if (underlineElement != null)
                        {
                            this.AddDecorationElement(underlineElement);
                        }
                        groupRect = RectangleF.Empty;
                    }
                    currentColor = spanColor;
                    currentDecoration = spanDecoration;
                }

                // A new rectangle takes the box's X and width, starts at its top plus the baseline
                // offset, and uses the group thickness as height.
                if (groupRect == RectangleF.Empty)
                {
                    if (spanBox.IsRtl)
                    {
                        // The right edge of the first right-to-left box is kept because later
                        // boxes extend the rectangle leftward.
                        rtlBoundary = spanRect.Right;
                    }

                    groupRect.X = spanRect.X;
                    groupRect.Y = spanRect.Top + spanBox.BaselineOffset;
                    groupRect.Width = spanRect.Width;
                    groupRect.Height = underlineHeight;

                    // Subscript underlines drop by a sixth of the box height: a box 18 high moves
                    // the line down by 3.
                    if (groupSpan.BaselineAlignment == Telerik.Windows.Documents.Model.BaselineAlignment.Subscript)
                    {
                        groupRect.Y += spanRect.Height / 6f;
                    }
                }
                else
                {
                    if (!spanBox.IsRtl)
                    {
                        // Left-to-right boxes extend the right edge while X and Y stay those of
                        // the first box: X 10 and a box right edge of 80 give width 70.
                        groupRect.Width = spanRect.Right - groupRect.X;
                    }
                    else
                    {
                        // Right-to-left boxes move the left edge and keep the stored right
                        // boundary: boundary 200 and box X 150 give X 150 and width 50.
                        groupRect.X = spanRect.X;
                        groupRect.Width = rtlBoundary - spanRect.X;
                    }
                }
            }

            // Emits the rectangle still open after the last box.
            if (groupRect != RectangleF.Empty)
            {
                UIElement underlineElement = currentDecoration.CreateDecorationUI(groupRect, currentColor);
                if (underlineElement != null)
                {
                    this.AddDecorationElement(underlineElement);
                }
            }

            // Clearing lets the next group start empty.
            this.underlineRectangles.Clear();
        }
    }
}
