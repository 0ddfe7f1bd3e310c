namespace Telerik.Windows.Documents.UI.TextBlocks.Direct2D
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Represents a <strong>RadTextBlock</strong> which can be used in the visual tree of the application.
    /// </summary>
    internal class RadTextBlock : FrameworkElement, IRadTextBlock
    {
        static char ZERO_WIDTH_LTR_MARK_CHAR = (char)0x200E;

        static char ZERO_WIDTH_RTL_MARK_CHAR = (char)0x200F;

        private string text;

        private double fontSize;

        private FontFamily fontFamily;

        private FontStyle fontStyle;

        private FontWeight fontWeight;

        private Brush foreground;

        private Typeface typeFace;

        private FlowDirection flowDirection;

        private CultureInfo culture;

        private FormattedText formattedText;

        private bool hasParent;

        private readonly RadRunCollection inlines;

        private Color foregroundColor;

        private double expectedBaseline;

        /// <summary>
        /// Gets or sets the text that will be displayed.
        /// </summary>
        [Localizability(LocalizationCategory.Text)]
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                RadRun run = new RadRun();
                run.Text = value;

                this.inlines.Clear();
                this.inlines.Add(run);
            }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                if (this.fontSize != value)
                {
                    this.fontSize = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                if (this.fontFamily != value)
                {
                    this.fontFamily = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }

            set
            {
                if (this.fontStyle != value)
                {
                    this.fontStyle = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        public FontWeight FontWeight
        {
            get
            {
                return this.fontWeight;
            }

            set
            {
                if (this.fontWeight != value)
                {
                    this.fontWeight = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }

            set
            {
                if (this.foregroundColor != value)
                {
                    this.foregroundColor = value;
                    this.foreground = new SolidColorBrush(this.foregroundColor);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return this.culture;
            }
            set
            {
                if (this.culture != value)
                {
                    this.culture = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the flow direction.
        /// </summary>
        public FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirection;
            }

            set
            {
                if (this.flowDirection != value)
                {
                    this.flowDirection = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="RadRun"/> objects, contained in this <see cref="RadTextBlock"/> instance.
        /// </summary>
        /// <value>The collection of <see cref="RadRun"/> objects.</value>
        public RadRunCollection Inlines
        {
            get
            {
                return this.inlines;
            }
        }

        public double Top
        {
            get
            {
                return Canvas.GetTop(this);
            }

            set
            {
                Canvas.SetTop(this, value);
            }
        }

        public double Left
        {
            get
            {
                return Canvas.GetLeft(this);
            }

            set
            {
                Canvas.SetLeft(this, value);
            }
        }

        public double LineHeight
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        public double LineBaselineOffset
        {
            get
            {
                return this.expectedBaseline;
            }
            set
            {
                this.expectedBaseline = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadTextBlock"/> class.
        /// </summary>
        public RadTextBlock()
        {
            this.inlines = new RadRunCollection();
            this.inlines.CollectionChanged += this.Inlines_CollectionChanged;

            this.flowDirection = FlowDirection;
            this.fontSize = 16;
            this.fontFamily = new FontFamily("Verdana");
            this.fontWeight = FontWeights.Normal;
            this.fontStyle = FontStyles.Normal;
            this.ForegroundColor = System.Windows.Media.Colors.Black;
            this.culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            this.LineBaselineOffset = double.NaN;
        }

        /// <summary>
        /// A Reset clears the cached text; any other change rewrites the runs in place and rebuilds
        /// the concatenated text, so the runs' Text values may differ from what was added.
        /// </summary>
        private void Inlines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.text = string.Empty;
                this.Invalidate();
            }
            else
            {
                int i = 0;
                foreach (RadRun run in this.inlines)
                {
                    // A right-to-left run that opens with weak bidi characters has them rotated to
                    // its end so they are not laid out ahead of the run's strong characters.
                    if (run.FlowDirection == FlowDirection.RightToLeft && run.ContainsWeakBidiCharacterAtStart())
                    {
                        this.SendWeakCharsAtStartToEndOfRun(run);
                    }
                    else if (run.ContainsWeakBidiCharacter())
                    {
                        // Add this char just for the WhiteSpace
                        if (run.IsDecimal() && this.inlines.Count > i + 1 && this.inlines[i + 1].FlowDirection == FlowDirection.RightToLeft)
                        {
                            this.SendWeakCharsAtStartToEndOfRun(run);
                        }
                        else
                        {
                            // A zero-width mark matching the run's own direction is appended so
                            // trailing weak characters take that direction.
                            run.Text += run.FlowDirection == FlowDirection.LeftToRight ? ZERO_WIDTH_LTR_MARK_CHAR : ZERO_WIDTH_RTL_MARK_CHAR;
                        }
                    }

                    // Every non-empty right-to-left run is made to end with a left-to-right mark,
                    // and the check keeps a second pass from adding another; a run with empty text
                    // is left as is.
                    if (run.FlowDirection == FlowDirection.RightToLeft && run.Text.Length > 0 && run.Text[run.Text.Length - 1] != ZERO_WIDTH_LTR_MARK_CHAR)
                    {
                        run.Text += ZERO_WIDTH_LTR_MARK_CHAR;
                    }
                    i++;
                }

                // The cached text is the runs joined in order, so character offsets used when
                // formatting map one to one onto runs.
                this.text = string.Concat(this.inlines.Select((run) => run.Text));
                this.Invalidate();
            }
        }

        /// <summary>
        /// Moves leading weak bidi characters to the end one at a time; for example "12ab" becomes
        /// "2ab1" and then "ab12". The counter caps the loop at the text length, so a run made only
        /// of weak characters stops after one full rotation instead of looping forever. Empty text
        /// throws on the first index.
        /// </summary>
        private void SendWeakCharsAtStartToEndOfRun(IRadRun run)
        {
            char firstCharOfRun = run.Text[0];
            for (int i = 0; RadRun.IsWeakBidiCharacter(firstCharOfRun) && run.Text.Length > i; firstCharOfRun = run.Text[0], i++)
            {
                run.Text = run.Text.Substring(1, run.Text.Length - 1) + firstCharOfRun;
            }
        }

        /// <summary>
        /// Builds the FormattedText lazily, once per invalidation; it stays null when the text is
        /// null or empty, and callers treat that as nothing to draw or measure.
        /// </summary>
        private void EnsureFormattedTextUpdated()
        {
            if (this.formattedText != null || string.IsNullOrEmpty(this.text))
            {
                return;
            }

            // Offset of the current run inside the joined text; each run's overrides apply to the
            // range from here for the run's length.
            int totalCharsProcessed = 0;
            foreach (RadRun run in this.inlines)
            {
                int runTextLength = run.Text.Length;
                bool updateTypeface = false;

                FontFamily runFontFamily = this.fontFamily;
                FontStyle runFontStyle = this.fontStyle;
                FontWeight runFontWeight = this.fontWeight;
                Typeface runTypeface = null;

                if (run.FontFamilyIsDifferent(this.fontFamily))
                {
                    runFontFamily = run.FontFamily;
                }

                if (run.FontStyleIsDifferent(this.fontStyle))
                {
                    runFontStyle = run.FontStyle;
                }

                if (run.FontWeightIsDifferent(this.fontWeight))
                {
                    runFontWeight = run.FontWeight;
                }

                // A new typeface is built only when the run's family, style or weight differs from
                // the last one used.
                if (this.typeFace == null || this.typeFace.FontFamily != runFontFamily || this.typeFace.Style != runFontStyle || this.typeFace.Weight != runFontWeight)
                {
                    runTypeface = new Typeface(runFontFamily, runFontStyle, runFontWeight,
                    FontStretches.Normal);
                    updateTypeface = true;
                }

                // The first run creates the FormattedText for the whole text with its typeface;
                // later runs only override their own character range.
                if (this.formattedText == null)
                {
                    this.formattedText = new FormattedText(
                    this.text,
                    this.culture,
                    this.flowDirection,
                    runTypeface,
                    this.fontSize,
                this.foreground);
                    // Only the first run's typeface is stored, so later runs compare against it
                    // and not against the previous run.
                    this.typeFace = runTypeface;
                }
                else
                {
                    if (updateTypeface)
                    {
                        this.formattedText.SetFontTypeface(runTypeface, totalCharsProcessed, runTextLength);
                    }
                }

                if (run.ForegroundColorIsDifferent(this.foregroundColor))
                {
                    this.formattedText.SetForegroundBrush(new SolidColorBrush(run.ForegroundColor), totalCharsProcessed, runTextLength);
                }

                if (run.CultureIsDifferent(this.culture))
                {
                    this.formattedText.SetCulture(run.Culture, totalCharsProcessed, runTextLength);
                }

                if (run.FontSizeIsDifferent(this.fontSize))
                {
                    this.formattedText.SetFontSize(run.FontSize, totalCharsProcessed, runTextLength);
                }

                totalCharsProcessed += runTextLength;
            }
        }

        /// <summary>
        /// Called when the visual parent of the element changes.
        /// </summary>
        /// <param name="oldParent">The old parent.</param>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            this.hasParent = VisualTreeHelper.GetParent(this) != null;

            this.Invalidate();
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="dc">The drawing context.</param>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (this.formattedText == null)
            {
                return;
            }

            double height = this.RenderSize.Height;
            double width = this.RenderSize.Width;

            double y = 0;
            double textHeight = this.formattedText.Height;
            double x = 0;
            double textWidth = this.formattedText.Width;

            if (!double.IsNaN(this.LineBaselineOffset))
            {
                // Shifts the text down or up so its baseline lands on the line baseline shared
                // with neighbouring blocks; NaN means no shared baseline and the text draws at the
                // top.
                y = this.LineBaselineOffset - this.GetBaselineOffset();
            }

            // Clipping is pushed only when the text overflows, and it must be popped after drawing
            // to keep the drawing context balanced.
            if (textWidth > width || textHeight > height)
            {
                // If text does not feet in the available size, it should be clipped
                dc.PushClip(new RectangleGeometry(new Rect(0, 0, width, height)));

                if (this.FlowDirection == FlowDirection.LeftToRight)
                {
                    dc.DrawText(this.formattedText, new Point(x, y));
                }
                else
                {
                    // With right-to-left flow, FormattedText lays out leftward from the origin, so
                    // drawing starts at the right edge.
                    dc.DrawText(this.formattedText, new Point(x + width, y));
                }

                dc.Pop();
            }
            else
            {
                if (this.FlowDirection == FlowDirection.LeftToRight)
                {
                    dc.DrawText(this.formattedText, new Point(x, y));
                }
                else
                {
                    dc.DrawText(this.formattedText, new Point(x + width, y));
                }
            }
        }

        /// <summary>
        /// Measures the size needed by the formatted text.
        /// </summary>
        /// <param name="availableSize">The available size.</param>
        /// <returns>The desired size.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Measuring is where formatted text gets rebuilt after an Invalidate cleared it.
            this.EnsureFormattedTextUpdated();

            if (this.formattedText == null)
            {
                return base.MeasureOverride(availableSize);
            }

            return new Size(this.formattedText.Width, this.formattedText.Height);
        }

        /// <summary>
        /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Media.HitTestResult"/> values for a specified <see cref="T:System.Windows.Media.HitTestParameters"/>.
        /// </summary>
        /// <param name="hitTestParameters">Describes the hit test to perform, including the initial hit point.</param>
        /// <returns>
        /// The results of the hit test.
        /// </returns>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            if (hitTestParameters == null)
            {
                throw new ArgumentNullException("hitTestParameters");
            }

            // Hits count anywhere in the render rectangle, not only on glyph shapes.
            Rect boundingBox = new Rect(new Point(), this.RenderSize);
            if (boundingBox.Contains(hitTestParameters.HitPoint))
            {
                return new PointHitTestResult(this, hitTestParameters.HitPoint);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Drops cached layout and requests a new measure and render. Nothing happens with no
        /// visual parent or null text, so changes made before attaching are picked up when the
        /// parent changes.
        /// </summary>
        private void Invalidate()
        {
            // Do not draw anything, if there is no parent.
            // Do not draw anything, if there is no text.
            if (!this.hasParent || this.text == null)
            {
                return;
            }

            // Invalidate the type face to re-compute it, since this may be a first draw.
            this.typeFace = null;

            // Invalidate the formatting to re-compute it, since this may be a first draw.
            this.formattedText = null;

            // Invalidates the measurements of a UIElement.
            this.InvalidateMeasure();

            // Indicates that a UIElement is "dirty" and triggers a repaint to be run on the FrameworkElement.
            this.InvalidateVisual();
        }

        /// <summary>
        /// Gets the <see cref="RadTextBlock"/> that represents this instance.
        /// </summary>
        /// <returns>The <see cref="RadTextBlock"/> object.</returns>
        public FrameworkElement GetUIElement()
        {
            return this;
        }

        /// <summary>
        /// Gets the baseline offset.
        /// </summary>
        /// <returns>The baseline offset.</returns>
        public double GetBaselineOffset()
        {
            // May rebuild the formatted text; returns 0 while there is no text.
            this.EnsureFormattedTextUpdated();

            if (this.formattedText == null)
            {
                return 0;
            }

            return this.formattedText.Baseline;
        }

        /// <summary>
        /// Gets the default baseline rendering difference for the specified fraction.
        /// </summary>
        /// <param name="lineBaselineOffset">The line baseline offset.</param>
        /// <returns>The difference for rendering.</returns>
        public double GetBaselineRenderingDifference(double lineBaselineOffset)
        {
            return 0;
        }

        /// <summary>
        /// Sets the specified clip rectangle.
        /// </summary>
        /// <param name="rect">The clip rectangle.</param>
        public void SetClip(Rect? rect)
        {
            if (rect != null)
            {
                this.Clip = new RectangleGeometry(rect.Value);
            }
            else
            {
                this.ClearValue(ClipProperty);
            }
        }

        /// <summary>
        /// The runs are copied before clearing because the collection is emptied before they go
        /// back to the pool. A transparent foreground selects the pool they return to.
        /// </summary>
        public void ReleaseAndClearInlines(ObjectPool pool)
        {
            List<RadRun> inlines = new List<RadRun>(this.Inlines);
            this.Inlines.Clear();

            foreach (RadRun run in inlines)
            {
                run.ClearPropertyFlags();

                // The foreground color alone decides which pool a run returns to.
                ObjectPool.PoolId poolId = run.ForegroundColor == System.Windows.Media.Colors.Transparent ? ObjectPool.PoolId.RunPlacedWithCanvas : ObjectPool.PoolId.RunPlacedWithStackPanel;
                pool.ReleaseObject(run, poolId);
            }
        }

        /// <summary>
        /// Each setter invalidates only when its value changes, so resetting already-default values
        /// costs nothing.
        /// </summary>
        public void ClearFormattingProperties()
        {
            this.FontWeight = Telerik.Windows.Documents.Model.Span.FontWeightProperty.DefaultValue.Value;
            this.FontStyle = Telerik.Windows.Documents.Model.Span.FontStyleProperty.DefaultValue.Value;
            this.ForegroundColor = Telerik.Windows.Documents.Model.Span.ForeColorProperty.DefaultValue.Value;
            this.FontSize = Telerik.Windows.Documents.Model.Span.FontSizeProperty.DefaultValue.Value;
            this.FontFamily = Telerik.Windows.Documents.Model.Span.FontFamilyProperty.DefaultValue;
            this.FlowDirection = Telerik.Windows.Documents.Model.Span.FlowDirectionProperty.DefaultValue.Value;
        }

        public void ClearInlines()
        {
            this.inlines.Clear();
        }

        public void SetInlines(IEnumerable<IRadRun> runs)
        {
            // Runs that are not RadRun become null entries here.
            this.inlines.AddRange(runs.Select((r) => r as RadRun));
        }

        public bool HasInlines()
        {
            return this.Inlines.Count > 0;
        }
    }
}
