/*
 * Reports the maximum as a double string in the current culture; the wrapper throws if the element
 * lacks the pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class RangeValueMaximumExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RangeValue.Maximum";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopRangeValuePattern(element);
            return pattern.Maximum.ToString();
        }
    }
}
