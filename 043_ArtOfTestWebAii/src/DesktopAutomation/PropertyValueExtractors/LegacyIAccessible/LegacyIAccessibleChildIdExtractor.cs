/*
 * Reports the legacy accessibility child id as a decimal string; building the wrapper throws when
 * the element lacks the pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleChildIdExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.ChildId";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.ChildId.ToString();
        }
    }
}
