using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Silverlight RadBarcode control 128B.
    /// </summary>
    public class RadBarcode128B : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        /// <summary>
        /// Every field below is a snapshot taken in AssignReference and does not follow later
        /// changes on the page. Assign the reference again to read new values.
        /// </summary>
        private string barcodeText;
        private string type;
        private Color barcodeColor;
        private Color textColor;
        private double fontSize;
        private double leftPartCodeHeight;
        private double leftPartCodeWidth;
        private double barcodeWidth;
        private double barcodeHeight;

        /// <summary>
        /// RadBarcode128B constructor.
        /// </summary>
        public RadBarcode128B()
        {
        }

        /// <summary>
        /// Gets barcode128B type.
        /// </summary>
        public BarcodeTypes BarcodeType
        {
            get
            {
                // Enum.Parse without ignoreCase is case-sensitive, so BarcodeTypes needs a member
                // spelled exactly "radbarcode128b". A member named "RadBarcode128B" would not
                // match, and the call would throw ArgumentException.
                return (BarcodeTypes) (Enum.Parse(typeof(BarcodeTypes),
                                                  this.XamlTag));
            }
        }
        /// <summary>
        /// Gets barcode128B Type property.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return type;
            }
        }
        /// <summary>
        /// Gets barcode128B left part code of the barcode.
        /// </summary>
        public Path LeftPartCode
        {
            get
            {
                // Searches again on every call and takes the first Path found. Indexing fails when
                // the control holds no Path.
                return this.Find.AllByType<Path>()[0];
            }
        }
        /// <summary>
        /// Gets count parts in barcode128B.
        /// </summary>
        public int PartsCount
        {
            get
            {
                // Counted live on each call, unlike the cached sizes and colours.
                return this.Find.AllByType<Path>().Count;
            }
        }
        /// <summary>
        /// Gets barcode128B text box.
        /// </summary>
        public TextBlock BarcodeTextBlock
        {
            get
            {
                // Returns the first TextBlock found. When there is more than one, text, font size
                // and text colour all come from that first block.
                return this.Find.ByType<TextBlock>();
            }
        }
        /// <summary>
        /// Gets count text blocks in barcode128B.
        /// </summary>
        public int TextBlocksCount
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Count;
            }
        }
        /// <summary>
        /// Gets barcode128B value.
        /// </summary>
        public string BarcodeText
        {
            get
            {
                return barcodeText;
            }
        }
        /// <summary>
        /// Gets barcode128B left code height.
        /// </summary>
        public double LeftPartCodeHeight
        {
            get
            {
                return leftPartCodeHeight;
            }
        }
        /// <summary>
        /// Gets barcode128B left code width.
        /// </summary>
        public double LeftPartCodeWidth
        {
            get
            {
                return leftPartCodeWidth;
            }
        }
        /// <summary>
        /// Gets barcode128B height.
        /// </summary>
        public double BarcodeHeight
        {
            get
            {
                return barcodeHeight;
            }
        }
        /// <summary>
        /// Gets barcode128B width.
        /// </summary>
        public double BarcodeWidth
        {
            get
            {
                return barcodeWidth;
            }
        }
        /// <summary>
        /// Gets text font size of the barcode text.
        /// </summary>
        public double FontSize
        {
            get
            {
                return fontSize;
            }
        }
        /// <summary>
        /// Gets barcode128B color.
        /// </summary>
        public Color BarcodeColor
        {
            get
            {
                return barcodeColor;
            }
        }
        /// <summary>
        /// Gets color pattern as string for comparing with other attributes.
        /// </summary>
        public string BarcodeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.BarcodeColor);
            }
        }
        /// <summary>
        /// Gets barcode128B text color.
        /// </summary>
        public Color TextColor
        {
            get
            {
                return textColor;
            }
        }
        /// <summary>
        /// Returns color pattern as string for comparing with other attributes.
        /// </summary>
        public string TextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.TextColor);
            }
        }

        /// <summary>
        /// Gets barcode128B trigger xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Also parsed into BarcodeTypes, so a change here needs a matching enum member.
                return "radbarcode128b";
            }
        }

        /// <summary>
        /// Assigns reference to specific barcode128B.
        /// </summary>
        /// <param name="reference">Reference to barcode128B.</param>
        public override void AssignReference( AutomationReference reference )
        {
            // Must run first, because the searches and Actual size reads below act on the element
            // this assigns.
            base.AssignReference(reference);
            this.type = this.BarcodeType.ToString();
            this.barcodeText = this.BarcodeTextBlock.Text;
            this.fontSize = this.BarcodeTextBlock.FontSize;
            // Only a solid brush yields a colour. Any other brush leaves textColor null, and the
            // same holds for barcodeColor below.
            SolidColorBrush textBrush = this.BarcodeTextBlock.Foreground as SolidColorBrush;
            this.textColor = (textBrush == null) ? null : textBrush.Color;
            // Bar height, width and colour all come from the first Path only, so BarcodeColor
            // assumes every bar shares that fill.
            this.leftPartCodeHeight = this.LeftPartCode.ActualHeight;
            this.leftPartCodeWidth = this.LeftPartCode.ActualWidth;
            // Measures the whole control as rendered, not only its bars.
            this.barcodeHeight = this.ActualHeight;
            this.barcodeWidth = this.ActualWidth;
            SolidColorBrush fillBrush = this.LeftPartCode.Fill as SolidColorBrush;
            this.barcodeColor = (fillBrush == null) ? null : fillBrush.Color;
        }
    }
}
