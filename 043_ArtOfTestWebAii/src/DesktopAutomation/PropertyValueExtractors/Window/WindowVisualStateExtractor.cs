/*
 * Wraps the element in a new DesktopWindowPattern on each call and reports WindowVisualState under
 * "Window.WindowVisualState" as its ToString text, with the case left as returned.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window
{
    internal class WindowVisualStateExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Window.WindowVisualState";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopWindowPattern(element);
            return wnd.WindowVisualState.ToString();
        }
    }
}
