/*
 * Wraps a RadBarcodeEAN8 element from a Silverlight visual tree so tests can read its drawn parts
 * and captions as typed properties. The element is handled as five Path shapes and two TextBlocks,
 * picked by their position in the results of Find.AllByType. Index 0 is the first match in search
 * order, which is not necessarily the leftmost shape on screen. AssignReference must run before
 * the plain value properties mean anything: it binds the wrapper to the element, then copies text,
 * font sizes, rendered sizes and solid colors into private fields. Those fields are a snapshot,
 * while the Path and TextBlock properties search again on every read.
 */
using System;
using System.Windows;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Summary description for RadBarcodeEAN8
    /// </summary>
    public class RadBarcodeEAN8 : Control
    {
        /// <summary>
        /// Caption strings, set only in AssignReference from the first and second TextBlock; they
        /// stay null until then.
        /// </summary>
        private string leftText;
        private string rightText;

        /// <summary>
        /// Cached string form of BarcodeType. Type returns this copy, while BarcodeType parses the
        /// tag again on each read.
        /// </summary>
        private string type;

        /// <summary>
        /// Solid colors taken from each Path's Fill when the reference is assigned; they hold
        /// nothing meaningful before that.
        /// </summary>
        private Color leadingBarColor;
        private Color leftPartColor;
        private Color middlePartColor;
        private Color rightPartColor;
        private Color endBarColor;

        private Color leftTextColor;
        private Color rightTextColor;

        private double leftTextFontSize;
        private double rightTextFontSize;

        /// <summary>
        /// ActualHeight and ActualWidth of each Path, captured once. A later layout change is not
        /// seen until AssignReference runs again.
        /// </summary>
        private double leadingBarHeight;
        private double leadingBarWidth;

        private double leftPartCodeHeight;
        private double leftPartCodeWidth;

        private double middlePartCodeHeight;
        private double middlePartCodeWidth;

        private double rightPartCodeHeight;
        private double rightPartCodeWidth;

        private double endBarHeight;
        private double endBarWidth;
        
        public RadBarcodeEAN8() : base()
        {
        }

        /// <summary>
        /// Parses XamlTag with the case-sensitive Enum.Parse, so BarcodeTypes needs a member
        /// spelled exactly "radbarcodeean8", otherwise every read throws ArgumentException.
        /// </summary>
        public BarcodeTypes BarcodeType
        {
            get
            {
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
        /// The five part properties assume the search returns leading bar, left part, middle part,
        /// right part and end bar at indexes 0 to 4. Each read runs a new search, and a tree with
        /// fewer than five Paths makes the higher indexes throw.
        /// </summary>
        public Path LeadingBarEAN8
        {
            get
            {
                return Find.AllByType<Path>()[0];
            }
        }

        public Path LeftPartEAN8
        {
            get
            {
                return Find.AllByType<Path>()[1];
            }
        }

        public Path MiddlePartEAN8
        {
            get
            {
                return Find.AllByType<Path>()[2];
            }
        }

        public Path RightPartEAN8
        {
            get
            {
                return Find.AllByType<Path>()[3];
            }
        }

        public Path EndBarEAN8
        {
            get
            {
                return Find.AllByType<Path>()[4];
            }
        }

        /// <summary>
        /// Counts Paths in a fresh search. A test can check for 5 here before relying on the
        /// indexed part properties.
        /// </summary>
        public int PartsCount
        {
            get
            {
                return Find.AllByType<Path>().Count;
            }
        }

        /// <summary>
        /// Treats the first TextBlock in search order as the left caption. RightTextBlock reads
        /// index 1, so a template with a single TextBlock fails there.
        /// </summary>
        public TextBlock LeftTextBlock
        {
            get
            {
                return Find.AllByType<TextBlock>()[0];
            }
        }

        public TextBlock RightTextBlock
        {
            get
            {
                return Find.AllByType<TextBlock>()[1];
            }
        }

        public int TextBlocksCount
        {
            get
            {
                return Find.AllByType<TextBlock>().Count;
            }
        }

        public string LeftText
        {
            get
            {
                return leftText;
            }
        }

        public string RightText
        {
            get
            {
                return rightText;
            }
        }

        public double LeadingBarHeight
        {
            get
            {
                return leadingBarHeight;
            }
        }

        public double LeadingBarWidth
        {
            get
            {
                return leadingBarWidth;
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

        public double MiddlePartCodeHeight
        {
            get
            {
                return middlePartCodeHeight;
            }
        }

        public double MiddlePartCodeWidth
        {
            get
            {
                return middlePartCodeWidth;
            }
        }

        public double RightPartCodeHeight
        {
            get
            {
                return rightPartCodeHeight;
            }
        }

        public double RightPartCodeWidth
        {
            get
            {
                return rightPartCodeWidth;
            }
        }

        public double EndBarHeight
        {
            get
            {
                return endBarHeight;
            }
        }

        public double EndBarWidth
        {
            get
            {
                return endBarWidth;
            }
        }

        public double LeftTextFontSize
        {
            get
            {
                return leftTextFontSize;
            }
        }

        public double RightTextFontSize
        {
            get
            {
                return rightTextFontSize;
            }
        }

        public Color LeadingBarColor
        {
            get
            {
                return leadingBarColor;
            }
        }

        /// <summary>
        /// Passes the cached color, not a live read, to Helper.GetColorRGBPatternValue so tests can
        /// compare a string. The other ColorValue properties do the same for their own colors.
        /// </summary>
        public string LeadingBarColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LeadingBarColor);
            }
        }

        public Color LeftPartColor
        {
            get
            {
                return leftPartColor;
            }
        }

        public string LeftPartColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LeftPartColor);
            }
        }

        public Color MiddlePartColor
        {
            get
            {
                return middlePartColor;
            }
        }

        public string MiddlePartColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.MiddlePartColor);
            }
        }

        public Color RightPartColor
        {
            get
            {
                return rightPartColor;
            }
        }

        public string RightPartColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.RightPartColor);
            }
        }

        public Color EndBarColor
        {
            get
            {
                return endBarColor;
            }
        }

        public string EndBarColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.EndBarColor);
            }
        }

        public Color LeftTextColor
        {
            get
            {
                return leftTextColor;
            }
        }

        public string LeftTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LeftTextColor);
            }
        }

        public Color RightTextColor
        {
            get
            {
                return rightTextColor;
            }
        }

        public string RightTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.RightTextColor);
            }
        }

        /// <summary>
        /// Tag this wrapper matches in the XAML tree; BarcodeType also parses it as an enum name.
        /// </summary>
        public override string XamlTag
        {
            get { return "radbarcodeean8"; }
        }

        /// <summary>
        /// Binds the wrapper to a located element, then snapshots its visual state into the fields
        /// above.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Must come first, because every Find call below searches under the element that the
            // base binding assigns.
            base.AssignReference (reference);

            // If the tag does not parse, the exception is thrown here, before any field is filled.
            type = this.BarcodeType.ToString();

            leftText = this.LeftTextBlock.Text;
            rightText = this.RightTextBlock.Text;

            leftTextFontSize = this.LeftTextBlock.FontSize;
            rightTextFontSize = this.RightTextBlock.FontSize;

            // The as-cast followed by ?. gives no color instead of an InvalidCastException when a
            // Foreground is some brush other than SolidColorBrush, such as a gradient.
            leftTextColor = (this.LeftTextBlock.Foreground as SolidColorBrush)?.Color;
            rightTextColor = (this.RightTextBlock.Foreground as SolidColorBrush)?.Color;

            // Each part property call repeats the Path search, so this block and the fill block
            // below run ten searches. All of them see the same index order only while the tree
            // stays unchanged during assignment.
            leadingBarHeight = this.LeadingBarEAN8.ActualHeight;
            leadingBarWidth = this.LeadingBarEAN8.ActualWidth;

            leftPartCodeHeight = this.LeftPartEAN8.ActualHeight;
            leftPartCodeWidth = this.LeftPartEAN8.ActualWidth;

            middlePartCodeHeight = this.MiddlePartEAN8.ActualHeight;
            middlePartCodeWidth = this.MiddlePartEAN8.ActualWidth;

            rightPartCodeHeight = this.RightPartEAN8.ActualHeight;
            rightPartCodeWidth = this.RightPartEAN8.ActualWidth;

            endBarHeight = this.EndBarEAN8.ActualHeight;
            endBarWidth = this.EndBarEAN8.ActualWidth;

            // A color is captured only when a Fill is a SolidColorBrush; any other brush leaves
            // that part without a color.
            leadingBarColor = (this.LeadingBarEAN8.Fill as SolidColorBrush)?.Color;
            leftPartColor = (this.LeftPartEAN8.Fill as SolidColorBrush)?.Color;
            middlePartColor = (this.MiddlePartEAN8.Fill as SolidColorBrush)?.Color;
            rightPartColor = (this.RightPartEAN8.Fill as SolidColorBrush)?.Color;
            endBarColor = (this.EndBarEAN8.Fill as SolidColorBrush)?.Color;
        }
    }
}
