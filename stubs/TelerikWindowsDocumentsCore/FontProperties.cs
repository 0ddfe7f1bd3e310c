// Stands in for the font properties of the document-core library (Telerik.Windows.Documents.Core.Fonts).
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Core.Fonts
{
    /// <summary>
    /// The font a text is measured in: family, style and weight.
    /// </summary>
    public class FontProperties
    {
        public FontProperties(FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight)
        {
            this.FontFamily = fontFamily;
            this.FontStyle = fontStyle;
            this.FontWeight = fontWeight;
        }

        public FontFamily FontFamily { get; private set; }

        public FontStyle FontStyle { get; private set; }

        public FontWeight FontWeight { get; private set; }
    }
}
