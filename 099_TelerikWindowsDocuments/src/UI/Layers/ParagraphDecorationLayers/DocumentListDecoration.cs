/*
 * Draws list bullets and numbers as decorations beside paragraphs. On each viewport update, every
 * visible paragraph box that is the first box of a list paragraph gets a text block. The text
 * block is built from the list manager's bullet text and style, placed at the paragraph's leading
 * edge and aligned to the baseline of the first line's leading inline box. When the bullet style
 * has an underline or a strikethrough, a separate line element is added for each, sized to the
 * bullet's measured width.
 */
using System;
using System.Diagnostics;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextBlocks;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Telerik.Windows.Documents.UI.UIProviders;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI.Layers.ParagraphDecorationLayers
{
    /// <summary>
    /// Layer for creating the Document List bullets
    /// </summary>
    public class DocumentListDecoration : DecorationUILayerBase
    {
        /// <summary>
        /// Name of the layer
        /// </summary>
        public override string Name
        {
            get
            {
                return DefaultUILayers.DocumentListDecoration;
            }
        }

        /// <summary>
        /// The result scales linearly from 1 at font size 16, so 24 gives 24 / 16 * 1 = 1.5 and 8
        /// gives 0.5. It is used as the height of the bullet's underline and strikethrough.
        /// </summary>
        internal static double GetLineHeightByFontSize(double fontSize)
        {
            const double testingFontSize = 16d;
            const double textingLineHeight = 1d;

            return fontSize / testingFontSize * textingLineHeight;
        }

        /// <summary>
        /// Creates a new bullet item near the ParagraphBox.
        /// <list type="bullet">
        /// <listheader>
        /// <description>
        /// The Bullet styling is inherited from the start of the ParagraphBox.</description></listheader></list>
        /// </summary>
        /// <param name="paragraphBox">Paragraph box containing this bullet</param>
        /// <param name="context">The context</param>
        public void CreateNewBullet(ParagraphLayoutBox paragraphBox, UILayerUpdateContext context)
        {
            var paragraph = paragraphBox.AssociatedParagraph;
            var listManager = Document.ListManager;
            var documentList = listManager.GetDocumentListById(paragraph.ListId);
            // Throws when the paragraph's ListId does not resolve to a list; the viewport update
            // only passes paragraphs whose IsInList is set.
            Guard.ThrowExceptionIfNull(documentList, "Paragraph is not in a list");

            var bulletName = listManager.GetBulletStyleProperties(paragraph);
            var measures = listManager.GetListItemBoxMeasurementInfo(paragraph);

            var bulletText = listManager.GetBulletText(paragraph);
            // The bullet text is wrapped in a temporary span so the list's bullet style properties
            // can be applied through the same span-styling helper used for document text.
            var bulletSpan = new Span(bulletText);
            bulletSpan.Properties.CopyPropertiesFrom(bulletName);

            var bulletUI = context.UIRegistry.CreateTextBlock();
            UIHelper.ApplySpanStyle(bulletUI, bulletSpan, (SpanLayoutBox)bulletSpan.FirstLayoutBox, null);
            bulletUI.Text = listManager.GetBulletText(paragraph);

            // The text block gets the size measured by the list manager, not its own natural size,
            // so the underline and strikethrough below line up with it.
            bulletUI.Width = measures.Size.Width;
            bulletUI.Height = measures.Size.Height;

            var boxToBeAnchoredTo = this.GetBoxToBeAnchoredTo(paragraphBox);
            using (DocumentPosition position = new DocumentPosition(this.Document))
            {
                // Starting at the anchor box, floating block boxes are skipped so the baseline
                // comes from an inline box that sits in the line.
                position.MoveToInline(boxToBeAnchoredTo, 0);
                while (position.GetCurrentInlineBox() is FloatingBlockLayoutBox)
                {
                    position.MoveToNext();
                }

                boxToBeAnchoredTo = position.GetCurrentInlineBox();
            }

            var globalParagraphBox = paragraphBox.ControlBoundingRectangle;

            var lineHeight = (float)GetLineHeightByFontSize(bulletSpan.CalculateFinalFontSize());

            var left = this.GetLeftForBullet(paragraphBox, measures.Size.Width);

            // Top aligns the bullet baseline to the anchor line's baseline. For example, paragraph
            // Y 100, spacing before 6, line baseline offset 12 and bullet baseline offset 9 give
            // 100 + 6 + 3 = 109. If the bullet's baseline offset is larger, the difference is
            // clamped to 0 and the bullet starts at the line top.
            var top = globalParagraphBox.Y + paragraphBox.ActualSpacingBefore +
                      Math.Max(0, boxToBeAnchoredTo.LineInfo.BaselineOffset - measures.BaselineOffset);
            UIHelper.SetTextBlockPosition(bulletUI, left, top);

            this.AddDecorationElement(bulletUI.GetUIElement());

            // Any underline type other than NoneLineDecoration gets a line starting at the
            // bullet's baseline, as wide as the measured bullet.
            if (bulletName.UnderlineDecoration.GetType() != typeof(NoneLineDecoration))
            {
                var underlineBounds = RectangleF.Empty;
                underlineBounds.X = (float)left;
                underlineBounds.Y = (float)top + (float)bulletUI.GetBaselineOffset();
                underlineBounds.Width = measures.Size.Width;
                underlineBounds.Height = lineHeight;

                var underlineColor = bulletName.UnderlineColor;
                // An underline color that was never set (value source Default) falls back to the
                // bullet's text color.
                if (bulletName.GetStyleProperty(Span.UnderlineColorProperty).ValueSource == RadValueSource.Default)
                {
                    underlineColor = bulletName.ForeColor;
                }

                var underlineDecoration = bulletName.UnderlineDecoration.CreateDecorationUI(underlineBounds, underlineColor);
                this.AddDecorationElement(underlineDecoration);
            }

            if (bulletName.Strikethrough)
            {
                LineDecoration strikethroughProvider = UnderlineTypes.Line;

                var strikethroughBounds = RectangleF.Empty;
                strikethroughBounds.X = (float)left;
                // The strikethrough sits at half the measured height, so 20 gives 10. For
                // superscript bullets that offset is scaled by the span's subscript font size
                // factor.
                var strikethroughTop = measures.Size.Height / 2f;
                if (bulletSpan.BaselineAlignment == BaselineAlignment.Superscript)
                {
                    strikethroughTop *= (float)Span.SUBSCRIPT_FONT_SIZE_FACTOR;
                }

                strikethroughBounds.Y = (float)top + strikethroughTop;
                strikethroughBounds.Width = measures.Size.Width;
                strikethroughBounds.Height = lineHeight;
                var strikethroughDecoration = strikethroughProvider.CreateDecorationUI(strikethroughBounds, bulletName.ForeColor);
                this.AddDecorationElement(strikethroughDecoration);
            }
        }

        /// <summary>
        /// Finds the leading inline box of the paragraph's first line: the box with the smallest
        /// Left in a non-RTL paragraph, otherwise the box with the greatest Left. Annotation
        /// markers are skipped both when choosing the starting box and while scanning, and the scan
        /// stops at the first non-marker box on another line.
        /// </summary>
        private InlineLayoutBox GetBoxToBeAnchoredTo(ParagraphLayoutBox paragraphBox)
        {
            var firstBox = (InlineLayoutBox)paragraphBox.ChildLayoutBoxes.First;
            while (firstBox is AnnotationMarkerLayoutBox)
            {
                firstBox = firstBox.GetNextSibling() as InlineLayoutBox;
            }

            // If every child is an annotation marker, the walk ends at null and falls back to the
            // first child, so a box is still returned.
            if (firstBox == null)
            {
                firstBox = (InlineLayoutBox)paragraphBox.ChildLayoutBoxes.First;
            }

            Debug.Assert(firstBox != null);
            var lineInfo = firstBox.LineInfo;
            var elementToBeAnchoredTo = firstBox;

            if (!paragraphBox.IsRtl)
            {
                var minLeft = float.MaxValue;
                while (firstBox != null && (firstBox is AnnotationMarkerLayoutBox || firstBox.LineInfo == lineInfo))
                {
                    if (!(firstBox is AnnotationMarkerLayoutBox))
                    {
                        if (firstBox.ControlBoundingRectangle.Left < minLeft)
                        {
                            minLeft = firstBox.ControlBoundingRectangle.Left;
                            elementToBeAnchoredTo = firstBox;
                        }
                    }

                    firstBox = firstBox.GetNextSibling() as InlineLayoutBox;
                }
            }
            else
            {
                var maxRight = float.MinValue;
                while (firstBox != null && (firstBox is AnnotationMarkerLayoutBox || firstBox.LineInfo == lineInfo))
                {
                    if (!(firstBox is AnnotationMarkerLayoutBox))
                    {
                        if (firstBox.ControlBoundingRectangle.Left > maxRight)
                        {
                            maxRight = firstBox.ControlBoundingRectangle.Left;
                            elementToBeAnchoredTo = firstBox;
                        }
                    }

                    firstBox = firstBox.GetNextSibling() as InlineLayoutBox;
                }
            }

            Debug.Assert(elementToBeAnchoredTo != null);
            return elementToBeAnchoredTo;
        }

        /// <summary>
        /// A negative first-line indent is clamped to 0, so the bullet never moves past the
        /// paragraph edge. Left to right, Left 50 with indent 20 gives 70 and with indent -20 gives
        /// 50. Otherwise, Right 500 with indent 20 and width 15 gives 465.
        /// </summary>
        private double GetLeftForBullet(ParagraphLayoutBox paragraphBox, double bulletWidth)
        {
            //if left to right
            if (paragraphBox.AssociatedParagraph.FlowDirection == System.Windows.FlowDirection.LeftToRight)
            {
                return paragraphBox.ControlBoundingRectangle.Left + Math.Max(0d, paragraphBox.AssociatedParagraph.FirstLineIndent);
            }

            return paragraphBox.ControlBoundingRectangle.Right - Math.Max(0d, paragraphBox.AssociatedParagraph.FirstLineIndent) - bulletWidth;
        }

        /// <summary>
        /// Called by <see cref="Telerik.Windows.Documents.UI.Layers.UILayerUpdateContext" /> when the UIControl viewport changes.
        /// </summary>
        /// <param name="context">The context</param>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            // Only the first box of a paragraph gets a bullet, so a paragraph split into several
            // boxes shows it once.
            foreach (ParagraphLayoutBox paragraphBox in context.GetVisibleLayoutBoxes<ParagraphLayoutBox>())
            {
                if (paragraphBox.IsFirstBox && paragraphBox.AssociatedParagraph.IsInList)
                {
                    this.CreateNewBullet(paragraphBox, context);
                }
            }
        }
    }
}
