/*
 * Reports the small change step as a culture-formatted double string; building the wrapper throws
 * without the range-value pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class RangeValueSmallChangeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RangeValue.SmallChange";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopRangeValuePattern(element);
            return pattern.SmallChange.ToString();
        }
    }
}
