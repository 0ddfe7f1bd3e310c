using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.HeatMap
{
	/// <summary>
	/// A lightweight version of the TextBlock control.
	/// </summary>
	internal class LightTextBlock : FrameworkElement
	{
		#region Fields

		/// <summary>
		/// Size computed by Invalidate and returned from MeasureOverride once text exists, so
		/// layout reads a cached value instead of re-measuring.
		/// </summary>
		internal Size DesiredSizeInternal;

		private string text;
		private FormattedText formattedText;
		private CultureInfo culture;
		private Thickness padding;
		private FontFamily fontFamily;
		private double fontSize;
		private FontStretch fontStretch;
		private FontStyle fontStyle;
		private FontWeight fontWeight;
		private Brush foreground;
		private TextAlignment textAlignment;
		private Typeface typeFace;
		private FlowDirection flowDirection;
		private bool hasParent;
		private VerticalAlignment verticalAlignment;
		/// <summary>
		/// Width and Height start as NaN (auto), so the desired size comes from the text plus
		/// padding until an explicit value arrives through OnPropertyChanged.
		/// </summary>
		private bool widthIsNan = true;
		private bool heightIsNan = true;
		private double widthCache = double.NaN;
		private double heightCache = double.NaN;
		/// <summary>
		/// Pending work as bit flags; None means nothing has changed since the last Invalidate,
		/// which lets PrepareForLayout skip the work.
		/// </summary>
		private BoolFlags boolField;
		private Size textSize;

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="LightTextBlock"/> class.
		/// </summary>
		public LightTextBlock()
		{
			// FlowDirection and VerticalAlignment are copied at construction because
			// OnPropertyChanged only reports later changes.
			this.flowDirection = this.FlowDirection;
			this.verticalAlignment = this.VerticalAlignment;
			this.fontFamily = SystemFonts.MessageFontFamily;
			this.fontStyle = SystemFonts.MessageFontStyle;
			this.fontWeight = SystemFonts.MessageFontWeight;
			this.fontStretch = FontStretches.Normal;
			this.fontSize = SystemFonts.MessageFontSize;
			this.foreground = Brushes.Black;
			this.culture = CultureInfo.CurrentCulture;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a font family.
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
					this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets a font size.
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
					this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets a font stretch.
		/// </summary>
		public FontStretch FontStretch
		{
			get
			{
				return this.fontStretch;
			}
			set
			{
				// Setting this raises no flag; UpdateText still picks it up because it compares
				// the cached typeface's stretch on every call.
				this.fontStretch = value;
			}
		}

		/// <summary>
		/// Gets or sets a font style.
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
					this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets a font weight.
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
					this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the foreground of the text block.
		/// </summary>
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

		/// <summary>
		/// Gets or sets the padding.
		/// </summary>
		public Thickness Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				// Padding raises no flag, so a new value only takes effect at the next Invalidate.
				this.padding = value;
			}
		}

		/// <summary>
		/// Gets or sets the text of the text block.
		/// </summary>
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				// Null becomes an empty string, so Text is never null after the first assignment
				// and UpdateText can build formatted text.
				string a = value ?? string.Empty;
				if (this.text != a)
				{
					this.text = a;
					this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the text alignment.
		/// </summary>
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
					// Alignment changes only where the text is drawn, not its size, so only a
					// repaint is requested.
					this.WriteFlag(BoolFlags.NeedsVisualUpdate, true);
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

		#endregion

		/// <summary>
		/// Validates text elements, then invalidates the measurement and rendering flags 
		/// if needed.
		/// </summary>
		internal void Invalidate()
		{
			// Text must be rebuilt first because the desired size depends on the measured text
			// size.
			this.UpdateText();
			var size = this.GetDesiredSize();

			// A size change needs both measure and repaint; otherwise only repaint, and only when
			// the text or alignment changed.
			if (this.DesiredSizeInternal != size)
			{
				this.DesiredSizeInternal = size;
				this.InvalidateMeasure();
				this.InvalidateVisual();
			}
			else if (this.ReadFlag(BoolFlags.NeedsVisualUpdate))
			{
				this.InvalidateVisual();
			}

			// The repaint flag is cleared on every call so one change causes at most one extra
			// repaint.
			this.WriteFlag(BoolFlags.NeedsVisualUpdate, false);
		}

		internal void RenderText(DrawingContext dc, Rect arrangeRect)
		{
			var arrangeWidth = arrangeRect.Width;
			var arrangeHeight = arrangeRect.Height;
			var top = arrangeRect.Top;

			double paddingTop, paddingBottom;
			paddingTop = this.Padding.Top;
			paddingBottom = this.Padding.Bottom;

			var textHeight = this.textSize.Height;
			if (this.verticalAlignment == VerticalAlignment.Top || this.verticalAlignment == System.Windows.VerticalAlignment.Stretch)
			{
				top += paddingTop;
			}
			else if (this.verticalAlignment == VerticalAlignment.Center)
			{
				// When the content is taller than the slot, no centring offset is applied and the
				// text starts at the top edge of the slot.
				if ((paddingTop + textHeight + paddingBottom) < arrangeHeight)
				{
					top += paddingTop + (arrangeHeight - (paddingTop + textHeight + paddingBottom)) / 2;
				}
			}
			else
			{
				top += arrangeHeight - textHeight - paddingBottom;
			}

			double paddingLeft, paddingRight;
			var left = arrangeRect.Left;
			paddingLeft = this.Padding.Left;
			paddingRight = this.Padding.Right;
			var textWidth = this.textSize.Width;
			if (this.TextAlignment == System.Windows.TextAlignment.Justify || 
				this.TextAlignment == System.Windows.TextAlignment.Left)
			{
				left += paddingLeft;
			}
			else if (this.TextAlignment == System.Windows.TextAlignment.Center)
			{
				// Example: slot 100 wide, text 40, padding 5 each side gives left = 5 + (100 - 50)
				// / 2 = 30.
				left += paddingLeft + (arrangeWidth - (paddingLeft + textWidth + paddingRight)) / 2;
			}
			else
			{
				left += arrangeWidth - textWidth - paddingRight;
			}

			// Clips only when the padded text overflows the slot, comparing against its right and
			// bottom edges; the clip runs from the origin to those edges.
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
			// No flags set means the formatted text and size are current, so layout can skip
			// Invalidate.
			if (this.boolField == BoolFlags.None)
			{
				return;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Called when the parent of the visual object is changed.
		/// </summary>
		/// <param name="oldParent">Specifies the old parent of the visual object.</param>
		protected override void OnVisualParentChanged(DependencyObject oldParent)
		{
			base.OnVisualParentChanged(oldParent);
			// Text is only built while the element is in a visual tree; see UpdateText.
			this.hasParent = VisualTreeHelper.GetParent(this) != null;
			this.Invalidate();
		}

		/// <summary>
		/// Captures when the Height or Width, flow direction, or vertical alignment change.
		/// </summary>
		/// <param name="e">Contains the event data.</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.Property == FrameworkElement.FlowDirectionProperty)
			{
				var flowDirectionValue = (FlowDirection)e.NewValue;
				if (this.flowDirection != flowDirectionValue)
				{
					this.flowDirection = flowDirectionValue;
					this.WriteFlag(BoolFlags.FormattedTextInvalid, true);
					this.Invalidate();
				}
			}
			else
			{
				if (e.Property == FrameworkElement.VerticalAlignmentProperty)
				{
					this.verticalAlignment = (VerticalAlignment)e.NewValue;
					this.InvalidateVisual();
				}
				else if (e.Property == FrameworkElement.WidthProperty)
				{
					// Width and Height are cached here because GetDesiredSize runs outside the
					// property system on every Invalidate.
					this.widthCache = (double)e.NewValue;
					this.widthIsNan = double.IsNaN(this.widthCache);
				}
				else if (e.Property == FrameworkElement.HeightProperty)
				{
					this.heightCache = (double)e.NewValue;
					this.heightIsNan = double.IsNaN(this.heightCache);
				}
			}
		}

		/// <summary>
		/// Participates in the layout cycle by computing and returning the desired size of the 
		/// control based on its content, Height/Width properties and the specified constraint size.
		/// </summary>
		/// <param name="availableSize">Specifies the space given to this control by its parent for layout.</param>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Before the first text is built (no parent yet) the base measure is used instead of
			// the cached size.
			if (this.formattedText == null)
			{
				return base.MeasureOverride(availableSize);
			}
			return this.DesiredSizeInternal;
		}

		/// <summary>
		/// Renders visual onto a drawing context.
		/// </summary>
		/// <param name="drawingContext">Contains the information for the render.</param>
		protected override void OnRender(DrawingContext drawingContext)
		{
			this.RenderText(drawingContext, new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height));
		}

		private void UpdateText()
		{
			// Without a parent or text, the flags stay set so the rebuild happens once the element
			// is attached.
			if (this.hasParent && this.text != null)
			{
				bool typeFaceWasChanged = false;
				// The typeface is compared part by part because stretch changes raise no flag.
				if (this.typeFace == null ||
					this.typeFace.FontFamily != this.fontFamily ||
					this.typeFace.Style != this.FontStyle ||
					this.typeFace.Weight != this.fontWeight ||
					this.typeFace.Stretch != this.FontStretch)
				{
					typeFaceWasChanged = true;
					this.typeFace = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
				}

				if (this.ReadFlag(BoolFlags.FormattedTextInvalid) || typeFaceWasChanged)
				{
					this.WriteFlag(BoolFlags.NeedsVisualUpdate, true);
					this.formattedText = new FormattedText(
						this.text, 
						this.Culture,
						this.flowDirection,
						this.typeFace,
						this.FontSize,
						this.Foreground);
					this.textSize = new Size(this.formattedText.Width, this.formattedText.Height);
				}

				this.WriteFlag(BoolFlags.FormattedTextInvalid, false);
			}
		}

		private Size GetDesiredSize()
		{
			// An explicit Width or Height wins over the measured text; NaN means size to text plus
			// padding.
			var width = this.widthIsNan ? this.Padding.Left + this.Padding.Right + this.textSize.Width : this.widthCache;
			var height = this.heightIsNan ? this.Padding.Top + this.Padding.Bottom + this.textSize.Height : this.heightCache;
			return new Size(width, height);
		}

		private void WriteFlag(BoolFlags reqFlag, bool set)
		{
			if (set)
			{
				this.boolField |= reqFlag;
			}
			else
			{
				this.boolField &= ~reqFlag;
			}
		}

		private bool ReadFlag(BoolFlags reqFlag)
		{
			return ((this.boolField & reqFlag) != 0);
		}

		#region Nested type: BoolFlags

		private enum BoolFlags : ushort
		{
			None = 0,
			NeedsVisualUpdate = 0x1,
			FormattedTextInvalid = 2
		}

		#endregion
	}
}
