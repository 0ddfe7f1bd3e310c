using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Silverlight RadBarcode control 39.
    /// </summary>
    public class RadBarcode39 : ArtOfTest.WebAii.Silverlight.UI.Control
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

        /// <summary>
        /// RadBarcode39 constructor.
        /// </summary>
        public RadBarcode39()
        {
        }

        /// <summary>
        /// Gets barcode39 type.
        /// </summary>
        public BarcodeTypes BarcodeType
        {
            get
            {
                // Enum.Parse without ignoreCase is case-sensitive, so BarcodeTypes needs a member
                // spelled exactly "radbarcode39". A member named "RadBarcode39" would not match,
                // and the call would throw ArgumentException.
                return (BarcodeTypes) (Enum.Parse(typeof(BarcodeTypes),
                                                  this.XamlTag));
            }
        }
        /// <summary>
        /// Gets barcode39 Type property.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return type;
            }
        }
        /// <summary>
        /// Gets barcode39 left part code of the barcode.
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
        /// Gets count parts in barcode39.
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
        /// Gets barcode39 text box.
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
        /// Gets count text blocks in barcode39.
        /// </summary>
        public int TextBlocksCount
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Count;
            }
        }
        /// <summary>
        /// Gets barcode39 value.
        /// </summary>
        public string BarcodeText
        {
            get
            {
                return barcodeText;
            }
        }
        /// <summary>
        /// Gets barcode39 left code height.
        /// </summary>
        public double LeftPartCodeHeight
        {
            get
            {
                return leftPartCodeHeight;
            }
        }
        /// <summary>
        /// Gets barcode39 left code width.
        /// </summary>
        public double LeftPartCodeWidth
        {
            get
            {
                return leftPartCodeWidth;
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
        /// Gets barcode39 color.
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
        /// Gets barcode39 text color.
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
        /// Gets barcode39 trigger xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Also parsed into BarcodeTypes, so a change here needs a matching enum member.
                return "radbarcode39";
            }
        }

        /// <summary>
        /// Assigns reference to specific barcode39.
        /// </summary>
        /// <param name="reference">Reference to barcode39.</param>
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
            SolidColorBrush fillBrush = this.LeftPartCode.Fill as SolidColorBrush;
            this.barcodeColor = (fillBrush == null) ? null : fillBrush.Color;
        }
    }
}
