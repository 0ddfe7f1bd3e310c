/*
 * Reports HasKeyboardFocus under "HasKeyboardFocus" as lowercase text, so a false value becomes
 * "false" rather than "False".
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class HasKeyboardFocusExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "HasKeyboardFocus";

        public string ExtractValue(DesktopElement element) => element.HasKeyboardFocus.ToString().ToLower();
    }
}
