/*
 * Measures text for layout boxes through one shared core text measurer. It builds font properties
 * from a span, measures the text at the span's final font size, and turns the result into a
 * BoxMeasurementInfo whose baseline offset is adjusted for superscript and subscript. Before the
 * first real measurement, a few fixed inputs (size 16, Verdana, normal style and weight,
 * left-to-right) get results built from constants instead of calling the measurer. The overloads
 * that take a size and a family build a temporary Span and go through the same path.
 */
using Telerik.Windows.Documents.Core.Fonts;
using Telerik.Windows.Documents.Core.TextMeasurer;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    public static class RadTextMeasurer
    {
        /// <summary>
        /// Height and baseline offset shared by all three constant results; only the width differs
        /// between them.
        /// </summary>
        private const float CachedValueBaselineOffset = 16.085867f;
        private const float CachedValueHeight = 19.44533f;
        private static readonly Telerik.Windows.Documents.Core.TextMeasurer.RadTextMeasurer textMeasurer;

        /// <summary>
        /// Once true it is never reset, so the constant results can only be returned before the
        /// first real measurement.
        /// </summary>
        private static bool AreFontPropertiesLoaded { get; set; }

        static RadTextMeasurer()
        {
            textMeasurer = new Telerik.Windows.Documents.Core.TextMeasurer.RadTextMeasurer();
        }

        public static BoxMeasurementInfo Measure(string text, Span span, SubStringPosition subStringPosition = SubStringPosition.None)
        {
            BoxMeasurementInfo chachedValue;
            if (!AreFontPropertiesLoaded && TryGetCachedValue(text, span, out chachedValue))
            {
                return chachedValue;
            }

            FontProperties fontProperties = new FontProperties(
                span.FontFamily,
                span.FontStyle,
                span.FontWeight);

            // Set before MeasureText runs, so the constant path is turned off even if that call
            // throws.
            AreFontPropertiesLoaded = true;

            TextMeasurementInfo textMeasureInfo = textMeasurer.MeasureText(
                new TextProperties(
                text,
                span.CalculateFinalFontSize(),
                subStringPosition),
                fontProperties);

            System.Windows.Size size = textMeasureInfo.Size;
            double baselineOffset = textMeasureInfo.BaselineOffset;

            // For superscript, the width still comes from the text measured at the final font
            // size. Height and baseline come from a single "X" measured at span.FontSize, which
            // keeps the line metrics of the unscaled font.
            if (span.BaselineAlignment == BaselineAlignment.Superscript)
            {
                //// MEASURING supercript-containing text separately
                TextMeasurementInfo supercriptTextMeasurmentInfo = textMeasurer.MeasureText(
                    new TextProperties(
                    'X'.ToString(),
                    span.FontSize,
                    subStringPosition),
                    fontProperties);
                size.Height = supercriptTextMeasurmentInfo.Size.Height;
                baselineOffset = supercriptTextMeasurmentInfo.BaselineOffset;
            }

            BoxMeasurementInfo measurementInfo = new BoxMeasurementInfo();
            measurementInfo.Size = size.ToSizeF();
            measurementInfo.BaselineOffsetWithoutSubscript = (float)baselineOffset;

            if (span.BaselineAlignment == BaselineAlignment.Subscript)
            {
                // Subtracts a fixed share of the offset; for example, if the factor were 0.3, an
                // offset of 10 would become 7. The unadjusted value stays in
                // BaselineOffsetWithoutSubscript.
                measurementInfo.BaselineOffset = (float)(baselineOffset - (baselineOffset * Span.SUBSCRIPT_BASELINEOFFSET_FACTOR));
            }
            else
            {
                measurementInfo.BaselineOffset = measurementInfo.BaselineOffsetWithoutSubscript;
            }

            return measurementInfo;
        }

        public static BoxMeasurementInfo Measure(string text, double fontSize, System.Windows.Media.FontFamily fontFamily)
        {
            return Measure(text, fontSize, fontFamily, System.Windows.FontWeights.Normal, System.Windows.FontStyles.Normal);
        }
        
        public static BoxMeasurementInfo Measure(string text, double fontSize, System.Windows.Media.FontFamily fontFamily, System.Windows.FontWeight fontWeight, System.Windows.FontStyle fontStyle)
        {
            Span span = new Span()
            {
                FontSize = fontSize,
                FontFamily = fontFamily,
                FontWeight = fontWeight,
                FontStyle = fontStyle
            };

            return RadTextMeasurer.Measure(text, span);
        }

        private static bool TryGetCachedValue(string text, Span span, out BoxMeasurementInfo chachedValue)
        {
            chachedValue = null;

            // All five conditions must match. Any mismatch returns false, and the caller falls
            // through to a real measurement.
            if (span.CalculateFinalFontSize() != 16 ||
                span.FontFamily.Source != "Verdana" ||
                span.FontStyle != System.Windows.FontStyles.Normal ||
                span.FontWeight != System.Windows.FontWeights.Normal ||
                span.FlowDirection != System.Windows.FlowDirection.LeftToRight)
            {
                return false;
            }

            //// Paragraph symbol with code 182
            if (text.Length == 1 && text[0] == 182)
            {
                chachedValue = GetCachedBoxMeasurementInfo(10.171733f, CachedValueHeight, CachedValueBaselineOffset);
                return true;
            }
            else if (string.IsNullOrEmpty(text))
            {
                chachedValue = GetCachedBoxMeasurementInfo(0, CachedValueHeight, CachedValueBaselineOffset);
                return true;
            }
            //// Case-sensitve 'X'
            else if (text.Length == 1 && text[0] == 'X')
            {
                // Matches the single "X" that the superscript branch measures.
                chachedValue = GetCachedBoxMeasurementInfo(10.96107f, CachedValueHeight, CachedValueBaselineOffset);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts the same value in both baseline fields, so no subscript shift is applied to
        /// constant results.
        /// </summary>
        private static BoxMeasurementInfo GetCachedBoxMeasurementInfo(float width, float height, float baselineOffset)
        {
            return new BoxMeasurementInfo()
            {
                BaselineOffset = baselineOffset,
                BaselineOffsetWithoutSubscript = baselineOffset,
                Size = new Model.SizeF(width, height)
            };
        }
    }
}
