/*
 * A lightweight text element that draws a FormattedText directly in OnRender. Font, text and
 * colour are plain fields whose setters only mark flags. The text is reformatted and its size
 * recomputed when Invalidate runs, either directly, through PrepareForLayout when a flag is
 * pending, or when the visual parent changes. MeasureOverride then reports the cached
 * DesiredSizeInternal, and RenderText places the text inside the arranged rectangle using margin,
 * padding, vertical alignment and TextAlignment.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    internal class LightTextBlock : FrameworkElement
    {
        private string text;
        private FormattedText formattedText;
        private Typeface typeFace;

        private System.Globalization.CultureInfo culture;

        private Thickness padding;

        private FontFamily fontFamily;
        private double fontSize;
        private FontStretch fontStretch;
        private FontStyle fontStyle;
        private FontWeight fontWeight;
        private Brush foreground;
        private TextAlignment textAlignment;
        private Size textSize;

        private FlowDirection flowDirection;

        /// <summary>
        /// These mirror whether the local Width and Height are NaN and are kept up to date in
        /// OnPropertyChanged. When one is false, GetDesiredSize uses the cached explicit value for
        /// that dimension.
        /// </summary>
        private bool widthIsNan = true;
        private bool heightIsNan = true;
        /// <summary>
        /// This is true while a visual parent exists; UpdateText builds nothing without one.
        /// </summary>
        private bool hasParent;

        /// <summary>
        /// Invalidate computes this size, and MeasureOverride returns it once formatted text
        /// exists.
        /// </summary>
        internal Size DesiredSizeInternal;
        private VerticalAlignment verticalAlignment;

        /// <summary>
        /// A bit set of BoolFlags values that tracks pending work; zero means nothing is pending.
        /// </summary>
        private BoolFlags boolField;
        
        private double widthCache = Double.NaN;
        private double heightCache = Double.NaN;
        
        public LightTextBlock()
        {
            // FlowDirection and VerticalAlignment are captured here because OnPropertyChanged
            // reports only later changes.
            this.flowDirection = this.FlowDirection;
            this.verticalAlignment = this.VerticalAlignment;
            this.fontFamily = SystemFonts.MessageFontFamily;
            this.fontStyle = SystemFonts.MessageFontStyle;
            this.fontWeight = SystemFonts.MessageFontWeight;
            this.fontStretch = FontStretches.Normal;
            this.fontSize = SystemFonts.MessageFontSize;
            this.foreground = Brushes.Black;           
            this.culture = System.Globalization.CultureInfo.CurrentCulture;
        }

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
                    // This only marks the text as stale; nothing is reformatted until Invalidate
                    // runs.
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }
            }
        }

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
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }
            }
        }

        public FontStretch FontStretch
        {
            get
            {
                return fontStretch;
            }
            set
            {
                // Setting FontStretch sets no flag. UpdateText notices the change through its
                // typeface comparison the next time it runs.
                fontStretch = value;
            }
        }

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
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }
            }
        }



        public FontWeight FontWeight
        {
            get
            {
                return this.fontWeight;
            }
            set
            {
                if (fontWeight != value)
                {
                    fontWeight = value;
                    WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }                    
            }
        }

        public Brush Foreground
        {
            get
            {
                return this.foreground;
            }

            set
            {
                if (this.foreground != value)
                {
                    this.foreground = value;
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }
            }
        }

        public Thickness Padding
        { 
            get
            {
                return padding;
            }
            set
            {
                // Padding sets no flag either. It affects the size from the next Invalidate, and
                // RenderText reads it directly.
                padding = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                // Null becomes the empty string, so once assigned the text is never null. Before
                // any assignment it is null, and UpdateText does nothing.
                string text = value ?? String.Empty;

                if (this.text != text)
                {
                    this.text = text;
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }
            }
        }

        public TextAlignment TextAlignment
        {
            get
            {
                return this.textAlignment;
            }

            set
            {
                if (this.textAlignment != value)
                {
                    this.textAlignment = value;
                    // Alignment moves the text without changing FormattedText, so only a redraw is
                    // requested.
                    this.WriteFlag(BoolFlags.NeedsVisualUpdate, true);
                }
            }
        }

        public System.Globalization.CultureInfo Culture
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
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                }
            }
        }

        internal double WidthCache
        {
            get
            {
                return this.widthCache;
            }
        }

        internal void Invalidate()
        {
            this.UpdateText();

            Size desiredSize = this.GetDesiredSize();

            // A changed size needs a new measure and a redraw. An unchanged size still redraws
            // when NeedsVisualUpdate is set, for example after a new foreground that keeps the
            // same text size.
            if (this.DesiredSizeInternal != desiredSize)
            {
                this.DesiredSizeInternal = desiredSize;
                this.InvalidateMeasure();
                this.InvalidateVisual();
            }
            else if (this.ReadFlag(BoolFlags.NeedsVisualUpdate))
            {
                this.InvalidateVisual();
            }

            // The flag is cleared on every path, so a later Invalidate does not redraw without
            // reason.
            this.WriteFlag(BoolFlags.NeedsVisualUpdate, false);
        }

        internal void RenderText(DrawingContext dc, Rect arrangeRect)
        {      
            var renderWidth = arrangeRect.Width;
            var renderHeight = arrangeRect.Height;

            // Offsets start at the margin plus the rectangle's origin. OnRender passes a rectangle
            // at 0,0, so there only the margin counts.
            var top = Margin.Top + arrangeRect.Top;
            var paddingTop = Padding.Top;
            var paddingBottom = Padding.Bottom;
            var textHeight = this.textSize.Height;
            
            if (this.verticalAlignment == VerticalAlignment.Top || this.verticalAlignment == VerticalAlignment.Stretch)
            {
                top += paddingTop;
            }
            else if (this.verticalAlignment == VerticalAlignment.Center)
            {
                // Centring applies only when padding plus text fits; otherwise the text starts at
                // the top margin with no padding. For example, with height 30, padding 2 and 2 and
                // text height 16, the total 20 is less than 30, so top gains 2 + (30 - 20) / 2 =
                // 7.
                if (paddingTop + textHeight + paddingBottom < renderHeight)
                {
                    top += paddingTop + (renderHeight - (paddingTop + textHeight + paddingBottom)) / 2.0;
                }
            }
            else
            {
                // Bottom alignment places the text's bottom edge above the bottom padding; text
                // taller than the rectangle ends up with a top above it.
                top += renderHeight - textHeight - paddingBottom;
            }

            var left = Margin.Left + arrangeRect.Left;

            var paddingLeft = Padding.Left;
            var paddingRight = Padding.Right;
            var textWidth = this.textSize.Width;

            if (this.TextAlignment == TextAlignment.Justify || this.TextAlignment == TextAlignment.Left)
            {
                left += paddingLeft;
            }
            else if (this.TextAlignment == TextAlignment.Center)
            {                
                // Unlike vertical centring there is no fit check, so text wider than the rectangle
                // gets a negative offset. For example, with width 100, padding 4 and 4 and text
                // width 40, left gains 4 + (100 - 48) / 2 = 30.
                left += paddingLeft + (renderWidth - (paddingLeft + textWidth + paddingRight)) / 2.0;
            }
            else
            {
                left += renderWidth - textWidth - paddingRight;
            }
           
            // The fit test compares against Right and Bottom, which equal the width and height for
            // the rectangle OnRender passes. Text that does not fit is clipped to the area from
            // the origin to that corner, and the clip is popped right after drawing.
            if (paddingLeft + textWidth + paddingRight > arrangeRect.Right ||
                paddingTop + textHeight + paddingBottom > arrangeRect.Bottom)
            {
                dc.PushClip(new RectangleGeometry(new Rect(0, 0, arrangeRect.Right, arrangeRect.Bottom)));
                dc.DrawText(this.formattedText, new Point(left, top));
                dc.Pop();
            }
            else
            {
                dc.DrawText(this.formattedText, new Point(left, top));
            }
        }

        internal void PrepareForLayout()
        {
            // When no flags are pending, the formatted text and size are current, so the work is
            // skipped.
            if (this.boolField == 0)
            {
                return;
            }
            this.Invalidate();
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // Invalidate follows because UpdateText builds text only while a parent exists, so
            // gaining a parent is what first produces the text and its size.
            this.hasParent = !(VisualTreeHelper.GetParent(this) == null);
            this.Invalidate();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == FrameworkElement.FlowDirectionProperty)
            {
                FlowDirection p = (FlowDirection)e.NewValue;
                if (flowDirection != p)
                {
                    // FormattedText takes the flow direction, so a change forces a rebuild and an
                    // immediate Invalidate.
                    this.flowDirection = p;
                    this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
                    this.Invalidate();
                }
            }
            else if (e.Property == FrameworkElement.VerticalAlignmentProperty)
            {
                VerticalAlignment verticalAlignment = (VerticalAlignment)e.NewValue;
                // Vertical alignment affects only where RenderText draws, so a redraw is enough.
                this.verticalAlignment = verticalAlignment;
                this.InvalidateVisual();
            }
            else if (e.Property == FrameworkElement.WidthProperty)
            {
                // The width is cached so GetDesiredSize can use an explicit value directly; NaN
                // means the element sizes to its content.
                this.widthCache = (double)e.NewValue;
                this.widthIsNan = Double.IsNaN(widthCache);
            }
            else if (e.Property == FrameworkElement.HeightProperty)
            {
                this.heightCache = (double)e.NewValue;
                this.heightIsNan = Double.IsNaN(heightCache);
            }            
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.formattedText == null)
            {
                return base.MeasureOverride(availableSize);
            }

            return this.DesiredSizeInternal;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            RenderText(drawingContext, new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height));
        }

        private void UpdateText()
        {
            if (this.hasParent && this.text != null)
            {
                bool isTypefaceChanged = false;
                // A new Typeface is created when none exists or when the family, style, weight or
                // stretch differs, and this also forces reformatting.
                if (this.typeFace == null ||
                    this.typeFace.FontFamily != this.fontFamily ||
                    this.typeFace.Style != this.FontStyle ||
                    this.typeFace.Weight != this.fontWeight ||
                    this.typeFace.Stretch != this.FontStretch)
                {
                    isTypefaceChanged = true;
                    this.typeFace = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
                }

                if (this.ReadFlag(BoolFlags.FormattedTextInvalid) || isTypefaceChanged)
                {
                    // This makes Invalidate redraw even when the new text has the same size as the
                    // old.
                    this.WriteFlag(BoolFlags.NeedsVisualUpdate, true);

                    this.formattedText = new FormattedText(this.text, this.Culture,
                        this.flowDirection, this.typeFace, this.FontSize, this.Foreground);

                    this.textSize = new Size(this.formattedText.Width, this.formattedText.Height);                    
                }
                // The flag is cleared whether or not anything was rebuilt, but only while a parent
                // exists and text is set; otherwise it stays pending.
                this.WriteFlag(BoolFlags.FormattedTextInvalid, false);
            }   
        }    
        
        private Size GetDesiredSize()
        {
            // An auto dimension adds margins, padding and text size; an explicit one uses the
            // cached value unchanged. For example, no margin, padding 2 all round and text of 40
            // by 16 give 44 by 20, while an explicit Width of 100 gives a width of 100.
            var width = this.widthIsNan ? this.Margin.Left + this.Margin.Right + this.Padding.Left + this.Padding.Right + this.textSize.Width : this.widthCache;
            var height = this.heightIsNan ? this.Margin.Top + this.Margin.Bottom + this.Padding.Top + this.Padding.Bottom + this.textSize.Height : this.heightCache;

            return new Size(width, height);
        }

        private void WriteFlag(BoolFlags reqFlag, bool set)
        {
            if (set)
            {
                // OR sets the requested bits; clearing below ANDs with the complement, so other
                // bits are left untouched.
                boolField = ((BoolFlags)(((ushort)boolField) | ((ushort)reqFlag)));
                return;
            }

            boolField = ((BoolFlags)(((ushort)boolField) & ((ushort)~((ushort)reqFlag))));
        }

        private bool ReadFlag(BoolFlags reqFlag)
        {
            return (((ushort)(((ushort)boolField) & ((ushort)reqFlag))) != 0);
        }

        [Flags]
        private enum BoolFlags : ushort
        {
            /// <summary>
            /// The values are distinct bits, so both can be pending at once.
            /// </summary>
            NeedsVisualUpdate = 1,
            FormattedTextInvalid = 2,
        }
    }
}
