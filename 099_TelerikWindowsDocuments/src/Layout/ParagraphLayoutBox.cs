/*
 * Lays out one paragraph, or one fragment of it, in two passes. Measure walks the inline child
 * boxes and gathers each word with the boxes glued to it into a group. It places each group on the
 * current line or breaks the line, taking into account available width, tab stops, floating
 * blocks, page and column breaks, and the no-break-before, no-break-after and overflow character
 * rules. Each placed box gets a ParagraphLineInfo and a ParagraphLineSegmentInfo, and Arrange
 * relies on these. Arrange then walks the children in order and positions each box by alignment,
 * justification spacing, baselines and flow direction. Measure must therefore run before Arrange.
 * Content creation splits span text into word boxes and starts a new paragraph box at each "\r\n"
 * word.
 */
namespace Telerik.Windows.Documents.Layout
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Documents.Cache;
    using Telerik.Windows.Documents.Core.TextMeasurer;
    using Telerik.Windows.Documents.DocumentStructure;
    using Telerik.Windows.Documents.Lists;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;
    using Telerik.Windows.Documents.Utils;

    /// <summary>
    /// Represents a layout box that stands for a <see cref="Paragraph"/> document element.
    /// </summary>
    public class ParagraphLayoutBox : LayoutBox
    {
        /// <summary>
        /// Width given to a tab before its real width is known, and the lower bound for Right,
        /// Center and Decimal tab widths, so such tabs keep a positive width.
        /// </summary>
        private const float MinTabWidth = 1e-9f;
        /// <summary>
        /// Holds one entry per non-empty line produced by the last measure. It is cleared at the
        /// start of every MeasureOverride and filled as lines are completed.
        /// </summary>
        private readonly List<ParagraphLineInfo> lineInfos = new List<ParagraphLineInfo>();

        /// <summary>
        /// Stays false until MeasureOverride has run MergeLongWords on the document collection.
        /// InvalidateLongWordsFragmentation sets it back to false, which forces the next measure to
        /// merge again.
        /// </summary>
        private bool isLongWordsFragmentationValid;
        /// <summary>
        /// Created again on every measure for the root document and this paragraph. It answers
        /// whether a group of boxes starts or ends with a character that the line breaking rules
        /// keep attached to its neighbour.
        /// </summary>
        private LineBreakRuleCalculator lineBreakRuleCalculator;
        /// <summary>
        /// Caches the floating block and footnote marker children of this box. OnInvalidateMeasure
        /// clears it, so the lists are rebuilt after the content changes.
        /// </summary>
        private readonly ParagraphBoxChildrenCache cache;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphLayoutBox"/> class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        /// <param name="collection">The collection.</param>
        /// <param name="isFragment">if set to <c>true</c> the paragraph is fragment.</param>
        public ParagraphLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool isFragment)
            : base(associatedDocumentElement, collection, isFragment)
        {
            // The cache keeps a reference to this box and reads its children on demand.
            this.cache = new ParagraphBoxChildrenCache(this);
            this.TreeLevel = 5;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphLayoutBox"/> class.
        /// </summary>
        /// <param name="associatedDocumentElement">The associated document element.</param>
        /// <param name="collection">The collection.</param>
        public ParagraphLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : this(associatedDocumentElement, collection, false)
        {
        }

        /// <summary>
        /// Gets the number of lines in the paragraph.
        /// </summary>
        public int LineCount { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this layout box has a visualized representation.
        /// </summary>
        /// <value>
        /// <c>True</c> if the layout box has a visualized representation, otherwise <c>false</c>.
        /// </value>
        public override bool HasVisualRepresentation
        {
            get
            {
                // A paragraph whose background colour is fully transparent (alpha 0) has nothing
                // to draw of its own, so any nonzero alpha makes it visual.
                return !(this.AssociatedParagraph.Background.A == 0);
            }
        }

        /// <summary>
        /// Stored on the Paragraph rather than on the box, so every fragment of the same paragraph
        /// reads the same value. MeasureOverride writes it only from the first box, and
        /// ShouldMergeLongWords and SetArrangeDeltas compare against it.
        /// </summary>
        private SizeF PreviousMeasureSize
        {
            get
            {
                return this.AssociatedParagraph.PreviousMeasureSize;
            }
            set
            {
                this.AssociatedParagraph.PreviousMeasureSize = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this layout box can create layout boxes from content.
        /// </summary>
        /// <value>
        /// <c>True</c> if layout box can create layout boxes from content, otherwise <c>false</c>.
        /// </value>
        protected override bool CanCreateLayoutBoxesFromContent
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the associated paragraph.
        /// </summary>
        public Paragraph AssociatedParagraph
        {
            get
            {
                return (Paragraph)this.AssociatedDocumentElement;
            }
        }

        /// <summary>
        /// Set by ParagraphSpacingsCalculator at the start of each measure. Measure starts CurrentY
        /// at this value, and Arrange starts its first line at the same offset.
        /// </summary>
        internal float ActualSpacingBefore { get; set; }

        /// <summary>
        /// Added below the last line at the end of measure. Measure sets it to 0 whenever the
        /// paragraph has to be cut into a new fragment.
        /// </summary>
        internal float ActualSpacingAfter { get; set; }

        /// <summary>
        /// True when the parent reported at least one floating block rectangle that affects this
        /// paragraph during the last measure.
        /// </summary>
        internal bool IsLayoutAffectedByFloatingBlocks { get; private set; }

        /// <summary>
        /// Copied from the measure context at the end of MeasureOverride. It is true when the last
        /// placed box was the paragraph mark that directly follows a page break.
        /// </summary>
        internal bool EndsWithPageBreakAndEnter { get; set; }

        internal bool EndsWithColumnBreak { get; set; }

        internal bool EndsWithPageBreak { get; set; }

        /// <summary>
        /// Running vertical offset during measure. It starts at ActualSpacingBefore and grows by
        /// each completed line's height, by any jump below floating blocks, and finally by
        /// ActualSpacingAfter.
        /// </summary>
        internal float CurrentY
        {
            get
            {
                return this.currentY;
            }
            set
            {
                this.currentY = value;
            }
        }

        internal IEnumerable<ParagraphLineInfo> LineInfos
        {
            get
            {
                return this.lineInfos;
            }
        }

        /// <summary>
        /// Creates a new fragment of the associated layout element.
        /// </summary>
        /// <returns>
        /// A <see cref="LayoutElement"/>.
        /// </returns>
        public override LayoutElement CreateLayoutElement()
        {
            // A fragment shares the paragraph and the collection with this box. Passing isFragment
            // true stops it from creating layout boxes from content again in MeasureOverride.
            return new ParagraphLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, true);
        }

        /// <summary>
        /// Invalidates the long words fragmentation for the current paragraph.
        /// </summary>
        public void InvalidateLongWordsFragmentation()
        {
            // The flag is only read at the next measure, so this has no effect until the paragraph
            // is measured again.
            this.isLongWordsFragmentationValid = false;
        }

        /// <summary>
        /// Decides whether long words must be merged again before this measure. It returns true
        /// when fragmentation was invalidated or has never run. It returns false when no previous
        /// size has been stored yet. Otherwise it returns true only if the width changed. Example:
        /// previous width 400 and available width 300 gives true, while 400 and 400 gives false.
        /// </summary>
        private bool ShouldMergeLongWords(SizeF availableSize)
        {
            if (!this.isLongWordsFragmentationValid)
            {
                // InvalidateLongWordsFragmentation method was invoked or the DocumentCollection MergeLongWords was not updated
                return true;
            }

            SizeF previousSize = this.PreviousMeasureSize;
            if (previousSize.Equals(SizeF.Empty))
            {
                // Not initialized
                return false;
            }

            // Word fragments were cut to fit the old width, so a different width needs the
            // fragments merged and cut again.
            if (this.PreviousMeasureSize.Width != availableSize.Width)
            {
                // Measured with different width
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the size that line breaking uses for one inline box. A span contributes only its
        /// text size. A tab is reset to the tiny MinTabWidth placeholder, because its real width
        /// depends on the tab stop and on what follows it, and CalculateFinalTabStopWidth sets that
        /// width later. Any other inline box uses its full DesiredSize.
        /// </summary>
        private SizeF GetInlineBoxDesiredSize(InlineLayoutBox inlineBox, float currentX)
        {
            if (inlineBox is SpanLayoutBox)
            {
                SizeF size = ((SpanLayoutBox)inlineBox).DesiredTextSize;
                FormattingSymbolLayoutBox symbolBox = inlineBox as FormattingSymbolLayoutBox;
                if (symbolBox != null && symbolBox.FormattingSymbol == FormattingSymbols.Tab)
                {
                    float tabWidth = MinTabWidth;
                    symbolBox.SetExplicitDesiredWidth(tabWidth);

                    return new SizeF(tabWidth, size.Height);
                }

                return size;
            }

            return inlineBox.DesiredSize;
        }

        /// <summary>
        /// Builds the unit that line breaking treats as unbreakable and returns its summed width
        /// and tallest height. A span that is neither a single symbol nor a formatting symbol pulls
        /// in its following siblings as long as each is a multi-symbol span or an annotation
        /// marker, and is not a formatting symbol or a floating block. Example: spans "Hel" (20
        /// wide) and "lo" (12 wide) followed by a marker (0 wide) form one group 32 wide.
        /// </summary>
        private SizeF GetCurrentGroupSize(InlineLayoutBox currentInlineBox, LinkedList<InlineLayoutBox> currentGroupInlines, SizeF measureSize, float currentX)
        {
            SizeF currentInlineSize = this.GetInlineBoxDesiredSize(currentInlineBox, currentX);
            float width = currentInlineSize.Width;
            float height = currentInlineSize.Height;
            // The list is reused across calls, so it is emptied first. The caller then reads the
            // group's boxes from it.
            currentGroupInlines.Clear();
            currentGroupInlines.AddLast(currentInlineBox);
            SpanLayoutBox spanBox = currentInlineBox as SpanLayoutBox;
            if (spanBox != null && !spanBox.IsSingleSymbolBox && !spanBox.IsFormattingSymbol)
            {
                InlineLayoutBox nextInlineBox = DocumentStructureCollection.GetNextSibling(spanBox) as InlineLayoutBox;
                SpanLayoutBox nextSpanBox = nextInlineBox as SpanLayoutBox;
                while (nextInlineBox != null &&
                    !nextInlineBox.IsFormattingSymbol &&
                    !(nextInlineBox is FloatingBlockLayoutBox) && 
                    ((nextSpanBox != null && !nextSpanBox.IsSingleSymbolBox) || nextInlineBox is AnnotationMarkerLayoutBox))
                {
                    // Later siblings may not have been measured in this pass yet, so each one is
                    // parented and measured before its size is read.
                    nextInlineBox.SetParent(this);
                    nextInlineBox.Measure(measureSize);
                    SizeF nextInlineBoxSize = this.GetInlineBoxDesiredSize(nextInlineBox, currentX);
                    width += nextInlineBoxSize.Width;
                    height = Math.Max(height, nextInlineBoxSize.Height);
                    currentGroupInlines.AddLast(nextInlineBox);
                    nextInlineBox = DocumentStructureCollection.GetNextSibling(nextInlineBox) as InlineLayoutBox;
                    nextSpanBox = nextInlineBox as SpanLayoutBox;
                }
            }

            return new SizeF(width, height);
        }

        /// <summary>
        /// Assumes every box that reports IsFormattingSymbol is a FormattingSymbolLayoutBox, as the
        /// cast requires.
        /// </summary>
        private static bool IsTab(InlineLayoutBox inlineBox)
        {
            return inlineBox.IsFormattingSymbol &&
                   ((FormattingSymbolLayoutBox)inlineBox).FormattingSymbol == FormattingSymbols.Tab;
        }

        private static bool IsEnter(InlineLayoutBox inlineBox)
        {
            return inlineBox.IsFormattingSymbol &&
                   ((FormattingSymbolLayoutBox)inlineBox).FormattingSymbol == FormattingSymbols.Enter;
        }

        /// <summary>
        /// Fixes the width of the pending tab once the boxes that follow it on the line are known.
        /// lastTabStopOffset is the distance from the tab's own position, with the paragraph's left
        /// margin added, to its tab stop. Example: tab at X 50, LeftMargin 0, Right stop at 200,
        /// following boxes 60 wide: offset 150, tab width 90, so the text ends at the stop. A
        /// Center stop gives 150 - 30 = 120. A Left stop uses the offset as it is.
        /// </summary>
        private void CalculateFinalTabStopWidth(InlineLayoutBox lastTab, TabStopLayoutInfo lastTabLayoutInfo, List<InlineLayoutBox> boxesInLineAfterLastTab, float lastTabCurrentX, float lineAvailableWidth, ref float currentX, bool isLineEnd = false)
        {
            if (lastTab == null)
            {
                return;
            }

            float marginOffset = lastTabCurrentX + this.AssociatedParagraph.LeftMargin;
            float lastTabStopOffset = (float)lastTabLayoutInfo.TabStop.Position - (float)marginOffset;
            float tabWidth = MinTabWidth;
            // At a line end, trailing boxes with no width at the end of a line are left out, so
            // they do not push right and center aligned text away from the stop.
            float packedInlineBoxesWidth = this.CalculateBoxesWidth(boxesInLineAfterLastTab, isLineEnd);
            switch (lastTabLayoutInfo.TabStop.TabStopType)
            {
                case Model.TabStopType.Left:
                    tabWidth = lastTabStopOffset;
                    break;
                case Model.TabStopType.Right:
                    tabWidth = Math.Max(MinTabWidth, lastTabStopOffset - packedInlineBoxesWidth);
                    break;
                case Model.TabStopType.Decimal:
                    // Decimal stops align the text so that the end of the whole-number part sits
                    // at the stop. Boxes before the number count with their full width. Inside the
                    // span holding the number, only the measured prefix up to the first character
                    // that ends the whole part is added. Example: text "1,234.5" with "1,234"
                    // measuring 30 and an offset of 150 gives a tab width of 120.
                    bool isDecimalByTextReached = false;
                    bool isWholePartComputed = false;

                    float decimalOffset = 0;

                    foreach (InlineLayoutBox box in boxesInLineAfterLastTab)
                    {
                        SpanLayoutBox span = box as SpanLayoutBox;

                        if (span != null)
                        {
                            for (int i = 0; i < span.Text.Length; i++)
                            {
                                char spanChar = span.Text[i];

                                // Digits and culture group separators belong to the whole part.
                                // The first other character after them, or a decimal separator,
                                // ends it.
                                if (char.IsDigit(spanChar) || NumberSeparatorHelper.CharacterIsGroupSeparator(spanChar))
                                {
                                    isWholePartComputed = true;
                                }
                                else if (isWholePartComputed || NumberSeparatorHelper.CharacterIsDecimalSeparator(spanChar))
                                {
                                    // The prefix is measured with the span's own formatting so
                                    // that its width matches the rendered text.
                                    string wholePartText = box.Text.Substring(0, i);
                                    if (!string.IsNullOrEmpty(wholePartText))
                                    {
                                        decimalOffset += RadTextMeasurer.Measure(wholePartText, span.AssociatedSpan).Size.Width;
                                    }

                                    isDecimalByTextReached = true;
                                    break;
                                }
                            }
                        }
                        else if (isWholePartComputed)
                        {
                            // A box that is not a span and follows digits ends the number, so the
                            // remaining boxes do not move the alignment point.
                            break;
                        }
                        
                        // If the scan has not yet reached the end of the whole part in this box,
                        // the whole box lies before the alignment point.
                        if (!isDecimalByTextReached)
                        {
                            decimalOffset += this.GetInlineBoxDesiredSize(box, -1).Width;
                        }
                    }

                    tabWidth = Math.Max(MinTabWidth, lastTabStopOffset - decimalOffset);
                    break;
                case Model.TabStopType.Center:
                    tabWidth = Math.Max(MinTabWidth, lastTabStopOffset - packedInlineBoxesWidth / 2);
                    break;
            }

            // At the end of a line the tab shrinks so that it and the boxes after it do not run
            // past the line width. Example: line width 300, tab at X 200, following boxes 80 wide,
            // computed tab width 40: diff is -20, so the tab becomes 20 wide.
            if (isLineEnd)
            {
                float diff = lineAvailableWidth - (lastTabCurrentX + packedInlineBoxesWidth + tabWidth);
                if (diff < 0)
                {
                    tabWidth = Math.Max(MinTabWidth, tabWidth + diff);
                }
            }

            ((FormattingSymbolLayoutBox)lastTab).SetExplicitDesiredWidth(tabWidth);

            // A Left tab is finalized right when it is placed, before anything follows it, and the
            // caller then advances X by the tab box's own width. In every other case the following
            // boxes were already passed with the placeholder tab width, so the final width is
            // added to currentX here.
            if (lastTabLayoutInfo.TabStop.TabStopType != TabStopType.Left || boxesInLineAfterLastTab.Count > 0)
            {
                currentX = this.AddXFollowFlowMode(currentX, tabWidth);
            }
        }

        /// <summary>
        /// Method will iterate all the inline boxes in the list and calculate their combined width,
        /// considering the <see cref="LayoutBox.HasWidthAtTheEndOfLine"/> property of each inline box.
        /// </summary>
        /// <param name="inlinesList">List of boxes</param>
        /// <param name="isLineEnd">Specifies if this is the last TabStop in the line</param>
        /// <returns>Sum of boxes width</returns>
        private float CalculateBoxesWidth(List<InlineLayoutBox> inlinesList, bool isLineEnd)
        {
            bool isFirstInlineBoxWidthCounted = false;
            float totalWidth = 0;
            for (int i = inlinesList.Count - 1; i >= 0; i--)
            {
                InlineLayoutBox inlineBox = inlinesList[i];
                if (isLineEnd && !isFirstInlineBoxWidthCounted)
                {
                    if (!inlineBox.HasWidthAtTheEndOfLine)
                    {
                        continue;
                    }

                    isFirstInlineBoxWidthCounted = true;
                }

                totalWidth += this.GetInlineBoxDesiredSize(inlineBox, -1).Width;
            }

            return totalWidth;
        }

        private void AddLineInfoIfIsNotEmpty(ParagraphLineInfo lineInfo)
        {
            // empty paragraph info means that the paragraph has no inlines
            if (lineInfo.FirstInlineBox != null)
            {
                this.lineInfos.Add(lineInfo);
            }
        }

        /// <summary>
        /// Measures the contents of the current <see cref="ParagraphLayoutBox"/>
        /// under the given constraints and returns the desired size of the paragraph when laid out.
        /// </summary>
        /// <param name="availableSize">The available size for the content of the paragraph.</param>
        /// <returns>
        /// Desired size of the paragraph.
        /// </returns>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            // Line infos are rebuilt from scratch each time, because any change in width or
            // content can move every line break.
            this.lineInfos.Clear();
            SizeF originalAvailableSize = availableSize;
            // The start X of a line before indents: 0 for left-to-right, or the full original
            // width for right-to-left, where X counts down toward 0. It uses the width from before
            // the clamp to at least 1 below.
            Func<float> GetCurrentXDefaultValue = () =>
            {
                float add = this.GetInitialX(originalAvailableSize.Width);
                return add;
            };

            ParagraphLayoutBoxMeasureContext context = new ParagraphLayoutBoxMeasureContext(this);

            // State for the pending tab: the tab box, its tab stop, the X where it was placed, and
            // the boxes placed after it on the same line. CalculateFinalTabStopWidth needs all of
            // these.
            List<InlineLayoutBox> boxesInLineAfterLastTab = new List<InlineLayoutBox>();
            InlineLayoutBox lastTab = null;
            TabStopLayoutInfo lastTabLayoutInfo = null;
            float lastTabCurrentX = GetCurrentXDefaultValue();

            // Called after a pending tab has been finalized, and when a line moves below a
            // floating block, so that no tab carries state into another line.
            Action ResetLastTab = () =>
            {
                lastTab = null;
                lastTabLayoutInfo = null;
                lastTabCurrentX = GetCurrentXDefaultValue();
                boxesInLineAfterLastTab.Clear();
            };

            // Footnote markers registered with the section by a previous measure are removed
            // first. They are registered again as their groups are placed, which avoids
            // duplicates.
            this.UnregisterFootnoteBoxesForParagraph();

            // Keeps at least 1 unit of width, so the fitting and splitting arithmetic works even
            // for a zero or negative width.
            availableSize.Width = Math.Max(availableSize.Width, 1);

            // originalCurrentX keeps this unindented start, and CanFitOnLine measures each line's
            // content from it.
            context.currentX = GetCurrentXDefaultValue();
            float originalCurrentX = context.currentX;

            // The first box of a paragraph starts with the first-line indent, which includes any
            // list marker room. A fragment that continues the paragraph on a new page or column
            // starts with the hanging indent, as every later line does.
            if (this.IsFirstBox)
            {
                if (this.AssociatedParagraph.IsInList)
                {
                    DocumentList list = this.GetRootDocument().ListManager.GetDocumentListById(this.AssociatedParagraph.ListId);
                    if (list != null)
                    {
                        list.shouldParagraphsMeasureBeInvalidated = true;
                    }
                }

                float firstLineIndent = this.GetFirstLineIndent();
                context.currentX = this.AddXFollowFlowMode(context.currentX, firstLineIndent);
            }
            else
            {
                context.currentX = this.AddXFollowFlowMode(context.currentX, (float)this.AssociatedParagraph.HangingIndent);
            }

            this.currentY = 0;

            this.LineCount = 1;

            // Each line info collects the height, baseline, width and word counts of one line. The
            // segment info covers the part of that line between floating blocks, starting at the
            // indented X.
            context.ParagraphLineInfo = new ParagraphLineInfo(this.AssociatedParagraph);

            context.ParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(
                this.AssociatedParagraph,
                context.currentX);

            // Spacing before is applied to CurrentY right away, and MeasureIsOnFirstLine compares
            // against it later.
            ParagraphSpacingsCalculator.SetActualParagraphSpacing(this);
            this.currentY += this.ActualSpacingBefore;

            // Merging must happen before the children are enumerated, because it changes which
            // word fragment boxes exist.
            if (this.ShouldMergeLongWords(availableSize))
            {
                this.DocumentCollection.MergeLongWords(this);
                this.isLongWordsFragmentationValid = true;
            }

            // Fragments are measured with other available sizes, so only the first box records the
            // size that long-word fragmentation was done for.
            if (this.IsFirstBox)
            {
                this.PreviousMeasureSize = availableSize;
            }

            // Calculated desired width for the entire paragraph.
            float outMaxWidth = 0;

            // Everything that follows needs inline children. Only the original box creates them
            // from the paragraph's spans, and it does so once.
            if (this.CanCreateLayoutBoxesFromContent)
            {
                if (!this.IsFragment)
                {
                    if (!this.AreLayoutBoxesCreatedFromContent)
                    {
                        this.CreateLayoutBoxesFromContent();
                    }
                }

                // This box stays on the collection's enumeration stack for the whole line loop.
                // Every break in the loop still reaches the Pop below, because the Pop follows the
                // loop.
                this.DocumentCollection.EnumerationStack.Push(this);

                // A paragraph-end symbol must exist, because the line loop and the
                // end-of-paragraph handling expect a final formatting box.
                this.EnsureParagraphEndsWithFormattingSymbol();
                this.EnsureFirstChildSpanLayoutBoxParent();

                // Line start and end skip leading floating blocks, since those take no room in the
                // line flow.
                context.CurrentInlineBox = DocumentStructureCollection.GetFirstChild(this) as InlineLayoutBox;
                InlineLayoutBox outCurrentInline = context.CurrentInlineBox;
                while (outCurrentInline != null && outCurrentInline is FloatingBlockLayoutBox)
                {
                    outCurrentInline = DocumentStructureCollection.GetNextSibling(outCurrentInline) as InlineLayoutBox;
                }

                context.CurrentLineStartBox = outCurrentInline;
                context.CurrentLineEndBox = outCurrentInline;

                LinkedList<InlineLayoutBox> currentGroupInlines = new LinkedList<InlineLayoutBox>();
                // Justified and distributed paragraphs are the only ones where a single overflow
                // character may hang past the line end.
                bool isJustified = this.AssociatedParagraph.TextAlignment == RadTextAlignment.Justify ||
                    this.AssociatedParagraph.TextAlignment == RadTextAlignment.Distribute;

                context.LineAvailableWidth = availableSize.Width;

                // The rectangles are fixed for this whole measure, and they decide whether groups
                // must move past floating blocks or below them.
                List<RectangleF> floatingRectangles = new List<RectangleF>(this.GetFloatingBoxesRectangles());
                this.IsLayoutAffectedByFloatingBlocks = floatingRectangles.Count > 0;
                // Lazy, so the document structure is only inspected when an Enter follows a page
                // break.
                Lazy<bool> isCurrentParagraphLastInDocument = new Lazy<bool>(this.IsAssociatedParagraphLastInDocument);

                this.lineBreakRuleCalculator = new LineBreakRuleCalculator(this.GetRootDocument(), this.AssociatedParagraph);
                // Each pass handles the group that starts at CurrentInlineBox. A "continue"
                // re-handles the same box after a line break, a shift past a floating block or a
                // rollback for a line breaking rule. The last two statements of the loop move on
                // to the box after the group.
                while (context.CurrentInlineBox != null)
                {
                    // The paragraph mark right after a page break stays on the page-break line,
                    // unless this is the document's last paragraph. In that case the mark is
                    // treated like any other box after a page break.
                    bool isPageBreakAndEnter = context.PreviousIsPageBreak && ParagraphLayoutBox.IsEnter(context.CurrentInlineBox) && !isCurrentParagraphLastInDocument.Value;
                    // A column break, a page break not followed by its Enter, or that Enter itself
                    // ends this fragment. The current box becomes the line start that later code
                    // hands to a new fragment.
                    if (context.PreviousIsFirstEnterAfterPageBreak || 
                        (context.PreviousIsPageBreak && !isPageBreakAndEnter) || 
                        context.PreviousIsColumnBreak)
                    {
                        context.CurrentLineStartBox = context.CurrentInlineBox;
                        break;
                    }

                    // Boxes are measured with the largest document size so they report their
                    // natural size. Wrapping is decided here, not by the boxes.
                    SizeF measureSize = Telerik.Windows.Documents.Model.RadDocument.MAX_DOCUMENT_SIZE;
                    context.CurrentInlineBox.SetParent(this);
                    // A floating block gets its own line and segment infos at the default X and
                    // takes no width in the flow. Arrange positions it separately.
                    if (context.CurrentInlineBox is FloatingBlockLayoutBox)
                    {
                        context.CurrentInlineBox.LineInfo = new ParagraphLineInfo(this.AssociatedParagraph);
                        context.CurrentInlineBox.LineSegmentInfo = new ParagraphLineSegmentInfo(
                            this.AssociatedParagraph,
                            GetCurrentXDefaultValue());

                        context.CurrentInlineBox = DocumentStructureCollection.GetNextSibling(context.CurrentInlineBox) as InlineLayoutBox;
                        continue;
                    }

                    // Also starts a new segment when the previous pass moved X past a floating
                    // block.
                    SizeF currentGroupSize = this.MeasureCurrentGroupSize(context, measureSize, GetCurrentXDefaultValue, currentGroupInlines);
                    float width = currentGroupSize.Width;
                    float height = currentGroupSize.Height;

                    // Widths that exceed the line by less than 0.01 are treated as equal to it, so
                    // that float rounding does not force a break.
                    if (width > context.LineAvailableWidth && width - context.LineAvailableWidth < 0.01)
                    {
                        width = context.LineAvailableWidth;
                    }

                    // Fitting is measured from the unindented line start, so indents and tabs
                    // already in currentX use up space.
                    float currentLineStartX = originalCurrentX;
                    context.LineContainsNonSplittableOnly = false;
                    // Only spans carry a direction. For any other box the previous box's flow
                    // decision stays in effect.
                    bool? currentIsAgainstFlow = IsInlineBoxAgainstFlow(this.AssociatedParagraph, context.CurrentInlineBox);
                    context.CorrectFlow = currentIsAgainstFlow.HasValue ? !currentIsAgainstFlow.Value : context.CorrectFlow;

                    // Left-to-right X grows toward LineAvailableWidth. Right-to-left X counts down
                    // toward 0, so the X itself is the space left.
                    float spaceLeftInLine;
                    if (!this.IsRtl)
                    {
                        spaceLeftInLine = context.LineAvailableWidth - context.currentX;
                    }
                    else
                    {
                        spaceLeftInLine = context.currentX;
                    }

                    bool isGroupLongerThanLine = width > spaceLeftInLine;
                    // A group that starts a line and is still too long must be broken inside. The
                    // boxes that fit are kept, and the first box that overflows is split at the
                    // remaining width. Example: space 100 and group boxes 40, 50 and 30: 40 and 50
                    // are kept (90), and the 30 box is split with 10 left. A box that starts a
                    // segment beside a floating block is exempt.
                    if (context.CurrentLineStartBox == context.CurrentInlineBox && isGroupLongerThanLine && !context.CurrentInlineBox.IsStartOfLineSegment)
                    {
                        // Box does not fit onto the next one line, we need to try and split it in the middle (if it's splittable at all)...
                        InlineLayoutBox boxToSplit = context.CurrentInlineBox;
                        width = 0;
                        // A copy is iterated because the original list is rebuilt with only the
                        // boxes that fit.
                        var currentGroupInlinesOldcopy = new LinkedList<InlineLayoutBox>(currentGroupInlines);
                        currentGroupInlines.Clear();
                        foreach (InlineLayoutBox box in currentGroupInlinesOldcopy)
                        {
                            if (width + box.DesiredSize.Width > spaceLeftInLine)
                            {
                                // This box will go to the NEXT line (and not fit in the first part of the split)
                                boxToSplit = box;
                                break;
                            }
                            else
                            {
                                // This box still fits within the first part of the split
                                width += box.DesiredSize.Width;
                                currentGroupInlines.AddLast(box);
                            }
                        }

                        // The structure change notifications bracket the split so that listeners
                        // see the box before and after it is cut.
                        if (boxToSplit.IsSplittable)
                        {
                            boxToSplit.CallOnElementStructureChanging();
                            // The second argument tells the split whether nothing of the group
                            // fitted before this box.
                            LayoutBox newFragment = boxToSplit.CreateNewFragment(spaceLeftInLine - width, width == 0);
                            if (newFragment != null)
                            {
                                // Add new (split) fragment and re-measure the box to get a new Desired Size for it...
                                this.ChildLayoutBoxes.AddLeafChildBox(boxToSplit, newFragment);
                                boxToSplit.Measure(measureSize);
                                width += boxToSplit.DesiredSize.Width;
                                currentGroupInlines.AddLast(boxToSplit);
                            }

                            boxToSplit.CallOnElementStructureChanged(false);
                        }

                        // If nothing fitted and nothing could be split, the current box goes on
                        // the line alone and claims exactly the space left.
                        if (currentGroupInlines.Count == 0)
                        {
                            // We need at least one element on the line, so use the current overflowing box its not splittable!
                            currentGroupInlines.AddLast(context.CurrentInlineBox);
                            width = spaceLeftInLine;
                        }

                        // A single span with only one position cannot be split further. It is
                        // placed regardless of width, and the flag below forces that placement.
                        if (currentGroupInlines.Count == 1 && context.CurrentInlineBox is SpanLayoutBox && context.CurrentInlineBox.PositionsCountInBox == 1)
                        {
                            width = spaceLeftInLine;
                            context.LineContainsNonSplittableOnly = true;
                        }
                    }

                    // If the group's rectangle, at the current X and at least as tall as the line,
                    // overlaps a floating block, X moves past the block. The gap before the block
                    // is stored on the segment, and the same box is handled again so that it
                    // starts a new segment at the new X.
                    if (floatingRectangles.Count > 0)
                    {
                        float offsetX;
                        bool isInterescted = this.IntersectWithFloatingBoxes(context.currentX, this.CurrentY, width, Math.Max(context.ParagraphLineInfo.Height, height), floatingRectangles, out offsetX, out context.currentX);
                        if (isInterescted)
                        {
                            context.ParagraphLineInfo.IsLineSplitByFloatingBox = true;
                            context.ParagraphLineSegmentInfo.Gap = offsetX;
                            context.ShouldBeMarkedAsStartOfLineSegment = true;
                            continue;
                        }
                    }
                    
                    // Check if the current group can fit on the current line.
                    bool canFitOnLine = this.CanFitOnLine(context.currentX, width, currentLineStartX, context.LineAvailableWidth);
                    // A tab that runs against the paragraph's flow and does not fit shifts the
                    // segment start by its width: left for left-to-right, right for right-to-left.
                    // Any non-formatting box resets this shift.
                    if (!canFitOnLine &&
                        currentIsAgainstFlow == true &&
                        context.CurrentInlineBox.IsFormattingSymbol &&
                        ((FormattingSymbolLayoutBox)context.CurrentInlineBox).FormattingSymbol == FormattingSymbols.Tab)
                    {
                        // The a fitting tab on a single line is against flow
                        context.StartSpaceCharsOffset += width * (this.IsRtl ? 1 : -1);
                    }
                    else if (!context.CurrentInlineBox.IsFormattingSymbol)
                    {
                        context.StartSpaceCharsOffset = 0f;
                    }

                    // The line break rules allow that overflow characters can be at the end of a line, i.e. when for instance 
                    // there is a '.' character at the last position and there is no more space left, it can remain there and not
                    // be moved on the next line.
                    // NOTE: The overflow is not allowed inside TableCell.
                    bool isTextContainer = this.AssociatedParagraph.Parent is TableCell;
                    // A group counts as an overflow character when its first box has no width at
                    // the end of a line, or, in justified text outside table cells, when it is one
                    // character satisfying both the no-break-before and overflow rules and the
                    // line has none yet.
                    bool currentGroupIsOverflowCharacter = !context.CurrentInlineBox.HasWidthAtTheEndOfLine ||
                        (!isTextContainer 
                        && isJustified
                        && !context.ParagraphLineInfo.HasOverflowCharacter 
                        && this.GroupIsOverflowCharacter(currentGroupInlines));

                    // The group is placed when it is a non-splittable box forced onto the line, or
                    // when no break is pending and it either fits or, in the paragraph's own flow,
                    // is an overflow character allowed to hang.
                    if (context.LineContainsNonSplittableOnly ||
                        (!context.PreviousIsLineBreak &&
                        !context.PreviousIsColumnBreak &&
                        (!context.PreviousIsPageBreak || isPageBreakAndEnter) &&
                        !context.PreviousIsFirstEnterAfterPageBreak &&
                        (canFitOnLine || (currentIsAgainstFlow == false && currentGroupIsOverflowCharacter))))
                    {
                        // Only an overflow character with real width that did not fit is appended.
                        // Such a box is kept out of the word and character counts, and the line is
                        // marked so that justification treats it as the last character.
                        bool isOverflowCharacterAppended = !context.LineContainsNonSplittableOnly &&
                            !canFitOnLine &&
                            currentGroupIsOverflowCharacter &&
                            context.CurrentInlineBox.HasWidthAtTheEndOfLine;
                        if (isOverflowCharacterAppended)
                        {
                            // We need to break the paragraph line(s) without measuring again the remaining boxes.
                            context.ParagraphLineInfo.HasOverflowCharacter = true;
                        }

                        // Rollback points for the no-break-after and no-break-before rules are
                        // saved before the group is placed, so a later line break can restore the
                        // state from before this group.
                        this.SaveMeasureContextStatesForLineBreakingRules(context, currentGroupInlines);

                        foreach (InlineLayoutBox box in currentGroupInlines)
                        {
                            // Footnote markers are registered with the section only when placed,
                            // matching the unregistration at the start of measure.
                            NoteStartMarkerLayoutBox noteBox = box as NoteStartMarkerLayoutBox;
                            if (noteBox != null)
                            {
                                this.RegisterFootnoteBox(noteBox);
                            }

                            // A new tab first finalizes the previous pending tab, mid-line. Its
                            // own stop is then looked up at X plus the left margin, for example X
                            // 50 with margin 10 looks up position 60. A Left stop is finalized at
                            // once, because its width does not depend on what follows it. Other
                            // stops wait for the boxes after them.
                            if (ParagraphLayoutBox.IsTab(box))
                            {
                                this.CalculateFinalTabStopWidth(lastTab, lastTabLayoutInfo, boxesInLineAfterLastTab, lastTabCurrentX, context.LineAvailableWidth, ref context.currentX);
                                ResetLastTab();

                                lastTabLayoutInfo = this.AssociatedParagraph.GetActualTabStops().GetTabStopLayoutInfoByTabPosition(context.currentX + this.AssociatedParagraph.LeftMargin);
                                lastTab = box;
                                FormattingSymbolLayoutBox tabBox = box as FormattingSymbolLayoutBox;
                                tabBox.TabStop = lastTabLayoutInfo.TabStop;
                                lastTabCurrentX = context.currentX;
                                if (lastTabLayoutInfo.TabStop.TabStopType == TabStopType.Left)
                                {
                                    this.CalculateFinalTabStopWidth(lastTab, lastTabLayoutInfo, boxesInLineAfterLastTab, lastTabCurrentX, context.LineAvailableWidth, ref context.currentX);
                                    ResetLastTab();
                                }
                            }
                            else if (lastTab != null && !ParagraphLayoutBox.IsEnter(box))
                            {
                                // Boxes after a pending tab are collected so that right, center
                                // and decimal widths can be computed. The paragraph mark is left
                                // out.
                                boxesInLineAfterLastTab.Add(box);
                            }

                            // X advances by each box's desired width. For a tab this is the width
                            // set above, or the placeholder if the tab is still pending.
                            context.currentX = this.AddXFollowFlowMode(context.currentX, box.DesiredSize.Width);
                            // Arrange groups boxes into lines and segments by comparing these info
                            // references, so every box on a line must share the same instances.
                            box.LineInfo = context.ParagraphLineInfo;
                            if (context.ParagraphLineInfo.FirstInlineBox == null)
                            {
                                context.ParagraphLineInfo.FirstInlineBox = box;
                            }

                            box.LineSegmentInfo = context.ParagraphLineSegmentInfo;
                            SpanLayoutBox spanBox = box as SpanLayoutBox;
                            bool isAnnotation = box is AnnotationMarkerLayoutBox;
                            // Annotation markers add no width or word count. They are only counted
                            // so that justification can subtract them from the gap count.
                            if (!isAnnotation)
                            {
                                // ignore annotation layout boxes
                                context.ParagraphLineInfo.Width = this.GetCurrLineWidth(context.currentX, availableSize.Width, context.LineAvailableWidth);
                                // Formatting symbols before a word are tallied, which stops a
                                // justification gap from being added before the next single-symbol
                                // span.
                                if (box.IsFormattingSymbol)
                                {
                                    context.FormattingSymbolsBefore++;
                                }
                                else if (!isOverflowCharacterAppended)
                                {
                                    // Word indexes are positions of boxes in the line and in the
                                    // segment. Arrange compares them with its own running index to
                                    // find the last word, which gets no justification space after
                                    // it.
                                    context.ParagraphLineInfo.WordCount++;
                                    context.ParagraphLineInfo.LastWordIndex = context.InlineBoxIndexInLine;

                                    context.ParagraphLineSegmentInfo.WordCount++;
                                    context.ParagraphLineSegmentInfo.LastWordIndex = context.InlineBoxIndexInLine;
                                    context.ParagraphLineSegmentInfo.LastWordIndexInSegment = context.InlineBoxIndexInSegment;

                                    // A single-symbol span gets a gap before it when it directly
                                    // follows a non-formatting box, is not first on the line and
                                    // comes after the annotations not yet counted. A box that
                                    // follows a single-symbol span also gets one. Each such gap is
                                    // one more place where justification adds space.
                                    bool shouldAddGap = context.FormattingSymbolsBefore == 0 &&
                                        context.InlineBoxIndexInLine > 0 &&
                                        context.InlineBoxIndexInSegment > context.ParagraphLineSegmentInfo.AnnotationsCountNotAdded &&
                                        spanBox != null &&
                                        spanBox.IsSingleSymbolBox;
                                    bool isPreviousSingleSymbol = context.PreviousIsSingleSymbolSpan || shouldAddGap;
                                    if (isPreviousSingleSymbol)
                                    {
                                        context.ParagraphLineSegmentInfo.SingleSymbolGapsCount++;
                                    }

                                    if (spanBox != null)
                                    {
                                        spanBox.ShouldAddGapBefore = isPreviousSingleSymbol;
                                    }
                                    
                                    context.FormattingSymbolsBefore = 0;
                                }

                                // Characters of boxes with no width at the end of a line are held
                                // back and added only when a box with width follows. Example: "ab"
                                // (2 positions), then a space (1, no width at line end), then "cd"
                                // (2) gives a segment count of 2, then 2 with 1 pending, then 5.
                                bool hasWidthAtTheEndOfLine = box.HasWidthAtTheEndOfLine && !isOverflowCharacterAppended;
                                if (hasWidthAtTheEndOfLine)
                                {
                                    context.ParagraphLineSegmentInfo.CharactersCount += context.CharsWithNoWidthNotAdded;
                                    context.ParagraphLineSegmentInfo.CharactersCount += box.PositionsCountInBox;
                                    context.CharsWithNoWidthNotAdded = 0;

                                    context.ParagraphLineSegmentInfo.AnnotationsCount += context.ParagraphLineSegmentInfo.AnnotationsCountNotAdded;
                                    context.ParagraphLineSegmentInfo.AnnotationsCountNotAdded = 0;
                                }
                                else
                                {
                                    context.CharsWithNoWidthNotAdded += box.PositionsCountInBox;
                                }

                                // The segment width and the paragraph's widest line only grow from
                                // boxes that count at the end of a line, or from against-flow
                                // spans that fit. This keeps trailing spaces out of alignment
                                // widths.
                                if (hasWidthAtTheEndOfLine ||
                                    (canFitOnLine && currentIsAgainstFlow == true))
                                {
                                    // Left to right, the segment width is the line width past the
                                    // segment's start. Right to left, it is the distance from the
                                    // start X down to the current X.
                                    context.ParagraphLineSegmentInfo.Width = (this.IsRtl) ? context.ParagraphLineSegmentInfo.StartX - context.currentX : context.ParagraphLineInfo.Width - context.ParagraphLineSegmentInfo.StartX;
                                    outMaxWidth = Math.Max(outMaxWidth, context.ParagraphLineInfo.Width);
                                }
                            }
                            else
                            {
                                context.ParagraphLineSegmentInfo.AnnotationsCountNotAdded++;
                            }

                            if (!(box is AnnotationMarkerLayoutBox))
                            {
                                // Formatting symbols affect line height and baseline only while
                                // the line has no word yet, so a line holding just a paragraph
                                // mark still gets the mark's height.
                                if (!box.IsFormattingSymbol || context.ParagraphLineInfo.LastWordIndex == -1)
                                {
                                    float boxHeight = spanBox == null ? box.DesiredSize.Height : spanBox.DesiredTextSize.Height;
                                    float descent = boxHeight - box.BaselineOffset;
                                    context.ParagraphLineInfo.UpdateDescent(descent, spanBox != null);
                                    float boxOffset = box.BaselineOffset;
                                    // Subscript text uses the baseline it would have without the
                                    // subscript shift, so that lowered text does not raise the
                                    // whole line's baseline.
                                    if (spanBox != null && spanBox.AssociatedSpan.BaselineAlignment == Model.BaselineAlignment.Subscript)
                                    {
                                        boxOffset = spanBox.MeasurementInfo.BaselineOffsetWithoutSubscript;
                                    }

                                    context.ParagraphLineInfo.UpdateBaselineOffset(boxOffset, spanBox != null);
                                }
                            }

                            // The list marker is drawn beside the first box, so its baseline is
                            // merged into the first line.
                            if (this.AssociatedParagraph.IsInList && this.ChildLayoutBoxes.First == box)
                            {
                                float listBaselineOffset = this.GetRootDocument().ListManager.GetListItemBoxMeasurementInfo(this.AssociatedParagraph).BaselineOffset;
                                context.ParagraphLineInfo.UpdateBaselineOffset(listBaselineOffset, false);
                            }

                            context.InlineBoxIndexInLine++;
                            context.InlineBoxIndexInSegment++;

                            // After the loop, CurrentInlineBox is the group's last box, and the
                            // advance at the end of the outer loop moves on from there.
                            context.CurrentInlineBox = box;
                            context.CurrentInlineBox.SetParent(this);
                            context.CurrentInlineBox.ChildIndex = context.ChildIndex++;

                            if (!isAnnotation)
                            {
                                context.PreviousIsSingleSymbolSpan = (spanBox != null && spanBox.IsSingleSymbolBox);
                            }

                            // These flags describe the box just placed and decide, at the next
                            // pass, whether the line or the fragment must end.
                            context.PreviousIsFirstEnterAfterPageBreak = isPageBreakAndEnter;
                            context.PreviousIsLineBreak = this.IsLineBreak(box);
                            context.PreviousIsPageBreak = this.IsValidPageBreak(box);
                            context.PreviousIsColumnBreak = this.IsValidColumnBreak(box);
                        }
                    }
                    else
                    {
                        // The group does not fit. If it is alone at the line start with no break
                        // pending, it cannot fit next to the floating blocks at this height, so
                        // the line moves down below them.
                        if (context.CurrentLineStartBox == context.CurrentInlineBox &&
                            !context.PreviousIsLineBreak &&
                            !context.PreviousIsColumnBreak &&
                            !context.PreviousIsPageBreak &&
                            !context.PreviousIsFirstEnterAfterPageBreak)
                        {
                            // advance Y position to the height of the floating box if the current line start box does not fit...
                            float nextY = this.FindNextLineY(this.CurrentY, height, floatingRectangles);

                            // The extra height from the jump must fit in the container. A null or
                            // false answer from CanGrowVertically both mean no.
                            float spacingChange = nextY - this.currentY;
                            bool? keepGrowingForDivs = this.CanGrowVertically(spacingChange);
                            if (!(keepGrowingForDivs.GetValueOrDefault() && keepGrowingForDivs != null))
                            {
                                // When the paragraph is cut, the spacing after belongs to the last
                                // fragment, not to this one.
                                this.ActualSpacingAfter = 0;

                                // Past the first line, the current line and everything after it
                                // move to a new fragment. The fresh infos keep the abandoned line
                                // out of LineInfos.
                                if (!this.MeasureIsOnFirstLine())
                                {
                                    this.CreateNewFragment(context.CurrentLineStartBox);
                                    context.ParagraphLineInfo = new ParagraphLineInfo(this.AssociatedParagraph);
                                    context.ParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(this.AssociatedParagraph, GetCurrentXDefaultValue());
                                    context.ResetLineSegmentVariables();
                                    break;
                                }

                                // On the container's first line, moving the line would not help,
                                // so the line stays and only the boxes after it move on. Nothing
                                // is cut when there is no following box or when the only one left
                                // is the last child.
                                LayoutBox newFragment = DocumentStructureCollection.GetNextSibling(context.CurrentLineEndBox);
                                if (newFragment == null || DocumentStructureCollection.GetLastChild(this) == newFragment)
                                {
                                    break;
                                }

                                this.CreateNewFragment(newFragment);
                                break;
                            }

                            // It was not suspended anyway, so just measure on the same paragraph....
                            
                            ResetLastTab();

                            // The line restarts below the floating blocks without the hanging
                            // indent. Arrange adds FloatingBoxSpacingBefore to the line's vertical
                            // offset.
                            this.CurrentY = nextY;
                            context.currentX = GetCurrentXDefaultValue();
                            context.ParagraphLineSegmentInfo.StartX = context.currentX;
                            context.ParagraphLineInfo.FloatingBoxSpacingBefore = spacingChange;

                            continue;
                        }

                        // If the last placed group ended with a no-break-after character, such as
                        // an opening bracket, and did not start the line, the state from before
                        // that group is restored and a break is forced, so the character moves to
                        // the next line together with what follows it.
                        if (context.TrailingNoLineBreakAfterCharacterGroupStart != null &&
                            context.TrailingNoLineBreakAfterCharacterGroupStart != context.CurrentLineStartBox)
                        {
                            // we need to revert and use 2nd pass rule - "No line breaks after certain characters" (to prevent a line break after an opening character)
                            context.RestorePreviousStateForNoLineBreaksAfterRule();
                            context.PreviousIsLineBreak = true;
                            continue;
                        }
                        
                        // If this group starts with a no-break-before character, the state from
                        // before the last group where a break was allowed is restored and a break
                        // is forced there. This keeps the character attached to the text before
                        // it.
                        if (this.lineBreakRuleCalculator.GroupStartsWithNoLineBreakBeforeCharacter(currentGroupInlines) && 
                            context.LastPossibleLineBreakBeforeGroupStart != null &&
                            context.LastPossibleLineBreakBeforeGroupStart != context.CurrentLineStartBox)
                        {
                            // revert and use 3rd pass rule - "No line breaks before certain characters" (to prevent a line break before the last character on the current line before this group)
                            context.RestorePreviousStateForNoLineBreaksBeforeRule();
                            context.LastPossibleLineBreakBeforeGroupStart = null;
                            context.PreviousIsLineBreak = true;
                            continue;
                        }

                        // The shift collected from against-flow tabs is applied to the segment
                        // that is about to be closed.
                        context.ParagraphLineSegmentInfo.StartX += context.StartSpaceCharsOffset;

                        // Go to new line
                        bool? keepGrowing = this.CanGrowVertically(context.ParagraphLineInfo.Height);
                        // The finished line's height must still fit. Otherwise the paragraph is
                        // cut in the same way as for the floating block case.
                        if (!(keepGrowing.GetValueOrDefault() && keepGrowing != null))
                        {
                            this.ActualSpacingAfter = 0;

                            if (!this.MeasureIsOnFirstLine())
                            {
                                this.CreateNewFragment(context.CurrentLineStartBox);
                                context.ParagraphLineInfo = new ParagraphLineInfo(this.AssociatedParagraph);
                                context.ParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(this.AssociatedParagraph, GetCurrentXDefaultValue());
                                context.ResetLineSegmentVariables();

                                break;
                            }

                            LayoutBox newFragment = DocumentStructureCollection.GetNextSibling(context.CurrentLineEndBox);
                            if (newFragment == null || DocumentStructureCollection.GetLastChild(this) == newFragment)
                            {
                                break;
                            }

                            this.CreateNewFragment(newFragment);
                            break;
                        }

                        // The pending tab is finalized as a line end, so the clamp to the line
                        // width applies.
                        this.CalculateFinalTabStopWidth(lastTab, lastTabLayoutInfo, boxesInLineAfterLastTab, lastTabCurrentX, context.LineAvailableWidth, ref context.currentX, true);
                        ResetLastTab();

                        // The overflowing group becomes the first box of the next line. This box
                        // is handled again by the next pass because the loop continues without
                        // advancing.
                        context.CurrentLineStartBox = context.CurrentInlineBox;
                        context.LastPossibleLineBreakBeforeGroupStart = null;
                        context.InlineBoxIndexInLine = 0;
                        context.currentX = GetCurrentXDefaultValue();
                        // The finished line's height is added before its info is stored, so
                        // CurrentY marks the top of the next line.
                        this.CurrentY += context.ParagraphLineInfo.Height;
                        this.AddLineInfoIfIsNotEmpty(context.ParagraphLineInfo);
                        context.LineAvailableWidth = availableSize.Width;

                        // Every line after the first starts at the hanging indent.
                        context.currentX = this.AddXFollowFlowMode(context.currentX, (float)this.AssociatedParagraph.HangingIndent);

                        context.ParagraphLineInfo = new ParagraphLineInfo(this.AssociatedParagraph);
                        context.ParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(this.AssociatedParagraph, context.currentX);
                        context.ResetLineSegmentVariables();
                        // Line indexes run from 0. The first line keeps index 0 while LineCount
                        // starts at 1, so a paragraph of three lines ends with LineCount 3 and
                        // last index 2. Justification compares against LineCount - 1.
                        context.ParagraphLineInfo.IndexInParagraph = this.LineCount++;

                        // Breaks only affect the line right after them, so the flags are cleared
                        // once that line has started.
                        context.PreviousIsPageBreak = false;
                        context.PreviousIsFirstEnterAfterPageBreak = false;
                        context.PreviousIsLineBreak = false;
                        context.PreviousIsColumnBreak = false;

                        continue;
                    }

                    // The group has been placed, so the line end moves to its last box and the
                    // loop continues with that box's next sibling.
                    context.CurrentLineEndBox = context.CurrentInlineBox;
                    context.CurrentInlineBox = DocumentStructureCollection.GetNextSibling(context.CurrentInlineBox) as InlineLayoutBox;
                }

                // The last line may still have a pending tab, which is finalized as a line end.
                this.CalculateFinalTabStopWidth(lastTab, lastTabLayoutInfo, boxesInLineAfterLastTab, lastTabCurrentX, context.LineAvailableWidth, ref context.currentX, true);

                // The last segment learns how far it may extend before a floating block, which
                // Arrange uses for alignment.
                this.CalculateLastSegmentGap(context.ParagraphLineSegmentInfo, context.ParagraphLineInfo, floatingRectangles);

                context.ParagraphLineSegmentInfo.StartX += context.StartSpaceCharsOffset;

                // After the loop, the paragraph may still need to be cut because the last box was
                // a page or column break, or because the final line does not fit. An Enter right
                // after a page break and a zero-height line are exempt.
                if (!context.PreviousIsFirstEnterAfterPageBreak && context.ParagraphLineInfo.Height > 0 &&
                    (context.PreviousIsPageBreak || context.PreviousIsColumnBreak ||
                    this.CanGrowVertically(context.ParagraphLineInfo.Height) != true))
                {
                    // Go to new line
                    this.ActualSpacingAfter = 0;

                    // A break, or any position past the first line, moves the current line start
                    // into a new fragment.
                    if (context.PreviousIsPageBreak || context.PreviousIsColumnBreak || !this.MeasureIsOnFirstLine())
                    {
                        this.CreateNewFragment(context.CurrentLineStartBox);

                        // After a real page or column break, the break line itself stays in this
                        // fragment and is stored here before the infos are reset.
                        if ((context.PreviousIsPageBreak && !context.PreviousIsFirstEnterAfterPageBreak) || context.PreviousIsColumnBreak)
                        {
                            this.CurrentY += context.ParagraphLineInfo.Height;
                            this.AddLineInfoIfIsNotEmpty(context.ParagraphLineInfo);
                        }

                        context.ParagraphLineInfo = new ParagraphLineInfo(this.AssociatedParagraph);
                        context.ParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(this.AssociatedParagraph, GetCurrentXDefaultValue());
                        context.ResetLineSegmentVariables();
                    }
                    else
                    {
                        // On the container's first line only the boxes after the current line
                        // move, and only if one exists that is not the last child.
                        LayoutBox newFragment = DocumentStructureCollection.GetNextSibling(context.CurrentLineEndBox);
                        if (newFragment != null && DocumentStructureCollection.GetLastChild(this) != newFragment)
                        {
                            this.CreateNewFragment(newFragment);
                        }
                    }
                }

                this.DocumentCollection.EnumerationStack.Pop();

                // The final height is spacing before, the height of every stored line including
                // the last, and spacing after.
                this.currentY += context.ParagraphLineInfo.Height;
                this.currentY += this.ActualSpacingAfter;
                
                this.AddLineInfoIfIsNotEmpty(context.ParagraphLineInfo);

                availableSize.Height = this.currentY;

                RadDocument document = this.GetRootDocument();
                // Outside paged layout the paragraph reports its widest line as its width. Paged
                // layout keeps the full available width.
                if (document.LayoutMode != DocumentLayoutMode.Paged)
                {
                    availableSize.Width = outMaxWidth;
                }

                // These flags let the parent decide where the next content continues.
                this.EndsWithPageBreak = context.PreviousIsPageBreak;
                this.EndsWithColumnBreak = context.PreviousIsColumnBreak;
                this.EndsWithPageBreakAndEnter = context.PreviousIsFirstEnterAfterPageBreak;
            }

            return availableSize;
        }

        /// <summary>
        /// Adds a paragraph-end symbol when the last inline is not a Span, and gives its box this
        /// paragraph as parent. When the last inline is a Span, nothing is added here.
        /// </summary>
        private void EnsureParagraphEndsWithFormattingSymbol()
        {
            Span lastSpan = this.AssociatedParagraph.Inlines.Last as Span;
            if (lastSpan == null)
            {
                ParagraphLayoutBox.AddParagraphEndFormattingSymbol(null, this);
                lastSpan = (Span)this.AssociatedParagraph.Inlines.Last;
                lastSpan.FirstLayoutBox.SetParent(this);
            }
        }

        /// <summary>
        /// Measures the current box, starts a new segment if the previous pass asked for one, and
        /// returns the size of its group. A page, section or column break box has its explicit size
        /// cleared before measuring and is then given the width of its break label, measured in the
        /// document's default break font. That width is added to the group.
        /// </summary>
        private SizeF MeasureCurrentGroupSize(ParagraphLayoutBoxMeasureContext context, SizeF measureSize, Func<float> GetCurrentXDefaultValue, LinkedList<InlineLayoutBox> currentGroupInlines)
        {
            bool isBreak = false;
            FormattingSymbolLayoutBox breakBox = context.CurrentInlineBox as FormattingSymbolLayoutBox;
            if (breakBox != null)
            {
                if (this.IsValidPageBreak(context.CurrentInlineBox) || breakBox.IsSectionBreak || this.IsValidColumnBreak(context.CurrentInlineBox))
                {
                    isBreak = true;
                    breakBox.ClearExplicitDesiredSettings();
                }
            }

            context.CurrentInlineBox.Measure(measureSize);
            context.CurrentInlineBox.IsStartOfLineSegment = context.ShouldBeMarkedAsStartOfLineSegment;
            context.ShouldBeMarkedAsStartOfLineSegment = false;
            if (context.CurrentInlineBox.IsStartOfLineSegment)
            {
                // The new segment starts at the X reached after moving past the floating block,
                // not at the default X.
                context.ParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(this.AssociatedParagraph, GetCurrentXDefaultValue());
                context.ParagraphLineSegmentInfo.StartX = context.currentX;
                context.ResetLineSegmentVariables();
            }

            SizeF currentGroupSize = this.GetCurrentGroupSize(context.CurrentInlineBox, currentGroupInlines, measureSize, context.currentX);
            if (isBreak)
            {
                // NOTE: Using the default font configurations instead of the associated document element
                // properties because for the moment we are not considering the size of the SectionBreak box.
                string breakText = BreaksUIHelper.GetBreakText(breakBox);
                
                SizeF size = RadTextMeasurer.Measure(breakText, RadDocument.DefaultBreakFontSize, RadDocument.DefaultBreakFontFamily, FontWeights.Normal, FontStyles.Normal).Size;

                breakBox.SetExplicitDesiredSettings(size.Width, RadDocument.DefaultBreakFontSize, RadDocument.DefaultBreakFontFamily);
                currentGroupSize.Width += size.Width;
                currentGroupSize.Height = Math.Max(currentGroupSize.Height, breakBox.DesiredTextSize.Height);
            }

            return currentGroupSize;
        }

        /// <summary>
        /// Returns true only for a paragraph that is a direct child of a Section and is the last
        /// block of the document's last section. Paragraphs in other containers return false.
        /// </summary>
        private bool IsAssociatedParagraphLastInDocument()
        {
            Paragraph associatedParagraph = this.AssociatedParagraph;

            Section section = associatedParagraph.Parent as Section;
            if (section == null)
            {
                return false;
            }

            RadDocument document = (RadDocument)section.Parent;
            Section lastSection = document.Sections.Last;
            if (lastSection != section)
            {
                return false;
            }

            return section.Blocks.Last == associatedParagraph;
        }

        private bool MeasureIsOnFirstLine()
        {
            // True while CurrentY has not moved past the spacing before and this box is its
            // parent's first child. In that case cutting the paragraph would leave an empty box,
            // so the callers move only the following boxes.
            return this.CurrentY == this.ActualSpacingBefore && this.Parent.ChildLayoutBoxes.First == this;
        }

        private bool GroupIsOverflowCharacter(LinkedList<InlineLayoutBox> currentGroupInlines)
        {
            // Only a group of exactly one box can be an overflow character.
            if (currentGroupInlines.Count != 1)
            {
                return false;
            }

            SpanLayoutBox spanLayoutBox = currentGroupInlines.First() as SpanLayoutBox;
            return this.SpanIsOverflowCharacter(spanLayoutBox);
        }

        /// <summary>
        /// A span is an overflow character only when it holds one character, line breaking rules
        /// are enabled for the paragraph, and both the document's no-break-before and overflow
        /// rules exist and contain that character. Any missing piece gives false.
        /// </summary>
        private bool SpanIsOverflowCharacter(SpanLayoutBox spanLayoutBox)
        {
            if (spanLayoutBox == null)
            {
                return false;
            }

            if (spanLayoutBox.Text.Length != 1)
            {
                return false;
            }

            RadDocument document = this.GetRootDocument();
            if (document == null)
            {
                return false;
            }

            if (!this.AssociatedParagraph.IsLineBreakingRuleEnabled)
            {
                return false;
            }

            LineBreakingRule noLineBreaksBeforeRule = document.GetLineBreakingRule(LineBreakingRuleType.NoLineBreaksBefore);
            if (noLineBreaksBeforeRule == null)
            {
                return false;
            }

            char characterAtZero = spanLayoutBox.Text[0];
            if (!noLineBreaksBeforeRule.CharacterSatisfiesRule(characterAtZero))
            {
                return false;
            }

            LineBreakingRule overflowRule = document.GetLineBreakingRule(LineBreakingRuleType.OverflowRule);
            if (overflowRule == null)
            {
                return false;
            }

            return overflowRule.CharacterSatisfiesRule(characterAtZero);
        }

        /// <summary>
        /// Records rollback points for the line breaking rules. A group ending in a no-break-after
        /// character saves the current state and remembers where the group starts. A later group
        /// with width clears that memory. A group with width that does not start with a
        /// no-break-before character saves a no-break-before point, taken from the earlier
        /// no-break-after snapshot when the previous group ended with such a character.
        /// </summary>
        private void SaveMeasureContextStatesForLineBreakingRules(ParagraphLayoutBoxMeasureContext context, LinkedList<InlineLayoutBox> currentGroupInlines)
        {
            bool groupEndsWithNoLineBreakAfterCharacter = this.lineBreakRuleCalculator.GroupEndsWithNoLineBreakAfterCharacter(currentGroupInlines);
            if (groupEndsWithNoLineBreakAfterCharacter)
            {
                context.SaveStateForNoLineBreaksAfterRule();
                context.TrailingNoLineBreakAfterCharacterGroupStart = context.CurrentInlineBox;
            }
            else if (currentGroupInlines.Any(box => box.HasWidthAtTheEndOfLine))
            {
                context.TrailingNoLineBreakAfterCharacterGroupStart = null;
            }

            if (!this.lineBreakRuleCalculator.GroupStartsWithNoLineBreakBeforeCharacter(currentGroupInlines))
            {
                if (currentGroupInlines.Any(box => box.HasWidthAtTheEndOfLine))
                {
                    if (!context.GroupEndsWithNoLineBreakAfterChar)
                    {
                        context.SaveStateForNoLineBreaksBeforeRule();
                        context.LastPossibleLineBreakBeforeGroupStart = context.CurrentInlineBox;
                    }
                    else
                    {
                        context.SaveStateForNoLineBreaksBeforeRuleFromStateForNoLineBreaksAfterRule();
                        context.SaveLastPossibleLineBreakFromPreviousStateForNoLineBreaksAfterRule();
                    }
                }
            }

            context.GroupEndsWithNoLineBreakAfterChar = groupEndsWithNoLineBreakAfterCharacter;
        }

        /// <summary>
        /// Footnotes are tracked by the enclosing section box, which lays them out.
        /// </summary>
        private void RegisterFootnoteBox(NoteStartMarkerLayoutBox noteBox)
        {
            var section = this.GetCurrentSectionBox();
            section.RegisterFootnoteBox(noteBox);
        }

        /// <summary>
        /// Uses the cached note boxes, so it covers every note marker currently among the children.
        /// </summary>
        private void UnregisterFootnoteBoxesForParagraph()
        {
            var section = this.GetCurrentSectionBox();
            foreach (var noteBox in this.GetChildNoteBoxes())
            {
                section.UnregisterFootnoteBox(noteBox);
            }
        }

        /// <summary>
        /// A negative first-line indent counts as 0 here. A list paragraph adds room for the
        /// marker, at least 24. Example: indent 10 with a marker 15 wide gives 34, and with a
        /// marker 30 wide gives 40.
        /// </summary>
        private float GetFirstLineIndent()
        {
            float firstLineIndent = Math.Max(0.0f, (float)this.AssociatedParagraph.FirstLineIndent);
            if (this.AssociatedParagraph.IsInList)
            {
                RadDocument radDocument = this.GetRootDocument();

                float listItemWidth = radDocument.ListManager.GetListItemSize(this.AssociatedParagraph).Width;
                firstLineIndent += Math.Max(listItemWidth, 24);
            }

            return firstLineIndent;
        }

        private float GetInitialX(float availableWidth)
        {
            if (this.IsRtl)
            {
                return availableWidth;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns how much of the line is used. Left to right, with the line width equal to the
        /// total width, this is X itself. Right to left, it is the distance down from the line's
        /// available width. Example: width 500 and X 380 in right to left give 120.
        /// </summary>
        private float GetCurrLineWidth(float currentX, float totalAvailableWidth, float lineAvailableWidth)
        {
            float result;
            if (this.IsRtl)
            {
                result = lineAvailableWidth - currentX;
            }
            else
            {
                result = currentX - (totalAvailableWidth - lineAvailableWidth);
            }

            return result;
        }

        /// <summary>
        /// Moves X forward in the paragraph's reading direction: it adds for left to right and
        /// subtracts for right to left.
        /// </summary>
        private float AddXFollowFlowMode(float currentX, float width)
        {
            float result;
            if (this.IsRtl)
            {
                result = currentX - width;
            }
            else
            {
                result = currentX + width;
            }

            return result;
        }

        /// <summary>
        /// Returns whether the group still fits in the line from its start. The slack is rounded to
        /// two decimals, so a deficit under 0.005 still fits. Example: width 300, start 0, X 250
        /// and group 50.004 leave -0.004, which rounds to 0, so the group fits.
        /// </summary>
        private bool CanFitOnLine(float currentX, float currentGroupWidth, float currentLineStartX, float lineAvailableWidth)
        {
            float val;
            if (this.IsRtl)
            {
                val = currentX - currentGroupWidth - (lineAvailableWidth - currentLineStartX);
            }
            else
            {
                val = lineAvailableWidth - (currentX - currentLineStartX + currentGroupWidth);
            }

            return Math.Round(val, 2) >= 0;
        }

        /// <summary>
        /// Probes a very wide rectangle from the end of the last segment. If a floating block lies
        /// ahead, the distance to it becomes the segment's gap. Otherwise the gap is left
        /// unchanged.
        /// </summary>
        private void CalculateLastSegmentGap(ParagraphLineSegmentInfo paragraphLineSegmentInfo, ParagraphLineInfo paragraphLineInfo, IEnumerable<RectangleF> floatingRectangles)
        {
            float endX = (this.IsRtl) ? paragraphLineSegmentInfo.StartX - paragraphLineSegmentInfo.Width : paragraphLineSegmentInfo.StartX + paragraphLineSegmentInfo.Width;

            float offsetX = 0;
            bool isInterescted = this.IntersectWithFloatingBoxes(endX, this.currentY, (float)DocumentDefaultSettings.MAX_MARGIN, paragraphLineInfo.Height, floatingRectangles, out offsetX, out endX);
            if (isInterescted)
            {
                paragraphLineSegmentInfo.Gap = offsetX;
            }
        }

        internal bool IsRtl
        {
            get
            {
                return this.AssociatedParagraph.FlowDirection == FlowDirection.RightToLeft;
            }
        }

        private RectangleF GetFloatingBoxLayoutRect(FloatingBlockLayoutBox floatingBox)
        {
            IBlockContainerLayoutBox parent = this.Parent as IBlockContainerLayoutBox;
            // The parent container owns the floating block positions and computes each rectangle
            // relative to this paragraph.
            return parent.GetFloatingBoxLayoutRect(floatingBox, this);
        }

        /// <inheritdoc/>
        public override void CreateNewFragment(LayoutBox currentLineStartNode)
        {
            // While the parent suspends fragmentation, requests to cut this paragraph are ignored
            // and the content stays in this box.
            if (!this.IsFragmentationSuspended())
            {
                base.CreateNewFragment(currentLineStartNode);
            }
        }

        private bool IsFragmentationSuspended()
        {
            IBlockContainerLayoutBox parent = (IBlockContainerLayoutBox)this.Parent;
            return parent.IsFragmentationSuspended();
        }

        private IEnumerable<FloatingBlockLayoutBox> GetFloatingBoxesAffectingLayout()
        {
            IBlockContainerLayoutBox parent = (IBlockContainerLayoutBox)this.Parent;
            return parent.GetFloatingBlocksAffectingLayout(this);
        }

        /// <summary>
        /// Collects the rectangles that text must avoid. Each floating block's layout rectangle is
        /// grown by its effective margins, and the list is sorted by left edge. It returns null
        /// when the parent reports no collection.
        /// </summary>
        private IEnumerable<RectangleF> GetFloatingBoxesRectangles()
        {
            IEnumerable<FloatingBlockLayoutBox> floatingBoxesAffectingLayout = this.GetFloatingBoxesAffectingLayout();
            List<RectangleF> rectangles = null;
            if (floatingBoxesAffectingLayout != null)
            {
                rectangles = new List<RectangleF>();
                foreach (FloatingBlockLayoutBox box in floatingBoxesAffectingLayout)
                {
                    RectangleF rect = this.GetFloatingBoxLayoutRect(box);
                    Thickness margin = box.AssociatedFloatingBlock.EffectiveMargin;
                    rect.X -= (float)margin.Left;
                    rect.Y -= (float)margin.Top;
                    rect.Width += (float)(margin.Left + margin.Right);
                    rect.Height += (float)(margin.Top + margin.Bottom);
                    rectangles.Add(rect);
                }

                rectangles.Sort((rect1, rect2) => rect1.X.CompareTo(rect2.X));
            }

            return rectangles;
        }

        /// <summary>
        /// Only the first box parents the first span's box. Fragments begin mid-paragraph.
        /// </summary>
        private void EnsureFirstChildSpanLayoutBoxParent()
        {
            if (this.IsFirstBox)
            {
                Paragraph paragraph = this.AssociatedParagraph;

                Span firstSpan = paragraph.Inlines.First as Span;
                if (firstSpan != null)
                {
                    firstSpan.FirstLayoutBox.SetParent(this);
                }
            }
        }

        /// <summary>
        /// Treats real line breaks, and page breaks that are not valid here, as plain line breaks.
        /// That covers page breaks in non-paged layout and inside table cells.
        /// </summary>
        private bool IsLineBreak(InlineLayoutBox inlineBox)
        {
            if (!inlineBox.IsFormattingSymbol)
            {
                return false;
            }

            FormattingSymbolLayoutBox formattingBox = (FormattingSymbolLayoutBox)inlineBox;
            bool isLineBreak = formattingBox.IsLineBreak;
            bool isPageBreak = formattingBox.IsPageBreak;
            return isLineBreak || (isPageBreak && !this.IsValidPageBreak(inlineBox));
        }

        private bool IsValidPageBreak(InlineLayoutBox inlineBox)
        {
            bool result = this.IsValidBreak(inlineBox, FormattingSymbols.PageBreak);
            return result;
        }

        private bool IsValidColumnBreak(InlineLayoutBox inlineBox)
        {
            bool result = this.IsValidBreak(inlineBox, FormattingSymbols.ColumnBreak);
            return result;
        }

        /// <summary>
        /// A page or column break only takes effect in paged layout and outside table cells. In all
        /// other cases the symbol has no break effect.
        /// </summary>
        private bool IsValidBreak(InlineLayoutBox inlineBox, FormattingSymbols breakSymbol)
        {
            if (!inlineBox.IsFormattingSymbol)
            {
                return false;
            }

            RadDocument document = this.GetRootDocument();
            if (document != null && document.LayoutMode != DocumentLayoutMode.Paged)
            {
                return false;
            }

            FormattingSymbolLayoutBox formattingBox = inlineBox as FormattingSymbolLayoutBox;

            return formattingBox.FormattingSymbol == breakSymbol && !(this.Parent is TableCellLayoutBox);
        }

        /// <summary>
        /// Walks the sibling chain that belongs to the old paragraph's document element, starting
        /// at the given box, and reparents each box to the new paragraph box.
        /// </summary>
        private static void UpdateParentOfAssociatedBoxes(ParagraphLayoutBox paragraph, ParagraphLayoutBox newParagraph, InlineLayoutBox inlineBox)
        {
            for (InlineLayoutBox box = inlineBox; box != null; box = (InlineLayoutBox)DocumentStructureCollection.GetNextSiblingForDocumentElement(box, paragraph.AssociatedDocumentElement))
            {
                box.SetParent(newParagraph);
            }
        }

        /// <summary>
        /// Arranges the contents of the current <see cref="ParagraphLayoutBox"/> to their respective positions when they are rendered.
        /// </summary>
        /// <param name="finalSize">The final size of the paragraph.</param>
        /// <returns>
        /// Desired size of the paragraph.
        /// </returns>
        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            // Arrange walks the children in order and uses the line and segment infos from measure
            // to find line and segment boundaries. At each boundary it flushes deferred boxes and
            // resets the horizontal offset and alignment. Boxes whose flow differs from the
            // paragraph's are collected in stacks and placed in reverse at the next boundary or
            // in-flow box. Right-to-left paragraphs first store arrange deltas on their segments.
            if (this.IsRtl)
            {
                this.SetArrangeDeltas(finalSize);
            }

            // The first line sits below the spacing before, which matches where measure started
            // CurrentY.
            float offsetY = this.ActualSpacingBefore;
            float bottomLineOffset = 0;
            ParagraphLineInfo lineInfo = new ParagraphLineInfo(this.AssociatedParagraph);
            ParagraphLineSegmentInfo segmentInfo = null;
            float additionalSpace = 0;
            float characterSpacing = 0;
            float offsetX = 0;
            int inlineIndex = 0;
            // -1 marks that no deferred run has started. Otherwise the value holds the X where the
            // deferred run begins.
            float neutralFlowStartX = -1;

            // Deferred boxes: neutralsStack holds boxes that run against the flow, and digitsStack
            // holds runs of decimal spans, so that digits keep their own order inside a reversed
            // run.
            Stack<ElementArrangeInfo> neutralsStack = new Stack<ElementArrangeInfo>();
            Stack<ElementArrangeInfo> digitsStack = new Stack<ElementArrangeInfo>();
            // Annotation markers met while boxes run in the flow are queued and arranged together
            // with the next box at the same offset.
            Queue<AnnotationMarkerLayoutBox> annotationMarkersQueue = new Queue<AnnotationMarkerLayoutBox>();

            // Holds whether the latest span runs with the paragraph's flow. Boxes that are not
            // spans keep the previous value.
            bool isRightToLeft = true;
            bool isLastWordInSegment = false;

            foreach (InlineLayoutBox childLayoutBox in this.ChildLayoutBoxes)
            {
                // Floating blocks are arranged at the rectangle the parent computed, apart from
                // the text flow.
                FloatingBlockLayoutBox floatingBox = childLayoutBox as FloatingBlockLayoutBox;
                if (floatingBox != null)
                {
                    this.ArrangeFloatingBlock(floatingBox, offsetX, offsetY, bottomLineOffset);
                }
                else
                {
                    // A new line starts when a box's line info differs. Deferred boxes and queued
                    // markers are flushed at the old offsets, then Y moves down by the previous
                    // line's height plus any jump below floating blocks that measure recorded.
                    if (lineInfo != childLayoutBox.LineInfo)
                    {
                        this.ArrangeElementsAgainstParagraphFlow(digitsStack, neutralsStack, neutralFlowStartX, offsetY);
                        neutralFlowStartX = -1;

                        this.ArrangeInline(null, additionalSpace, characterSpacing, offsetX, offsetY, bottomLineOffset, isLastWordInSegment, annotationMarkersQueue);
                        inlineIndex = 0;
                        offsetY += lineInfo.Height;
                        offsetY += childLayoutBox.LineInfo.FloatingBoxSpacingBefore;
                        lineInfo = childLayoutBox.LineInfo;
                    }

                    // A new segment flushes deferred boxes again and resets X to the segment's
                    // start. A gap of -1 means no floating block ends the segment, so the gap
                    // becomes the rest of the line width.
                    if (segmentInfo != childLayoutBox.LineSegmentInfo)
                    {
                        this.ArrangeElementsAgainstParagraphFlow(digitsStack, neutralsStack, neutralFlowStartX, offsetY);
                        neutralFlowStartX = -1;

                        this.ArrangeInline(null, additionalSpace, characterSpacing, offsetX, offsetY, bottomLineOffset, isLastWordInSegment, annotationMarkersQueue);
                        isLastWordInSegment = false;

                        segmentInfo = childLayoutBox.LineSegmentInfo;
                        if (segmentInfo.Gap == -1.0)
                        {
                            segmentInfo.Gap = this.IsRtl ? segmentInfo.ArrangeStartX - segmentInfo.Width : finalSize.Width - (segmentInfo.ArrangeStartX + segmentInfo.Width);
                        }

                        offsetX = segmentInfo.ArrangeStartX;

                        // Alignment may move X and sets the extra space for justification.
                        this.InitAlignmentParameters(lineInfo, segmentInfo, ref additionalSpace, ref offsetX, ref characterSpacing);
                    }

                    // The difference between the line's and the box's baseline offsets shifts the
                    // box down so that baselines line up.
                    bottomLineOffset = lineInfo.BaselineOffset - childLayoutBox.BaselineOffset;
                    bool? isCurrentBoxAgainstFlow = IsInlineBoxAgainstFlow(this.AssociatedParagraph, childLayoutBox);

                    isRightToLeft = isCurrentBoxAgainstFlow.HasValue ? !isCurrentBoxAgainstFlow.Value : isRightToLeft;

                    SpanLayoutBox span = childLayoutBox as SpanLayoutBox;
                    // Boxes that measure gave a gap before receive justification space in front of
                    // them.
                    if (span != null && span.ShouldAddGapBefore)
                    {
                        offsetX = this.AddXFollowFlowMode(offsetX, additionalSpace);
                    }

                    // No justification space follows the segment's last word, and its character
                    // spacing counts one position less.
                    if (inlineIndex == segmentInfo.LastWordIndex)
                    {
                        additionalSpace = 0;
                        isLastWordInSegment = true;
                    }

                    // In a left-to-right paragraph, decimal spans inside an against-flow run wait
                    // in their own stack, so that the number reads in its own order within the
                    // reversed run.
                    if (span != null && span.IsDecimal && !this.IsRtl && !isRightToLeft)
                    {
                        if (neutralFlowStartX == -1)
                        {
                            neutralFlowStartX = offsetX;
                        }

                        digitsStack.Push(new ElementArrangeInfo(childLayoutBox, additionalSpace, characterSpacing, isLastWordInSegment));
                    }
                    else if (!isRightToLeft || ((this.IsRtl && span != null) && span.IsDecimal))
                    {
                        // A non-digit box that runs against the flow closes any digit run by
                        // moving it onto the neutral stack, then waits there itself.
                        this.AddNeutralBoxesToFlow(digitsStack, neutralsStack);

                        if (neutralFlowStartX == -1)
                        {
                            neutralFlowStartX = offsetX;
                        }

                        neutralsStack.Push(new ElementArrangeInfo(childLayoutBox, additionalSpace, characterSpacing, isLastWordInSegment));
                    }
                    else
                    {
                        // A box in the paragraph's flow first places every deferred run at the X
                        // where that run started, then is placed directly at the current X.
                        this.ArrangeElementsAgainstParagraphFlow(digitsStack, neutralsStack, neutralFlowStartX, offsetY);

                        neutralFlowStartX = -1;

                        // A marker in the flow waits in the queue and is arranged with the next
                        // box, or at the next flush.
                        AnnotationMarkerLayoutBox markerBox = childLayoutBox as AnnotationMarkerLayoutBox;
                        if (markerBox != null)
                        {
                            annotationMarkersQueue.Enqueue(markerBox);
                        }
                        else
                        {
                            this.ArrangeInline(childLayoutBox, additionalSpace, characterSpacing, offsetX, offsetY, bottomLineOffset, isLastWordInSegment, annotationMarkersQueue);
                        }
                    }

                    // X advances for every box, deferred or not, so the next in-flow box lands
                    // after the whole run.
                    float dimensionAdd = this.GetInlineSizeForArrange(childLayoutBox, additionalSpace, characterSpacing, isLastWordInSegment).Width;
                    offsetX = this.AddXFollowFlowMode(offsetX, dimensionAdd);
                    inlineIndex++;
                }
            }

            // Any runs and markers still pending after the last child are placed here.
            this.ArrangeElementsAgainstParagraphFlow(digitsStack, neutralsStack, neutralFlowStartX, offsetY);

            this.ArrangeInline(null, additionalSpace, characterSpacing, offsetX, offsetY, bottomLineOffset, isLastWordInSegment, annotationMarkersQueue);
            return finalSize;
        }

        /// <summary>
        /// Applies only to right-to-left paragraphs outside paged layout. When the paragraph is
        /// arranged narrower than it was measured, every segment is given the difference as its
        /// arrange delta. Example: measured 500 wide and arranged at 320 gives a delta of 180 on
        /// each segment.
        /// </summary>
        private void SetArrangeDeltas(SizeF finalSize)
        {
            RadDocument document = this.GetRootDocument();
            if (document.LayoutMode != DocumentLayoutMode.Paged)
            {
                float arrangeDelta = Math.Max(0, this.PreviousMeasureSize.Width - finalSize.Width);
                ParagraphLineSegmentInfo segmentInfo = null;
                foreach (InlineLayoutBox box in this.ChildLayoutBoxes)
                {
                    if (segmentInfo != box.LineSegmentInfo)
                    {
                        if (segmentInfo != null)
                        {
                            segmentInfo.ArrangeDelta = arrangeDelta;
                        }

                        segmentInfo = box.LineSegmentInfo;
                    }
                }

                // The loop assigns deltas only when the segment changes, so the last segment is
                // handled after it.
                segmentInfo.ArrangeDelta = arrangeDelta;
            }
        }

        /// <summary>
        /// Arranges queued annotation markers at the current offset before the element. The first
        /// marker gets the justification space and the remaining markers get none. The element
        /// after them also gets no extra space, because the first marker took it. With an empty
        /// queue only the element is arranged. A null element just flushes the queue.
        /// </summary>
        private void ArrangeInline(
            InlineLayoutBox element,
            float additionalSpace,
            float characterSpacing,
            float offsetX,
            float linePosition,
            float offsetY,
            bool isLastWordInSegment,
            Queue<AnnotationMarkerLayoutBox> annotationsQueue)
        {
            if (annotationsQueue.Count > 0)
            {
                AnnotationMarkerLayoutBox box = annotationsQueue.Dequeue();
                ArrangeInline(box, additionalSpace, characterSpacing, offsetX, linePosition, offsetY, isLastWordInSegment);
                while (annotationsQueue.Count > 0)
                {
                    AnnotationMarkerLayoutBox nextBox = annotationsQueue.Dequeue();
                    ArrangeInline(nextBox, 0, 0, offsetX, linePosition, offsetY, isLastWordInSegment);
                }

                if (element != null)
                {
                    ArrangeInline(element, 0, characterSpacing, offsetX, linePosition, offsetY, isLastWordInSegment);
                }
            }
            else if (element != null)
            {
                ArrangeInline(element, additionalSpace, characterSpacing, offsetX, linePosition, offsetY, isLastWordInSegment);
            }
        }

        /// <summary>
        /// Places one box. In right to left, offsetX is the box's right edge, so its width is
        /// subtracted. A formatting symbol is shifted by the extra space as well, because its
        /// arranged width includes that space. Annotation markers take the full line height from
        /// the top of the line.
        /// </summary>
        private void ArrangeInline(
            InlineLayoutBox element,
            float additionalSpace,
            float characterSpacing,
            float offsetX,
            float linePosition,
            float offsetY,
            bool isLastWordInSegment)
        {
            SizeF elementSize = this.GetInlineSizeForArrange(element, additionalSpace, characterSpacing, isLastWordInSegment);
            SpanLayoutBox spanBox = element as SpanLayoutBox;
            if (spanBox != null)
            {
                // The span itself applies the character spacing when rendering, and it needs to
                // know whether it is last so it can leave out the trailing spacing.
                spanBox.CharacterSpacing = characterSpacing;
                spanBox.IsLastInSegment = isLastWordInSegment;
            }

            float x = offsetX;
            if (this.IsRtl)
            {
                x = offsetX - element.DesiredSize.Width;

                if (element.IsFormattingSymbol)
                {
                    x -= additionalSpace;
                }
            }

            if (element is AnnotationMarkerLayoutBox && element.LineInfo != null)
            {
                elementSize.Height = element.LineInfo.Height;
                offsetY = 0;
            }

            element.Arrange(new RectangleF(new PointF(x, linePosition + offsetY), elementSize));
        }

        /// <summary>
        /// Returns the width a box takes during arrange. A formatting symbol absorbs the
        /// justification space. A left-to-right box grows by character spacing for each position,
        /// one fewer for the last word in the segment. Example: spacing 0.5 on 4 positions adds 2,
        /// or 1.5 for the last word. Annotation markers keep their desired size.
        /// </summary>
        private SizeF GetInlineSizeForArrange(InlineLayoutBox element, float additionalSpace, float characterSpacing, bool isLastWordInSegment)
        {
            SizeF elementSize = element.DesiredSize;

            if (element is AnnotationMarkerLayoutBox)
            {
                return elementSize;
            }

            if (element.IsFormattingSymbol)
            {
                elementSize.Width += additionalSpace;
            }

            if (!element.IsRtl)
            {
                float positionsCount = isLastWordInSegment ? element.PositionsCountInBox - 1 : element.PositionsCountInBox;
                elementSize.Width += characterSpacing * positionsCount;
            }

            return elementSize;
        }

        /// <summary>
        /// Moves neutralFlowStack onto flowStack, then pops flowStack and places each box from
        /// offsetX onward. Example: against-flow boxes A, B and C pushed in order are popped as C,
        /// B, A, so the run appears reversed. Digits d1 and d2 pushed on neutralFlowStack reverse
        /// when moved, so they pop as d1, d2 and keep their order inside the reversed run.
        /// </summary>
        private void ArrangeElementsAgainstParagraphFlow(Stack<ElementArrangeInfo> neutralFlowStack, Stack<ElementArrangeInfo> flowStack, float offsetX, float linePosition)
        {
            this.AddNeutralBoxesToFlow(neutralFlowStack, flowStack);

            while (flowStack.Count > 0)
            {
                ElementArrangeInfo arrangeInfo = flowStack.Pop();
                InlineLayoutBox element = arrangeInfo.InlineBox;

                float additionalSpace = arrangeInfo.AdditionalSpace;
                // Each deferred box computes its own baseline shift from its line info, since the
                // shift in the caller belongs to a later box.
                float offsetY = element.LineInfo.BaselineOffset - element.BaselineOffset;
                this.ArrangeInline(element, additionalSpace, arrangeInfo.CharacterSpacing, offsetX, linePosition, offsetY, arrangeInfo.IsLastInSegment);

                offsetX = this.AddXFollowFlowMode(offsetX, element.DesiredSize.Width);
                if (element.IsFormattingSymbol)
                {
                    offsetX = this.AddXFollowFlowMode(offsetX, additionalSpace);
                }
            }
        }

        private void AddNeutralBoxesToFlow(Stack<ElementArrangeInfo> neutralFlowStack, Stack<ElementArrangeInfo> flowStack)
        {
            while (neutralFlowStack.Count > 0)
            {
                flowStack.Push(neutralFlowStack.Pop());
            }
        }

        /// <summary>
        /// Keeps the arrange parameters that were current when a box was deferred, because extra
        /// space and last-word state change before the deferred run is placed.
        /// </summary>
        private class ElementArrangeInfo
        {
            private InlineLayoutBox box;
            private float additionalSpace;
            private float characterSpacing;
            private bool isLastInSegment;

            public ElementArrangeInfo(
                InlineLayoutBox box, 
                float additionalSpace,
                float characterSpacing,
                bool isLastInSegment)
            {
                this.box = box;
                this.additionalSpace = additionalSpace;
                this.characterSpacing = characterSpacing;
                this.isLastInSegment = isLastInSegment;
            }

            public InlineLayoutBox InlineBox
            {
                get
                {
                    return this.box;
                }
            }

            public float AdditionalSpace
            {
                get
                {
                    return this.additionalSpace;
                }
            }

            public float CharacterSpacing
            {
                get
                {
                    return this.characterSpacing;
                }
            }

            public bool IsLastInSegment
            {
                get
                {
                    return this.isLastInSegment;
                }
            }
        }

        /// <summary>
        /// Returns null for boxes that are not spans, meaning they do not change the flow. It
        /// returns false for spans whose direction matches the paragraph and for Enter, line break
        /// and page break symbols. It returns true for every other span whose direction differs
        /// from the paragraph's.
        /// </summary>
        internal static Nullable<bool> IsInlineBoxAgainstFlow(Paragraph ownerParagraph, InlineLayoutBox inlineBox)
        {
            SpanLayoutBox spanLayoutBox = inlineBox as SpanLayoutBox;
            if (spanLayoutBox == null)
            {
                return default(Nullable<bool>);
            }

            bool areFlowDirectionsDifferent = ownerParagraph.FlowDirection != spanLayoutBox.AssociatedSpan.FlowDirection;
            if (!areFlowDirectionsDifferent)
            {
                return false;
            }

            if (spanLayoutBox.IsFormattingSymbol)
            {
                FormattingSymbolLayoutBox formattingBox = (FormattingSymbolLayoutBox)spanLayoutBox;
                FormattingSymbols symbol = formattingBox.FormattingSymbol;
                if (symbol == FormattingSymbols.Enter || formattingBox.IsLineBreak || symbol == FormattingSymbols.PageBreak)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The block is placed at its parent-computed rectangle. InlinePoistion records where it
        /// sits in the text flow.
        /// </summary>
        private void ArrangeFloatingBlock(FloatingBlockLayoutBox floatingBox, float offsetX, float linePosition, float offsetY)
        {
            RectangleF floatingBoxRect = this.GetFloatingBoxLayoutRect(floatingBox);
            floatingBox.InvalidateArrange();
            floatingBox.Arrange(floatingBoxRect);
            floatingBox.InlinePoistion = new PointF(offsetX, linePosition + offsetY);
        }

        /// <summary>
        /// Moves a candidate rectangle past intersecting floating blocks until it overlaps none: to
        /// the right of a block in left to right, or to its left in right to left. The gap is the
        /// distance from the start to the first block hit. Example in left to right: X 100, width
        /// 50 and a block spanning 120 to 220 give a gap of 20 and a new X of 220 plus
        /// MIN_RECTANGLE_GAP. It returns true when X moved more than 0.5.
        /// </summary>
        private bool IntersectWithFloatingBoxes(float offsetX, float offsetY, float desiredSizeWidth, float desiredHeight, IEnumerable<RectangleF> floatingRectangles, out float gap, out float newCurrentX)
        {
            bool isInterescted = true;
            gap = 0;
            bool isRtl = this.IsRtl;

            newCurrentX = offsetX;
            // In right to left, offsetX is a right edge. It is turned into a left edge for the
            // test and turned back below.
            if (isRtl)
            {
                newCurrentX -= (desiredSizeWidth + DocumentDefaultSettings.MIN_RECTANGLE_GAP);
            }

            // The scan restarts after each move, because the new position can overlap another
            // block.
            do
            {
                isInterescted = false;
                RectangleF rect = new RectangleF(newCurrentX, offsetY, desiredSizeWidth, desiredHeight);

                foreach (RectangleF floatingRect in floatingRectangles)
                {
                    if (floatingRect.IntersectsWith(rect))
                    {
                        newCurrentX = isRtl ? floatingRect.Left - DocumentDefaultSettings.MIN_RECTANGLE_GAP - desiredSizeWidth : floatingRect.Right + DocumentDefaultSettings.MIN_RECTANGLE_GAP;

                        if (gap == 0)
                        {
                            gap = isRtl ? offsetX - floatingRect.Right : floatingRect.Left - offsetX;
                        }

                        isInterescted = true;
                        break;
                    }
                }
            }
            while (isInterescted);

            if (isRtl)
            {
                newCurrentX += (desiredSizeWidth + DocumentDefaultSettings.MIN_RECTANGLE_GAP);
            }

            // The new X is kept at 0 or more, so a shift to the left cannot leave the page.
            newCurrentX = Math.Max(0, newCurrentX);

            bool isIntersected = Math.Abs(newCurrentX - offsetX) > 0.5f;
            return isIntersected;
        }

        /// <summary>
        /// Moves a line down until its vertical interval is clear of every floating block, whatever
        /// their horizontal position. A block is hit when it covers the line's top or starts within
        /// the line's height. Example: Y 100, height 20 and a block from 90 to 150 move the line to
        /// 150 plus MIN_RECTANGLE_GAP, and the scan then repeats.
        /// </summary>
        private float FindNextLineY(float currentY, float lineHeight, IEnumerable<RectangleF> floatingRectangles)
        {
            float bottom = currentY + lineHeight;
            bool hasFloatingBoxesInCurrentInterval = true;

            do
            {
                hasFloatingBoxesInCurrentInterval = false;
                foreach (RectangleF rect in floatingRectangles)
                {
                    if ((rect.Top <= currentY && currentY <= rect.Bottom) || (currentY <= rect.Top && rect.Top <= bottom))
                    {
                        currentY = rect.Bottom + DocumentDefaultSettings.MIN_RECTANGLE_GAP;
                        bottom = currentY + lineHeight;
                        hasFloatingBoxesInCurrentInterval = true;
                        break;
                    }
                }
            }
            while (hasFloatingBoxesInCurrentInterval);

            return currentY;
        }

        /// <summary>
        /// Sets the starting X and the justification space for one segment. Center moves X by half
        /// the unused width and Right by all of it. Justify and Distribute spread the unused width
        /// over the gaps. Example: boxes at indexes 0 to 4 with words at 0, 2 and 4 give 4 + 1 - 3
        /// = 2 gaps, so 30 unused gives 15 each.
        /// </summary>
        private void InitAlignmentParameters(ParagraphLineInfo lineInfo, ParagraphLineSegmentInfo lineSegmentInfo, ref float additionalSpace, ref float offsetX, ref float characterSpacing)
        {
            RadTextAlignment textAlignment = this.AssociatedParagraph.TextAlignment;
            float lineWidth = lineSegmentInfo.TotalWidth;

            switch (textAlignment)
            {
                case RadTextAlignment.Left:
                    additionalSpace = 0;
                    break;
                case RadTextAlignment.Center:
                    additionalSpace = 0;
                    offsetX = this.AddXFollowFlowMode(lineSegmentInfo.ArrangeStartX, (lineWidth - lineSegmentInfo.Width) / 2);
                    break;
                case RadTextAlignment.Right:
                    additionalSpace = 0;
                    offsetX = this.AddXFollowFlowMode(lineSegmentInfo.ArrangeStartX, lineWidth - lineSegmentInfo.Width);
                    break;
                case RadTextAlignment.Justify:
                case RadTextAlignment.Distribute:
                    // MS Word justifies the last line if the last character on it is an overflow character.
                    if (lineInfo.IndexInParagraph == this.LineCount - 1 && !lineInfo.HasOverflowCharacter)
                    {
                        additionalSpace = 0;
                    }
                    else
                    {
                        // Gaps are the non-word boxes up to the last word, plus the gaps before
                        // single symbols, minus the annotation markers counted among them.
                        int spacesCount = lineSegmentInfo.LastWordIndexInSegment + 1 - lineSegmentInfo.WordCount + lineSegmentInfo.SingleSymbolGapsCount - lineSegmentInfo.AnnotationsCount;
                        additionalSpace = (lineWidth - lineSegmentInfo.Width) / spacesCount;
                    }
                    break;
            }

            if (float.IsInfinity(additionalSpace))
            {
                // two words without width (e.g. Formatting Symbols) in a single segment
                additionalSpace = 0;
            }
        }

        /// <summary>
        /// Creates the layout boxes from content.
        /// </summary>
        protected void CreateLayoutBoxesFromContent()
        {
            // Creates word boxes for each span that has none yet, then appends the paragraph-end
            // symbol after the last inline. If the last inline is not a Span, that symbol gets a
            // new span of its own.
            Span lastSpan = null;

            foreach (Inline inline in ((Paragraph)this.AssociatedDocumentElement).Inlines)
            {
                Span span = inline as Span;
                if (span != null && !span.AreLayoutBoxesCreatedFromContent)
                {
                    this.CreateLayoutBoxesFromContent(
                        (SpanLayoutBox)span.FirstLayoutBox,
                        span,
                        span.Text,
                        true);
                }

                lastSpan = span;
            }

            ParagraphLayoutBox.AddParagraphEndFormattingSymbol(lastSpan, this);

            this.AreLayoutBoxesCreatedFromContent = true;
        }

        /// <summary>
        /// Splits a span's text into word boxes. The first word replaces startingBox and later
        /// words are inserted after the previous box. A vertical tab becomes its own Break box. A
        /// change of direction moves boxes to new spans. A "\r\n" word makes the box after it start
        /// a new paragraph box. When replaceFirstBox is false and the text is one ordinary word,
        /// startingBox just receives the text.
        /// </summary>
        internal void CreateLayoutBoxesFromContent(SpanLayoutBox startingBox, Span span, string text, bool replaceFirstBox)
        {
            // NOTE: The goal here is to split the text of the span into several span boxes where every box is
            // associated with a new span but all of them are in a same paragraph.
            ParagraphLayoutBox paragraph = this;
            // Content after a "\r\n" word goes into a new paragraph box, so paragraph and children
            // move to it.
            ParagraphLayoutBox newParagraph;

            LayoutElementCollection children = this.ChildLayoutBoxes;

            Span currentSpan = span;

            // Kept so that boxes after the inserted text can be given the span's original
            // direction again at the end.
            FlowDirection previousDirection = span.FlowDirection;

            // By default the text flow is left to right.
            bool isCurrentSpanRtl = currentSpan.FlowDirection == FlowDirection.RightToLeft;

            IList<LayoutTokenizer.LayoutWord> words = LayoutTokenizer.GetLayoutWordsFromText(text, isCurrentSpanRtl, true);

            bool splitParagraph = false;
            SpanLayoutBox currentInlineLayoutBox = null;
            bool isFirstIteration = true;
            bool shouldAddBox = true;
            bool lineBreak = false;
            bool associateExistingSpan = false;
            foreach (LayoutTokenizer.LayoutWord word in words)
            {
                // A new box is needed when the first box must be replaced, when there are several
                // words, or when the only word is a formatting symbol. Otherwise the existing box
                // is reused.
                if (replaceFirstBox || words.Count > 1 || (words.Count == 1 && FormattingSymbolsDetector.TextRepresentsFormattingSymbol(words[0].Word)))
                {
                    if (currentSpan.IsBreak)
                    {
                        // A Break span gets a formatting symbol box of its break type instead of
                        // text boxes.
                        currentInlineLayoutBox = new FormattingSymbolLayoutBox(currentSpan, paragraph.DocumentCollection, Break.GetFormattingSymbolForBreakType(((Break)currentSpan).BreakType));
                    }
                    else
                    {
                        // A vertical tab becomes a separate line-break Break element with its own
                        // box. If a box already follows the previous one, that box is moved to a
                        // new span so that the text after the break is not joined to the text
                        // before it.
                        if (word.Word.Length == 1 && word.Word == "\u000B")
                        {
                            lineBreak = true;

                            // The VERTICAL TAB is handled as a break and is put in a separate span...
                            if (currentInlineLayoutBox != null)
                            {
                                LayoutBox box = DocumentStructureCollection.GetNextSibling(currentInlineLayoutBox);
                                SpanLayoutBox nextBox = box as SpanLayoutBox;
                                if (nextBox != null)
                                {
                                    Span.AssociateBoxWithANewSpan(currentSpan, nextBox);
                                }
                            }

                            Break verticalTab = new Break(BreakType.LineBreak);
                            currentInlineLayoutBox = new FormattingSymbolLayoutBox(verticalTab, paragraph.DocumentCollection, FormattingSymbols.VerticalTab);
                            verticalTab.FirstLayoutBox = currentInlineLayoutBox;
                            verticalTab.Parent = paragraph.AssociatedParagraph;

                            if (isFirstIteration)
                            {
                                DocumentStructureCollection.ReplaceLayoutBox(startingBox, currentInlineLayoutBox);
                                isFirstIteration = false;
                            }
                            else
                            {
                                paragraph.DocumentCollection.AddLeafSiblingAfter(startingBox, currentInlineLayoutBox);
                            }

                            startingBox = currentInlineLayoutBox;
                            continue;
                        }

                        // The first word after a vertical tab goes into a new span, copied from
                        // the current one.
                        if (lineBreak)
                        {
                            currentSpan = new Span(currentSpan);
                            currentSpan.Parent = paragraph.AssociatedParagraph;
                        }

                        currentInlineLayoutBox = SpanLayoutBox.CreateSpanLayoutBox(currentSpan, paragraph.DocumentCollection, word.Word);

                        // Points the new span's FirstLayoutBox at the new box when the span's
                        // current first box is an empty, non-formatting text box and this is not
                        // the first word.
                        if (lineBreak)
                        {
                            SpanLayoutBox firstLayoutBox = currentSpan.FirstLayoutBox as SpanLayoutBox;
                            if (string.IsNullOrEmpty(firstLayoutBox.Text) && !firstLayoutBox.IsFormattingSymbol && !isFirstIteration)
                            {
                                currentSpan.FirstLayoutBox = currentInlineLayoutBox;
                            }

                            lineBreak = false;
                        }
                    }

                    // On the first word the new box takes the starting box's place in the
                    // collection, so it must not be added again below.
                    if (isFirstIteration)
                    {
                        DocumentStructureCollection.ReplaceLayoutBox(startingBox, currentInlineLayoutBox);
                        startingBox = currentInlineLayoutBox;

                        shouldAddBox = false;
                    }
                }
                else
                {
                    currentInlineLayoutBox = startingBox;

                    startingBox.Text = text;

                    shouldAddBox = false;
                }

                currentInlineLayoutBox.IsDecimal = word.IsDecimal;
                currentInlineLayoutBox.IsSingleSymbolBox = word.IsSingleSymbol;

                // Later boxes are chained after the previous one. A paragraph with no starting box
                // gets them appended directly.
                if (shouldAddBox)
                {
                    if (startingBox == null)
                    {
                        children.Add(currentInlineLayoutBox);
                    }
                    else
                    {
                        paragraph.DocumentCollection.AddLeafSiblingAfter(startingBox, currentInlineLayoutBox);
                        if (isFirstIteration)
                        {
                            startingBox.Remove();
                        }

                        startingBox = currentInlineLayoutBox;
                    }
                }

                shouldAddBox = true;

                // A word whose direction differs from the running direction, other than a single
                // space, moves its box into a new span, unless the box is already its span's first
                // box. associateExistingSpan records whether the original span was split this way.
                if (word.IsRtl != isCurrentSpanRtl && word.Word != " ")
                {
                    isCurrentSpanRtl = word.IsRtl;
                    if (currentInlineLayoutBox.AssociatedDocumentElement.FirstLayoutBox != currentInlineLayoutBox)
                    {
                        bool associatedWithNewSpan = Span.AssociateBoxWithANewSpan((Span)currentInlineLayoutBox.AssociatedDocumentElement, currentInlineLayoutBox);
                        associateExistingSpan = associateExistingSpan || (span == currentSpan && associatedWithNewSpan);
                    }
                }

                currentSpan = (Span)currentInlineLayoutBox.AssociatedDocumentElement;
                currentSpan.AreLayoutBoxesCreatedFromContent = true;

                // Paragraph marks and single spaces keep the direction of the span they are in,
                // while other words set it.
                if (word.Word != "\r\n" && word.Word != " ")
                {
                    currentSpan.FlowDirection = word.IsRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                }

                // The previous word was "\r\n", so this box starts a new paragraph. The container
                // is split at the box, the box gets its own span, the rest of the boxes are
                // reparented, and a list paragraph adds the new paragraph to its list at the same
                // level. Both paragraph boxes are then invalidated.
                if (splitParagraph)
                {
                    newParagraph = (ParagraphLayoutBox)paragraph.CreateLayoutElement();
                    Paragraph.AssociateBoxWithANewParagraph(
                        (Paragraph)paragraph.AssociatedDocumentElement,
                        newParagraph,
                        false);

                    this.DocumentCollection.SplitContainer(paragraph, currentInlineLayoutBox, newParagraph);
                    Span.AssociateBoxWithANewSpan((Span)currentInlineLayoutBox.AssociatedDocumentElement, currentInlineLayoutBox);
                    currentSpan = (Span)currentInlineLayoutBox.AssociatedDocumentElement;

                    UpdateParentOfAssociatedBoxes(paragraph, newParagraph, currentInlineLayoutBox);
                    if (paragraph.AssociatedParagraph.IsInList)
                    {
                        DocumentList list = this.GetRootDocument().ListManager.GetDocumentListById(paragraph.AssociatedParagraph.ListId);
                        if (list != null)
                        {
                            list.AddParagraphInternal(newParagraph.AssociatedParagraph, paragraph.AssociatedParagraph.ListLevel);
                        }
                    }

                    newParagraph.InvalidateLayoutAfterEdit();
                    paragraph.InvalidateMeasureUpToTheRoot();
                    paragraph = newParagraph;
                    children = paragraph.ChildLayoutBoxes;
                    splitParagraph = false;
                }

                // The split waits until the next word, so the paragraph mark itself stays in the
                // current paragraph.
                if (word.Word == "\r\n")
                {
                    splitParagraph = true;
                }

                isFirstIteration = false;
            }

            // If the original span was split by a direction change, the boxes after the inserted
            // text, except a paragraph mark, are moved into a span with the original direction.
            if (associateExistingSpan && previousDirection != currentSpan.FlowDirection)
            {
                // Fixes wrong span splitting when direction changes during inline insertion.
                SpanLayoutBox nextSpanBox = DocumentStructureCollection.GetNextSiblingForDocumentElement(currentInlineLayoutBox, currentSpan) as SpanLayoutBox;
                if (nextSpanBox != null)
                {
                    if (!nextSpanBox.IsFormattingSymbol || ((FormattingSymbolLayoutBox)nextSpanBox).FormattingSymbol != FormattingSymbols.Enter)
                    {
                        Span.AssociateBoxWithANewSpan(currentSpan, nextSpanBox);
                        currentSpan = (Span)nextSpanBox.AssociatedDocumentElement;
                        currentSpan.AreLayoutBoxesCreatedFromContent = true;
                        currentSpan.FlowDirection = span.FlowDirection;
                    }
                }
            }

            // Text that ends with "\r\n" still needs a split. The box after the mark starts the
            // new paragraph, and its style comes from ShouldApplyNextParagraphStyle.
            if (splitParagraph)
            {
                newParagraph = (ParagraphLayoutBox)paragraph.CreateLayoutElement();
                Paragraph.AssociateBoxWithANewParagraph(
                    (Paragraph)paragraph.AssociatedDocumentElement,
                    newParagraph,
                    this.ShouldApplyNextParagraphStyle(currentInlineLayoutBox));
                InlineLayoutBox afterParagraphLayoutBox = (InlineLayoutBox)DocumentStructureCollection.GetNextSibling(currentInlineLayoutBox);
                currentInlineLayoutBox = afterParagraphLayoutBox as SpanLayoutBox;
                this.DocumentCollection.SplitContainer(paragraph, afterParagraphLayoutBox, newParagraph);
                if (currentInlineLayoutBox != null)
                {
                    Span.AssociateBoxWithANewSpan((Span)currentInlineLayoutBox.AssociatedDocumentElement, currentInlineLayoutBox);
                }

                UpdateParentOfAssociatedBoxes(paragraph, newParagraph, afterParagraphLayoutBox);
                if (paragraph.AssociatedParagraph.IsInList)
                {
                    this.GetRootDocument().ListManager.GetDocumentListById(paragraph.AssociatedParagraph.ListId).AddParagraphInternal(newParagraph.AssociatedParagraph, paragraph.AssociatedParagraph.ListLevel);
                }

                newParagraph.InvalidateLayoutAfterEdit();
                paragraph.InvalidateMeasureUpToTheRoot();
            }
        }

        /// <summary>
        /// With a document, the answer is whether the caret's current span box is a paragraph
        /// symbol, or false if there is none. Without a document, it is whether the given box is a
        /// paragraph symbol.
        /// </summary>
        private bool ShouldApplyNextParagraphStyle(SpanLayoutBox spanBox)
        {
            bool res = spanBox.IsParagraphSymbol;
            RadDocument document = spanBox.GetRootDocument();
            if (document != null)
            {
                res = false;

                var box = document.CaretPosition.GetCurrentSpanBox();
                if (box != null)
                {
                    res = box.IsParagraphSymbol;
                }
            }

            return res;
        }

        /// <summary>
        /// Appends the paragraph-end box unless the last child already is one. With no span, a
        /// hyperlink span or a break span, a new "\r\n" span is created. It copies any given span's
        /// properties minus hyperlink styling and takes the paragraph symbol properties. Otherwise
        /// an Enter box is attached to the given span.
        /// </summary>
        internal static void AddParagraphEndFormattingSymbol(Span span, ParagraphLayoutBox paragraph)
        {
            SpanLayoutBox lastBox = DocumentStructureCollection.GetLastChild(paragraph) as SpanLayoutBox;
            if (lastBox != null && lastBox.IsParagraphSymbol)
            {
                // Do not add duplicated paragraph end marker
                return;
            }

            FormattingSymbolLayoutBox formattingSymbol = null;
            if (span == null || span.IsHyperlinkInternal || span.IsBreak)
            {
                if (span == null)
                {
                    span = new Span("\r\n");
                }
                else
                {
                    Span copy = span;
                    span = new Span("\r\n");
                    span.CopyPropertiesFrom(copy);
                    if (span.IsHyperlinkInternal)
                    {
                        span.RemoveHyperlinkStyle();
                    }
                }

                span.Parent = paragraph.AssociatedParagraph;
                span.Properties.CopyPropertiesFrom(paragraph.AssociatedParagraph.ParagraphProperties.ParagraphSymbolProperties);
                formattingSymbol = (FormattingSymbolLayoutBox)span.FirstLayoutBox;
            }
            else
            {
                formattingSymbol = new FormattingSymbolLayoutBox(span, paragraph.DocumentCollection, FormattingSymbols.Enter);
            }

            paragraph.ChildLayoutBoxes.Add(formattingSymbol);
        }

        /// <inheritdoc/>
        public override PositionHandler GetPositionHandler()
        {
            return new ParagraphPositionHandler(this);
        }

        /// <inheritdoc/>
        internal override void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            // The clone receives the measured line count, spacings and layout flags, so it can be
            // used without being measured again.
            base.ClonePropertiesTo(clone, context);

            ParagraphLayoutBox paragraphClone = (ParagraphLayoutBox)clone;
            paragraphClone.LineCount = this.LineCount;

            paragraphClone.ActualSpacingBefore = this.ActualSpacingBefore;
            paragraphClone.ActualSpacingAfter = this.ActualSpacingAfter;
            paragraphClone.IsLayoutAffectedByFloatingBlocks = this.IsLayoutAffectedByFloatingBlocks;
            paragraphClone.EndsWithPageBreakAndEnter = this.EndsWithPageBreakAndEnter; 
        }

        /// <inheritdoc/>
        protected override void OnInvalidateMeasure()
        {
            base.OnInvalidateMeasure();
            // Cached floating block and note lists depend on the children, which may have changed.
            this.cache.Invalidate();
        }

        internal IEnumerable<FloatingBlockLayoutBox> GetChildFloatingBoxes()
        {
            return this.cache.GetFloatingBlockLayoutBoxes();
        }

        internal IEnumerable<NoteStartMarkerLayoutBox> GetChildNoteBoxes()
        {
            return this.cache.GetNoteLayoutBoxes();
        }

        /// <summary>
        /// Separator tests follow the current culture's currency, number and percent formats. For
        /// example, in a culture using "," for grouping and "." for decimals, ',' is a group
        /// separator and '.' a decimal separator.
        /// </summary>
        private static class NumberSeparatorHelper
        {
            public static bool CharacterIsGroupSeparator(char character)
            {
                NumberFormatInfo formatInfo = CultureInfo.CurrentCulture.NumberFormat;

                return IsSeparatorEqualToCharacter(formatInfo.CurrencyGroupSeparator, character) ||
                    IsSeparatorEqualToCharacter(formatInfo.NumberGroupSeparator, character) ||
                    IsSeparatorEqualToCharacter(formatInfo.PercentGroupSeparator, character);
            }

            public static bool CharacterIsDecimalSeparator(char character)
            {
                NumberFormatInfo formatInfo = CultureInfo.CurrentCulture.NumberFormat;

                return IsSeparatorEqualToCharacter(formatInfo.CurrencyDecimalSeparator, character) ||
                    IsSeparatorEqualToCharacter(formatInfo.NumberDecimalSeparator, character) ||
                    IsSeparatorEqualToCharacter(formatInfo.PercentDecimalSeparator, character);
            }

            private static bool IsSeparatorEqualToCharacter(string separator, char character)
            {
                // Separators longer than one character cannot equal a single character, so they do
                // not match.
                if (separator.Length != 1)
                {
                    return false;
                }

                if (separator[0] == character)
                {
                    return true;
                }

                if (character == ' ' && separator[0] == 160) // NOTE: 160 is the value of a special non-breaking space character.
                {
                    return true;
                }

                return false;
            }
        }
    }
}
