/*
 * Reports the current range value as a culture-formatted double string, so 2.5 may print as 2,5
 * under some cultures.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class RangeValueValueExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RangeValue.Value";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopRangeValuePattern(element);
            return pattern.Value.ToString();
        }
    }
}
