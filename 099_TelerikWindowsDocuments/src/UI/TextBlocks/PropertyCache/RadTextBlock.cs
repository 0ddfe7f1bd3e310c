namespace Telerik.Windows.Documents.UI.TextBlocks.PropertyCache
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Run = System.Windows.Documents.Run;
    using Inline = System.Windows.Documents.Inline;
    using Span = Telerik.Windows.Documents.Model.Span;

    /// <summary>
    /// Represents a text element that can contain multiple lines of rich content that can be selected and copied by the end user.
    /// </summary>
    internal class RadTextBlock : Panel, IRadTextBlock
    {
        /// <summary>
        /// Identifies the RunPropertiesProperty dependency property.
        /// </summary>
        internal static readonly DependencyProperty RunPropertiesProperty =
            DependencyProperty.RegisterAttached("RunProperties", typeof(RunProperties), typeof(RadTextBlock), new PropertyMetadata(null));

        /// <summary>
        /// The wrapped TextBlock does the real rendering; the fields below cache its values so
        /// setters can skip unchanged assignments.
        /// </summary>
        private readonly TextBlock textBlock;

        private double fontSize;
        private FontFamily fontFamily;
        private FontWeight fontWeight;
        private FontStyle fontStyle;
        private Color foregroundColor;
        private Rect? clip;
        private FlowDirection flowDirection;
        private double top;
        private double left;
        private double width;
        private double height;
        private double lineHeight;

        private static readonly Func<IRadRun, Run> RunSelector = r => ((RunProperties)r).GetRun();

        internal static RunProperties GetRunProperties(DependencyObject obj)
        {
            return (RunProperties)obj.GetValue(RunPropertiesProperty);
        }

        internal static void SetRunProperties(DependencyObject obj, RunProperties value)
        {
            obj.SetValue(RunPropertiesProperty, value);
        }

        /// <summary>
        /// Gets or sets the text contents of a <see cref="T:System.Windows.Controls.TextBlock" />.
        /// </summary>
        /// <returns>
        /// The text contents of a <see cref="T:System.Windows.Controls.TextBlock" />.
        /// </returns>
        public string Text
        {
            get
            {
                return this.textBlock.Text;
            }

            set
            {
                this.textBlock.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size of the text.
        /// </summary>
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                // Assignment is skipped when the value is unchanged, avoiding needless work on the
                // inner TextBlock.
                if (!Equals(this.fontSize, value))
                {
                    this.fontSize = value;
                    this.textBlock.FontSize = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font for the text displayed by the text box control.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                if (!Equals(this.fontFamily, value))
                {
                    this.fontFamily = value;
                    this.textBlock.FontFamily = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font weight for the selected text.
        /// </summary>
        public FontWeight FontWeight
        {
            get
            {
                return this.fontWeight;
            }

            set
            {
                if (!Equals(this.fontWeight, value))
                {
                    this.fontWeight = value;
                    this.textBlock.FontWeight = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font style of the font displayed by the text box control.
        /// </summary>
        /// <returns>
        /// A value of the enumeration. The default is Normal.
        /// </returns>
        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }

            set
            {
                if (!Equals(this.fontStyle, value))
                {
                    this.fontStyle = value;
                    this.textBlock.FontStyle = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the text in the control.
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }

            set
            {
                if (!Equals(this.foregroundColor, value))
                {
                    this.foregroundColor = value;
                    // A new brush is created on each real colour change; unchanged colours reuse
                    // the existing brush.
                    this.textBlock.Foreground = new SolidColorBrush(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        public double Top
        {
            get
            {
                return this.top;
            }

            set
            {
                if (this.top != value)
                {
                    this.top = value;
                    // Position is applied through Canvas attached properties, so it only has
                    // effect when the parent is a Canvas.
                    Canvas.SetTop(this, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        public double Left
        {
            get
            {
                return this.left;
            }

            set
            {
                if (this.left != value)
                {
                    this.left = value;
                    Canvas.SetLeft(this, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of this TextBlock.
        /// </summary>
        double IRadTextBlock.Width
        {
            get
            {
                return this.width;
            }

            set
            {
                if (!Equals(this.width, value))
                {
                    this.width = value;
                    this.textBlock.Width = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of this TextBlock.
        /// </summary>
        double IRadTextBlock.Height
        {
            get
            {
                return this.height;
            }

            set
            {
                if (!Equals(this.height, value))
                {
                    this.height = value;
                    this.textBlock.Height = value;
                }
            }
        }

        /// <summary>
        /// The direction that text and other user interface (UI) elements flow within any parent element that controls their layout.
        /// </summary>
        FlowDirection IRadTextBlock.FlowDirection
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
                    this.textBlock.FlowDirection = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the line height for this TextBlock.
        /// </summary>
        public double LineHeight
        {
            get
            {
                return this.lineHeight;
            }

            set
            {
                if (this.lineHeight != value)
                {
                    this.lineHeight = value;

                    // NaN means automatic line height: both stacking strategy and line height are
                    // cleared back to their defaults.
                    if (double.IsNaN(this.lineHeight))
                    {
                        this.textBlock.ClearValue(TextBlock.LineStackingStrategyProperty);
                        this.textBlock.ClearValue(TextBlock.LineHeightProperty);
                    }
                    else
                    {
                        // A fixed line height needs BlockLineHeight stacking, otherwise the
                        // TextBlock would grow lines to fit the tallest content.
                        this.textBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                        this.textBlock.LineHeight = this.lineHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the line <see cref="LineBox"/> baseline offset form the beginning of the line box.
        /// The value is used in the Arrange phase to align lines regardless of they dominant span.
        /// </summary>
        public double LineBaselineOffset
        {
            get
            {
                // The offset is not stored; reading always gives 0 and writing is ignored.
                return 0; 
            }

            set
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadTextBlock"/> class.
        /// </summary>
        public RadTextBlock()
        {
            this.textBlock = new TextBlock();
            // Size and family go through the setters so the inner TextBlock gets them; weight,
            // style and colour are set on the fields only and rely on the TextBlock's own defaults
            // matching.
            this.FontSize = 16.0;
            this.FontFamily = new FontFamily("Verdana");
            this.fontWeight = FontWeights.Normal;
            this.fontStyle = FontStyles.Normal;
            // NaN width and height mean auto size, matching the default of a framework element.
            this.width = double.NaN;
            this.height = double.NaN;
            this.foregroundColor = Colors.Black;
            this.lineHeight = double.NaN;

            this.Children.Add(this.textBlock);
        }

        /// <summary>
        /// Gets the distance, in pixels, between the top of a <see cref="T:System.Windows.Controls.TextBlock" />, and the baseline of the first line of text within that <see cref="T:System.Windows.Controls.TextBlock" />.
        /// </summary>
        /// <returns>
        /// The distance, in pixels, between the top of a <see cref="T:System.Windows.Controls.TextBlock" />, and the baseline of the first line of text within that <see cref="T:System.Windows.Controls.TextBlock" />.
        /// </returns>
        public double GetBaselineOffset()
        {
            // Measuring with infinite space when the measure is stale gives a valid baseline
            // before layout has run.
            if (!this.textBlock.IsMeasureValid)
            {
                this.textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }

            return this.textBlock.BaselineOffset;
        }

        /// <summary>
        /// Gets the value that should be added to this <see cref="RadTextBlock"/> to correct the rendering blur.
        /// </summary>
        public double GetBaselineRenderingDifference(double lineBaselineOffset)
        {
            // For example, a line baseline of 14 and a block baseline of 12.5 give 1.5 to add when
            // placing this block.
            return lineBaselineOffset - this.GetBaselineOffset();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Changes made on the panel itself are mirrored into the cached fields so later setter
            // comparisons stay correct.
            if (e.Property == FlowDirectionProperty)
            {
                this.flowDirection = (FlowDirection)e.NewValue;
            }
            else if (e.Property == WidthProperty)
            {
                this.width = (double)e.NewValue;
            }
            else if (e.Property == HeightProperty)
            {
                this.height = (double)e.NewValue;
            }
            else if (e.Property == ClipProperty)
            {
                // Only rectangular clips can be cached; any other geometry, or none, is recorded
                // as no clip.
                RectangleGeometry rectangleGeometry = e.NewValue as RectangleGeometry;
                if (rectangleGeometry != null)
                {
                    this.clip = rectangleGeometry.Rect;
                }
                else
                {
                    this.clip = null;
                }
            }
        }

        /// <summary>
        /// Null-safe equality used by the setters: two nulls are equal, and a null first value is
        /// never equal to a non-null second value.
        /// </summary>
        public static bool Equals<T>(T first, T second)
        {
            return first == null && second == null || first != null && first.Equals(second);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            this.textBlock.Measure(availableSize);

            return this.textBlock.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The inner TextBlock fills the whole panel, starting at its top-left corner.
            var rect = new Rect(new Point(), finalSize);
            this.textBlock.Arrange(rect);

            return finalSize;
        }

        /// <summary>
        /// Gets the `RadTextBlock` as an UIElement.
        /// </summary>
        public FrameworkElement GetUIElement()
        {
            return this;
        }
        
        /// <summary>
        /// Sets the clipping area of the content in this element.
        /// </summary>
        public void SetClip(Rect? newClip)
        {
            // A changed clip is applied to the inner TextBlock, not to the panel; null removes the
            // clip.
            if (!Equals(this.clip, newClip))
            {
                this.clip = newClip;

                if (this.clip.HasValue)
                {
                    this.textBlock.Clip = new RectangleGeometry { Rect = this.clip.Value };
                }
                else
                {
                    this.textBlock.ClearValue(TextBlock.ClipProperty);
                }
            }
        }

        /// <summary>
        /// Each pooled run goes back to the pool matching its colour: transparent runs to one pool,
        /// all others to the general pool.
        /// </summary>
        public void ReleaseAndClearInlines(ObjectPool pool)
        {
            foreach (Inline inline in this.textBlock.Inlines)
            {
                RunProperties runProperties = RadTextBlock.GetRunProperties(inline);

                if (runProperties != null)
                {
                    ObjectPool.PoolId poolId = runProperties.ForegroundColor == Colors.Transparent ? ObjectPool.PoolId.WhiteTextBlockRun : ObjectPool.PoolId.GeneralRunToPool;
                    pool.ReleaseObject(runProperties, poolId);
                }
            }

            // Inlines are cleared only after the loop, since the collection cannot change while it
            // is enumerated.
            this.textBlock.Inlines.Clear();
        }

        public void ClearFormattingProperties()
        {
            // Resets to the document span defaults, which can differ from the Verdana 16 defaults
            // set in the constructor.
            this.FontWeight = Span.FontWeightProperty.DefaultValue.Value;
            this.FontStyle = Span.FontStyleProperty.DefaultValue.Value;
            this.ForegroundColor = Span.ForeColorProperty.DefaultValue.Value;
            this.FontSize = Span.FontSizeProperty.DefaultValue.Value;
            this.FontFamily = Span.FontFamilyProperty.DefaultValue;

            ((IRadTextBlock)this).FlowDirection = Span.FlowDirectionProperty.DefaultValue.Value;
        }

        public void SetInlines(IEnumerable<IRadRun> runs)
        {
            // Every run must be a RunProperties; any other IRadRun fails the cast in the selector.
            this.textBlock.Inlines.AddRange(runs.Select(RunSelector));
        }

        public bool HasInlines()
        {
            return this.textBlock.Inlines.Count > 0;
        }

        public void ClearInlines()
        {
            this.textBlock.Inlines.Clear();
        }
    }
}
