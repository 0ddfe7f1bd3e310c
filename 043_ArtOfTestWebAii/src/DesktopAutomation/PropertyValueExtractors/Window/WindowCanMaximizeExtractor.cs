/*
 * Wraps the element in a new DesktopWindowPattern on each call and reports its CanMaximize flag
 * under "Window.CanMaximize" as lowercase "true" or "false".
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window
{
    internal class WindowCanMaximizeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Window.CanMaximize";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopWindowPattern(element);
            return wnd.CanMaximize.ToString().ToLower();
        }
    }
}
