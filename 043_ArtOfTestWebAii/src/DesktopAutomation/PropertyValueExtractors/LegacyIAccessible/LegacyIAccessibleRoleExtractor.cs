/*
 * Reports the legacy role as its raw unsigned number in decimal, not a role name; the wrapper
 * throws without the pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleRoleExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.Role";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.Role.ToString();
        }
    }
}
