/*
 * Returns the legacy description text unchanged from the native pattern; constructing the wrapper
 * throws when the pattern is absent.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleDescriptionExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.Description";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.Description;
        }
    }
}
