/*
 * Returns the legacy value text unchanged from the native pattern; building the wrapper throws if
 * the element lacks that pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleValueExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.Value";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.Value;
        }
    }
}
