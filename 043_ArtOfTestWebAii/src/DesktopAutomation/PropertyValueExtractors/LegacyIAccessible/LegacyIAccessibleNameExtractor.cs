/*
 * Returns the name reported by the legacy accessibility pattern, read through the wrapper, which
 * throws when the pattern is absent.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleNameExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.Name";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.Name;
        }
    }
}
