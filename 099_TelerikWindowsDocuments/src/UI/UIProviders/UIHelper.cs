/*
 * Builds the visual pieces that draw laid-out document content: text blocks and runs for spans,
 * formatting symbols, tab leaders and gap-filling spaces. It also provides placement rectangles,
 * hyperlink color overrides and wrapped tooltip text. Every factory takes its element from the
 * context's UI registry and fills font, color and text from the span or the layout box. Text
 * blocks are placed at the box's control rectangle minus the context's view offset, so positions
 * are relative to the visible area. Span styling goes through GetSpanUIProperties, which layers
 * track-changes formatting over a span inside an insert or delete revision. A static constructor
 * measures a space once so that space runs can later be sized to any gap width.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Core.TextMeasurer;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.TextBlocks;
using RadTextMeasurer = Telerik.Windows.Documents.Layout.RadTextMeasurer;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    internal static class UIHelper
    {
        public static readonly Size TabTextBlockSize = new Size(16, 18);

        private static readonly FontFamily TabFont = new FontFamily("Arial");
        private static readonly double TabFontSize = 16;

        private static readonly FontFamily SpaceFont = new FontFamily("Arial");
        /// <summary>
        /// Font size per unit of space width for SpaceFont, set once by the static constructor;
        /// multiplying a gap width by it gives the font size at which one space spans that gap.
        /// </summary>
        private static readonly double SpaceFactor;

        internal static readonly string SpaceChar = " ";
        private static readonly string SpaceVisualChar = "∙";

        /// <summary>
        /// Tooltip wrapping limits: the number of characters per output line and the number of
        /// lines emitted before the text is cut with the ellipsis marker.
        /// </summary>
        private static readonly int ToolTipMaxRowLength = 96;
        private static readonly int ToolTipMaxRows = 10;
        private static readonly string ToolTipLinesSeparator = " ";
        private static readonly string ToolTipEndOfMessageWhenCutted = "...";

        /// <summary>
        /// Measures one space at size 100, because width scales with font size. For example, if
        /// that space measured 28 wide, SpaceFactor would be about 3.57, and a 10-unit gap would
        /// get a font size of about 35.7.
        /// </summary>
        static UIHelper()
        {
            double measuredFontSize = 100;
            BoxMeasurementInfo spaceMeasurement = RadTextMeasurer.Measure(SpaceChar, new Span(SpaceChar) { FontSize = measuredFontSize, FontFamily = SpaceFont }, SubStringPosition.None);
            SpaceFactor = measuredFontSize / spaceMeasurement.Size.Width;
        }

        /// <summary>
        /// Returns a registry-made text block styled by ApplySpanStyle and placed at the span box's
        /// control position minus the view offset.
        /// </summary>
        public static IRadTextBlock CreateTextBlock(SpanLayoutBox spanBox, UILayerUpdateContext context)
        {
            IRadTextBlock textBlock = context.UIRegistry.CreateTextBlock();
            Span span = spanBox.AssociatedSpan;

            ApplySpanStyle(textBlock, span, spanBox, context);

            SetTextBlockPosition(textBlock, spanBox.ControlBoundingRectangle.X - context.ViewOffset.X, spanBox.ControlBoundingRectangle.Y - context.ViewOffset.Y);

            return textBlock;
        }

        /// <summary>
        /// Create a new <see cref="SpanProperties"/> object containing all actual properties for the specified <see cref="Span"/> in the provided context.
        /// </summary>
        /// <param name="context">The update context for which the properties are visualized.</param>
        /// <param name="span">The specified span.</param>
        /// <returns>A copy of all actual span properties.</returns>
        public static SpanProperties GetSpanUIProperties(UILayerUpdateContext context, Span span)
        {
            SpanProperties actualProperties = span.SpanProperties;

            // Without a context, a rich text box owner or a surrounding revision, the span's own
            // properties object is returned, not a copy.
            if (context == null)
            {
                return actualProperties;
            }

            RadRichTextBox editor = context.Presenter.Owner as RadRichTextBox;
            if (editor == null)
            {
                return actualProperties;
            }

            // Looks up the revision range start that contains the span; track-changes properties
            // are applied only when one is found.
            var rangeStart = editor.Document.GetCurrentRevisionRangeInBlockContainer<RevisionRangeStart>(span, false);
            if (rangeStart != null)
            {
                // Non-default values are copied onto properties owned by a throwaway span, so the
                // track-changes options change this copy and never the document's span. A range
                // start that is neither an insert nor a delete still yields the unchanged copy.
                var tempSpan = new Span();
                var newProperties = new SpanProperties(tempSpan);
                newProperties.CopyAllPropertiesFrom(actualProperties, valueSource => valueSource != RadValueSource.Default, null);
                if (rangeStart is InsertRangeStart)
                {
                    string author = (rangeStart as InsertRangeStart).RevisionInfo.Author;
                    editor.TrackChangesOptions.SetInsertedTextProperties(author, newProperties);
                }
                else if (rangeStart is DeleteRangeStart)
                {
                    string author = (rangeStart as DeleteRangeStart).RevisionInfo.Author;
                    editor.TrackChangesOptions.SetDeletedTextProperties(author, newProperties);
                }

                actualProperties = newProperties;
            }

            return actualProperties;
        }

        /// <summary>
        /// Clears existing inlines so a reused block starts empty, then sets font, color and text
        /// from the revision-aware properties. Font size alone comes from the span's
        /// CalculateFinalFontSize, and width and height are fixed to the box's control rectangle.
        /// </summary>
        public static void ApplySpanStyle(IRadTextBlock textBlock, Span span, SpanLayoutBox spanBox, UILayerUpdateContext context)
        {
            SpanProperties actualProperties = GetSpanUIProperties(context, span);
            textBlock.ClearInlines();

            textBlock.FontFamily = actualProperties.FontFamily;
            textBlock.FontSize = span.CalculateFinalFontSize();
            textBlock.FontWeight = actualProperties.FontWeight;
            textBlock.FontStyle = actualProperties.FontStyle;
            textBlock.FlowDirection = actualProperties.FlowDirection;
            textBlock.ForegroundColor = actualProperties.ForeColor;
            textBlock.Text = spanBox.Text;

            RectangleF size = spanBox.ControlBoundingRectangle;
            textBlock.Width = size.Width;
            textBlock.Height = size.Height;
        }

        /// <summary>
        /// Builds a text block for a visible formatting symbol. Tabs use the fixed tab font and are
        /// mirrored in right-to-left paragraphs; breaks get break text and the break font;
        /// paragraph ends take the paragraph symbol properties; other symbols use the span's own
        /// font. A space symbol shows SpaceVisualChar instead of its text.
        /// </summary>
        public static IRadTextBlock CreateFormattingSymbolTextBlock(FormattingSymbolLayoutBox symbolBox, UILayerUpdateContext context)
        {
            IRadTextBlock textBlock = context.UIRegistry.CreateTextBlock();
            Span span = symbolBox.AssociatedSpan;
            textBlock.ClearInlines();
            textBlock.FlowDirection = span.FlowDirection;
            textBlock.ForegroundColor = span.ForeColor;
            textBlock.Text = symbolBox.FormattingSymbol == FormattingSymbols.Space ? SpaceVisualChar : symbolBox.Text;

            // NaN lets the block size itself to its text instead of to the box rectangle.
            textBlock.Width = double.NaN;
            textBlock.Height = double.NaN;

            if (symbolBox.FormattingSymbol == FormattingSymbols.Tab)
            {
                textBlock.FontFamily = TabFont;
                textBlock.FontSize = TabFontSize;
                textBlock.FontWeight = FontWeights.Normal;
                textBlock.FontStyle = FontStyles.Normal;
                if ((symbolBox.AssociatedSpan.Parent as Paragraph).FlowDirection == FlowDirection.RightToLeft)
                {
                    // Flips the tab glyph horizontally about its horizontal center, with the
                    // origin at half width, so it points the other way in right-to-left
                    // paragraphs.
                    textBlock.GetUIElement().RenderTransformOrigin = new Point(0.5, 0);

                    textBlock.GetUIElement().RenderTransform = new ScaleTransform()
                    {
                        ScaleX = -1
                    };
                }
            }
            else
            {
                textBlock.FontFamily = symbolBox.FormattingSymbol == FormattingSymbols.Tab ? TabFont : span.FontFamily;
                textBlock.FontSize = symbolBox.FormattingSymbol == FormattingSymbols.Tab ? TabFontSize : span.CalculateFinalFontSize();
                textBlock.FontWeight = span.FontWeight;
                textBlock.FontStyle = span.FontStyle;
                if (symbolBox.IsSectionBreak || symbolBox.IsPageBreak || symbolBox.IsColumnBreak)
                {
                    SetupBreakTextBlock(symbolBox, textBlock);
                }
                else if (symbolBox.IsParagraphEnd)
                {
                    // Paragraph-mark styling is built in three layers: all symbol properties, then
                    // the style's non-default values, then the symbol's local values again so that
                    // they win over the style.
                    Paragraph paragraph = span.Parent as Paragraph;
                    SpanProperties properties = paragraph.ParagraphProperties.ParagraphSymbolProperties;
                    var symbolSpan = new Span();
                    var newProperties = new SpanProperties(symbolSpan);
                    newProperties.CopyAllPropertiesFrom(properties, null, null);
                    if (properties.Style != null)
                    {
                        newProperties.CopyAllPropertiesFrom(properties.Style.SpanProperties, valueSource => valueSource != RadValueSource.Default, null);
                    }

                    newProperties.CopyAllPropertiesFrom(properties, valueSource => valueSource == RadValueSource.Local, null);

                    textBlock.FontFamily = newProperties.FontFamily;
                    textBlock.FontWeight = newProperties.FontWeight;
                    textBlock.FontStyle = newProperties.FontStyle;
                    textBlock.ForegroundColor = newProperties.ForeColor;

                    // A temporary span carries only the size and baseline alignment, so
                    // CalculateFinalFontSize works from the symbol's values rather than the owning
                    // span's.
                    var tmpSpan = new Span();
                    tmpSpan.FontSize = newProperties.FontSize;
                    tmpSpan.BaselineAlignment = newProperties.BaselineAlignment;

                    textBlock.FontSize = tmpSpan.CalculateFinalFontSize();
                }
            }

            SetTextBlockPosition(textBlock, symbolBox.ControlBoundingRectangle.X - context.ViewOffset.X, symbolBox.ControlBoundingRectangle.Y - context.ViewOffset.Y);

            return textBlock;
        }

        /// <summary>
        /// Break markers ignore the span's formatting and always use the document's default break
        /// font in normal weight and style.
        /// </summary>
        private static void SetupBreakTextBlock(FormattingSymbolLayoutBox symbolBox, IRadTextBlock textBlock)
        {
            textBlock.Text = BreaksUIHelper.GetBreakText(symbolBox);

            textBlock.FontFamily = RadDocument.DefaultBreakFontFamily;
            textBlock.FontSize = RadDocument.DefaultBreakFontSize;
            textBlock.FontWeight = FontWeights.Normal;
            textBlock.FontStyle = FontStyles.Normal;
        }

        /// <summary>
        /// Creates a transparent, left-to-right single-space run from the space pool. Its font
        /// size, gapWidth times SpaceFactor, makes the space about gapWidth wide.
        /// </summary>
        public static IRadRun CreateSpaceRun(float gapWidth, UILayerUpdateContext context)
        {
            IRadRun run = context.UIRegistry.CreateRun(ObjectPool.PoolId.SpaceRunPool);
            run.Text = SpaceChar;
            run.FontFamily = SpaceFont;
            run.FontSize = gapWidth * SpaceFactor;
            run.FlowDirection = FlowDirection.LeftToRight;
            run.FontWeight = FontWeights.Normal;
            run.FontStyle = FontStyles.Normal;
            run.ForegroundColor = Colors.Transparent;
            return run;
        }

        /// <summary>
        /// Fills a tab's width with repeated leader characters. The count is the box's desired
        /// width divided by the measured leader width, truncated; a 100-wide tab with a 6-wide dot
        /// gets 16 dots. A tab with no leader gets empty text.
        /// </summary>
        public static IRadTextBlock CreateTabRun(FormattingSymbolLayoutBox formattingSymbolLayoutBox, UILayerUpdateContext context)
        {
            IRadTextBlock textBlock = context.UIRegistry.CreateTextBlock();

            textBlock.Width = double.NaN;

            Span span = formattingSymbolLayoutBox.AssociatedSpan;

            string leaderSymbol = GetLeaderSymbol(formattingSymbolLayoutBox.TabStop.TabStopLeader);
            BoxMeasurementInfo boxMeasurementSize = RadTextMeasurer.Measure(leaderSymbol, span.FontSize, span.FontFamily, span.FontWeight, span.FontStyle);
            StringBuilder tabText = new StringBuilder("");
            if (leaderSymbol != string.Empty)
            {
                int leaderSymbolsLength = (int)(formattingSymbolLayoutBox.DesiredSize.Width / boxMeasurementSize.Size.Width);
                for (int i = 0; i < leaderSymbolsLength; i++)
                {
                    tabText.Append(leaderSymbol);
                }
            }

            textBlock.Text = tabText.ToString();

            textBlock.FontFamily = span.FontFamily;
            textBlock.FontSize = span.CalculateFinalFontSize();
            textBlock.FontWeight = span.FontWeight;
            textBlock.FontStyle = span.FontStyle;
            // Decimal tabs are forced left to right regardless of the span's direction.
            textBlock.FlowDirection = formattingSymbolLayoutBox.IsDecimal ? FlowDirection.LeftToRight : span.FlowDirection;
            textBlock.ForegroundColor = span.ForeColor;

            return textBlock;
        }

        /// <summary>
        /// Maps a leader kind to its repeated character. Any other value, including no leader,
        /// gives an empty string, which CreateTabRun turns into empty text.
        /// </summary>
        private static string GetLeaderSymbol(TabStopLeader tabStopLeader)
        {
            switch (tabStopLeader)
            {
                case TabStopLeader.Dot:
                    return ".";
                case TabStopLeader.Hyphen:
                    return "-";
                case TabStopLeader.MiddleDot:
                    return "∙";
                case TabStopLeader.Underscore:
                    return "_";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Creates a new <see cref="IRadRun"/> representing the specified <see cref="SpanLayoutBox"/> in the provided context.
        /// </summary>
        /// <param name="spanBox">The specified <see cref="SpanLayoutBox"/>.</param>
        /// <param name="context">The context in which the <see cref="IRadRun"/> is created.</param>
        /// <returns>The created <see cref="IRadRun"/>.</returns>
        public static IRadRun CreateRun(SpanLayoutBox spanBox, UILayerUpdateContext context)
        {
            IRadRun run = context.UIRegistry.CreateRun(ObjectPool.PoolId.RunPool);
            Span span = spanBox.AssociatedSpan;
            // Font size is computed from the span itself, while family, weight, style and color
            // come from the revision-aware properties.
            double fontSize = span.CalculateFinalFontSize();

            SpanProperties actualProperties = GetSpanUIProperties(context, span);
            run.Text = spanBox.Text;
            run.FontFamily = actualProperties.FontFamily;
            run.FontSize = fontSize;
            run.FontWeight = actualProperties.FontWeight;
            run.FontStyle = actualProperties.FontStyle;
            run.FlowDirection = spanBox.IsDecimal ? FlowDirection.LeftToRight : span.FlowDirection;
            run.ForegroundColor = actualProperties.ForeColor;

            return run;
        }

        /// <summary>
        /// Returns the box's control rectangle. For inline images it is narrowed to the image's own
        /// size, centered in the box: a 100 by 50 box holding an 80 by 40 image gives offsets of 10
        /// and 5. Floating blocks are resolved recursively to their content box, replacing the
        /// earlier result.
        /// </summary>
        public static Rect GetUIElementRectangle(LayoutBox box)
        {
            Rect rect = box.ControlBoundingRectangle.ToRect();

            ImageLayoutBox imageBox = box as ImageLayoutBox;
            if (imageBox != null)
            {
                Size size = imageBox.AssociatedInlineImage.Size;
                double xOffset = (rect.Width - size.Width) / 2;
                double yOffset = (rect.Height - size.Height) / 2;
                rect = new Rect(rect.X + xOffset, rect.Y + yOffset, size.Width, size.Height);
            }

            FloatingBlockLayoutBox floatingBox = box as FloatingBlockLayoutBox;
            if (floatingBox != null)
            {
                rect = GetUIElementRectangle(floatingBox.ContentBox);
            }
            return rect;
        }

        /// <summary>
        /// Acts only when the span's fore color comes from a style. It uses the paragraph style's
        /// fore color if there is one, otherwise the property's default value; other value sources
        /// are left untouched.
        /// </summary>
        internal static void OverrideHyperlinkStyle(Span span, IRadTextBlock textBlock)
        {
            if (span.GetPropertyValueSource(Span.ForeColorProperty) == RadValueSource.Style)
            {
                Color? foreColor = null;
                Paragraph paragraph = span.Parent as Paragraph;
                if (paragraph != null && paragraph.Style != null)
                {
                    foreColor = paragraph.Style.GetPropertyValue(Span.ForeColorProperty, null) as Color?;
                }

                if (!foreColor.HasValue)
                {
                    foreColor = Span.ForeColorProperty.DefaultValue;
                }

                if (foreColor.HasValue)
                {
                    textBlock.ForegroundColor = foreColor.Value;
                }
            }
        }

        /// <summary>
        /// True only for spans with the hyperlink style that lie inside a table of contents field.
        /// </summary>
        internal static bool ShouldOverrideHyperlinkStyle(Span span)
        {
            if (span.StyleName != RadDocumentDefaultStyles.HyperlinkStyleName)
            {
                return false;
            }

            return TableOfContentsField.IsInsideToc(span, false);
        }

        /// <summary>
        /// Positions a plain UI element on its parent canvas; callers pass coordinates already
        /// adjusted for the view offset.
        /// </summary>
        internal static void SetCanvasPosition(UIElement element, double left, double top)
        {
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
        }

        internal static void SetTextBlockPosition(IRadTextBlock textBlock, double left, double top)
        {
            textBlock.Left = left;
            textBlock.Top = top;
        }

        /// <summary>
        /// Wraps tooltip text into lines of at most 96 characters. Source lines are joined into one
        /// buffer with a space after each, so original breaks become spaces, and each full
        /// 96-character chunk is emitted as its own line. A single 200-character message fills the
        /// buffer with 201 characters and gives lines of 96, 96 and 9. An empty message yields one
        /// space followed by a line break.
        /// </summary>
        internal static string WrapToolTipMessage(string message)
        {
            string[] messageRows = message.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            StringBuilder returnValue = new StringBuilder();
            StringBuilder tempRow = new StringBuilder();
            int currentRowIndex = 0;
            foreach (string row in messageRows)
            {
                tempRow.Append(row);
                tempRow.Append(ToolTipLinesSeparator);
                while (tempRow.Length > ToolTipMaxRowLength)
                {
                    returnValue.AppendLine(tempRow.ToString().Substring(0, ToolTipMaxRowLength));
                    tempRow.Remove(0, ToolTipMaxRowLength);
                    currentRowIndex++;
                    // On the eleventh emitted line, the last six characters of the output,
                    // including its trailing line break, are replaced with the ellipsis, and the
                    // rest of the message is dropped.
                    if (currentRowIndex > ToolTipMaxRows)
                    {
                        returnValue.Remove(returnValue.Length - 6, 6);
                        returnValue.Append(ToolTipEndOfMessageWhenCutted);
                        return returnValue.ToString();
                    }
                }
            }

            // The remainder, which is shorter than the limit, becomes the final line.
            returnValue.AppendLine(tempRow.ToString());
            return returnValue.ToString();
        }
    }
}
