/*
 * Returns the legacy default action text unchanged, as the native pattern reports it; the wrapper
 * throws if the pattern is missing.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleDefaultActionExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.DefaultAction";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.DefaultAction;
        }
    }
}
