using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps a barcode control found by the tag "radbarcode93extended". Text, font size, colors and
    /// sizes are read once when the wrapper is attached. The part and count properties query the
    /// live element tree on every call.
    /// </summary>
    public class RadBarcode93Extended : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        private String barcodeText;
        private String type;
        private Color barcodeColor;
        private Color textColor;
        private Double fontSize;
        private Double leftPartCodeHeight;
        private Double leftPartCodeWidth;
        private Double barcodeWidth;
        private Double barcodeHeight;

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
         /// Gets the left part code.
         /// </summary>
         /// <value>The left part code.</value>
         public Path LeftPartCode
        {
            get
            {
                // Takes the first Path found under the control. This depends on the order the tree
                // is searched in, and indexing throws when no Path exists.
                return this.Find.AllByType<Path>()[0];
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
                // Searches again on each call, so the count follows the current tree rather than
                // the attach-time state.
                return this.Find.AllByType<Path>().Count;
            }
        }
        #endregion

        #region Text Parts
        /// <summary>
         /// Gets the barcode text block.
         /// </summary>
         /// <value>The barcode TextBlock.</value>
         public TextBlock BarcodeTextBlock
        {
            get
            {
                return this.Find.ByType<TextBlock>();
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
                return this.Find.AllByType<TextBlock>().Count;
            }
        }
        #endregion

        #region Defined Properties

        /// <summary>
        /// Gets the barcode text.
        /// </summary>
        /// <value>The barcode text.</value>
        public String BarcodeText
        {
            get
            {
                // This and the following getters return attach-time snapshots. Re-assign the
                // reference to see later changes.
                return this.barcodeText;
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
        /// Gets the height of the barcode.
        /// </summary>
        /// <value>The height of the barcode.</value>
        public Double BarcodeHeight
        {
            get
            {
                return this.barcodeHeight;
            }
        }

        /// <summary>
        /// Gets the width of the barcode.
        /// </summary>
        /// <value>The width of the barcode.</value>
        public Double BarcodeWidth
        {
            get
            {
                return this.barcodeWidth;
            }
        }

        /// <summary>
        /// Gets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public Double FontSize
        {
            get
            {
                return this.fontSize;
            }
        }

        /// <summary>
        /// Gets the color of the barcode.
        /// </summary>
        /// <value>The color of the barcode.</value>
        public Color BarcodeColor
        {
            get
            {
                return this.barcodeColor;
            }
        }

        /// <summary>
        /// Gets the value of the barcode color.
        /// </summary>
        /// <value>The value of the barcode color.</value>
        public String BarcodeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.BarcodeColor);
            }
        }

        /// <summary>
        /// Gets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColor
        {
            get
            {
                return this.textColor;
            }
        }

        /// <summary>
        /// Gets the value of the text color.
        /// </summary>
        /// <value>The value of the text color.</value>
        public String TextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.TextColor);
            }
        }
        #endregion

        public override String XamlTag
        {
            get
            {
                return "radbarcode93extended";
            }
        }

        /// <summary>
        /// Order matters here: base.AssignReference must run first, because every Find and Actual*
        /// read below goes through that reference. Any lookup that fails here makes attaching fail.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            #region Initialization

            type = this.BarcodeType.ToString();
            barcodeText = this.BarcodeTextBlock.Text;
            fontSize = this.BarcodeTextBlock.FontSize;
            // The brush is kept only when it is a SolidColorBrush. Other brush kinds have no
            // single color to compare.
            textColor = (this.BarcodeTextBlock.Foreground as SolidColorBrush) == null ? null : (this.BarcodeTextBlock.Foreground as SolidColorBrush).Color;
            leftPartCodeHeight = this.LeftPartCode.ActualHeight;
            leftPartCodeWidth = this.LeftPartCode.ActualWidth;
            // These are the rendered sizes of the whole control, taken at attach time.
            barcodeHeight = this.ActualHeight;
            barcodeWidth = this.ActualWidth;
            barcodeColor = (this.LeftPartCode.Fill as SolidColorBrush) == null ? null : (this.LeftPartCode.Fill as SolidColorBrush).Color;

            #endregion
        }
    }
}
