/*
 * Wraps a UPC-E barcode control for UI tests. The barcode is read as three Path parts and three
 * TextBlocks, each picked by position in search order: index 0 is the leading part, 1 the left
 * part and 2 the end part. AssignReference reads those parts once and stores their text, font
 * sizes, foreground and fill colors and rendered sizes in fields, which the plain getters then
 * return. The Path, TextBlock and count properties instead search anew on each read, and the Value
 * properties format the stored colors through Helper.
 */
using System;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with RadBarcodeUPCE.</summary>
	public class RadBarcodeUPCE : Control
	{
	#region General-Constructors
		
	#endregion

		#region Private Fields

        /// <summary>
        /// Only AssignReference fills the fields below; before it runs they hold their defaults,
        /// null for strings and colors and zero for sizes.
        /// </summary>
        private string leadingText;
        private string leftText;
        private string endText;
        private string type;
        private Color leadingBarColor;
        private Color leftPartColor;
        private Color endBarColor;
        private Color leadingTextColor;
        private Color leftTextColor;
        private Color endTextColor;
        private double leadingTextFontSize;
        private double leftTextFontSize;
        private double endTextFontSize;
        private double leadingBarHeight;
        private double leadingBarWidth;
        private double leftPartCodeHeight;
        private double leftPartCodeWidth;
        private double endBarHeight;
        private double endBarWidth;

     
        #endregion

		#region Public Properties
        public BarcodeTypes BarcodeType
        {
            // Enum.Parse matches names case-sensitively here, so BarcodeTypes needs a member
            // spelled exactly like the XamlTag, radbarcodeupce; any other spelling makes the parse
            // throw an ArgumentException.
            get { return (BarcodeTypes)Enum.Parse(typeof(BarcodeTypes), XamlTag); }
        }
        
         public virtual string  Type
        {
            // Returns the BarcodeType name captured in AssignReference; the property is virtual so
            // a subclass can supply a different value.
            get { return type; }
        }
        public ArtOfTest.WebAii.Silverlight.UI.Path LeadingBarUPCE
		{
			get
			{
                // Each Path getter runs a full search and then indexes it, so there must be at
                // least index plus one Paths. With only two Paths, EndBarUPCE at index 2 throws.
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Path>()[0];
			}
		}
        public ArtOfTest.WebAii.Silverlight.UI.Path LeftPartUPCE
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Path>()[1];
			}
		}
        public ArtOfTest.WebAii.Silverlight.UI.Path EndBarUPCE
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Path>()[2];
			}
		}
        public int PartsCount
		{
			get
			{
                // Lets a test check how many Path parts exist before relying on the indexed
                // getters.
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Path>().Count;
			}
		}
        public ArtOfTest.WebAii.Silverlight.UI.TextBlock LeadingTextBlock
		{
			get
			{
                // TextBlocks are indexed the same way as the Paths: 0 is leading, 1 is left and 2
                // is end.
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>()[0];
			}
		}
        public ArtOfTest.WebAii.Silverlight.UI.TextBlock LeftTextBlock
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>()[1];
			}
		}
        public ArtOfTest.WebAii.Silverlight.UI.TextBlock EndTextBlock
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>()[2];
			}
		}
        public int TextBlocksCount
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Count;
			}
		}
        public string LeadingText
		{
			get
			{
				return leadingText;
			}
		}
        public string LeftText
		{
			get
			{
				return leftText;
			}
		}
        public string EndText
		{
			get
			{
				return endText;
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
        public double LeadingTextFontSize
		{
			get
			{
				return leadingTextFontSize;
			}
		}
        public double LeftTextFontSize
		{
			get
			{
				return leftTextFontSize;
			}
		}
        public double EndTextFontSize
		{
			get
			{
				return endTextFontSize;
			}
		}
        public Color LeadingBarColor
		{
			get
			{
				return leadingBarColor;
			}
		}
        public string LeadingBarColorValue
        {
            get
            {
                // Formats through the LeadingBarColor property rather than the field, which gives
                // the same stored value.
                return Helper.GetColorRGBPatternValue(LeadingBarColor);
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
                return Helper.GetColorRGBPatternValue(LeftPartColor);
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
                return Helper.GetColorRGBPatternValue(EndBarColor);
            }
        }
        public Color LeadingTextColor
		{
			get
			{
				return leadingTextColor;
			}
		}
        public string LeadingTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(LeadingTextColor);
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
                return Helper.GetColorRGBPatternValue(LeftTextColor);
            }
        }
        public Color EndTextColor
		{
			get
			{
				return endTextColor;
			}
		}
        public string EndTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(EndTextColor);
            }
        }
        public override string XamlTag
		{

			get
			{
				return "radbarcodeupce";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            // The base call comes first because every Find used below searches from the reference
            // it assigns.
            base.AssignReference(reference);

            // Type is derived from the XamlTag via BarcodeType, so the stored string is the parsed
            // enum member's name.
            type = BarcodeType.ToString();
            // Each getter below reruns its search, so one assignment performs a separate search
            // per value read; storing the results means later reads cost nothing.
            leadingText = LeadingTextBlock.Text;
            leftText = LeftTextBlock.Text;
            endText = EndTextBlock.Text;
            leadingTextFontSize = LeadingTextBlock.FontSize;
            leftTextFontSize = LeftTextBlock.FontSize;
            endTextFontSize = EndTextBlock.FontSize;
            // A foreground that is not a SolidColorBrush yields a null color rather than an
            // exception.
            leadingTextColor = (LeadingTextBlock.Foreground as SolidColorBrush == null) ? null : (LeadingTextBlock.Foreground as SolidColorBrush).Color;
            leftTextColor = (LeftTextBlock.Foreground as SolidColorBrush == null) ? null : (LeftTextBlock.Foreground as SolidColorBrush).Color;
            endTextColor = (EndTextBlock.Foreground as SolidColorBrush == null) ? null : (EndTextBlock.Foreground as SolidColorBrush).Color;

            // Sizes are the rendered ActualHeight and ActualWidth at assignment time and do not
            // follow later layout changes.
            leadingBarHeight = LeadingBarUPCE.ActualHeight;
            leadingBarWidth = LeadingBarUPCE.ActualWidth;
            leftPartCodeHeight = LeftPartUPCE.ActualHeight;
            leftPartCodeWidth = LeftPartUPCE.ActualWidth;
            endBarHeight = EndBarUPCE.ActualHeight;
            endBarWidth = EndBarUPCE.ActualWidth;

            // Fill colors follow the same rule: only a SolidColorBrush gives a color, otherwise
            // the value is null.
            leadingBarColor = (LeadingBarUPCE.Fill as SolidColorBrush == null) ? null : (LeadingBarUPCE.Fill as SolidColorBrush).Color;
            leftPartColor = (LeftPartUPCE.Fill as SolidColorBrush == null) ? null : (LeftPartUPCE.Fill as SolidColorBrush).Color;
            endBarColor = (EndBarUPCE.Fill as SolidColorBrush == null) ? null : (EndBarUPCE.Fill as SolidColorBrush).Color;
        }
    }
}
