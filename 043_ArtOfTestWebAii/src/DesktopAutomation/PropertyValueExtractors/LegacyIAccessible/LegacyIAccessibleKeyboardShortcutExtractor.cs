/*
 * Returns the legacy keyboard shortcut text unchanged; building the wrapper throws
 * InvalidElementException when the element has no such pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class LegacyIAccessibleKeyboardShortcutExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LegacyIAccessible.KeyboardShortcut";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopLegacyIAccessiblePattern(element);
            return pattern.KeyboardShortcut;
        }
    }
}
