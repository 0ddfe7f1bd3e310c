/*
 * Reports the read-only value through DesktopRangeValuePattern, formatted by double.ToString and
 * not lowercased like the boolean extractors.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class RangeValueIsReadOnlyExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RangeValue.IsReadOnly";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopRangeValuePattern(element);
            return pattern.IsReadOnly.ToString();
        }
    }
}
