/*
 * Reports the minimum as a double string in the current culture, throwing through the wrapper when
 * the pattern is missing.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class RangeValueMinimumExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RangeValue.Minimum";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopRangeValuePattern(element);
            return pattern.Minimum.ToString();
        }
    }
}
