/*
 * Represents a run of text in the layout tree and measures and splits it by width. Setting Text
 * clears the spell-check result, invalidates the cached text measurement and the layout measure,
 * and raises PropertyChanged. MeasureText recomputes the cached BoxMeasurementInfo only after such
 * an invalidation, and MeasureOverride and DesiredTextSize read that cache. Line breaking runs
 * binary searches over prefix widths: CreateNewFragment splits off the part that does not fit, and
 * the internal BinarySearchSplitIndex finds the character boundary nearest a given width.
 * CreateSpanLayoutBox turns single whitespace and break strings into FormattingSymbolLayoutBox
 * instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Telerik.Windows.Documents.Core.TextMeasurer;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;
using SpanModel = Telerik.Windows.Documents.Model.Span;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// A <see cref="LayoutBox"/> that splits the text layout by words.
    /// </summary>
    [DebuggerDisplay("{Text}")]
    public class SpanLayoutBox : InlineLayoutBox, INotifyPropertyChanged
    {
        /// <summary>
        /// May be null; Text then returns an empty string.
        /// </summary>
        private string text;
        private bool isSingleSymbolBox;
        /// <summary>
        /// Lock object used only around reads and writes of spellCheckResult.
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Backing delegate for PropertyChanged, updated without locks by the event accessors.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Cached result of the last text measurement; null until MeasureText first runs.
        /// </summary>
        private BoxMeasurementInfo boxMeasurementInfo;
        /// <summary>
        /// False until MeasureText runs, and false again after every InvalidateTextMeasure call,
        /// including each Text change.
        /// </summary>
        private bool isMeasureTextValid;

        /// <summary>
        /// Cleared to null whenever the text changes or Update runs.
        /// </summary>
        private bool? spellCheckResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpanLayoutBox"/> class.
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="collection"></param>
        /// <param name="isFragment"></param>
        public SpanLayoutBox(DocumentElement parentElement, DocumentStructureCollection collection, bool isFragment)
            : base(parentElement, collection, isFragment)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpanLayoutBox"/> class.
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="collection"></param>
        public SpanLayoutBox(DocumentElement parentElement, DocumentStructureCollection collection)
            : this(parentElement, collection, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpanLayoutBox"/> class.
        /// </summary>
        public SpanLayoutBox(DocumentElement parentElement, DocumentStructureCollection collection, string text)
            : this(parentElement, collection)
        {
            // Sets the field directly, so construction neither raises PropertyChanged nor
            // invalidates anything.
            this.text = text;
        }

        /// <summary>
        /// Gets a value indicating whether this element is a container for <see cref="LayoutElement"/> elements.
        /// </summary>
        public override bool IsContainerBox
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the text of the document. This property must not be null.
        /// </summary>
        public override string Text
        {
            get
            {
                return text == null ? string.Empty : text;
            }
            set
            {
                // Assigning the same text is a no-op, so nothing is invalidated or notified.
                if (text == value)
                {
                    return;
                }

                this.text = value;
                this.SpellCheckResult = null;
                this.OnPropertyChanged("Text");
            }
        }

        /// <inheritdoc/>
        protected override bool CanCreateLayoutBoxesFromContent
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the desired size needed to display this layout box.
        /// </summary>
        public SizeF DesiredTextSize
        {
            get
            {
                // Reads the size cached by the last MeasureText call.
                return boxMeasurementInfo.Size;
            }
        }

        /// <summary>
        /// Gets or sets the content associated <see cref="Span"/>.
        /// </summary>
        public SpanModel AssociatedSpan
        {
            get
            {
                return (SpanModel)this.AssociatedDocumentElement;
            }
            set
            {
                this.AssociatedDocumentElement = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this box holds part of a decimal number.
        /// </summary>
        public bool IsDecimal { get; set; }

        /// <summary>
        /// Gets the spacing the paragraph put after each character of this box when it last arranged the line.
        /// </summary>
        internal float CharacterSpacing { get; set; }

        /// <summary>
        /// Gets whether this box ended its line segment when last arranged (its last character has no spacing after it).
        /// </summary>
        internal bool IsLastInSegment { get; set; }

        /// <summary>
        /// Gets a value indicating whether this is a paragraph symbol layout box.
        /// </summary>
        public bool IsParagraphSymbol
        {
            get
            {
                // Only formatting-symbol boxes whose symbol is Enter count; the cast runs only
                // after IsFormattingSymbol is true.
                return this.IsFormattingSymbol && ((this as FormattingSymbolLayoutBox).FormattingSymbol == FormattingSymbols.Enter);
            }
        }

        /// <summary>
        /// Gets the baseline offset, measured from the top of this element.
        /// </summary>
        public override float BaselineOffset
        {
            get
            {
                // Before any measurement the baseline is reported as 0.
                if (this.boxMeasurementInfo == null)
                {
                    return 0;
                }

                return this.boxMeasurementInfo.BaselineOffset;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the text wraps after the last character.
        /// </summary>
        public override bool HasWidthAtTheEndOfLine
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc/>
        public override bool IsReadonly
        {
            get
            {
                return false;
            }
        }

        /// <inheritdoc/>
        public override int PositionsCountInBox
        {
            get
            {
                // One caret position per character of Text.
                return this.Text.Length;
            }
        }

        internal virtual bool? SpellCheckResult
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.spellCheckResult;
                }
            }
            set
            {
                lock (this.syncRoot)
                {
                    this.spellCheckResult = value;
                }
            }
        }

        internal BoxMeasurementInfo MeasurementInfo
        {
            get
            {
                return this.boxMeasurementInfo;
            }
        }

        internal bool IsMeasureTextValid
        {
            get
            {
                return this.isMeasureTextValid;
            }
        }

        internal bool IsSingleSymbolBox
        {
            get
            {
                return this.isSingleSymbolBox;
            }
            set
            {
                this.isSingleSymbolBox = value;
            }
        }

        internal bool ShouldAddGapBefore { get; set; }

        /// <summary>
        /// When the base rules allow merging, it is still refused if either box is a single-symbol
        /// box, if either is associated with a Break, or if both are spans whose IsDecimal flags
        /// differ. A following box that is not a span merges on the base rules alone.
        /// </summary>
        internal override bool ShouldMerge(LayoutBox nextLayoutBox)
        {
            if (base.ShouldMerge(nextLayoutBox))
            {
                if (this.IsSingleSymbolBox)
                {
                    return false;
                }

                if (this.AssociatedDocumentElement is Break || nextLayoutBox.AssociatedDocumentElement is Break)
                {
                    return false;
                }

                SpanLayoutBox otherSpanLayoutBox = nextLayoutBox as SpanLayoutBox;
                if (otherSpanLayoutBox != null)
                {
                    return !otherSpanLayoutBox.IsSingleSymbolBox && this.IsDecimal == otherSpanLayoutBox.IsDecimal;
                }

                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public override LayoutElement CreateLayoutElement()
        {
            // The new box shares this box's element and collection, is marked as a fragment and
            // starts with no text.
            return new SpanLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, true);
        }

        /// <summary>
        /// Called when a property is changed.
        /// </summary>
        /// <param name="propName">The property name.</param>
        protected virtual void OnPropertyChanged(string propName)
        {
            // A Text change invalidates both the cached text size and the layout measure before
            // listeners are told, so a handler that measures sees fresh values.
            if (propName == "Text")
            {
                this.InvalidateTextMeasure();
                this.InvalidateMeasure();
            }

            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return "\"" + this.Text + "\"";
        }

        /// <inheritdoc/>
        protected override void OnAssociateDocumentElementChanged()
        {
            base.OnAssociateDocumentElementChanged();

            // A different element can carry different formatting, so the cached text size is
            // dropped.
            this.InvalidateTextMeasure();
        }

        internal static bool IsAssociatedWithBreak(SpanLayoutBox box)
        {
            FormattingSymbolLayoutBox symbolBox = box as FormattingSymbolLayoutBox;
            // True only for formatting-symbol boxes that are line, page or column breaks; plain
            // spans return false.
            return symbolBox != null && (symbolBox.IsLineBreak || symbolBox.IsPageBreak || symbolBox.IsColumnBreak);
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Reads the current delegate, builds the combined one and publishes it with
            // CompareExchange, retrying if another thread changed the field in between.
            add
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler assumedHandler;
                do
                {
                    assumedHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(assumedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newHandler, assumedHandler);
                }
                while (handler != assumedHandler);
            }

            remove
            {
                // Same retry loop for unsubscribing, using Delegate.Remove.
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler assumedHandler;
                do
                {
                    assumedHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(assumedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newHandler, assumedHandler);
                }
                while (handler != assumedHandler);
            }
        }

        /// <summary>
        /// Creates a <see cref="SpanLayoutBox"/>.
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="collection"></param>
        /// <param name="text"></param>
        public static SpanLayoutBox CreateSpanLayoutBox(DocumentElement parentElement, DocumentStructureCollection collection, string text)
        {
            FormattingSymbols formattingSymbol;
            // Only an exact match on the whole string makes a formatting-symbol box: "\t" yields a
            // Tab box, while "a\t" or two spaces yield a plain span holding that text.
            if (SpanLayoutBox.TryGetFormattingSymbolType(text, out formattingSymbol))
            {
                return new FormattingSymbolLayoutBox(parentElement, collection, formattingSymbol);
            }

            return new SpanLayoutBox(parentElement, collection, text);
        }

        /// <summary>
        /// Determines if this <see cref="SpanLayoutBox"/> starts a word.
        /// </summary>
        public bool IsWordStart()
        {
            // Formatting symbols always start a word. Otherwise a word starts when there is no
            // previous sibling for the document element, or that sibling is a formatting symbol or
            // not a span box, so consecutive text spans form one word.
            if (this.IsFormattingSymbol)
            {
                return true;
            }

            LayoutBox prevSpan = DocumentStructureCollection.GetPreviousSiblingForDocumentElement(this, null);
            if (prevSpan == null || prevSpan.IsFormattingSymbol || !(prevSpan is SpanLayoutBox))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            // Reuses the cached text size while it is valid; the layout size equals the text size.
            this.MeasureText(SubStringPosition.None);
            return this.DesiredTextSize;
        }

        /// <inheritdoc/>
        public override void MergeWithNext(LayoutBox nextSpanBox)
        {
            // Appending through the Text setter invalidates the measurement; the cast expects the
            // next box to be a SpanLayoutBox.
            this.Text += (nextSpanBox as SpanLayoutBox).Text;
        }

        /// <inheritdoc/>
        public override bool IsSplittable
        {
            get
            {
                // Only text of two or more characters can be split.
                return !string.IsNullOrEmpty(this.text) && this.text.Length > 1;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the given text contains any formatting symbols - tab, line breaks, carriage returns.
        /// </summary>
        public static bool ContainsFormattingSymbol(string text)
        {
            return FormattingSymbolsDetector.ContainsFormattingSymbol(text);
        }

        /// <inheritdoc/>
        public override LayoutBox CreateNewFragment(float availableWidth, bool isFirstBoxInLine)
        {
            // Splits after the longest prefix that fits. The private search uses the new fragment
            // as a scratch box and returns the index of the last fitting character, so adding 1
            // gives the prefix length. For example, if "hel" of "hello" fits but "hell" does not,
            // the search returns 2; this box keeps "hel" and the fragment gets "lo". When nothing
            // fits, the first box in a line still keeps one character so the line makes progress;
            // otherwise null is returned. If the whole text fits, the fragment gets an empty
            // string.
            SpanLayoutBox fragment = new SpanLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, true);
            fragment.IsDecimal = this.IsDecimal;
            int splitIndex = 0;
            var text = this.text;

            splitIndex = SpanLayoutBox.BinarySearchSplitIndex(fragment, text, availableWidth) + 1;

            if (splitIndex <= 0 && isFirstBoxInLine)
            {
                splitIndex = 1;
            }

            if (splitIndex > 0)
            {
                this.Text = text.Substring(0, splitIndex);
                fragment.Text = text.Substring(splitIndex);
                return fragment;
            }

            return null;
        }

        /// <summary>
        /// Splits this <see cref="SpanLayoutBox"/> at the specified index.
        /// </summary>
        /// <param name="splitIndex">The split index.</param>
        /// <param name="isBefore">Indicates whether the new fragment should be before or after this.</param>
        public void SplitSpanByIndex(int splitIndex, bool isBefore)
        {
            // Both parts must be non-empty, so the index must lie strictly inside the text.
            if (splitIndex <= 0 || splitIndex >= this.Text.Length)
            {
                throw new ArgumentOutOfRangeException("splitIndex should be greater than 0 and less than this.Text.Length");
            }

            // Structure change notifications bracket the insertion and the text updates.
            this.OnElementStructureChanging();

            SpanLayoutBox fragment = new SpanLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection);
            fragment.IsDecimal = this.IsDecimal;
            var text = this.text;

            // For example, splitting "abcdef" at 2 with isBefore inserts a fragment "ab" before
            // and leaves "cdef" here; without it this box keeps "ab" and a fragment "cdef" goes
            // after. Unlike CreateNewFragment, the new box is not flagged as a fragment.
            if (isBefore)
            {
                fragment.Text = text.Substring(0, splitIndex);
                this.DocumentCollection.AddLeafSiblingBefore(this, fragment);
                this.Text = text.Substring(splitIndex);
            }
            else
            {
                fragment.Text = text.Substring(splitIndex);
                this.DocumentCollection.AddLeafSiblingAfter(this, fragment);
                this.Text = text.Substring(0, splitIndex);
            }

            this.OnElementStructureChanged();
        }

        internal static int BinarySearchSplitIndex(SpanLayoutBox spanBox, float availableWidth)
        {
            // Returns the number of characters before the boundary closest to availableWidth. A
            // tab box gives 1 when at least half its width fits and 0 otherwise. Other text is
            // searched with a scratch box that belongs to no collection, and each prefix width
            // adds CharacterSpacing once per character.
            FormattingSymbolLayoutBox formattingSymbol = spanBox as FormattingSymbolLayoutBox;
            if (formattingSymbol != null
                && formattingSymbol.FormattingSymbol == FormattingSymbols.Tab)
            {
                return spanBox.ControlBoundingRectangle.Width / 2 <= availableWidth ? 1 : 0;
            }

            string text = spanBox.Text;

            SpanLayoutBox measurementSpanBox = new SpanLayoutBox((SpanModel)spanBox.AssociatedDocumentElement, (DocumentStructureCollection)null);
            int middle = -1;

            int lo = 0;
            int hi = text.Length - 1;
            float width = 0;
            // Each Text assignment on the scratch box invalidates its cached size, so every probe
            // is measured again.
            while (lo <= hi)
            {
                middle = lo + ((hi - lo) >> 1);

                measurementSpanBox.Text = text.Substring(0, middle + 1);
                measurementSpanBox.MeasureText(SubStringPosition.FirstCharacter);
                width = measurementSpanBox.DesiredTextSize.Width + ((middle + 1) * spanBox.CharacterSpacing);
                if (width <= availableWidth)
                {
                    lo = middle + 1;
                }
                else
                {
                    hi = middle - 1;
                }
            }

            // The last probe is moved one character on, or, when it was already the last index,
            // the prefix before it is measured; either way the width below is that of the first
            // middle characters.
            if (middle + 1 < text.Length)
            {
                middle++;
            }
            else
            {
                measurementSpanBox.Text = text.Substring(0, middle);
                measurementSpanBox.MeasureText(SubStringPosition.FirstCharacter);
            }

            width = measurementSpanBox.DesiredTextSize.Width + (middle * spanBox.CharacterSpacing);

            // The boundary is then rounded by half the width of the character at middle, plus half
            // the spacing unless it is the final character of a box that ended its segment. For
            // example, with four 10-wide characters, no spacing and 22 available, the search ends
            // at 2 and moves to 3 with width 30; since 30 - 5 = 25 still exceeds 22, middle drops
            // to 2, the boundary after "ab".
            if (availableWidth != width)
            {
                var oldWidth = width;
                measurementSpanBox.Text = text[middle].ToString();
                SubStringPosition position = SpanLayoutBox.GetSubstringPosition(middle, measurementSpanBox);
                measurementSpanBox.MeasureText(position);

                float centerCharacterDesiredWidth = measurementSpanBox.DesiredTextSize.Width / 2;
                if (!spanBox.IsLastInSegment || middle != text.Length - 1)
                {
                    centerCharacterDesiredWidth += spanBox.CharacterSpacing / 2;
                }

                if (oldWidth < availableWidth)
                {
                    if (oldWidth + centerCharacterDesiredWidth <= availableWidth)
                    {
                        middle++;
                    }
                }
                else if (oldWidth - centerCharacterDesiredWidth > availableWidth)
                {
                    middle--;
                }
            }

            // Clamped so the result is never negative.
            return Math.Max(middle, 0);
        }

        /// <summary>
        /// Index 0 maps to FirstCharacter, an index equal to the last index of the box's current
        /// text maps to LastCharacter, and anything else maps to MiddleCharacters.
        /// </summary>
        private static SubStringPosition GetSubstringPosition(int middle, SpanLayoutBox measurementSpanBox)
        {
            SubStringPosition position = SubStringPosition.MiddleCharacters;
            if (middle == 0)
            {
                position = SubStringPosition.FirstCharacter;
            }
            else if (middle == measurementSpanBox.Text.Length - 1)
            {
                position = SubStringPosition.LastCharacter;
            }

            return position;
        }

        /// <summary>
        /// Returns the index of the last character whose prefix fits, or -1 when none does; it
        /// measures without character spacing and leaves spanBox holding the last probed prefix.
        /// For "hello" where "hel" fits and "hell" does not, the probes end on "hell", which is too
        /// wide, so 3 is lowered to 2.
        /// </summary>
        private static int BinarySearchSplitIndex(SpanLayoutBox spanBox, string input, float availableWidth)
        {
            int middle = -1;

            int lo = 0;
            int hi = input.Length - 1;
            while (lo <= hi)
            {
                middle = lo + ((hi - lo) >> 1);

                spanBox.Text = input.Substring(0, middle + 1);
                spanBox.MeasureText(SubStringPosition.None);
                SizeF desiredTextSize = spanBox.DesiredTextSize;
                if (desiredTextSize.Width <= availableWidth)
                {
                    lo = middle + 1;
                }
                else
                {
                    hi = middle - 1;
                }
            }

            // A failed last probe means the previous index was the last fitting one, so the index
            // moves back one character.
            if (spanBox.DesiredTextSize.Width > availableWidth)
            {
                middle--;
            }

            return middle;
        }

        /// <summary>
        /// Updates the underlying text.
        /// </summary>
        public void Update(string text)
        {
            this.SpellCheckResult = null;

            // The parent is expected to be a paragraph box; it rebuilds the boxes for this span
            // from the new text, after which layout and long-word fragmentation are invalidated.
            ParagraphLayoutBox paragraph = (ParagraphLayoutBox)DocumentStructureCollection.GetParent(this);
            paragraph.CreateLayoutBoxesFromContent(this, this.AssociatedDocumentElement as SpanModel, text, false);

            this.InvalidateLayoutAfterEdit();
            paragraph.InvalidateLongWordsFragmentation();
        }

        internal void Update(string text, bool clearTextBeforeUpdate)
        {
            // Emptying the text first also invalidates the measurement before the normal update
            // runs.
            if (clearTextBeforeUpdate)
            {
                this.Text = string.Empty;
            }

            this.Update(text);
        }

        internal void MeasureText(SubStringPosition subStringPosition = SubStringPosition.None)
        {
            // While the cache is valid the call returns at once, even if a different
            // subStringPosition is passed; a new position takes effect only after Text changes or
            // InvalidateTextMeasure is called.
            if (this.isMeasureTextValid)
            {
                return;
            }

            this.boxMeasurementInfo = this.MeasureTextOverride(subStringPosition);
            this.isMeasureTextValid = true;
        }

        /// <summary>
        /// Provides the logic for measuring the text.
        /// </summary>
        protected virtual BoxMeasurementInfo MeasureTextOverride(SubStringPosition subStringPosition = SubStringPosition.None)
        {
            // Measures the raw field with the associated span's formatting; subclasses can
            // override to supply other measurements.
            return RadTextMeasurer.Measure(this.text, this.AssociatedSpan, subStringPosition);
        }

        /// <summary>
        /// Invalidates the measurement of the text, so it will be redone on the next call to <see cref="MeasureText"/> method.
        /// </summary>
        public void InvalidateTextMeasure()
        {
            // Only the text cache is cleared; the layout measure is left as it is.
            this.isMeasureTextValid = false;
        }

        /// <inheritdoc/>
        public override PositionHandler GetPositionHandler()
        {
            return new SpanBoxPositionHandler(this);
        }

        internal virtual bool IsEndOfLineFormattingSymbol()
        {
            // Plain spans are never end-of-line symbols; subclasses can override.
            return false;
        }

        private static bool TryGetFormattingSymbolType(string text, out FormattingSymbols formattingSymbol)
        {
            // Matches the whole string only; when false is returned the out value is Space and
            // carries no meaning.
            switch (text)
            {
                case " ":
                    formattingSymbol = FormattingSymbols.Space;
                    return true;
                case "\r\n":
                    formattingSymbol = FormattingSymbols.Enter;
                    return true;
                case "\t":
                    formattingSymbol = FormattingSymbols.Tab;
                    return true;
                case "\v":
                    formattingSymbol = FormattingSymbols.VerticalTab;
                    return true;
                case "\u2002":
                    formattingSymbol = FormattingSymbols.EnSpace;
                    return true;
                case "\u2003":
                    formattingSymbol = FormattingSymbols.EmSpace;
                    return true;
                case "\u2005":
                    formattingSymbol = FormattingSymbols.FourPerEmSpace;
                    return true;
                // Zero-width space is recognised as a single character.
                case "\u200b":
                    formattingSymbol = FormattingSymbols.ZeroWidthSpace;
                    return true;
                case "\u3000":
                    formattingSymbol = FormattingSymbols.IdeographicSpace;
                    return true;
                default:
                    formattingSymbol = FormattingSymbols.Space;
                    return false;
            }
        }

        internal override void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            // Copies the symbol flags and, for non-symbol boxes only, the text, then measures the
            // clone so its cached size is ready. The field is set directly, so no PropertyChanged
            // is raised.
            base.ClonePropertiesTo(clone, context);
            SpanLayoutBox spanBox = (SpanLayoutBox)clone;
            spanBox.IsSingleSymbolBox = this.IsSingleSymbolBox;
            spanBox.ShouldAddGapBefore = this.ShouldAddGapBefore;

            if (!spanBox.IsFormattingSymbol)
            {
                spanBox.text = this.text;
            }

            spanBox.MeasureText();
        }
    }
}
