/*
 * Wraps the element in a new DesktopWindowPattern on each call and reports WindowInteractionState
 * under "Window.WindowInteractionState" as its ToString text, with the case left as returned.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window
{
    internal class WindowInteractionStateExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Window.WindowInteractionState";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopWindowPattern(element);
            return wnd.WindowInteractionState.ToString();
        }
    }
}
