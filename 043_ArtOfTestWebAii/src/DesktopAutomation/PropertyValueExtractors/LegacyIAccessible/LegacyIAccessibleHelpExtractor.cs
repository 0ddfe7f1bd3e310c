/*
 * Returns the legacy help text as the native pattern reports it, with the wrapper throwing if the
 * element lacks the pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleHelpExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.Help";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.Help;
        }
    }
}
