/*
 * Reports the large change step via double.ToString, which uses the current culture, so 0.5 may
 * print as 0,5.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class RangeValueLargeChangeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RangeValue.LargeChange";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopRangeValuePattern(element);
            return pattern.LargeChange.ToString();
        }
    }
}
