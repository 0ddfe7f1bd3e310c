// Stands in for the text measurer of the document-core library (Telerik.Windows.Documents.Core.TextMeasurer).
// The real one reads the glyph metrics of the font; here no font engine can be had, so every character
// advances by a fixed fraction of the font size.
using System.Windows;
using Telerik.Windows.Documents.Core.Fonts;

namespace Telerik.Windows.Documents.Core.TextMeasurer
{
    /// <summary>
    /// Where a measured piece of text stands in the word or line it was cut from.
    /// </summary>
    public enum SubStringPosition
    {
        None,
        Start,
        FirstCharacter,
        MiddleCharacters,
        LastCharacter
    }

    /// <summary>
    /// The text to measure and its font size in DIPs.
    /// </summary>
    public class TextProperties
    {
        public TextProperties(string text, double size, SubStringPosition subStringPosition)
        {
            this.Text = text;
            this.Size = size;
            this.SubStringPosition = subStringPosition;
        }

        public string Text { get; private set; }

        public double Size { get; private set; }

        public SubStringPosition SubStringPosition { get; private set; }
    }

    public class TextMeasurementInfo
    {
        public Size Size { get; set; }

        public double BaselineOffset { get; set; }
    }

    /// <summary>
    /// Measures text with fixed advances: a space or a narrow mark takes 0.3 of the font size, a
    /// character of the wide East Asian ranges 1.0, any other character 0.55 (0.6 in bold). A line is
    /// 1.2 font sizes high with the baseline at 0.95 of the size, about the metrics of common fonts.
    /// </summary>
    public class RadTextMeasurer
    {
        private const double LineHeightFactor = 1.2;

        private const double BaselineFactor = 0.95;

        public TextMeasurementInfo MeasureText(TextProperties textProperties, FontProperties fontProperties)
        {
            double size = textProperties.Size;
            bool bold = fontProperties.FontWeight.ToOpenTypeWeight() >= FontWeights.SemiBold.ToOpenTypeWeight();
            double width = 0;
            string text = textProperties.Text ?? string.Empty;
            foreach (char c in text)
            {
                width += size * RadTextMeasurer.GetAdvanceFactor(c, bold);
            }

            return new TextMeasurementInfo
            {
                Size = new Size(width, size * LineHeightFactor),
                BaselineOffset = size * BaselineFactor
            };
        }

        private static double GetAdvanceFactor(char c, bool bold)
        {
            if (c == ' ' || c == '\t' || c == '.' || c == ',' || c == '\'' || c == 'i' || c == 'l' || c == '|')
            {
                return 0.3;
            }

            if (c >= '\u1100' && (c <= '\u115F' || (c >= '\u2E80' && c <= '\uA4CF') || (c >= '\uAC00' && c <= '\uD7A3') || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFF00' && c <= '\uFF60')))
            {
                return 1.0;
            }

            return bold ? 0.6 : 0.55;
        }
    }
}
