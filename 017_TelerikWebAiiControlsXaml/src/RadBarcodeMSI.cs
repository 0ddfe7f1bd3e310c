/*
 * Wraps a RadBarcodeMSI element for test automation. Once AssignReference binds it, the code reads
 * the single caption TextBlock and the first Path and caches their text, font size, foreground
 * color, fill color and sizes, along with the control's own rendered size. Only Path index 0 is
 * examined, and its Fill is reported as the color of the whole barcode.
 */
using System;
using System.Windows;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Summary description for RadBarcodeMSI
    /// </summary>
    public class RadBarcodeMSI : Control
    {
        /// <summary>
        /// Snapshot fields, filled only by AssignReference; later changes in the running element
        /// are not reflected.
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
        
        public RadBarcodeMSI() : base()
        {
        }

        public BarcodeTypes BarcodeType
        {
            get
            {
                // Enum.Parse is case-sensitive, so the read succeeds only if BarcodeTypes has a
                // member named exactly "radbarcodemsi"; otherwise it throws.
                return (BarcodeTypes)Enum.Parse(typeof(BarcodeTypes), this.XamlTag);
            }
        }

        public virtual string Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// First Path in search order. Each read searches again and throws if the control contains
        /// no Path.
        /// </summary>
        public Path LeftPartCode
        {
            get
            {
                return Find.AllByType<Path>()[0];
            }
        }

        public int PartsCount
        {
            get
            {
                return Find.AllByType<Path>().Count;
            }
        }

        /// <summary>
        /// Takes the first TextBlock match; TextBlocksCount lets a test confirm that exactly one
        /// caption exists.
        /// </summary>
        public TextBlock BarcodeTextBlock
        {
            get
            {
                return Find.ByType<TextBlock>();
            }
        }

        public int TextBlocksCount
        {
            get
            {
                return Find.AllByType<TextBlock>().Count;
            }
        }

        public string BarcodeText
        {
            get
            {
                return barcodeText;
            }
        }

        public double LeftPartCodeHeight
        {
            get
            {
                return leftPartCodeHeight;
            }
        }

        public double LeftPartCodeWidth
        {
            get
            {
                return leftPartCodeWidth;
            }
        }

        public double BarcodeHeight
        {
            get
            {
                return barcodeHeight;
            }
        }

        public double BarcodeWidth
        {
            get
            {
                return barcodeWidth;
            }
        }

        public double FontSize
        {
            get
            {
                return fontSize;
            }
        }

        public Color BarcodeColor
        {
            get
            {
                return barcodeColor;
            }
        }

        public string BarcodeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.BarcodeColor);
            }
        }

        public Color TextColor
        {
            get
            {
                return textColor;
            }
        }

        public string TextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.TextColor);
            }
        }

        public override string XamlTag
        {
            get { return "radbarcodemsi"; }
        }

        /// <summary>
        /// Binds first, then captures every value once in the order shown. A failure partway
        /// through leaves the later fields unset.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference (reference);

            type = this.BarcodeType.ToString();

            barcodeText = this.BarcodeTextBlock.Text;
            fontSize = this.BarcodeTextBlock.FontSize;

            // The foreground color is kept only when it is a SolidColorBrush; any other brush
            // yields no color.
            textColor = (this.BarcodeTextBlock.Foreground as SolidColorBrush)?.Color;

            leftPartCodeHeight = this.LeftPartCode.ActualHeight;
            leftPartCodeWidth = this.LeftPartCode.ActualWidth;

            // Measured on the control itself rather than on a Path, so these values can differ
            // from the first Path's size read just above.
            barcodeHeight = this.ActualHeight;
            barcodeWidth = this.ActualWidth;

            // The barcode color comes from the first Path alone; other Paths are never inspected.
            barcodeColor = (this.LeftPartCode.Fill as SolidColorBrush)?.Color;
        }
    }
}
