/*
 * Wraps a UPC supplement barcode control for UI tests, reading one Path as the code and one
 * TextBlock as its text. When a reference is assigned, it copies the text, font size, text and
 * fill colors, the Path's rendered size and the control's own rendered size into fields. The
 * getters then return those copies, while the Path, TextBlock and count properties run a new
 * search every time.
 */
using System;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with RadBarcodeUPCSupplement5.</summary>
	public class RadBarcodeUPCSupplement5 : Control
	{
        #region Private Fields

        private string barcodeText;
        private string type;
        private Color barcodeColor;
        private Color textColor;
        private double fontSize;
        private double leftPartCodeHeight;
        private double leftPartCodeWidth;
        private double barcodeWidth;
        private double barcodeHeight;
     
        #endregion

		#region Public Properties
        public BarcodeTypes BarcodeType
        {
            // The tag must match a BarcodeTypes member name exactly, radbarcodeupcsupplement5,
            // because Enum.Parse is called without ignoring case; otherwise it throws.
            get { return (BarcodeTypes)Enum.Parse(typeof(BarcodeTypes), XamlTag); }
        }
        
        public virtual string Type
        {
            get { return type; }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Path LeftPartCode
		{
			get
			{
                // Index 0 of a new search is used, so the control needs at least one Path beneath
                // it.
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Path>()[0];
			}
		}
        public int PartsCount
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.Path>().Count;
			}
		}
        public ArtOfTest.WebAii.Silverlight.UI.TextBlock BarcodeTextBlock
		{
			get
			{
                // Returns the first TextBlock found under the control as the barcode text.
                return Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>();
			}
		}
        public int TextBlocksCount
		{
			get
			{
                return Find.AllByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Count;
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
                return Helper.GetColorRGBPatternValue(BarcodeColor);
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
                return Helper.GetColorRGBPatternValue(TextColor);
            }
        }
        public override string XamlTag
		{

			get
			{
				return "radbarcodeupcsupplement5";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            // Must precede the reads below, since they all search from the assigned reference.
            base.AssignReference(reference);

            // The stored Type is the name of the enum member parsed from the XamlTag.
            type = BarcodeType.ToString();
            barcodeText = BarcodeTextBlock.Text;
            fontSize = BarcodeTextBlock.FontSize;
            textColor = (BarcodeTextBlock.Foreground as SolidColorBrush == null) ? null : (BarcodeTextBlock.Foreground as SolidColorBrush).Color;
            leftPartCodeHeight = LeftPartCode.ActualHeight;
            leftPartCodeWidth = LeftPartCode.ActualWidth;
            // Overall height and width are taken from the control itself, while the left part code
            // size comes from the Path.
            barcodeHeight = ActualHeight;
            barcodeWidth = ActualWidth; 
            // A non-solid fill on the Path gives a null barcode color, just as a non-solid
            // Foreground gives a null text color.
            barcodeColor = (LeftPartCode.Fill as SolidColorBrush == null) ? null : (LeftPartCode.Fill as SolidColorBrush).Color;
        }
    }
}
