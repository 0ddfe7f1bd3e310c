/*
 * Reports the toggle state as the ToggleState member name, after the wrapper casts the native
 * value.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Value
{
    internal class ToggleStateExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Toggle.ToggleState";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopTogglePattern(element);
            return pattern.State.ToString();
        }
    }
}
