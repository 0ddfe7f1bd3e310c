/*
 * Reports the legacy state as its raw unsigned number in decimal, left as one number; the wrapper
 * throws without the pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleStateExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.State";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.State.ToString();
        }
    }
}
