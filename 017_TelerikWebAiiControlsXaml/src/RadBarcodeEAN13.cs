using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps a barcode control found by the tag "radbarcodeean13". It expects at least five Path
    /// elements and three TextBlock elements, in a fixed order. Texts, font sizes, colors and sizes
    /// of every part are captured once when the wrapper is attached.
    /// </summary>
    public class RadBarcodeEAN13 : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        private String leadingText;
        private String leftText;
        private String rightText;
        private String type;
        private Color leadingBarColor;
        private Color leftPartColor;
        private Color middlePartColor;
        private Color rightPartColor;
        private Color endBarColor;
        private Color leadingTextColor;
        private Color leftTextColor;
        private Color rightTextColor;
        private Double leadingTextFontSize;
        private Double leftTextFontSize;
        private Double rightTextFontSize;
        private Double leadingBarHeight;
        private Double leadingBarWidth;
        private Double leftPartCodeHeight;
        private Double leftPartCodeWidth;
        private Double middlePartCodeHeight;
        private Double middlePartCodeWidth;
        private Double rightPartCodeHeight;
        private Double rightPartCodeWidth;
        private Double endBarHeight;
        private Double endBarWidth;

        /// <summary>
        /// Gets the barcode type.
        /// </summary>
        /// <value>The barcode type.</value>
        public BarcodeTypes BarcodeType
        {
            get
            {
                // Enum.Parse matches the XamlTag string against the BarcodeTypes names by exact,
                // case-sensitive spelling. It throws ArgumentException when no name matches, so
                // renaming either the tag or the enum member breaks this getter.
                return (BarcodeTypes)Enum.Parse(typeof(BarcodeTypes), XamlTag);
            }
        }

        /// <summary>
        /// Gets theType
        /// </summary>
        public virtual String Type
        {
            get
            {
                // Holds the value captured in AssignReference. It stays null until a reference is
                // assigned.
                return type;
            }
        }

        #region Barcode Parts
        /// <summary>
        /// Gets the leading bar EAN13.
        /// </summary>
        /// <value>The leading bar EAN13.</value>
        public Path LeadingBarEAN13
        {
            get
            {
                // Position 0 of the Path search results.
                return this.Find.AllByType<Path>()[0];
            }
        }

        /// <summary>
        /// Gets the left part EAN13.
        /// </summary>
        /// <value>The left part EAN13.</value>
        public Path LeftPartEAN13
        {
            get
            {
                // Position 1. This getter needs at least two Paths.
                return this.Find.AllByType<Path>()[1];
            }
        }

        /// <summary>
        /// Gets the middle part EAN13.
        /// </summary>
        /// <value>The middle part EAN13.</value>
        public Path MiddlePartEAN13
        {
            get
            {
                // Position 2. This getter needs at least three Paths.
                return this.Find.AllByType<Path>()[2];
            }
        }

        /// <summary>
        /// Gets the right part EAN13.
        /// </summary>
        /// <value>The right part EAN13.</value>
        public Path RightPartEAN13
        {
            get
            {
                // Position 3. This getter needs at least four Paths.
                return this.Find.AllByType<Path>()[3];
            }
        }

        /// <summary>
        /// Gets the end bar EAN13.
        /// </summary>
        /// <value>The end bar EAN13.</value>
        public Path EndBarEAN13
        {
            get
            {
                // Position 4. With exactly five Paths, this is the last one.
                return this.Find.AllByType<Path>()[4];
            }
        }

        /// <summary>
        /// Gets the parts count.
        /// </summary>
        /// <value>The parts count.</value>
        public int PartsCount
        {
            get
            {
                // Counts all Paths under the control at call time. It can exceed five if the tree
                // holds other Paths; only the first five are mapped to parts.
                return this.Find.AllByType<Path>().Count;
            }
        }
        #endregion

        #region Text Parts
        /// <summary>
        /// Gets the leading text block.
        /// </summary>
        /// <value> leading TextBlock.</value>
        public TextBlock LeadingTextBlock
        {
            get
            {
                // Position 0 of the TextBlock search results. This throws when no TextBlock
                // exists.
                return this.Find.AllByType<TextBlock>()[0];
            }
        }

        /// <summary>
        /// Gets the left text block.
        /// </summary>
        /// <value> left TextBlock.</value>
        public TextBlock LeftTextBlock
        {
            get
            {
                // Position 1. This getter needs at least two TextBlocks.
                return this.Find.AllByType<TextBlock>()[1];
            }
        }

        /// <summary>
        /// Gets the right text block.
        /// </summary>
        /// <value> right TextBlock.</value>
        public TextBlock RightTextBlock
        {
            get
            {
                // Position 2. This getter needs at least three TextBlocks, and AssignReference
                // reads it, so attaching needs them too.
                return this.Find.AllByType<TextBlock>()[2];
            }
        }

        /// <summary>
        /// Gets the text blocks count.
        /// </summary>
        /// <value>The TextBlocks count.</value>
        public int TextBlocksCount
        {
            get
            {
                // Counts all TextBlocks live, independent of the three captured at attach time.
                return this.Find.AllByType<TextBlock>().Count;
            }
        }
        #endregion

        #region Defined Properties

        /// <summary>
        /// Gets the leading text.
        /// </summary>
        /// <value>The leading text.</value>
        public String LeadingText
        {
            get
            {
                // This and the following value getters return attach-time snapshots, not live
                // values. Re-assign the reference to see later changes.
                return this.leadingText;
            }
        }

        /// <summary>
        /// Gets the left text.
        /// </summary>
        /// <value>The left text.</value>
        public String LeftText
        {
            get
            {
                return this.leftText;
            }
        }

        /// <summary>
        /// Gets the right text.
        /// </summary>
        /// <value>The right text.</value>
        public String RightText
        {
            get
            {
                return this.rightText;
            }
        }

        /// <summary>
        /// Gets the height of the leading bar.
        /// </summary>
        /// <value>The height of the leading bar.</value>
        public Double LeadingBarHeight
        {
            get
            {
                return this.leadingBarHeight;
            }
        }

        /// <summary>
        /// Gets the width of the leading bar.
        /// </summary>
        /// <value>The width of the leading bar.</value>
        public Double LeadingBarWidth
        {
            get
            {
                return this.leadingBarWidth;
            }
        }

        /// <summary>
        /// Gets the height of the left part code.
        /// </summary>
        /// <value>The height of the left part code.</value>
        public Double LeftPartCodeHeight
        {
            get
            {
                return this.leftPartCodeHeight;
            }
        }

        /// <summary>
        /// Gets the width of the left part code.
        /// </summary>
        /// <value>The width of the left part code.</value>
        public Double LeftPartCodeWidth
        {
            get
            {
                return this.leftPartCodeWidth;
            }
        }

        /// <summary>
        /// Gets the height of the middle part code.
        /// </summary>
        /// <value>The height of the middle part code.</value>
        public Double MiddlePartCodeHeight
        {
            get
            {
                return this.middlePartCodeHeight;
            }
        }

        /// <summary>
        /// Gets the width of the middle part code.
        /// </summary>
        /// <value>The width of the middle part code.</value>
        public Double MiddlePartCodeWidth
        {
            get
            {
                return this.middlePartCodeWidth;
            }
        }

        /// <summary>
        /// Gets the height of the right part code.
        /// </summary>
        /// <value>The height of the right part code.</value>
        public Double RightPartCodeHeight
        {
            get
            {
                return this.rightPartCodeHeight;
            }
        }

        /// <summary>
        /// Gets the width of the right part code.
        /// </summary>
        /// <value>The width of the right part code.</value>
        public Double RightPartCodeWidth
        {
            get
            {
                return this.rightPartCodeWidth;
            }
        }

        /// <summary>
        /// Gets the height of the end bar.
        /// </summary>
        /// <value>The height of the end bar.</value>
        public Double EndBarHeight
        {
            get
            {
                return this.endBarHeight;
            }
        }

        /// <summary>
        /// Gets the width of the end bar.
        /// </summary>
        /// <value>The width of the end bar.</value>
        public Double EndBarWidth
        {
            get
            {
                return this.endBarWidth;
            }
        }

        /// <summary>
        /// Gets the size of the leading font.
        /// </summary>
        /// <value>The size of the leading font.</value>
        public Double LeadingTextFontSize
        {
            get
            {
                return this.leadingTextFontSize;
            }
        }

        /// <summary>
        /// Gets the size of the left font.
        /// </summary>
        /// <value>The size of the left font.</value>
        public Double LeftTextFontSize
        {
            get
            {
                return this.leftTextFontSize;
            }
        }

        /// <summary>
        /// Gets the size of the right font.
        /// </summary>
        /// <value>The size of the right font.</value>
        public Double RightTextFontSize
        {
            get
            {
                return this.rightTextFontSize;
            }
        }
        

        /// <summary>
        /// Gets the color of the leading bar.
        /// </summary>
        /// <value>The color of the leading bar.</value>
        public Color LeadingBarColor
        {
            get
            {
                return this.leadingBarColor;
            }
        }

        /// <summary>
        /// Gets the value of the leading bar color.
        /// </summary>
        /// <value>The value of the leading bar color.</value>
        public String LeadingBarColorValue
        {
            get
            {
                // Formats the captured color through the shared helper, so tests compare strings
                // rather than Color objects.
                return Helper.GetColorRGBPatternValue(this.LeadingBarColor);
            }
        }


        /// <summary>
        /// Gets the color of the left part.
        /// </summary>
        /// <value>The color of the left part.</value>
        public Color LeftPartColor
        {
            get
            {
                return this.leftPartColor;
            }
        }

        /// <summary>
        /// Gets the value of the left part color.
        /// </summary>
        /// <value>The value of the left part color.</value>
        public String LeftPartColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LeftPartColor);
            }
        }


        /// <summary>
        /// Gets the color of the middle part.
        /// </summary>
        /// <value>The color of the middle part.</value>
        public Color MiddlePartColor
        {
            get
            {
                return this.middlePartColor;
            }
        }

        /// <summary>
        /// Gets the value of the middle part color.
        /// </summary>
        /// <value>The value of the middle part color.</value>
        public String MiddlePartColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.MiddlePartColor);
            }
        }


        /// <summary>
        /// Gets the color of the right part.
        /// </summary>
        /// <value>The color of the right part.</value>
        public Color RightPartColor
        {
            get
            {
                return this.rightPartColor;
            }
        }

        /// <summary>
        /// Gets the value of the right part color.
        /// </summary>
        /// <value>The value of the right part color.</value>
        public String RightPartColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.RightPartColor);
            }
        }


        /// <summary>
        /// Gets the color of the end bar.
        /// </summary>
        /// <value>The color of the end bar.</value>
        public Color EndBarColor
        {
            get
            {
                return this.endBarColor;
            }
        }

        /// <summary>
        /// Gets the value of the end bar color.
        /// </summary>
        /// <value>The value of the end bar color.</value>
        public String EndBarColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.EndBarColor);
            }
        }
        

        /// <summary>
        /// Gets the color of the leading text.
        /// </summary>
        /// <value>The color of the leading text.</value>
        public Color LeadingTextColor
        {
            get
            {
                return this.leadingTextColor;
            }
        }

        /// <summary>
        /// Gets the value of the leading text color.
        /// </summary>
        /// <value>The value of the leading text color.</value>
        public String LeadingTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LeadingTextColor);
            }
        }

        /// <summary>
        /// Gets the color of the left text.
        /// </summary>
        /// <value>The color of the left text.</value>
        public Color LeftTextColor
        {
            get
            {
                return this.leftTextColor;
            }
        }

        /// <summary>
        /// Gets the value of the left text color.
        /// </summary>
        /// <value>The value of the left text color.</value>
        public String LeftTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LeftTextColor);
            }
        }

        /// <summary>
        /// Gets the color of the right text.
        /// </summary>
        /// <value>The color of the right text.</value>
        public Color RightTextColor
        {
            get
            {
                return this.rightTextColor;
            }
        }

        /// <summary>
        /// Gets the value of the right text color.
        /// </summary>
        /// <value>The value of the right text color.</value>
        public String RightTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.RightTextColor);
            }
        }
        
        #endregion

        public override String XamlTag
        {
            get
            {
                return "radbarcodeean13";
            }
        }

        /// <summary>
        /// Order matters here: base.AssignReference must run first, because every Find and Actual*
        /// read below goes through that reference. Any missing Path or TextBlock throws here, so
        /// attaching fails rather than leaving a half-filled wrapper.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            #region Initialization
            
            type = BarcodeType.ToString();
            // The three texts are read by position, so a template that reorders its TextBlocks
            // would give swapped values without any error.
            leadingText = this.LeadingTextBlock.Text;
            leftText = this.LeftTextBlock.Text;
            rightText = this.RightTextBlock.Text;
            leadingTextFontSize = this.LeadingTextBlock.FontSize;
            leftTextFontSize = this.LeftTextBlock.FontSize;
            rightTextFontSize = this.RightTextBlock.FontSize;
            // The brush is kept only when it is a SolidColorBrush. Other brush kinds have no
            // single color to compare.
            leadingTextColor = (this.LeadingTextBlock.Foreground as SolidColorBrush) == null ? null : (this.LeadingTextBlock.Foreground as SolidColorBrush).Color;
            leftTextColor = (this.LeftTextBlock.Foreground as SolidColorBrush) == null ? null : (this.LeftTextBlock.Foreground as SolidColorBrush).Color;
            rightTextColor = (this.RightTextBlock.Foreground as SolidColorBrush) == null ? null : (this.RightTextBlock.Foreground as SolidColorBrush).Color;
            // Each part getter runs its own full search, so these ten reads walk the tree ten
            // times.
            leadingBarHeight = LeadingBarEAN13.ActualHeight;
            leadingBarWidth = LeadingBarEAN13.ActualWidth;
            leftPartCodeHeight = LeftPartEAN13.ActualHeight;
            leftPartCodeWidth = LeftPartEAN13.ActualWidth;
            middlePartCodeHeight = MiddlePartEAN13.ActualHeight;
            middlePartCodeWidth = MiddlePartEAN13.ActualWidth;
            rightPartCodeHeight = RightPartEAN13.ActualHeight;
            rightPartCodeWidth = RightPartEAN13.ActualWidth;
            endBarHeight = EndBarEAN13.ActualHeight;
            endBarWidth = EndBarEAN13.ActualWidth;

            // Each fill is captured only when it is a SolidColorBrush. Gradient or image fills
            // give no single color to compare.
            leadingBarColor = (LeadingBarEAN13.Fill as SolidColorBrush) == null ? null : (LeadingBarEAN13.Fill as SolidColorBrush).Color;
            leftPartColor = (LeftPartEAN13.Fill as SolidColorBrush) == null ? null : (this.LeftPartEAN13.Fill as SolidColorBrush).Color;
            middlePartColor = (MiddlePartEAN13.Fill as SolidColorBrush) == null ? null : (this.MiddlePartEAN13.Fill as SolidColorBrush).Color;
            rightPartColor = (RightPartEAN13.Fill as SolidColorBrush) == null ? null : (this.RightPartEAN13.Fill as SolidColorBrush).Color;
            endBarColor = (EndBarEAN13.Fill as SolidColorBrush) == null ? null : (this.EndBarEAN13.Fill as SolidColorBrush).Color;

            #endregion
        }
    }
}
