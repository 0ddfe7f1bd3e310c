/*
 * Reports IsKeyboardFocusable under "IsKeyboardFocusable" as lowercase text, "true" or "false",
 * rather than "True" or "False".
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class IsKeyboardFocusableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsKeyboardFocusable";

        public string ExtractValue(DesktopElement element) => element.IsKeyboardFocusable.ToString().ToLower();
    }
}
